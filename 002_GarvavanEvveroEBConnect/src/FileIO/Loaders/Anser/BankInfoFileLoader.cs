/*
 * Reads a tab-separated Shift_JIS bank information file into a BankInfoFileData that holds one
 * bank detail record with its service records, plus groups of input items. Each line is dispatched
 * on its first field. Detail and service lines feed a BankInfoRecord, a line starting with "SVC"
 * opens a group header, and item lines collect under the latest header until the next header or
 * the end of the file closes the group. Field counts are minimums, and unknown or blank lines are
 * skipped. A missing detail line or an empty service list raises FileFormatException, and other
 * failures become FileIOException.
 */
using System;
using System.Collections;
using System.IO;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Anser
{
    /// <summary>金融機関対応情報ファイル ローダークラス</summary>
    /// <remarks>
    /// _BIZ.dat
    /// </remarks>
    class BankInfoFileLoader : BaseFileLoader
    {
        /// <summary>
        /// Minimum field counts per record type. Each equals the highest index read for that type
        /// plus one, so longer lines still pass and their extra fields are ignored.
        /// </summary>
        const int BANK_RECORD_LENGTH = 20;
        const int SERVICE_RECORD_LENGTH = 2;
        const int INPUT_HEADER_RECORD_LENGTH = 2;
        const int INPUT_ITEM_RECORD_LENGTH = 7;

        /// <summary>
        /// Field positions in a bank detail line; index 0 holds the record type in every record
        /// type.
        /// </summary>
        const int REC_IDX_RECORD_TYPE = 0;
        const int REC_IDX_BANK_CD = 1;
        const int REC_IDX_BANK_NAME = 2;
        const int REC_IDX_MEDIA_TYPE = 3;
        const int REC_IDX_USER_TYPE = 4;
        const int REC_IDX_TRADE_NO_LENGTH = 5;
        const int REC_IDX_TRADE_NO_ALPHABET_USE = 6;
        const int REC_IDX_ACCEPT_NO_LENGTH = 7;
        const int REC_IDX_TO_NO_LENGTH = 8;
        const int REC_IDX_EDISC71 = 9;
        const int REC_IDX_EDISC74 = 10;
        const int REC_IDX_EDISC75 = 11;
        const int REC_IDX_EDISC76 = 12;
        const int REC_IDX_EDISC77 = 13;
        const int REC_IDX_EDISC78 = 14;
        const int REC_IDX_EDISC86 = 15;
        const int REC_IDX_SERVICE_NAME = 16;
        const int REC_IDX_USER_TYPE_MULTI_TRANSFER = 17;
        const int REC_IDX_MULTI_TRANSFER_HOLD_USE = 18;
        const int REC_IDX_MULTI_TRANSFER_DATA_CODE_USE = 19;

        /// <summary>
        /// Service lines and header lines both carry their second value at index 1.
        /// </summary>
        const int REC_IDX_BIZ_ID_SERVICE = 1;
        const int REC_IDX_BIZ_ID_HAEDER = 1;

        /// <summary>
        /// Field positions in an input-item line; indices 3 and 4 are the two length fields parsed
        /// as Int16.
        /// </summary>
        const int REC_IDX_NAME = 1;
        const int REC_IDX_ATTRIBUTE = 2;
        const int REC_IDX_MIN_LENGTH = 3;
        const int REC_IDX_MAX_LENGTH = 4;
        const int REC_IDX_PWD_MASK_WORD = 5;
        const int REC_IDX_EDIT_METHOD = 6;

        /// <summary>
        /// Matches the single element that Split returns for an empty line.
        /// </summary>
        const string EMPTY = "";

        /// <summary>ファイルを読み込み、FileDataオブジェクトに変換して返す。</summary>
        /// <param name="byteArray">バイト配列</param>
        /// <returns>FileData</returns>
        protected override IFileData ConvertToFileData(byte[] byteArray)
        {
            BankInfoFileData resultFileData = null;

            try
            {
                // Both stay null for empty input, which gives BankInfoFileData(null, null) without
                // running the required-record check.
                BankInfoRecord bankInfoRecord = null;
                BankInputItemRecord[] bankInputItemRecords = null;

                if (0 < byteArray.Length)
                {
                    using (var byteStream = new MemoryStream(byteArray))
                    using (var reader = new StreamReader(byteStream, CommonConstants.ENCODING_SHIFT_JIS))
                    {
                        // The last detail line wins: each one replaces the previous value, and
                        // null after the loop means the file had none.
                        BankDetailRecord bankDetailRecord = null;

                        ArrayList serviceRecordList = new ArrayList();

                        // Header of the group being filled; it stays null until the first "SVC"
                        // line.
                        BankInputItemHeaderRecord nowHeader = null;

                        // Items of the current group, flushed into inputItemRecordList as one
                        // BankInputItemRecord whenever a group closes.
                        ArrayList bankInputItemDataList = new ArrayList();
                        ArrayList inputItemRecordList   = new ArrayList();

                        while (0 <= reader.Peek())
                        {
                            string line = reader.ReadLine();
                            // A plain tab split always returns at least one element, so values[0]
                            // is safe even for an empty line.
                            string[] values = line.Split('\t');

                            switch (values[0])
                            {
                                case BankDetailRecord.RECORD_TYPE:
                                    // At least 20 fields are required; a shorter detail line fails
                                    // the file.
                                    if (BANK_RECORD_LENGTH <= values.Length)
                                    {
                                        // A field that fails the Number check becomes "0", so
                                        // Int16.Parse yields 0. A numeric value outside -32768 to
                                        // 32767 still makes Int16.Parse throw OverflowException,
                                        // which ends up as FileIOException.
                                        if (!DataUtilities.IsValidDataAttr(values[REC_IDX_TRADE_NO_LENGTH], DataAttributeTypes.Number))
                                        {
                                            values[REC_IDX_TRADE_NO_LENGTH] = "0";
                                        }

                                        if (!DataUtilities.IsValidDataAttr(values[REC_IDX_ACCEPT_NO_LENGTH], DataAttributeTypes.Number))
                                        {
                                            values[REC_IDX_ACCEPT_NO_LENGTH] = "0";
                                        }

                                        bankDetailRecord = new BankDetailRecord(
                                            values[REC_IDX_RECORD_TYPE],
                                            values[REC_IDX_BANK_CD],
                                            values[REC_IDX_BANK_NAME],
                                            values[REC_IDX_MEDIA_TYPE],
                                            values[REC_IDX_USER_TYPE],
                                            Int16.Parse(values[REC_IDX_TRADE_NO_LENGTH]),
                                            values[REC_IDX_TRADE_NO_ALPHABET_USE],
                                            Int16.Parse(values[REC_IDX_ACCEPT_NO_LENGTH]),
                                            values[REC_IDX_TO_NO_LENGTH],
                                            values[REC_IDX_EDISC71],
                                            values[REC_IDX_EDISC74],
                                            values[REC_IDX_EDISC75],
                                            values[REC_IDX_EDISC76],
                                            values[REC_IDX_EDISC77],
                                            values[REC_IDX_EDISC78],
                                            values[REC_IDX_EDISC86],
                                            values[REC_IDX_SERVICE_NAME],
                                            values[REC_IDX_USER_TYPE_MULTI_TRANSFER],
                                            values[REC_IDX_MULTI_TRANSFER_HOLD_USE],
                                            values[REC_IDX_MULTI_TRANSFER_DATA_CODE_USE]
                                            );
                                    }
                                    else
                                    {
                                        throw new FileFormatException(fileInfo.FileType);
                                    }

                                    break;

                                case BankServiceRecord.RECORD_TYPE:
                                    // Each service line adds one entry, and at least one is
                                    // required after the loop.
                                    if (SERVICE_RECORD_LENGTH <= values.Length)
                                    {
                                        BankServiceRecord serviceRecord = new BankServiceRecord(
                                            values[REC_IDX_RECORD_TYPE],
                                            values[REC_IDX_BIZ_ID_SERVICE]);
                                        serviceRecordList.Add(serviceRecord);
                                    }
                                    else
                                    {
                                        throw new FileFormatException(fileInfo.FileType);
                                    }

                                    break;

                                case "SVC":
                                    // A new header closes the previous group first. For the lines
                                    // SVC A, item x, item y, SVC B, item z, the result is A with
                                    // [x, y] and B with [z].
                                    if (INPUT_HEADER_RECORD_LENGTH <= values.Length)
                                    {
                                        if (null != nowHeader)
                                        {
                                            BankInputItemDataRecord[] records = (BankInputItemDataRecord[])bankInputItemDataList.ToArray(typeof(BankInputItemDataRecord));
                                            var inputItemRecord = new BankInputItemRecord(nowHeader, records);
                                            inputItemRecordList.Add(inputItemRecord);

                                            // Clearing after the copy keeps the closed group's
                                            // items out of the next group.
                                            bankInputItemDataList.Clear();
                                        }
                                        // The new header becomes the current group even if no
                                        // items follow; such a group gets a zero-length item
                                        // array.
                                        nowHeader = new BankInputItemHeaderRecord (
                                            values[REC_IDX_RECORD_TYPE],
                                            values[REC_IDX_BIZ_ID_HAEDER]
                                            );
                                    }
                                    else
                                    {
                                        throw new FileFormatException(fileInfo.FileType);
                                    }

                                    break;

                                case BankInputItemDataRecord.RECORD_TYPE:
                                    if (INPUT_ITEM_RECORD_LENGTH <= values.Length)
                                    {
                                        // The minimum and maximum length fields are coerced the
                                        // same way as on the detail line before Int16.Parse.
                                        if (!DataUtilities.IsValidDataAttr(values[REC_IDX_MIN_LENGTH], DataAttributeTypes.Number))
                                        {
                                            values[REC_IDX_MIN_LENGTH] = "0";
                                        }
                                        if (!DataUtilities.IsValidDataAttr(values[REC_IDX_MAX_LENGTH], DataAttributeTypes.Number))
                                        {
                                            values[REC_IDX_MAX_LENGTH] = "0";
                                        }

                                        BankInputItemDataRecord rec = new BankInputItemDataRecord (
                                            values[REC_IDX_RECORD_TYPE],
                                            values[REC_IDX_NAME],
                                            values[REC_IDX_ATTRIBUTE],
                                            Int16.Parse(values[REC_IDX_MIN_LENGTH]),
                                            Int16.Parse(values[REC_IDX_MAX_LENGTH]),
                                            values[REC_IDX_PWD_MASK_WORD],
                                            values[REC_IDX_EDIT_METHOD]
                                            );
                                        // The item joins the current group and becomes part of a
                                        // BankInputItemRecord only when the next "SVC" line or the
                                        // end of the file closes that group.
                                        bankInputItemDataList.Add(rec);
                                    }
                                    else
                                    {
                                        throw new FileFormatException(fileInfo.FileType);
                                    }

                                    break;

                                case EMPTY:
                                    // 空行の後の改行が来るので、スルーする
                                    continue;

                                default:
                                    // その他のレコードは読み飛ばす
                                    break;
                            }
                        }

                        // Closes the last group, because no following header flushes it.
                        if (null != nowHeader)
                        {
                            BankInputItemDataRecord[] dataRecords = (BankInputItemDataRecord[])bankInputItemDataList.ToArray(typeof(BankInputItemDataRecord));
                            var recs = new BankInputItemRecord(nowHeader, dataRecords);
                            inputItemRecordList.Add(recs);
                        }

                        var serviceRecords = (BankServiceRecord[])serviceRecordList.ToArray(typeof(BankServiceRecord));
                        // The check runs only after every line is read, so detail and service
                        // lines may appear in any order, but each is still required.
                        if ((null == bankDetailRecord) || (0 == serviceRecords.Length))
                        {
                            throw new FileFormatException(fileInfo.FileType);
                        }
                        bankInfoRecord = new BankInfoRecord(
                            bankDetailRecord,
                            serviceRecords);

                        // Groups keep file order; with no "SVC" lines this is a zero-length array.
                        bankInputItemRecords = (BankInputItemRecord[])inputItemRecordList.ToArray(typeof(BankInputItemRecord));
                    }
                }
                resultFileData = new BankInfoFileData(bankInfoRecord, bankInputItemRecords);
            }
            catch (FileFormatException e)
            {
                // Because this handler comes before the general one, format errors are passed on
                // unchanged instead of being wrapped.
                throw e;
            }
            catch (Exception e)
            {
                // Other failures, such as an Int16 overflow or a record constructor exception, are
                // wrapped with the file type.
                throw new FileIOException(fileInfo.FileType, e);
            }

            return resultFileData;
        }
    }
}
