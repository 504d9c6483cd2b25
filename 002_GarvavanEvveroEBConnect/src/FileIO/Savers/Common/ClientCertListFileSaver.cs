/*
 * Writes the client certificate list as Shift_JIS text with no encryption step. Up to three header
 * lines (item names, attributes, lengths) are emitted according to the info's flags. Then comes
 * one data line per certificate record, with nine fields from record type through certificate
 * update start date. The delimiter and enclosure come from the info's settings and are shared by
 * header and data lines. All exceptions, including a failed cast, are wrapped in FileIOException.
 */
using System.Text;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Common
{
    /// <summary>
    /// Class to create a client certificate list.
    /// </summary>
    internal class ClientCertListFileSaver : BaseFileSaver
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
                ClientCertListFileInfo info = (ClientCertListFileInfo)fileInfo;
                ClientCertListFileData data = info.FileData;

                // Create item record
                string delimitar = FileIOConstants.F_EDIT_DELIMITER[(int)info.Delimiter];
                string enclosureDbl = FileIOConstants.F_EDIT_ENCLOSURE[(int)info.DoubleQuotRequired];

                // Header lines are independent: any combination of the three flags may be set, and
                // with none set the file starts directly with data lines. A value Convert cannot
                // read as bool ends in FileIOException.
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

                // Create a data record string.
                if (data.Record != null)
                {
                    // A null Record list leaves only the header lines; with no flags set as well,
                    // the result is an empty byte array. ItemLengthInfo is passed with every
                    // record, whether or not the length header was written.
                    foreach (ClientCertListRecord record in data.Record)
                    {
                        // A null element in Record throws NullReferenceException here, reported as
                        // FileIOException.
                        string temp = this.CreateRecordString(delimitar, enclosureDbl, "\r\n", data.ItemLengthInfo, new string[]
                        {
                            record.RecordType,
                            record.Nickname,
                            record.CorpID,
                            record.CertID,
                            record.SerialNo,
                            record.ValidityPeriodNotBefore,
                            record.ValidityPeriodNotAfter,
                            record.ServiceEndDate,
                            record.CertUpdatableStartDate,
                        });
                        strBuilder.Append(temp);
                    }
                }

                string outString = strBuilder.ToString();
                // The result is the plain Shift_JIS bytes; no CryptMethod is applied.
                ret = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(outString);
            }
            catch (System.Exception e)
            {
                throw new FileIOException(fileInfo.FileType, e);
            }

            return ret;
        }
    }
}
