/*
 * Turns a DetailsFileInfo and its DetailsFileData into encoded bytes for a details answer file,
 * with no encryption step. The delimiter and enclosure come from the info's settings. When
 * ItemEditPattern is Pattern1, a copy of the 30-entry ITEM_EDIT_PATTERN flag table is passed with
 * every row; for any other pattern null is passed instead. Header rows (name, attribute, length)
 * are written only when FileMode is not the append mode, so appended output holds data rows only.
 * Each record becomes a 30-column row with its numeric fields passed through
 * DataUtilities.ConvertNumericString, and any failure is rethrown as FileIOException with the file
 * type.
 */
using System;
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
    /// 明細参照回答ファイルを保存するクラス
    /// </summary>
    internal class DetailsFileSaver : BaseFileSaver
    {
        /// <summary>
        /// One flag per data column, by position: entry n lines up with the n-th value of the
        /// record array below. Entries 4, 5, 6, 8, 9 and 28 hold StringEmpty and so sit at Hour,
        /// Minute, ContactName, BranchName, AccountTitle and Msg. Adding or reordering a column
        /// needs the same change here.
        /// </summary>
        private static readonly ItemEditFlags[] ITEM_EDIT_PATTERN =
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
            ItemEditFlags.StringEmpty,
            ItemEditFlags.None ,
            ItemEditFlags.None, //30
        };

        /// <summary>
        /// ファイル更新データをバイトデータに変換する。
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        protected override byte[] FileDataToByteArray(IFileInfo fileInfo)
        {
            byte[] fileBinary = null;

            try
            {
                StringBuilder buff = new StringBuilder();
                // A fileInfo of another type fails this cast, and the catch below reports it as
                // FileIOException.
                DetailsFileInfo detailsFileInfo = (DetailsFileInfo)fileInfo;

                // フォーマット
                DetailsFileData detailsReferFileData
                    = (DetailsFileData)detailsFileInfo.FileData;

                // The enum settings index the constant tables directly; a value outside a table's
                // range throws and is rewrapped as FileIOException.
                String delimiter = FileIOConstants.F_EDIT_DELIMITER[(int)detailsFileInfo.Delimiter];
                String enclosureChar = FileIOConstants.F_EDIT_ENCLOSURE[(int)detailsFileInfo.DoubleQuotRequired];

                bool isRequiredItemName = Convert.ToBoolean(detailsFileInfo.ItemNameRequired);
                bool isRequiredItemAttribute = Convert.ToBoolean(detailsFileInfo.ItemAttributeRequired);
                bool isRequiredItemLength = Convert.ToBoolean(detailsFileInfo.ItemLengthRequired);

                // Stays null unless Pattern1 is selected, and the null is then handed to every
                // CreateRecordString call below.
                ItemEditFlags[] itemEditFlags = null;
                if (detailsFileInfo.ItemEditPattern == ItemEditPattern.Pattern1)
                {
                    // クローン生成
                    itemEditFlags = new ItemEditFlags[ITEM_EDIT_PATTERN.Length];
                    // The static table is copied into a fresh array, so CreateRecordString only
                    // ever receives the copy and the shared table cannot be changed through it.
                    ITEM_EDIT_PATTERN.CopyTo(itemEditFlags, 0);
                }

                // In append mode the header rows are skipped, so the data rows are not preceded by
                // another header block.
                if (detailsFileInfo.FileMode != FileIOConstants.F_OUTPUT_MODE_APPEND)
                {
                    if (isRequiredItemName)
                    {
                        String strItemNameRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            itemEditFlags,
                            detailsReferFileData.ItemNameInfo); // ソースはコレクション

                        buff.Append(strItemNameRecord);
                    }

                    if (isRequiredItemAttribute)
                    {
                        String strItemAttributeRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            itemEditFlags,
                            detailsReferFileData.ItemAttributeInfo); // ソースはコレクション
    
                        buff.Append(strItemAttributeRecord);
                    }

                    if (isRequiredItemLength)
                    {
                        String strItemLengthRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            itemEditFlags,
                            detailsReferFileData.ItemLengthInfo); // ソースはコレクション

                        buff.Append(strItemLengthRecord);
                    }
                }

                // A null Record collection writes no data rows; if the headers are also off or
                // skipped, the result is an empty byte array.
                if (detailsReferFileData.Record != null)
                {
                    // Values are passed in the same order as ITEM_EDIT_PATTERN. Month, day, time,
                    // count, amount and Num fields go through ConvertNumericString, while the text
                    // fields are passed unchanged.
                    foreach (DetailsRecord record in detailsReferFileData.Record)
                    {
                        // データレコードを文字列化する
                        String strRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            detailsReferFileData.ItemLengthInfo, // ソースはコレクション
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
                                        record.ResendFlag,
                                        record.TradeName,
                                        record.TradeNo,
                                        record.Condition,
                                        DataUtilities.ConvertNumericString(record.HandleMonth),
                                        DataUtilities.ConvertNumericString(record.HandleDay),
                                        DataUtilities.ConvertNumericString(record.BaseMonth),
                                        DataUtilities.ConvertNumericString(record.BaseDay),
                                        DataUtilities.ConvertNumericString(record.Amount),
                                        record.CheckType,
                                        record.Summary,
                                        DataUtilities.ConvertNumericString(record.PostingNum),
                                        record.PostingNo,
                                        record.ConsumerNo,
                                        record.DBankName,
                                        record.DBranchName,
                                        record.Msg,
                                        record.Remark,
                                        DataUtilities.ConvertNumericString(record.Num),
                                        });

                        buff.Append(strRecord);
                    }
                }

                // The whole text is encoded at once with the encoding constant from
                // CommonConstants, and an empty builder gives an empty array.
                String outputData = buff.ToString();

#region EBC3.1.1.1変更
                // 文字コードを変換する
                fileBinary = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(outputData);
#endregion

            }
            catch (Exception e)
            {
                // Every failure, such as an invalid cast, an out-of-range setting or an
                // unconvertible header flag, is rethrown with the file type; this saver has no
                // separate encryption path.
                throw new FileIOException(fileInfo.FileType, e);
            }

            // On success this is the array from GetBytes; failures leave through the throw above.
            return fileBinary;
        }
    }
}
