/*
 * Builds the encoded content of a multi-transfer confirmation answer file from
 * MultiTransferConfirmFileInfo and MultiTransferConfirmFileData. Header rows are written unless
 * FileMode is the append mode, then one 24-column row per ConfirmRecord, formatted against
 * ItemLengthInfo without edit flags. For file type "01021004" only, a trailing input control row
 * is added when one exists. The text is encoded in a single call, and any failure is rethrown as
 * FileIOException carrying the file type.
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
    /// 電文料金事前照会回答ファイルを保存するクラス
    /// </summary>
    internal class MultiTransferConfirmFileSaver : BaseFileSaver
    {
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
                MultiTransferConfirmFileInfo multiTransferConfirmFileInfo = (MultiTransferConfirmFileInfo)fileInfo;
                // フォーマット
                MultiTransferConfirmFileData multiTransferConfirmFileData = (MultiTransferConfirmFileData)multiTransferConfirmFileInfo.FileData;

                // The enum settings are cast to int and index the constant tables; an out-of-range
                // value throws and is rewrapped.
                String delimiter = FileIOConstants.F_EDIT_DELIMITER[(int)multiTransferConfirmFileInfo.Delimiter];
                String enclosureChar = FileIOConstants.F_EDIT_ENCLOSURE[(int)multiTransferConfirmFileInfo.DoubleQuotRequired];

                // These conversions run before the FileMode check, so an unconvertible setting
                // throws even in append mode, where no header is written.
                bool isRequiredItemName = Convert.ToBoolean(multiTransferConfirmFileInfo.ItemNameRequired);
                bool isRequiredItemAttribute = Convert.ToBoolean(multiTransferConfirmFileInfo.ItemAttributeRequired);
                bool isRequiredItemLength = Convert.ToBoolean(multiTransferConfirmFileInfo.ItemLengthRequired);
                
                // Skipping the headers in append mode keeps the added rows free of a second header
                // block.
                if (multiTransferConfirmFileInfo.FileMode != FileIOConstants.F_OUTPUT_MODE_APPEND)
                {
                    if (isRequiredItemName)
                    {
                        String strItemNameRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            multiTransferConfirmFileData.ItemNameInfo); // ソースはコレクション

                        buff.Append(strItemNameRecord);
                    }

                    if (isRequiredItemAttribute)
                    {
                        String strItemAttributeRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            multiTransferConfirmFileData.ItemAttributeInfo); // ソースはコレクション
    
                        buff.Append(strItemAttributeRecord);
                    }

                    if (isRequiredItemLength)
                    {
                        String strItemLengthRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            multiTransferConfirmFileData.ItemLengthInfo); // ソースはコレクション

                        buff.Append(strItemLengthRecord);
                    }
                }

                // A null ConfirmRecord collection writes no data rows, but the input control row
                // can still follow.
                if (multiTransferConfirmFileData.ConfirmRecord != null)
                {
                    // AppointYear and AcceptYear are passed unchanged, while the month, day, time,
                    // TotalNum and TotalAmount fields go through ConvertNumericString; the order
                    // must match ItemLengthInfo.
                    foreach (MultiTransferConfirmRecord record in multiTransferConfirmFileData.ConfirmRecord)
                    {
                        // データレコードを文字列化する
                        String strRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            multiTransferConfirmFileData.ItemLengthInfo, // ソースはコレクション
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
                                record.RequestNo,
                                record.Status,
                                record.TransferTitle,
                                record.AppointYear,
                                DataUtilities.ConvertNumericString(record.AppointMonth),
                                DataUtilities.ConvertNumericString(record.AppointDay),
                                DataUtilities.ConvertNumericString(record.TotalNum),
                                DataUtilities.ConvertNumericString(record.TotalAmount),
                                record.AcceptTitle,
                                record.AcceptYear,
                                DataUtilities.ConvertNumericString(record.AcceptMonth),
                                DataUtilities.ConvertNumericString(record.AcceptDay),
                                record.Remark
                            });

                        buff.Append(strRecord);
                    }
                }

                // Only this type code gets the input control row, and only when the record exists.
                // It comes after the data rows, whatever the FileMode.
                if ("01021004".Equals(multiTransferConfirmFileInfo.FileType)
                    && multiTransferConfirmFileData.InputControlRecord != null)
                {
                    // The row is RecordType, ChoicesInfo, then each InputItemData element in
                    // order, so three input items make a five-column row; a null InputItemData
                    // leaves two columns.
                    ArrayList list = new ArrayList();
                    list.Add(multiTransferConfirmFileData.InputControlRecord.RecordType);
                    list.Add(multiTransferConfirmFileData.InputControlRecord.ChoicesInfo);

                    if (multiTransferConfirmFileData.InputControlRecord.InputItemData != null)
                    {
                        list.AddRange(multiTransferConfirmFileData.InputControlRecord.InputItemData);
                    }

                    // ToArray(typeof(String)) throws InvalidCastException if any gathered element
                    // is not a string or null, and that is reported as FileIOException.
                    String strInputControlRecord = CreateRecordString(
                        delimiter,
                        enclosureChar,
                        FileIOConstants.F_EDIT_REC_DELIMITER,
                        (String[])list.ToArray(typeof(String))); // ソースはString配列

                    buff.Append(strInputControlRecord);
                }

                // All rows are joined and encoded in one call with the encoding constant from
                // CommonConstants.
                String outputData = buff.ToString();

#region EBC3.1.1.1変更
                // 文字コードを変換する
                fileBinary = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(outputData);
#endregion

            }
            catch (Exception e)
            {
                // Every failure is rethrown as FileIOException tagged with the file type.
                throw new FileIOException(fileInfo.FileType, e);
            }

            return fileBinary;
        }
    }
}
