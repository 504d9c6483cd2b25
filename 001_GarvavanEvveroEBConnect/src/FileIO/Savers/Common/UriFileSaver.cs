/*
 * Writes URI file data in one of two layouts picked by FileType, encodes the text as Shift_JIS,
 * and passes it through ByteArrayToCryptData with the file info's CryptMethod. For "01010002" it
 * writes optional header rows and a line holding the record type and access method, using the
 * configured delimiter and quotation. For "02010002" it writes the access method alone,
 * tab-delimited and unquoted. That is the one-field line UriFileLoader reads. Any other type
 * yields an empty string before encryption.
 */
using System;
using System.Text;

using Garvavan.Evvero.EBConnect.Common;
using Info = Garvavan.Evvero.EBConnect.FileIO.Info;
using Data = Garvavan.Evvero.EBConnect.FileIO.Data;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Common
{
	/// <summary>
    /// URIファイルセーブクラスです。
	/// </summary>
    internal class UriFileSaver : BaseFileSaver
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

                Info.Common.UriFileInfo uriFileInfo = (Info.Common.UriFileInfo)fileInfo;

                Data.Common.UriFileData uriFileData = uriFileInfo.FileData;

                // ダウンロード通知受信の場合
                if ("01010002".Equals(uriFileInfo.FileType))
                {
                    // Delimiter and DoubleQuotRequired are used as indexes into the constant
                    // tables. A value outside the tables throws, and the error ends as
                    // FileIOException.
                    string itemDelimiter = FileIOConstants.F_EDIT_DELIMITER[(int)uriFileInfo.Delimiter];
                    string itemQuotation = FileIOConstants.F_EDIT_ENCLOSURE[(int)uriFileInfo.DoubleQuotRequired];

                    // 1行目:項目名　項目名付加有無がtrueの場合
                    bool isItemNameRequired = System.Convert.ToBoolean(uriFileInfo.ItemNameRequired);
                    // 2行目:項目属性　項目属性付加有無がtrueの場合
                    bool isItemAttributeRequired = System.Convert.ToBoolean(uriFileInfo.ItemAttributeRequired);
                    // 3行目:項目属性　項目長付加有無がtrueの場合
                    bool isItemLengthRequired = System.Convert.ToBoolean(uriFileInfo.ItemLengthRequired);

                    // Header rows come in a fixed order: names, then attributes, then lengths,
                    // each ended by CRLF.
                    if (isItemNameRequired)
                    {
                        string itemNameInfo = this.CreateRecordString(itemDelimiter, itemQuotation, "\r\n", uriFileData.ItemNameInfo);
                        sb.Append(itemNameInfo);
                    }

                    if (isItemAttributeRequired)
                    {
                        string itemAttributeInfo = this.CreateRecordString(itemDelimiter, itemQuotation, "\r\n", uriFileData.ItemAttributeInfo);
                        sb.Append(itemAttributeInfo);
                    }
                    
                    if (isItemLengthRequired)
                    {
                        string itemLengthInfo = this.CreateRecordString(itemDelimiter, itemQuotation, "\r\n", uriFileData.ItemLengthInfo);
                        sb.Append(itemLengthInfo);
                    }

                    // The length list cuts the two fields only when it holds exactly two entries.
                    // Otherwise both fields are written whole.
                    string accessMethodInfo = this.CreateRecordString(itemDelimiter,
                        itemQuotation,
                        "\r\n",
                        uriFileData.ItemLengthInfo,
                        uriFileData.RecordType,
                        uriFileData.AccessMethod);

                    sb.Append(accessMethodInfo);
                }
                // メッセージ送信通知送信予約の場合
                else if ("02010002".Equals(uriFileInfo.FileType))
                {
                    string itemDelimiter = "\t";
                    string itemQuotation = string.Empty;

                    // With a single field the delimiter never appears and the empty quotation adds
                    // nothing. The line is therefore just the access method followed by CRLF.
                    string accessMethodInfo = this.CreateRecordString(itemDelimiter,
                        itemQuotation,
                        "\r\n",
                        uriFileData.AccessMethod);

                    sb.Append(accessMethodInfo);
                }

				string byteDataStr = sb.ToString();
				byte[] byteArray = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(byteDataStr);
				// Crypt failures from this call become FileCryptException, and every other failure
				// in the method becomes FileIOException.
				rtnByteArray = base.ByteArrayToCryptData(uriFileInfo.CryptMethod, byteArray);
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
