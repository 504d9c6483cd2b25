/*
 * Turns the list of available banks into Shift_JIS text and returns it with no encryption step.
 * Each bank yields one line of record type, bank code and bank name. That line is followed
 * directly by one line per opening-hours record for the same bank. All lines go through the base
 * class's CreateRecordString with the delimiter and enclosure chosen in the file info. Any
 * failure, including a failed cast of the file info, is rethrown as FileIOException carrying the
 * file type.
 */
using System;
using System.Text;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Common
{
    /// <summary>
    /// Class to create a list of available banks.
    /// </summary>
    internal class AvailableBankFileSaver : BaseFileSaver
    {
        protected override byte[] FileDataToByteArray(IFileInfo fileInfo)
        {
            byte[] ret = null;


            try
            {
                StringBuilder data = new StringBuilder();
                // The cast throws InvalidCastException for any other info type, which the catch
                // below wraps as FileIOException.
                AvailableBankFileInfo fileInfoAvailableBank = (AvailableBankFileInfo)fileInfo;
                AvailableBankFileData fileData = fileInfoAvailableBank.FileData;

                // The enum values index the delimiter and enclosure tables; a value past a table's
                // end throws and ends in FileIOException.
                string delimitar = FileIOConstants.F_EDIT_DELIMITER[(int)fileInfoAvailableBank.Delimiter];
                string enclosureDbl = FileIOConstants.F_EDIT_ENCLOSURE[(int)fileInfoAvailableBank.DoubleQuotRequired];

                // Create a string from an array of AvailableBankInfoRecord type objects.
                if (fileData.BankInfoRecord != null)
                {
                    // When BankInfoRecord is null this loop is skipped and an empty byte array is
                    // returned, not null.
                    for (int i = 0; i < fileData.BankInfoRecord.Length; i++)
                    {
                        // A null element or a null BankRecord throws NullReferenceException here
                        // or in the next statement, reported as FileIOException.
                        AvailableBankInfoRecord record = fileData.BankInfoRecord[i];

                        // Create a bank record string.
                        string tmp = this.CreateRecordString(delimitar, enclosureDbl, "\r\n", new string[]
                        {
                            record.BankRecord.RecordType,
                            record.BankRecord.BankCd,
                            record.BankRecord.BankName,
                        });
                        data.Append(tmp);

                        // Create an available bank time list record string.
                        if (record.TimeRecord != null)
                        {
                            // Time lines follow their own bank's line, so a bank with two time
                            // records gives three consecutive lines: bank, time, time. A null
                            // TimeRecord gives only the bank line.
                            foreach (AvailableBankTimeRecord time in record.TimeRecord)
                            {
                                tmp = this.CreateRecordString(delimitar, enclosureDbl, "\r\n", new string[]
                                {
                                time.RecordType,
                                time.MediaType,
                                time.OpenTime,
                                time.CloseTime,
                                time.OpenTimeSat,
                                time.CloseTimeSat,
                                time.OpenTimeSun,
                                time.CloseTimeSun,
                                time.OpenTimeHol,
                                time.CloseTimeHol,
                                time.OpenTimeEoy,
                                time.CloseTimeEoy,
                                });
                                data.Append(tmp);
                            }
                        }
                    }
                }

                string outString = data.ToString();
                // No CryptMethod step follows, so the encoded text is the returned file content as
                // is.
                ret = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(outString);
            }
            catch (Exception e)
            {
                throw new FileIOException(fileInfo.FileType, e);
            }

            return ret;
        }
    }
}
