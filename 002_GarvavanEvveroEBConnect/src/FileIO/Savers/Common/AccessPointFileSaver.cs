/*
 * Converts an AccessPointFileInfo and its AccessPointFileData into the encoded bytes of an access
 * point list. Header rows for names, attributes and lengths come first when requested and when
 * FileMode is not the append mode, then one row per AccessPointRecord. The delimiter and enclosure
 * are looked up from the info's settings, the text is encoded in one call, and every failure is
 * rethrown as FileIOException with the file type.
 */
using System;
using System.Text;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Common
{
    /// <summary>
    /// アクセスポイント情報ファイルを保存するクラス
    /// </summary>
    internal class AccessPointFileSaver : BaseFileSaver
    {
        /// <summary>
        /// ファイル更新データをバイトデータに変換する。
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        protected override byte[] FileDataToByteArray(IFileInfo fileInfo)
        {
            // The four data columns are formatted against the item length info.
            byte[] fileBinary = null;

            try
            {
                StringBuilder buff = new StringBuilder();
                // InputItemInfo and InputItemData hold the access point info and its data; a
                // fileInfo of another type fails this cast and is reported as FileIOException.
                AccessPointFileInfo InputItemInfo = (AccessPointFileInfo)fileInfo;
                // フォーマット
                AccessPointFileData InputItemData = (AccessPointFileData)InputItemInfo.FileData;

                // The enum settings are cast to int and index the constant tables; an out-of-range
                // value throws and is rewrapped.
                String delimiter = FileIOConstants.F_EDIT_DELIMITER[(int)InputItemInfo.Delimiter];
                String enclosureChar = FileIOConstants.F_EDIT_ENCLOSURE[(int)InputItemInfo.DoubleQuotRequired];

                // The && short-circuits, so in append mode none of the header settings go through
                // Convert.ToBoolean and no header row is written.
                bool isHeaderRequired = InputItemInfo.FileMode != FileIOConstants.F_OUTPUT_MODE_APPEND;
                bool isRequiredItemName = isHeaderRequired && Convert.ToBoolean(InputItemInfo.ItemNameRequired);
                bool isRequiredItemAttribute = isHeaderRequired && Convert.ToBoolean(InputItemInfo.ItemAttributeRequired);
                bool isRequiredItemLength = isHeaderRequired && Convert.ToBoolean(InputItemInfo.ItemLengthRequired);

                if (isRequiredItemName)
                {
                    String strItemNameRecord = CreateRecordString(
                        delimiter,
                        enclosureChar,
                        FileIOConstants.F_EDIT_REC_DELIMITER,
                        InputItemData.ItemNameInfo);

                    buff.Append(strItemNameRecord);
                }

                if (isRequiredItemAttribute)
                {
                    String strItemAttributeRecord = CreateRecordString(
                        delimiter,
                        enclosureChar,
                        FileIOConstants.F_EDIT_REC_DELIMITER,
                        InputItemData.ItemAttributeInfo);
    
                    buff.Append(strItemAttributeRecord);
                }

                if (isRequiredItemLength)
                {
                    String strItemLengthRecord = CreateRecordString(
                        delimiter,
                        enclosureChar,
                        FileIOConstants.F_EDIT_REC_DELIMITER,
                        InputItemData.ItemLengthInfo);

                    buff.Append(strItemLengthRecord);
                }

                // A null Record collection writes no data rows, and the output may then be empty.
                if (InputItemData.Record != null)
                {
                    // Each row carries RecordType, Area, AreaNo and AreaName in that order.
                    foreach (AccessPointRecord record in InputItemData.Record)
                    {
                        // データレコードを文字列化する
                        String strRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            InputItemData.ItemLengthInfo,
                            new string[] {
                                record.RecordType,
                                record.Area,
                                record.AreaNo,
                                record.AreaName
                            });

                        buff.Append(strRecord);
                    }
                }

                // The joined text is encoded in one call with the encoding constant from
                // CommonConstants.
                String outputData = buff.ToString();

#region EBC3.1.1.1変更
                // 文字コードを変換する
                fileBinary = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(outputData);
#endregion
            }
            catch (Exception e)
            {
                // Every failure, including the casts, the table lookups and encoding, is rethrown
                // with the file type.
                throw new FileIOException(fileInfo.FileType, e);
            }

            // On success this is the array from GetBytes; failures leave through the throw above.
            return fileBinary;
        }
    }
}
