/*
 * Produces an index file with one tab-separated, unquoted line per record: logical name, physical
 * name, version, message digest and last download check date. The text is Shift_JIS-encoded and
 * then passed through ByteArrayToCryptData with the info's CryptMethod. Crypt errors become
 * FileCryptException and all others FileIOException.
 */
using System.Text;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Common
{
    /// <summary>
    /// Class to create an index file.
    /// </summary>
    internal class IndexFileSaver : BaseFileSaver
    {
        /// <summary>
        /// Create a file data.
        /// </summary>
        /// <param name="fileInfo">FileInfo object.</param>
        /// <returns>Byte array containing file data.</returns>
        protected override byte[] FileDataToByteArray(IFileInfo fileInfo)
        {
            byte[] ret = null;
            try
            {
                StringBuilder strBuilder = new StringBuilder();
                IndexFileInfo info = (IndexFileInfo)fileInfo;
                IndexFileData data = info.FileData;

                // Create a data record string.
                if (data.Record != null)
                {
                    // Delimiter and enclosure are fixed here; the info's Delimiter and
                    // DoubleQuotRequired settings are not consulted.
                    string delimitar = "\t";
                    string enclosureDbl = string.Empty;

                    // A null Record skips this loop, and the resulting empty text still goes
                    // through the crypt step. A null element throws and is reported as
                    // FileIOException.
                    foreach (IndexRecord record in data.Record)
                    {
                        string temp = this.CreateRecordString(delimitar, enclosureDbl, "\r\n", new string[]
                        {
                            record.LogicalFileName,
                            record.PhysicalFileName,
                            record.Ver,
                            record.MessageDigest,
                            record.DownloadCheckLastDate,
                        });
                        strBuilder.Append(temp);
                    }
                }

                string outString = strBuilder.ToString();
                byte[] dataArray = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(outString);
                ret = ByteArrayToCryptData(info.CryptMethod, dataArray);
            }
            catch (CryptException cre)
            {
                throw new FileCryptException(fileInfo.FileType, cre);
            }
            catch (System.Exception e)
            {
                throw new FileIOException(fileInfo.FileType, e);
            }

            return ret;
        }
    }
}
