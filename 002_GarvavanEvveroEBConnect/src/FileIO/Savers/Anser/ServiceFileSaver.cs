/*
 * Serialises a ServiceFileInfo and its ServiceFileData into encoded bytes. The optional name,
 * attribute and length header rows come first and are left out in append mode. Then comes one
 * eight-column row per ServiceRecord, whose first column is always the literal サービス情報. Rows use
 * the info's delimiter and enclosure and ItemLengthInfo, and any failure is rethrown as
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
    /// サービス回答ファイルを保存するクラス
    /// </summary>
    internal class ServiceFileSaver : BaseFileSaver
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
                ServiceFileInfo serviceFileInfo = (ServiceFileInfo)fileInfo;

                // フォーマット
                ServiceFileData serviceFileData = (ServiceFileData)serviceFileInfo.FileData;

                // The enum settings index the constant tables directly; an out-of-range value
                // throws and is rewrapped.
                String delimiter = FileIOConstants.F_EDIT_DELIMITER[(int)serviceFileInfo.Delimiter];
                String enclosureChar = FileIOConstants.F_EDIT_ENCLOSURE[(int)serviceFileInfo.DoubleQuotRequired];

                // isHeaderRequired gates all three header flags, and the && short-circuit means
                // Convert.ToBoolean is only called when headers are wanted.
                bool isHeaderRequired = serviceFileInfo.FileMode != FileIOConstants.F_OUTPUT_MODE_APPEND;
                bool isRequiredItemName = isHeaderRequired && Convert.ToBoolean(serviceFileInfo.ItemNameRequired);
                bool isRequiredItemAttribute = isHeaderRequired && Convert.ToBoolean(serviceFileInfo.ItemAttributeRequired);
                bool isRequiredItemLength = isHeaderRequired && Convert.ToBoolean(serviceFileInfo.ItemLengthRequired);

                if (isRequiredItemName)
                {
                    String strItemNameRecord = CreateRecordString(
                        delimiter,
                        enclosureChar,
                        FileIOConstants.F_EDIT_REC_DELIMITER,
                        serviceFileData.ItemNameInfo);

                    buff.Append(strItemNameRecord);
                }

                if (isRequiredItemAttribute)
                {
                    String strItemAttributeRecord = CreateRecordString(
                        delimiter,
                        enclosureChar,
                        FileIOConstants.F_EDIT_REC_DELIMITER,
                        serviceFileData.ItemAttributeInfo);
    
                    buff.Append(strItemAttributeRecord);
                }

                if (isRequiredItemLength)
                {
                    String strItemLengthRecord = CreateRecordString(
                        delimiter,
                        enclosureChar,
                        FileIOConstants.F_EDIT_REC_DELIMITER,
                        serviceFileData.ItemLengthInfo);

                    buff.Append(strItemLengthRecord);
                }

                // A null Record collection writes no data rows.
                if (serviceFileData.Record != null)
                {
                    // All eight values are strings passed in this order without numeric
                    // conversion. They are sized against ItemLengthInfo, the same collection
                    // written as the length header row.
                    foreach (ServiceRecord record in serviceFileData.Record)
                    {
                        // データレコードを文字列化する
                        String strRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            serviceFileData.ItemLengthInfo,
                            new string[] {
                                "サービス情報",
                                record.ServiceName,
                                record.ServiceCd,
                                record.ServiceSubCd,
                                record.ServiceClass,
                                record.CustomerCdNeeds,
                                record.PwdNeeds,
                                record.Level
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
                // Every failure is rethrown as FileIOException tagged with the file type.
                throw new FileIOException(fileInfo.FileType, e);
            }

            return fileBinary;
        }
    }
}
