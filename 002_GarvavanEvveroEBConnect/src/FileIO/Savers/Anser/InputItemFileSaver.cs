/*
 * Produces the encoded bytes of an input item answer file from an InputItemFileInfo and its
 * InputItemFileData. Optional header rows come first and are suppressed in append mode. Then comes
 * one eight-column row per InputItemRecord, formatted against ItemLengthInfo, whose first column
 * is always the fixed text 入力項目情報. The text is encoded in one call, and any failure is rethrown as
 * FileIOException with the file type.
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
    /// 入力項目情報回答ファイルを保存するクラス
    /// </summary>
    internal class InputItemFileSaver : BaseFileSaver
    {
        /// <summary>
        /// ファイル更新データをバイトデータに変換する。
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        protected override byte[] FileDataToByteArray(IFileInfo fileInfo)
        {
            // The same header and record layout as the service saver.
            byte[] fileBinary = null;

            try
            {
                StringBuilder buff = new StringBuilder();
                // A fileInfo of another type fails this cast, and the catch below reports it as
                // FileIOException.
                InputItemFileInfo InputItemFileInfo = (InputItemFileInfo)fileInfo;
                // フォーマット
                InputItemFileData InputItemFileData = (InputItemFileData)InputItemFileInfo.FileData;

                // The enum settings index the constant tables directly; an out-of-range value
                // throws and is rewrapped.
                String delimiter = FileIOConstants.F_EDIT_DELIMITER[(int)InputItemFileInfo.Delimiter];
                String enclosureChar = FileIOConstants.F_EDIT_ENCLOSURE[(int)InputItemFileInfo.DoubleQuotRequired];

                // The header rows are written in the order name, attribute, length. In UpdateFile
                // mode they are left out, so the rows appended here join onto an existing file
                // without repeating its header.
                bool isHeaderRequired = InputItemFileInfo.FileMode != FileIOConstants.F_OUTPUT_MODE_APPEND;
                // The && short-circuits, so Convert.ToBoolean is called only when isHeaderRequired
                // is true, and an unconvertible setting throws only when headers are wanted.
                bool isRequiredItemName = isHeaderRequired && Convert.ToBoolean(InputItemFileInfo.ItemNameRequired);
                bool isRequiredItemAttribute = isHeaderRequired && Convert.ToBoolean(InputItemFileInfo.ItemAttributeRequired);
                bool isRequiredItemLength = isHeaderRequired && Convert.ToBoolean(InputItemFileInfo.ItemLengthRequired);

                if (isRequiredItemName)
                {
                    String strItemNameRecord = CreateRecordString(
                        delimiter,
                        enclosureChar,
                        FileIOConstants.F_EDIT_REC_DELIMITER,
                        InputItemFileData.ItemNameInfo);

                    buff.Append(strItemNameRecord);
                }

                if (isRequiredItemAttribute)
                {
                    String strItemAttributeRecord = CreateRecordString(
                        delimiter,
                        enclosureChar,
                        FileIOConstants.F_EDIT_REC_DELIMITER,
                        InputItemFileData.ItemAttributeInfo);
    
                    buff.Append(strItemAttributeRecord);
                }

                if (isRequiredItemLength)
                {
                    String strItemLengthRecord = CreateRecordString(
                        delimiter,
                        enclosureChar,
                        FileIOConstants.F_EDIT_REC_DELIMITER,
                        InputItemFileData.ItemLengthInfo);

                    buff.Append(strItemLengthRecord);
                }

                // A null Record collection writes no data rows, and the output may then be empty.
                if (InputItemFileData.Record != null)
                {
                    // MinLength and MaxLength are turned into text with ToString, the other fields
                    // are passed as they are, and the leading literal labels every row.
                    foreach (InputItemRecord record in InputItemFileData.Record)
                    {
                        // データレコードを文字列化する
                        String strRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            InputItemFileData.ItemLengthInfo,
                            new string[] {
                                "入力項目情報",
                                record.ItemName,
                                record.ItemType,
                                record.ItemAttribute,
                                record.MinLength.ToString(),
                                record.MaxLength.ToString(),
                                record.ListId,
                                record.Protection
                            });

                        buff.Append(strRecord);
                    }
                }

                // The joined text is encoded in a single call with the encoding constant from
                // CommonConstants.
                String outputData = buff.ToString();

#region EBC3.1.1.1変更
                // 文字コードを変換する
                fileBinary = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(outputData);
#endregion

            }
            catch (Exception e)
            {
                // Every failure, such as a bad cast, an index or an encoding error, is rethrown
                // with the file type.
                throw new FileIOException(fileInfo.FileType, e);
            }

            return fileBinary;
        }
    }
}
