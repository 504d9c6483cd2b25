/*
 * Writes proxy credentials as a single Shift_JIS line with no trailing line break. The line holds
 * the user ID and the password, each encoded by GetByteArrayString and separated by a tab. The
 * text then passes through ByteArrayToCryptData with the file info's CryptMethod.
 * ProxyInfoFileLoader reads this layout back.
 */
using System;
using System.Text;

using Garvavan.Evvero.EBConnect.Common;
using Info = Garvavan.Evvero.EBConnect.FileIO.Info;
using Data = Garvavan.Evvero.EBConnect.FileIO.Data;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Common
{
	/// <summary>
    /// プロキシ情報ファイルセーブクラスです。
	/// </summary>
    internal class ProxyInfoFileSaver : BaseFileSaver
	{

		/// <summary>
		/// １byteの文字列表記を2桁で出力するformat形式を表す定数 </summary>
		private const string FORMAT_SPECIFY_HEX = "X2";

		/// <summary>
		/// バイト配列数の出力結果をゼロ埋めするformatを表す定数 </summary>
		private const string BYTE_ARRAY_LENGTH_FORMAT = "0000";



		/// <summary>
		/// ファイルデータをバイト配列に変換します。
		/// </summary>
		/// <param name="fileInfo"></param>
		/// <returns></returns>
		protected override byte[] FileDataToByteArray(Info.IFileInfo fileInfo)
		{
			byte[] rtnByteArray = null;
			try
			{
				StringBuilder sb = new StringBuilder();

				Info.Common.ProxyInfoFileInfo proxyInfoFileInfo = (Info.Common.ProxyInfoFileInfo)fileInfo;

				Data.Common.ProxyInfoFileData proxyInfoFileData = proxyInfoFileInfo.FileData;

				// プロキシ認証ユーザID
				sb.Append(GetByteArrayString(proxyInfoFileData.UserName));

				// 区切り文字
				sb.Append(FileIOConstants.DELIMITER_TAB);

				// プロキシ認証パスワード
				sb.Append(GetByteArrayString(proxyInfoFileData.Password));

				string byteDataStr = sb.ToString();
				byte[] byteArray = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(byteDataStr);
				rtnByteArray = base.ByteArrayToCryptData(proxyInfoFileInfo.CryptMethod, byteArray);

			}
			catch (Utilities.CryptException e)
			{
				throw new FileCryptException(fileInfo.FileType, e);
			}
			catch (Exception e)
			{
				throw new FileIOException(fileInfo.FileType, e);
			}

			return rtnByteArray;
		}



		/// <summary>
		/// バイト配列を元にした文字列を出力する
		/// </summary>
		/// <param name="byteArray">バイト配列</param>
		/// <returns>バイト配列を元にした文字列</returns>
		private string GetByteArrayString(byte[] byteArray)
		{
			StringBuilder sb = new StringBuilder();

			if (byteArray != null)
			{
				// Each value is a four-digit count followed by two upper-case hex digits per byte,
				// so the bytes 0x0A and 0xFF give "00020AFF". A count above 9999 prints more than
				// four digits. The loader reads exactly four digits, so it then rejects the field.
				sb.Append(byteArray.Length.ToString(BYTE_ARRAY_LENGTH_FORMAT));
				foreach (byte b in byteArray)
				{
					sb.Append(b.ToString(FORMAT_SPECIFY_HEX));
				}
			}
			else
			{
				// A null array is written as "0000", the same as an empty array, so it reads back
				// as an empty array rather than null.
				int byteArrCnt = 0;
				sb.Append(byteArrCnt.ToString(BYTE_ARRAY_LENGTH_FORMAT));
			}

			return sb.ToString();
		}
    }
}
