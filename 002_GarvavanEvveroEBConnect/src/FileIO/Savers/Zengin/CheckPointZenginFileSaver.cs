/*
 * Writes connection point records as bytes rather than text, because CenterCd is already a byte
 * array and is copied in as is, while the other fields are Shift_JIS-encoded. File type "01030005"
 * uses the info's delimiter and enclosure, writes nine fields starting with the record type, and
 * leaves out "CPLZ" bank records. File type "02030001" uses an unquoted tab layout of eight fields
 * without the record type and keeps every record. CreateRecord joins one record's fields, each
 * line is followed by CRLF, and the whole result goes through ByteArrayToCryptData with the info's
 * CryptMethod.
 */
using System.Collections.Generic;
using System.Text;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Zengin;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Zengin
{
    /// <summary>
    /// Class to create a connection point information file in Zengin General format.
    /// </summary>
    internal class CheckPointZenginFileSaver : BaseFileSaver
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
                List<byte> byteList = new List<byte>();
                CheckPointZenginFileInfo info = (CheckPointZenginFileInfo)fileInfo;
                CheckPointZenginFileData data = info.FileData;

                if (data.Record != null)
                {
                    Encoding encoding = CommonConstants.ENCODING_SHIFT_JIS;

                    byte[] crlf = encoding.GetBytes("\r\n");
                    // Empty arrays are the defaults so that the tab layout, which never sets an
                    // enclosure, writes fields unquoted. For any other file type nothing is
                    // written and an empty payload is encrypted.
                    byte[] itemEnclosure = new byte[0];
                    byte[] itemDelimiter = new byte[0];

                    if ("01030005".Equals(info.FileType))
                    {
                        // Set delimiter
                        itemEnclosure = encoding.GetBytes(FileIOConstants.F_EDIT_ENCLOSURE[(int)info.DoubleQuotRequired]);
                        itemDelimiter = encoding.GetBytes(FileIOConstants.F_EDIT_DELIMITER[(int)info.Delimiter]);

                        // Create a connection point record list.
                        foreach (CheckPointZenginRecord record in data.Record)
                        {
                            // Skip records whose bank code is the "any bank" code
                            if (!"CPLZ".Equals(record.BankCd))
                            {
                                // A null string field makes GetBytes throw ArgumentNullException,
                                // and a null CenterCd makes AddRange throw inside CreateRecord;
                                // both end as FileIOException.
                                byte[] line = this.CreateRecord(itemEnclosure, itemDelimiter, new byte[][]
                                {
                                    encoding.GetBytes(record.RecordType),
                                    encoding.GetBytes(record.BankCd),
                                    record.CenterCd,
                                    encoding.GetBytes(record.ServiceCd),
                                    encoding.GetBytes(record.CheckPointData),
                                    encoding.GetBytes(record.AccessPointTel),
                                    encoding.GetBytes(record.AccessPointAddress),
                                    encoding.GetBytes(record.RecordId),
                                    encoding.GetBytes(record.RecordLength),
                                });

                                // CRLF is appended here rather than in CreateRecord, so every
                                // line, including the last, ends with CRLF.
                                byteList.AddRange(line);
                                byteList.AddRange(crlf);
                            }
                        }
                    }
                    else if
                        ("02030001".Equals(info.FileType))
                    {
                        // Set delimiter
                        itemDelimiter = encoding.GetBytes("\t");

                        // Create a connection point information record list
                        foreach (CheckPointZenginRecord record in data.Record)
                        {
                            // Unlike the other layout, no bank code is filtered out and RecordType
                            // is omitted, so each line starts at the bank code.
                            byte[] line = this.CreateRecord(itemEnclosure, itemDelimiter, new byte[][]
                            {
                               encoding.GetBytes(record.BankCd),
                               record.CenterCd,
                               encoding.GetBytes(record.ServiceCd),
                               encoding.GetBytes(record.CheckPointData),
                               encoding.GetBytes(record.AccessPointTel),
                               encoding.GetBytes(record.AccessPointAddress),
                               encoding.GetBytes(record.RecordId),
                               encoding.GetBytes(record.RecordLength),
                            });

                            byteList.AddRange(line);
                            byteList.AddRange(crlf);
                        }
                    }
                }

                // With a null Record list byteList stays empty, and the empty array still goes
                // through the crypt step.
                byte[] dataArray = byteList.ToArray();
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

        /// <summary>
        /// Joins fields by writing enclosure, item, enclosure and delimiter for each one, then
        /// drops the final delimiter. With enclosure " and delimiter ",", items "01" and "A" give
        /// "01","A", before trimming and "01","A" after. Zero items give an empty list, which the
        /// length check leaves untouched.
        /// </summary>
        private byte[] CreateRecord(byte[] itemEnclosure, byte[] itemDelimiter, params byte[][] items)
        {
            List<byte> list = new List<byte>();

            foreach (byte[] item in items)
            {
                list.AddRange(itemEnclosure);
                list.AddRange(item);
                list.AddRange(itemEnclosure);
                list.AddRange(itemDelimiter);
            }

            // Trimming happens only when the list is longer than the delimiter; an empty delimiter
            // makes the removal a no-op. Item bytes are not escaped, so an enclosure byte inside
            // an item is written as is.
            if (itemDelimiter.Length < list.Count)
            {
                list.RemoveRange(
                    list.Count - itemDelimiter.Length,
                    itemDelimiter.Length);
            }

            return list.ToArray();
        }
    }
}
