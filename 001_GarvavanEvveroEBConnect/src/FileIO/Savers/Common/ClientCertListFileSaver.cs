/*
 * Writes a client certificate list as delimited Shift_JIS text: optional header rows, then one
 * line per ClientCertListRecord with nine fields in a fixed order. Delimiter and quotation come
 * from the file info's settings. The text bytes are returned without passing through
 * ByteArrayToCryptData, and any failure becomes FileIOException.
 */
using System;
using System.Text;

using Garvavan.Evvero.EBConnect.Common;
using Info = Garvavan.Evvero.EBConnect.FileIO.Info;
using Data = Garvavan.Evvero.EBConnect.FileIO.Data;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Common
{
	/// <summary>
    /// クライアント認証用証明書一覧ファイルセーブクラスです。
	/// </summary>
	internal class ClientCertListFileSaver : BaseFileSaver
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

				Info.Common.ClientCertListFileInfo clientCertListFileInfo = (Info.Common.ClientCertListFileInfo)fileInfo;

                Data.Common.ClientCertListFileData clientCertListFileData = clientCertListFileInfo.FileData;

				// Delimiter and DoubleQuotRequired are used as indexes into the constant tables. A
				// value outside the tables throws, and the error ends as FileIOException.
				string itemDelimiter = FileIOConstants.F_EDIT_DELIMITER[(int)clientCertListFileInfo.Delimiter];
				string itemQuotation = FileIOConstants.F_EDIT_ENCLOSURE[(int)clientCertListFileInfo.DoubleQuotRequired];

				// 1行目:項目名　項目名付加有無がtrueの場合
				bool isItemNameRequired = System.Convert.ToBoolean(clientCertListFileInfo.ItemNameRequired);
				// 2行目:項目属性　項目属性付加有無がtrueの場合
				bool isItemAttributeRequired = System.Convert.ToBoolean(clientCertListFileInfo.ItemAttributeRequired);
				// 3行目:項目属性　項目長付加有無がtrueの場合
				bool isItemLengthRequired = System.Convert.ToBoolean(clientCertListFileInfo.ItemLengthRequired);

				// Header rows come in a fixed order: names, then attributes, then lengths, each
				// ended by CRLF.
				if (isItemNameRequired)
				{
					string itemNameInfo = this.CreateRecordString(itemDelimiter, itemQuotation, "\r\n", clientCertListFileData.ItemNameInfo);
					sb.Append(itemNameInfo);
				}

				if (isItemAttributeRequired)
				{
					string itemAttributeInfo = this.CreateRecordString(itemDelimiter, itemQuotation, "\r\n", clientCertListFileData.ItemAttributeInfo);
					sb.Append(itemAttributeInfo);
				}

				if (isItemLengthRequired)
				{
					string itemLengthInfo = this.CreateRecordString(itemDelimiter, itemQuotation, "\r\n", clientCertListFileData.ItemLengthInfo);
					sb.Append(itemLengthInfo);
				}

				// A null record array and an empty one give the same result: header rows only.
				if (clientCertListFileData.Record != null)
				{
					foreach(Data.Common.ClientCertListRecord record in clientCertListFileData.Record)
					{
						// The fields run RecordType, Nickname, CorpID, CertID, SerialNo,
						// ValidityPeriodNotBefore, ValidityPeriodNotAfter, ServiceEndDate,
						// CertUpdatableStartDate. The length list cuts them only when it has nine
						// entries.
						string recordInfo = this.CreateRecordString(itemDelimiter, itemQuotation, "\r\n", clientCertListFileData.ItemLengthInfo,
							new string[] { record.RecordType, record.Nickname, record.CorpID, record.CertID, record.SerialNo, record.ValidityPeriodNotBefore, record.ValidityPeriodNotAfter, record.ServiceEndDate, record.CertUpdatableStartDate});
						sb.Append(recordInfo);
					}
				}

				string byteDataStr = sb.ToString();
				// No CryptMethod is applied here, so Save writes these Shift_JIS bytes as they
				// are.
				rtnByteArray = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(byteDataStr);
			}
			catch (Exception e)
			{
				throw new FileIOException(fileInfo.FileType, e);
			}

			return rtnByteArray;
		}
    }
}
