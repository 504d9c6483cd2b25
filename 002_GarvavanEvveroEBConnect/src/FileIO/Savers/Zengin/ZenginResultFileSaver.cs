/*
 * Produces the result notice as one Shift_JIS line: ResultCd directly followed by ResultMessage
 * with no separator, then CRLF. Any failure, including a wrong info type in the cast, is rethrown
 * as FileIOException carrying the file type.
 */
using System;
using System.Text;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Zengin;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Zengin
{
	/// <summary>
	///   汎用ファイル「全銀 受付結果通知」保存クラス
	/// </summary>
	internal class ZenginResultFileSaver : BaseFileSaver
	{
		/// <summary>
		///   ファイルデータをバイト配列に変換する
		/// </summary>
		protected override byte[] FileDataToByteArray(IFileInfo fileInfo)
		{
			byte[] buf = null;

			try
			{
				StringBuilder sb = new StringBuilder();
				ZenginResultFileInfo zenginFileInfo = (ZenginResultFileInfo)fileInfo;
				ZenginResultFileData zenginFileData = zenginFileInfo.FileData;
				string lineSep = "\r\n";

				// A null value appends nothing, so a missing message gives just the code and CRLF.
				sb.Append(zenginFileData.ResultCd);
				sb.Append(zenginFileData.ResultMessage);
				sb.Append(lineSep);
				string data = sb.ToString();
				buf = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(data);
			}
			catch (Exception e)
			{
				throw new FileIOException(fileInfo.FileType, e);
			}

			return buf;
		}
	}
}
