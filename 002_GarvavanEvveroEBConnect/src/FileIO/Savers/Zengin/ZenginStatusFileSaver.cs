/*
 * Produces the status notice as two CRLF-terminated Shift_JIS lines: the status fields joined in a
 * fixed order with no separators, then the result code and message. Any failure, including a wrong
 * info type in the cast, becomes a FileIOException with the file type.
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
	///   汎用ファイル「全銀 状態通知」保存クラス
	/// </summary>
	internal class ZenginStatusFileSaver : BaseFileSaver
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
				ZenginStatusFileInfo zenginFileInfo = (ZenginStatusFileInfo)fileInfo;
				ZenginStatusFileData zenginFileData = zenginFileInfo.FileData;
				string lineSep = "\r\n";

				// No padding is added, so each value must already have its intended width for the
				// line layout; null values add nothing.
				sb.Append(zenginFileData.FileId);
				sb.Append(zenginFileData.StatusAction);
				sb.Append(zenginFileData.StatusCondition);
				sb.Append(zenginFileData.StatusError);
				sb.Append(zenginFileData.RecordNum);
				sb.Append(zenginFileData.TextNum);
				sb.Append(zenginFileData.ExceptionResultCd);
				sb.Append(zenginFileData.Reserve);
				sb.Append(lineSep);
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
