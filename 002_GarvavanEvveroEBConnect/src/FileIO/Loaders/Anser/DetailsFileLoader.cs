/*
 * Turns a Shift_JIS details file into a DetailsFileData of DetailsRecord entries. Each line is
 * split with SplitRecordString and must yield exactly 30 fields. Listing, remark and total lines
 * become records in file order, while item-name, attribute and length lines are dropped. Any other
 * record type fails the whole file. Empty input produces DetailsFileData built with null records.
 * Format errors surface as FileFormatException, and other failures are wrapped in FileIOException.
 */
using System;
using System.Collections;
using System.IO;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Anser
{
    /// <summary>明細照会情報ファイル ローダークラス</summary>
    class DetailsFileLoader : BaseFileLoader
    {
        /// <summary>
        /// An exact count, one per REC_IDX_ constant (0 to 29), checked before values[0] or any
        /// other field is read.
        /// </summary>
        const int RECORD_LENGTH = 30;

        /// <summary>
        /// Field positions within a split line, passed to the DetailsRecord constructor in this
        /// same order.
        /// </summary>
        const int REC_IDX_RECORD_TYPE = 0;
        const int REC_IDX_MONTH = 1;
        const int REC_IDX_DAY = 2;
        const int REC_IDX_HOUR = 3;
        const int REC_IDX_MINUTE = 4;
        const int REC_IDX_CONTACT_NAME = 5;
        const int REC_IDX_BANK_NAME = 6;
        const int REC_IDX_BRANCH_NAME = 7;
        const int REC_IDX_ACCOUNT_TITLE = 8;
        const int REC_IDX_ACCOUNT_TYPE = 9;
        const int REC_IDX_ACCOUNT_NO = 10;
        const int REC_IDX_RESEND_FLAG = 11;
        const int REC_IDX_TRADE_NAME = 12;
        const int REC_IDX_TRADE_NO = 13;
        const int REC_IDX_CONDITION = 14;
        const int REC_IDX_HANDLE_MONTH = 15;
        const int REC_IDX_HANDLE_DAY = 16;
        const int REC_IDX_BASE_MONTH = 17;
        const int REC_IDX_BASE_DAY = 18;
        const int REC_IDX_AMOUNT = 19;
        const int REC_IDX_CHECK_TYPE = 20;
        const int REC_IDX_SUMMARY = 21;
        const int REC_IDX_POSTING_NUM = 22;
        const int REC_IDX_POSTING_NO = 23;
        const int REC_IDX_CONSUMER_NO = 24;
        const int REC_IDX_D_BANK_NAME = 25;
        const int REC_IDX_D_BRANCH_NAME = 26;
        const int REC_IDX_MSG = 27;
        const int REC_IDX_REMARK = 28;
        const int REC_IDX_NUM = 29;

        /// <summary>ファイルを読み込み、FileDataオブジェクトに変換して返す。</summary>
        /// <param name="byteArray">バイト配列</param>
        /// <returns>FileData</returns>
        protected override IFileData ConvertToFileData(byte[] byteArray)
        {
            DetailsFileData resultFileData = null;

            try
            {
                // Stays null when the input is empty, so DetailsFileData is built with null rather
                // than with a zero-length array.
                DetailsRecord[] records = null;

                if (0 < byteArray.Length)
                {
                    // The stream and the reader are both disposed when the block ends, including
                    // when a line throws partway through the file.
                    using (var byteStream = new MemoryStream(byteArray))
                    using (var reader = new StreamReader(byteStream, CommonConstants.ENCODING_SHIFT_JIS))
                    {
                        ArrayList recordList = new ArrayList();

                        // Peek returns -1 at end of stream, so the loop stops after the last line;
                        // ReadLine drops the line terminator.
                        while (0 <= reader.Peek())
                        {
                            string line = reader.ReadLine();
                            string[] values = SplitRecordString(line);

                            // A line with any other number of fields, including a blank one, fails
                            // the whole file.
                            if (RECORD_LENGTH != values.Length)
                            {
                                throw new FileFormatException(fileInfo.FileType);
                            }

                            switch (values[0])
                            {
                                // The three record types share one 30-field layout and go into the
                                // same list. The record type, kept as the first constructor
                                // argument, is the only thing that distinguishes them here.
                                case DetailsRecord.RECORD_TYPE_LISTING:
                                case DetailsRecord.RECORD_TYPE_REMARK:
                                case DetailsRecord.RECORD_TYPE_TOTAL:
                                    DetailsRecord record = new DetailsRecord(
                                        values[REC_IDX_RECORD_TYPE],
                                        values[REC_IDX_MONTH],
                                        values[REC_IDX_DAY],
                                        values[REC_IDX_HOUR],
                                        values[REC_IDX_MINUTE],
                                        values[REC_IDX_CONTACT_NAME],
                                        values[REC_IDX_BANK_NAME],
                                        values[REC_IDX_BRANCH_NAME],
                                        values[REC_IDX_ACCOUNT_TITLE],
                                        values[REC_IDX_ACCOUNT_TYPE],
                                        values[REC_IDX_ACCOUNT_NO],
                                        values[REC_IDX_RESEND_FLAG],
                                        values[REC_IDX_TRADE_NAME],
                                        values[REC_IDX_TRADE_NO],
                                        values[REC_IDX_CONDITION],
                                        values[REC_IDX_HANDLE_MONTH],
                                        values[REC_IDX_HANDLE_DAY],
                                        values[REC_IDX_BASE_MONTH],
                                        values[REC_IDX_BASE_DAY],
                                        values[REC_IDX_AMOUNT],
                                        values[REC_IDX_CHECK_TYPE],
                                        values[REC_IDX_SUMMARY],
                                        values[REC_IDX_POSTING_NUM],
                                        values[REC_IDX_POSTING_NO],
                                        values[REC_IDX_CONSUMER_NO],
                                        values[REC_IDX_D_BANK_NAME],
                                        values[REC_IDX_D_BRANCH_NAME],
                                        values[REC_IDX_MSG],
                                        values[REC_IDX_REMARK],
                                        values[REC_IDX_NUM]
                                    );

                                    recordList.Add(record);
                                    break;

                                // Header lines still need 30 fields, because the length check runs
                                // before this switch.
                                case FileIOConstants.ITEM_NAME:
                                case FileIOConstants.ITEM_ATTRIBUTE:
                                case FileIOConstants.ITEM_LENGTH:
                                    // 「項目名称」「属性情報」「項目長」レコードは無視する。
                                    break;

                                // Unknown record types fail the file rather than being skipped.
                                default:
                                    throw new FileFormatException(fileInfo.FileType);

                            }
                        }

                        // Gives a typed array in file order; a file that holds only header lines
                        // yields a zero-length array, not null.
                        records = (DetailsRecord[])recordList.ToArray(typeof(DetailsRecord));
                    }
                }

                resultFileData = new DetailsFileData(records);
            }
            catch (FileFormatException e)
            {
                // Because this handler comes before the general one, format errors are passed on
                // unchanged instead of being wrapped as FileIOException.
                throw e;
            }
            catch (Exception e)
            {
                // Any other exception, for example from SplitRecordString or the record
                // constructor, is wrapped together with the file type.
                throw new FileIOException(fileInfo.FileType, e);
            }

            return resultFileData;
        }
    }
}
