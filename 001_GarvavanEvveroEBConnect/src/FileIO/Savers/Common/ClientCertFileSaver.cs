/*
 * Writes client certificate file data in one of two layouts chosen by FileType, encodes the text
 * as Shift_JIS, and passes it through ByteArrayToCryptData with the file info's CryptMethod. For
 * "01010004" it writes optional header rows and then one line holding the record type followed by
 * every serial number, using the configured delimiter and quotation. For "02010003" it writes one
 * tab-separated line that pairs each serial number with its output timing. Any other type produces
 * an empty string before encryption.
 */
using System;
using System.Collections;
using System.Text;

using Garvavan.Evvero.EBConnect.Common;
using Info = Garvavan.Evvero.EBConnect.FileIO.Info;
using Data = Garvavan.Evvero.EBConnect.FileIO.Data;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Common
{
	/// <summary>
    /// クライアント認証用証明書ファイルセーブクラスです。
	/// </summary>
    internal class ClientCertFileSaver : BaseFileSaver
	{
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

				Info.Common.ClientCertFileInfo clientCertFileInfo = (Info.Common.ClientCertFileInfo)fileInfo;

				Data.Common.ClientCertFileData clientCertFileData = clientCertFileInfo.FileData;

				// ダウンロード通知受信の場合
				if ("01010004".Equals(clientCertFileInfo.FileType))
				{
					// Delimiter and DoubleQuotRequired are used as indexes into the constant
					// tables. A value outside the tables throws, and the error ends as
					// FileIOException.
					string itemDelimiter = FileIOConstants.F_EDIT_DELIMITER[(int)clientCertFileInfo.Delimiter];
					string itemQuotation = FileIOConstants.F_EDIT_ENCLOSURE[(int)clientCertFileInfo.DoubleQuotRequired];

					// 1行目:項目名　項目名付加有無がtrueの場合
					bool isItemNameRequired = System.Convert.ToBoolean(clientCertFileInfo.ItemNameRequired);
					// 2行目:項目属性　項目属性付加有無がtrueの場合
					bool isItemAttributeRequired = System.Convert.ToBoolean(clientCertFileInfo.ItemAttributeRequired);
					// 3行目:項目属性　項目長付加有無がtrueの場合
					bool isItemLengthRequired = System.Convert.ToBoolean(clientCertFileInfo.ItemLengthRequired);

					// Header rows come in a fixed order: names, then attributes, then lengths,
					// each ended by CRLF.
					if (isItemNameRequired)
					{
						string itemNameInfo = this.CreateRecordString(itemDelimiter, itemQuotation, "\r\n", clientCertFileData.ItemNameInfo);
						sb.Append(itemNameInfo);
					}

					if (isItemAttributeRequired)
					{
						string itemAttributeInfo = this.CreateRecordString(itemDelimiter, itemQuotation, "\r\n", clientCertFileData.ItemAttributeInfo);
						sb.Append(itemAttributeInfo);
					}

					if (isItemLengthRequired)
					{
						string itemLengthInfo = this.CreateRecordString(itemDelimiter, itemQuotation, "\r\n", clientCertFileData.ItemLengthInfo);
						sb.Append(itemLengthInfo);
					}

					ArrayList itemList = new ArrayList();
					itemList.Add(clientCertFileData.RecordType);
					// All of it goes on one line: the record type first, then the serial numbers.
					// For example, type T with serials A and B gives the fields T, A, B.
					itemList.AddRange(clientCertFileData.SerialNo);

					string[] dataList = (string[])itemList.ToArray(typeof(string));

					// The length list cuts fields only when it holds as many entries as the line
					// has fields.
					string serialNoInfo = this.CreateRecordString(itemDelimiter, itemQuotation, "\r\n", clientCertFileData.ItemLengthInfo, dataList);
					sb.Append(serialNoInfo);
				}
				// メッセージ送信通知送信予約の場合
				else if ("02010003".Equals(clientCertFileInfo.FileType))
				{
					string itemDelimiter = "\t";
					string itemQuotation = string.Empty;

					string[] dataList = new string[clientCertFileData.SerialNo.Length + clientCertFileData.MessageOutputTiming.Length];
					int j = 0;
					// Pairs are interleaved, so serials A and B with timings 1 and 2 give
					// A\t1\tB\t2 on one line. The loop runs over SerialNo, so MessageOutputTiming
					// needs at least as many entries. If it is shorter, the loop throws and the
					// error ends as FileIOException.
					for (int i = 0; i < clientCertFileData.SerialNo.Length; i++)
					{
						dataList[j++] = clientCertFileData.SerialNo[i];
						dataList[j++] = clientCertFileData.MessageOutputTiming[i].ToString();
					}

					string serialNoInfo = this.CreateRecordString(itemDelimiter, itemQuotation, "\r\n", dataList);
					sb.Append(serialNoInfo);
				}

				string byteDataStr = sb.ToString();
				byte[] byteArray = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(byteDataStr);
				// Crypt failures from this call become FileCryptException, and every other failure
				// in the method becomes FileIOException.
				rtnByteArray = base.ByteArrayToCryptData(clientCertFileInfo.CryptMethod, byteArray);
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
    }
}
