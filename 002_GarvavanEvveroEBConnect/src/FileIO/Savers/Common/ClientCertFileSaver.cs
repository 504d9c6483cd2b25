/*
 * Builds the client certificate file in one of two layouts picked by the file type code, then
 * Shift_JIS-encodes it and passes it through ByteArrayToCryptData with the info's CryptMethod.
 * Code "01010004" writes optional name, attribute and length header lines, followed by one data
 * line of the record type and every serial number. Code "02010003" writes a single tab-separated
 * line of serial number and message output timing pairs. Any other code produces empty text that
 * still goes through the crypt step. Crypt failures surface as FileCryptException, all others as
 * FileIOException.
 */
using System.Collections;
using System.Text;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Common
{
    /// <summary>
    /// Class to create a Client Cert List file.
    /// </summary>
    internal class ClientCertFileSaver : BaseFileSaver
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
                ClientCertFileInfo info = (ClientCertFileInfo)fileInfo;
                ClientCertFileData data = info.FileData;

                if ("01010004".Equals(info.FileType))
                {
                    // create item record
                    string delimitar = FileIOConstants.F_EDIT_DELIMITER[(int)info.Delimiter];
                    string enclosureDbl = FileIOConstants.F_EDIT_ENCLOSURE[(int)info.DoubleQuotRequired];

                    // Each flag independently adds one header line, in the fixed order name,
                    // attribute, length. A value Convert cannot read as bool throws and ends in
                    // FileIOException.
                    bool nameRequired = System.Convert.ToBoolean(info.ItemNameRequired);
                    bool attributeRequired = System.Convert.ToBoolean(info.ItemAttributeRequired);
                    bool lengthRequired = System.Convert.ToBoolean(info.ItemLengthRequired);

                    string temp = string.Empty;

                    if (nameRequired)
                    {
                        temp = this.CreateRecordString(delimitar, enclosureDbl, "\r\n", data.ItemNameInfo);
                        strBuilder.Append(temp);
                    }

                    if (attributeRequired)
                    {
                        temp = this.CreateRecordString(delimitar, enclosureDbl, "\r\n", data.ItemAttributeInfo);
                        strBuilder.Append(temp);
                    }

                    if (lengthRequired)
                    {
                        temp = this.CreateRecordString(delimitar, enclosureDbl, "\r\n", data.ItemLengthInfo);
                        strBuilder.Append(temp);
                    }

                    // create data record
                    ArrayList arrayList = new ArrayList();
                    // The data line is RecordType followed by every SerialNo entry, so "R" with
                    // {"S1","S2"} gives {"R","S1","S2"}. A null SerialNo makes AddRange throw.
                    arrayList.Add(data.RecordType);
                    arrayList.AddRange(data.SerialNo);
                    string[] recordValue = (string[])arrayList.ToArray(typeof(string));

                    // This overload also receives ItemLengthInfo, the same array the length header
                    // line uses, whether or not that header was written.
                    temp = this.CreateRecordString(delimitar, enclosureDbl, "\r\n", data.ItemLengthInfo, recordValue);
                    strBuilder.Append(temp);
                }
                else if ("02010003".Equals(info.FileType))
                {
                    // This layout ignores the info's Delimiter and DoubleQuotRequired settings:
                    // tab-separated, no enclosure.
                    string delimitar = "\t";
                    string enclosureDbl = string.Empty;

                    // Serial numbers and timings are interleaved pairwise, so SerialNo {"A","B"}
                    // with timings printing as "1" and "2" yields {"A","1","B","2"}. A timings
                    // array shorter than SerialNo throws IndexOutOfRangeException inside the loop.
                    string[] recordValues = new string[data.SerialNo.Length + data.MessageOutputTiming.Length];
                    int index = 0;
                    for (int i = 0; i < data.SerialNo.Length; i++)
                    {
                        recordValues[index++] = data.SerialNo[i];
                        recordValues[index++] = data.MessageOutputTiming[i].ToString();
                    }

                    string tmp = this.CreateRecordString(delimitar, enclosureDbl, "\r\n", recordValues);
                    strBuilder.Append(tmp);
                }

                string outString = strBuilder.ToString();
                byte[] dataArray = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(outString);
                ret = ByteArrayToCryptData(info.CryptMethod, dataArray);
            }
            catch (CryptException cre)
            {
                // CryptException is caught before the general handler so crypt failures keep their
                // own wrapper type.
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
