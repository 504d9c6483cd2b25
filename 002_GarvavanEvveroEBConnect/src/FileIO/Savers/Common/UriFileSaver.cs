/*
 * Builds the URL settings file in one of two layouts chosen by the file type code. Code "01010002"
 * writes optional name, attribute and length header lines and then one data line of record type
 * and access method, using the info's delimiter and enclosure. Code "02010002" writes only the
 * access method on a single tab-separated, unquoted line. The text is Shift_JIS-encoded and passed
 * through ByteArrayToCryptData with the info's CryptMethod, so any other code still yields an
 * encrypted empty payload. Crypt errors become FileCryptException, others FileIOException.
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
    /// Class to create a URL setting file.
    /// </summary>
    internal class UriFileSaver : BaseFileSaver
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
                UriFileInfo info = (UriFileInfo)fileInfo;
                UriFileData data = info.FileData;

                if ("01010002".Equals(info.FileType))
                {
                    // create item record
                    string delimitar = FileIOConstants.F_EDIT_DELIMITER[(int)info.Delimiter];
                    string enclosureDbl = FileIOConstants.F_EDIT_ENCLOSURE[(int)info.DoubleQuotRequired];

                    // Each flag adds its header line independently, in the order name, attribute,
                    // length. A value Convert cannot read as bool ends in FileIOException.
                    bool nameRequired = System.Convert.ToBoolean(info.ItemNameRequired);
                    bool attributeRequired = System.Convert.ToBoolean(info.ItemAttributeRequired);
                    bool lengthRequired = System.Convert.ToBoolean(info.ItemLengthRequired);

                    if (nameRequired)
                    {
                        string temp = this.CreateRecordString(delimitar, enclosureDbl, "\r\n", data.ItemNameInfo);
                        strBuilder.Append(temp);
                    }

                    if (attributeRequired)
                    {
                        string temp = this.CreateRecordString(delimitar, enclosureDbl, "\r\n", data.ItemAttributeInfo);
                        strBuilder.Append(temp);
                    }

                    if (lengthRequired)
                    {
                        string temp = this.CreateRecordString(delimitar, enclosureDbl, "\r\n", data.ItemLengthInfo);
                        strBuilder.Append(temp);
                    }

                    // create data record
                    string temp2 = this.CreateRecordString(delimitar, enclosureDbl, "\r\n", data.ItemLengthInfo, new string[]
                    {
                        data.RecordType,
                        data.AccessMethod,
                    });
                    // The data line always follows whatever headers were written. It carries
                    // ItemLengthInfo along with its two values, even when the length header itself
                    // was not written.
                    strBuilder.Append(temp2);
                }
                else if ("02010002".Equals(info.FileType))
                {
                    // This layout ignores the info's Delimiter and DoubleQuotRequired settings and
                    // writes no header lines.
                    string delimitar = "\t";
                    string enclosureDbl = string.Empty;

                    string temp = this.CreateRecordString(delimitar, enclosureDbl, "\r\n", new string[]
                    {
                        data.AccessMethod,
                    });
                    strBuilder.Append(temp);
                }

                string outString = strBuilder.ToString();
                byte[] dataArray = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(outString);
                ret = ByteArrayToCryptData(info.CryptMethod, dataArray);
            }
            catch (CryptException cre)
            {
                // CryptException is caught ahead of the general handler so crypt failures keep
                // their distinct wrapper type.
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
