/*
 * Writes index records as tab-separated Shift_JIS lines of five unquoted fields each. The bytes
 * then pass through ByteArrayToCryptData with the file info's CryptMethod. The field order is the
 * one IndexFileLoader expects when it reads the file back.
 */
using System;
using System.Text;

using Garvavan.Evvero.EBConnect.Common;
using Info = Garvavan.Evvero.EBConnect.FileIO.Info;
using Data = Garvavan.Evvero.EBConnect.FileIO.Data;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Common
{
	/// <summary>
    /// インデックスファイルセーブクラスです。
	/// </summary>
    internal class IndexFileSaver : BaseFileSaver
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

                Info.Common.IndexFileInfo indexFileInfo = (Info.Common.IndexFileInfo)fileInfo;

                Data.Common.IndexFileData indexFileData = indexFileInfo.FileData;

                string itemDelimiter = "\t";
                string itemQuotation = string.Empty;

                // A null record array writes nothing, so only the empty string is encoded and
                // passed on.
                if (indexFileData.Record != null)
                {
                    foreach (Data.Common.IndexRecord record in indexFileData.Record)
                    {
                        // Fields must not contain tabs or line breaks, or the loader's five-field
                        // check rejects the line when the file is read back.
                        string recordInfo = this.CreateRecordString(itemDelimiter, itemQuotation, "\r\n",
                            new string[] {record.LogicalFileName, record.PhysicalFileName, record.Ver, record.MessageDigest, record.DownloadCheckLastDate});
                        sb.Append(recordInfo);
                    }
				}

				string byteDataStr = sb.ToString();
				byte[] byteArray = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(byteDataStr);
				rtnByteArray = base.ByteArrayToCryptData(indexFileInfo.CryptMethod, byteArray);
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
