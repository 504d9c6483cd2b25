/*
 * Serialises a FundTransferFileInfo and its FundTransferFileData into encoded bytes for a fund
 * transfer answer file. The info's ItemEditPattern picks one of three 38-entry flag tables, which
 * is copied and passed with the header rows and every data row; with pattern None the flags are
 * null. Header rows are written unless FileMode is the append mode, followed by one 38-column row
 * per FundTransferRecord. For file type "01021003" only, a trailing input control row is added,
 * built from the record type, the choices info and any input item values. The text is encoded in
 * one step, and failures are rethrown as FileIOException carrying the file type.
 */
using System;
using System.Collections;
using System.Text;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Anser
{
    /// <summary>
    /// 資金移動回答ファイルを保存するクラス
    /// </summary>
    internal class FundTransferFileSaver : BaseFileSaver
    {
        /// <summary>
        /// Size of the working flag array. It equals the number of values in each data row below
        /// (38), so the three tables and the record array must keep this length together.
        /// </summary>
        private const int ITEM_EDIT_PATTERN_LENGTH = 38;

        /// <summary>
        /// Pattern 1 holds StringEmpty only at entry 37, which lines up with Msg in the record
        /// array; every other entry is None.
        /// </summary>
        private static readonly ItemEditFlags[] ITEM_EDIT_PATTERN1 =
        {
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,//10
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,//20
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,//30
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.None
        };

        /// <summary>
        /// Pattern 2 holds StringEmpty at entries 4–6 (Hour, Minute, ContactName), 8–12 (BranchName
        /// through TransferType), 21–25 (ToName through ToAccountNo), 27–31 (DepositNum through
        /// Fee) and 37 (Msg), counting from 1.
        /// </summary>
        private static readonly ItemEditFlags[] ITEM_EDIT_PATTERN2 =
        {
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.None ,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.StringEmpty,//20
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.None ,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,//30
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.None ,
        };

        /// <summary>
        /// Pattern 3 holds StringEmpty at entries 4–6, 8–12 and 37, which is pattern 2 without its
        /// destination and amount groups.
        /// </summary>
        private static readonly ItemEditFlags[] ITEM_EDIT_PATTERN3 =
        {
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.None ,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,//20
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,//30
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.None ,
            ItemEditFlags.StringEmpty,
            ItemEditFlags.None
        };

        /// <summary>
        /// ファイル更新データをバイトデータに変換する。
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        protected override byte[] FileDataToByteArray(IFileInfo fileInfo)
        {

            // Stays null until encoding succeeds at the end of the try block.
            byte[] fileBinary = null;

            try
            {
                StringBuilder buff = new StringBuilder();
                // A fileInfo of another type fails this cast, and the catch below reports it as
                // FileIOException.
                FundTransferFileInfo FundTransferFileInfo = (FundTransferFileInfo)fileInfo;

                // フォーマット
                FundTransferFileData FundTransferFileData = (FundTransferFileData)FundTransferFileInfo.FileData;

                // The enum settings are cast to int and index the constant tables; an out-of-range
                // value throws and is rewrapped.
                String delimiter = FileIOConstants.F_EDIT_DELIMITER[(int)FundTransferFileInfo.Delimiter];
                String enclosureChar = FileIOConstants.F_EDIT_ENCLOSURE[(int)FundTransferFileInfo.DoubleQuotRequired];

                // Convert.ToBoolean runs before the FileMode check, so an unconvertible header
                // setting throws even when no header row will be written.
                bool isRequiredItemName = Convert.ToBoolean(FundTransferFileInfo.ItemNameRequired);
                bool isRequiredItemAttribute = Convert.ToBoolean(FundTransferFileInfo.ItemAttributeRequired);
                bool isRequiredItemLength = Convert.ToBoolean(FundTransferFileInfo.ItemLengthRequired);

                ItemEditFlags[] itemEditFlags = null;
                // Any pattern other than None and the three handled here falls through the
                // switch and leaves an all-None array (None being the default enum value), which
                // is not the same as passing null.
                if(FundTransferFileInfo.ItemEditPattern != ItemEditPattern.None)
                {
                    // クローン生成
                    itemEditFlags = new ItemEditFlags[ITEM_EDIT_PATTERN_LENGTH];

                    // CopyTo fills the fresh array from the chosen static table, so the tables
                    // themselves are never passed on. A source table longer than
                    // ITEM_EDIT_PATTERN_LENGTH would make CopyTo throw.
                    switch(FundTransferFileInfo.ItemEditPattern)
                    {
                        case ItemEditPattern.Pattern1 :
                            ITEM_EDIT_PATTERN1.CopyTo(itemEditFlags, 0);
                            break;

                        case ItemEditPattern.Pattern2 :
                            ITEM_EDIT_PATTERN2.CopyTo(itemEditFlags, 0);
                            break;

                        case ItemEditPattern.Pattern3 :
                            ITEM_EDIT_PATTERN3.CopyTo(itemEditFlags, 0);
                            break;
                    }
                }


                // In append mode no header rows are written, so the new rows follow an existing
                // file without a second header block. When headers are written, they get the same
                // flags as the data rows.
                if (FundTransferFileInfo.FileMode != FileIOConstants.F_OUTPUT_MODE_APPEND)
                {
                    if (isRequiredItemName)
                    {
                        String strItemNameRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            itemEditFlags,
                            FundTransferFileData.ItemNameInfo); // ソースはコレクション

                        buff.Append(strItemNameRecord);
                    }

                    if (isRequiredItemAttribute)
                    {
                        String strItemAttributeRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            itemEditFlags,
                            FundTransferFileData.ItemAttributeInfo); // ソースはコレクション
    
                        buff.Append(strItemAttributeRecord);
                    }

                    if (isRequiredItemLength)
                    {
                        String strItemLengthRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            itemEditFlags,
                            FundTransferFileData.ItemLengthInfo); // ソースはコレクション

                        buff.Append(strItemLengthRecord);
                    }
                }

                // A null FundTransferRecord collection writes no data rows, but the input control
                // row below can still be written.
                if (FundTransferFileData.FundTransferRecord != null)
                {
                    // Column order must match the flag tables entry by entry. Month, Day, Hour,
                    // Minute, AppointMonth, AppointDay, DepositNum, Amount, Fee and the tax and
                    // interest fields go through ConvertNumericString, and the rest are passed
                    // unchanged.
                    foreach (FundTransferRecord record in FundTransferFileData.FundTransferRecord)
                    {
                        // データレコードを文字列化する
                        String strRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            FundTransferFileData.ItemLengthInfo, // ソースはコレクション
                            itemEditFlags,
                            new string[] {
                                            record.RecordType,
                                            DataUtilities.ConvertNumericString(record.Month),
                                            DataUtilities.ConvertNumericString(record.Day),
                                            DataUtilities.ConvertNumericString(record.Hour),
                                            DataUtilities.ConvertNumericString(record.Minute),
                                            record.ContactName,
                                            record.BankName,
                                            record.BranchName,
                                            record.AccountTitle,
                                            record.AccountType,
                                            record.AccountNo,
                                            record.TransferType,
                                            record.AcceptNoMonth,
                                            record.AcceptNoDay,
                                            record.AcceptNo,
                                            record.Status,
                                            record.Condition,
                                            record.AcceptType,
                                            DataUtilities.ConvertNumericString(record.AppointMonth),
                                            DataUtilities.ConvertNumericString(record.AppointDay),
                                            record.ToName,
                                            record.ToBankName,
                                            record.ToBranchName,
                                            record.ToAccountType,
                                            record.ToAccountNo,
                                            record.DepositNo,
                                            DataUtilities.ConvertNumericString(record.DepositNum),
                                            record.AmountType,
                                            DataUtilities.ConvertNumericString(record.Amount),
                                            record.FeeTitle,
                                            DataUtilities.ConvertNumericString(record.Fee),
                                            DataUtilities.ConvertNumericString(record.Tax),
                                            DataUtilities.ConvertNumericString(record.Interest),
                                            DataUtilities.ConvertNumericString(record.InterestWithoutTax),
                                            DataUtilities.ConvertNumericString(record.NationalTax),
                                            DataUtilities.ConvertNumericString(record.LocalTax),
                                            record.Msg,
                                            record.Remark
                        });

                        buff.Append(strRecord);
                    }
                }

                // Only this file type gets the input control row, and only when the record exists.
                // It is written after the data rows, whatever the FileMode.
                if ("01021003".Equals(FundTransferFileInfo.FileType)
                    && FundTransferFileData.InputControlRecord != null)
                {
                    // The ArrayList gathers a row of variable length: RecordType, ChoicesInfo,
                    // then each InputItemData element in order. For example, two input items give
                    // a four-column row.
                    ArrayList list = new ArrayList();
                    list.Add(FundTransferFileData.InputControlRecord.RecordType);
                    list.Add(FundTransferFileData.InputControlRecord.ChoicesInfo);

                    if (FundTransferFileData.InputControlRecord.InputItemData != null)
                    {
                        // A null InputItemData is skipped by the check above, which leaves a
                        // two-column row of RecordType and ChoicesInfo.
                        list.AddRange(FundTransferFileData.InputControlRecord.InputItemData);
                    }

                    // ToArray(typeof(String)) needs every gathered element to be a string or null;
                    // any other element type throws InvalidCastException, which is reported as
                    // FileIOException. This row is built without item lengths or edit flags.
                    String strInputControlRecord = CreateRecordString(
                        delimiter,
                        enclosureChar,
                        FileIOConstants.F_EDIT_REC_DELIMITER,
                        (String[])list.ToArray(typeof(String))); // ソースはString配列

                    buff.Append(strInputControlRecord);
                }

                // All rows are joined first and encoded in one call with the encoding constant
                // from CommonConstants.
                String outputData = buff.ToString();

#region EBC3.1.1.1変更
                // 文字コードを変換する
                fileBinary = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(outputData);
#endregion

            }
            catch (Exception e)
            {
                // Every failure, including a bad cast, index or input control element, is rethrown
                // as FileIOException tagged with the file type.
                throw new FileIOException(fileInfo.FileType, e);
            }

            // On success this is the array from GetBytes; failures leave through the throw above.
            return fileBinary;
        }
    }
}
