/*
 * Parses a Shift_JIS, line-oriented balance file into a BalanceFileData that holds one
 * BalanceRecord per listing line. ConvertToFileData overrides the base loader's conversion hook
 * and receives the raw bytes. It splits each line with SplitRecordString and requires exactly 33
 * fields. It skips item-name, attribute and length lines and rejects any other record type. Format
 * errors reach the caller as FileFormatException, and every other failure is wrapped in
 * FileIOException with the file type from the inherited fileInfo.
 */
using System;
using System.Collections;
using System.IO;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Anser
{
    /// <summary>残高照会情報明細ファイル ローダークラス</summary>
    class BalanceFileLoader : BaseFileLoader
    {
        /// <summary>
        /// Every line must split into exactly this many fields, one per REC_IDX_ constant (indices
        /// 0 to 32), so each index below is in range once the length check passes.
        /// </summary>
        const int RECORD_LENGTH = 33;

        /// <summary>
        /// Field positions within a split line, passed to the BalanceRecord constructor in this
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
        const int REC_IDX_ACCOUNT_SUB_NO = 11;
        const int REC_IDX_NOW_MONTH = 12;
        const int REC_IDX_NOW_DAY = 13;
        const int REC_IDX_NOW_BALANCE_TYPE = 14;
        const int REC_IDX_NOW_BALANCE = 15;
        const int REC_IDX_NOW_SOLVENCY = 16;
        const int REC_IDX_NOW_CHECK = 17;
        const int REC_IDX_NOW_OTHER_CHECK = 18;
        const int REC_IDX_PRE_MONTH = 19;
        const int REC_IDX_PRE_DAY = 20;
        const int REC_IDX_PRE_BALANCE_TYPE = 21;
        const int REC_IDX_PRE_BALANCE = 22;
        const int REC_IDX_PRE_MON_MONTH = 23;
        const int REC_IDX_PRE_MON_BALANCE_TYPE = 24;
        const int REC_IDX_PRE_MON_BALANCE = 25;
        const int REC_IDX_BASE_MONTH = 26;
        const int REC_IDX_BASE_DAY = 27;
        const int REC_IDX_BASE_HOUR = 28;
        const int REC_IDX_BASE_MINUTE = 29;
        const int REC_IDX_OTHER_CHECK = 30;
        const int REC_IDX_FINISHING = 31;
        const int REC_IDX_FUND = 32;

        /// <summary>ファイルを読み込み、FileDataオブジェクトに変換して返す。</summary>
        /// <param name="byteArray">バイト配列</param>
        /// <returns>FileData</returns>
        protected override IFileData ConvertToFileData(byte[] byteArray)
        {
            BalanceFileData resultFileData = null;

            try
            {
                // Stays null when the input is empty, so an empty file produces BalanceFileData
                // built with null rather than with a zero-length array.
                BalanceRecord[] records = null;

                if (0 < byteArray.Length)
                {
                    // The stream and the reader are both disposed when the block ends, including
                    // when a line throws partway through the file.
                    using (var byteStream = new MemoryStream(byteArray))
                    using (var reader = new StreamReader(byteStream, CommonConstants.ENCODING_SHIFT_JIS))
                    {
                        ArrayList recordList = new ArrayList();

                        // Peek returns -1 at end of stream, so the loop reads line by line until
                        // all decoded text is consumed; ReadLine drops the line terminator.
                        while (0 <= reader.Peek())
                        {
                            string line = reader.ReadLine();
                            string[] values = SplitRecordString(line);

                            // The length check runs before any indexing, so values[0] and every
                            // REC_IDX_ lookup below is in range; a line with 32 or 34 fields fails
                            // the whole file.
                            if (RECORD_LENGTH != values.Length)
                            {
                                throw new FileFormatException(fileInfo.FileType);
                            }

                            switch (values[0])
                            {
                                // Header lines also need 33 fields, because the length check above
                                // runs before this switch.
                                case FileIOConstants.ITEM_NAME:
                                case FileIOConstants.ITEM_ATTRIBUTE:
                                case FileIOConstants.ITEM_LENGTH:
                                    // 「項目名称」「属性情報」「項目長」レコードは無視する。
                                    break;

                                // Only listing lines become data, and their fields pass through as
                                // strings in index order. A new field needs a new constant, a
                                // larger RECORD_LENGTH and a matching constructor argument.
                                case BalanceRecord.RECORD_TYPE_LISTING:
                                    BalanceRecord record = new BalanceRecord(
                                             values[REC_IDX_RECORD_TYPE]
                                            ,values[REC_IDX_MONTH]
                                            ,values[REC_IDX_DAY]
                                            ,values[REC_IDX_HOUR]
                                            ,values[REC_IDX_MINUTE]
                                            ,values[REC_IDX_CONTACT_NAME]
                                            ,values[REC_IDX_BANK_NAME]
                                            ,values[REC_IDX_BRANCH_NAME]
                                            ,values[REC_IDX_ACCOUNT_TITLE]
                                            ,values[REC_IDX_ACCOUNT_TYPE]
                                            ,values[REC_IDX_ACCOUNT_NO]
                                            ,values[REC_IDX_ACCOUNT_SUB_NO]
                                            ,values[REC_IDX_NOW_MONTH]
                                            ,values[REC_IDX_NOW_DAY]
                                            ,values[REC_IDX_NOW_BALANCE_TYPE]
                                            ,values[REC_IDX_NOW_BALANCE]
                                            ,values[REC_IDX_NOW_SOLVENCY]
                                            ,values[REC_IDX_NOW_CHECK]
                                            ,values[REC_IDX_NOW_OTHER_CHECK]
                                            ,values[REC_IDX_PRE_MONTH]
                                            ,values[REC_IDX_PRE_DAY]
                                            ,values[REC_IDX_PRE_BALANCE_TYPE]
                                            ,values[REC_IDX_PRE_BALANCE]
                                            ,values[REC_IDX_PRE_MON_MONTH]
                                            ,values[REC_IDX_PRE_MON_BALANCE_TYPE]
                                            ,values[REC_IDX_PRE_MON_BALANCE]
                                            ,values[REC_IDX_BASE_MONTH]
                                            ,values[REC_IDX_BASE_DAY]
                                            ,values[REC_IDX_BASE_HOUR]
                                            ,values[REC_IDX_BASE_MINUTE]
                                            ,values[REC_IDX_OTHER_CHECK]
                                            ,values[REC_IDX_FINISHING]
                                            ,values[REC_IDX_FUND]
                                        );

                                    recordList.Add(record);
                                    break;

                                // Any other first field, including an empty one, fails the whole
                                // file instead of being skipped.
                                default:
                                    throw new FileFormatException(fileInfo.FileType);
                            }
                        }

                        // ToArray with the element type gives a typed array; a file that holds
                        // only header lines yields a zero-length array, not null.
                        records = (BalanceRecord[])recordList.ToArray(typeof(BalanceRecord));
                    }
                }

                resultFileData = new BalanceFileData(records);
            }
            catch (FileFormatException e)
            {
                // Because this handler comes before the general one, format errors reach the
                // caller as FileFormatException instead of being wrapped as FileIOException.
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
