/*
 * Builds the byte content of a check point answer file from a CheckPointAnserFileInfo and its
 * CheckPointAnserFileData, and picks one of two layouts by the file type code. For type "01020009"
 * it writes the optional name, attribute and length header rows with the configured delimiter and
 * enclosure. It then writes one row per record, with the record type first and any record whose
 * BankCd is "CPLA" left out. For type "02020002" it writes only data rows, tab-separated, with no
 * enclosure and no record type column, and any other type code gives empty text. The text is
 * encoded and passed through ByteArrayToCryptData with the info's CryptMethod, and failures are
 * rethrown wrapped with the file type.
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
    /// チェックポイント回答ファイルを保存するクラス
    /// </summary>
    internal class CheckPointAnserFileSaver : BaseFileSaver
    {
        /// <summary>
        /// ファイル更新データをバイトデータに変換する。
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        protected override byte[] FileDataToByteArray(IFileInfo fileInfo)
        {
            // Stays null until the encoded and possibly encrypted bytes are assigned at the end of
            // the try block.
            byte[] fileBinary = null;

            try
            {
                StringBuilder buff = new StringBuilder();
                // A fileInfo of another type makes this cast throw InvalidCastException, which the
                // general catch below turns into a FileIOException.
                CheckPointAnserFileInfo checkPointAnserFileInfo = (CheckPointAnserFileInfo)fileInfo;

                CheckPointAnserFileData checkPointAnserFileData
                    = (CheckPointAnserFileData)checkPointAnserFileInfo.FileData;

                // The literal is on the left, so a null FileType compares false instead of
                // throwing; such a file matches neither branch and its text is empty.
                if ("01020009".Equals(checkPointAnserFileInfo.FileType))
                {
                    // The Delimiter and DoubleQuotRequired enum values are cast to int and used as
                    // indexes into the constant tables; a value outside a table's range throws
                    // IndexOutOfRangeException, which is reported as FileIOException.
                    String delimiter = FileIOConstants.F_EDIT_DELIMITER[(int)checkPointAnserFileInfo.Delimiter];
                    String enclosureChar = FileIOConstants.F_EDIT_ENCLOSURE[(int)checkPointAnserFileInfo.DoubleQuotRequired];

                    // Convert.ToBoolean turns each header setting into a flag; a value it cannot
                    // convert throws, and the catch below rewraps it.
                    bool isRequiredItemName = Convert.ToBoolean(checkPointAnserFileInfo.ItemNameRequired);
                    bool isRequiredItemAttribute = Convert.ToBoolean(checkPointAnserFileInfo.ItemAttributeRequired);
                    bool isRequiredItemLength = Convert.ToBoolean(checkPointAnserFileInfo.ItemLengthRequired);

                    // Header rows go out in the fixed order name, attribute, length, each only
                    // when its flag is set, and this branch does not look at FileMode.
                    if (isRequiredItemName)
                    {
                        String strItemNameRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            checkPointAnserFileData.ItemNameInfo);

                        buff.Append(strItemNameRecord);
                    }

                    if (isRequiredItemAttribute)
                    {
                        String strItemAttributeRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            checkPointAnserFileData.ItemAttributeInfo);
    
                        buff.Append(strItemAttributeRecord);
                    }

                    if (isRequiredItemLength)
                    {
                        String strItemLengthRecord = CreateRecordString(
                            delimiter,
                            enclosureChar,
                            FileIOConstants.F_EDIT_REC_DELIMITER,
                            checkPointAnserFileData.ItemLengthInfo);

                        buff.Append(strItemLengthRecord);
                    }

                    // A null Record collection skips the data rows and leaves only the header rows
                    // that were written.
                    if (checkPointAnserFileData.Record != null)
                    {
                        // Each kept record becomes one 21-column row in this fixed order,
                        // formatted against ItemLengthInfo; MultiTransferNoType is the one
                        // non-string field and is turned into text with ToString.
                        foreach (CheckPointAnserRecord record in checkPointAnserFileData.Record)
                        {
                            // ファイルメッセージ部（先方向）の場合はCPLAを出力しない
                            if (!("CPLA".Equals(record.BankCd)))
                            {
                                // データレコードを文字列化する
                                String strRecord = CreateRecordString(
                                    delimiter,
                                    enclosureChar,
                                    FileIOConstants.F_EDIT_REC_DELIMITER,
                                    checkPointAnserFileData.ItemLengthInfo,
                                    new string[] {
                                        record.RecordType,
                                        record.BankCd,
                                        record.NoType,
                                        record.BranchCd,
                                        record.AccountNo,
                                        record.CustomerNo,
                                        record.BankName,
                                        record.ServiceCd,
                                        record.CheckPointData,
                                        record.FundTransferServiceCd,
                                        record.MonetaryTypeCd,
                                        record.MonetaryTypeName,
                                        record.MultiTransferNoType.ToString(),
                                        record.ConsignorNo,
                                        record.TransferClientCd,
                                        record.MultiTransferResultServiceCd,
                                        record.RequestNo,
                                        record.ContentCd,
                                        record.TermType,
                                        record.AccessPointNo,
                                        record.DataCode
                                    });

                                buff.Append(strRecord);
                            }
                        }
                    }
                }

                else if ("02020002".Equals(checkPointAnserFileInfo.FileType))
                {
                    // This layout does not read the info's Delimiter, DoubleQuotRequired or header
                    // flags: fields are joined by a tab, no enclosure is applied and no header
                    // rows are written.
                    String delimiter = "\t";
                    String enclosureChar = string.Empty;

                    if (checkPointAnserFileData.Record != null)
                    {
                        foreach (CheckPointAnserRecord record in checkPointAnserFileData.Record)
                        {
                            // The row has 20 columns, the other layout's columns without
                            // RecordType. It is built without ItemLengthInfo, and records whose
                            // BankCd is "CPLA" are kept here.
                            String strRecord = CreateRecordString(
                                delimiter,
                                enclosureChar,
                                FileIOConstants.F_EDIT_REC_DELIMITER,
                                new string[] {
                                    record.BankCd,
                                    record.NoType,
                                    record.BranchCd,
                                    record.AccountNo,
                                    record.CustomerNo,
                                    record.BankName,
                                    record.ServiceCd,
                                    record.CheckPointData,
                                    record.FundTransferServiceCd,
                                    record.MonetaryTypeCd,
                                    record.MonetaryTypeName,
                                    record.MultiTransferNoType.ToString(),
                                    record.ConsignorNo,
                                    record.TransferClientCd,
                                    record.MultiTransferResultServiceCd,
                                    record.RequestNo,
                                    record.ContentCd,
                                    record.TermType,
                                    record.AccessPointNo,
                                    record.DataCode
                                });

                            buff.Append(strRecord);
                        }
                    }
                }

                // All rows are joined into one string, so the text is encoded in a single GetBytes
                // call with the encoding constant from CommonConstants before any encryption.
                String outputData = buff.ToString();

#region EBC3.1.1.1変更
                // 文字コードを変換する
                byte[] buffer = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(outputData);
#endregion

                // 暗号化を行う場合にはこの時点で行う
                fileBinary = ByteArrayToCryptData(checkPointAnserFileInfo.CryptMethod, buffer);

            }
            catch (CryptException ce)
            {
                // This catch comes before the general one, so a CryptException from the encryption
                // step is reported as FileCryptException. Any other failure, such as a bad cast or
                // index, becomes FileIOException, and both carry the file type.
                throw new FileCryptException(fileInfo.FileType, (Exception)ce);
            }
            catch (Exception e)
            {
                throw new FileIOException(fileInfo.FileType, e);
            }

            // Holds whatever ByteArrayToCryptData returned for the encoded text; a failure leaves
            // through one of the throws above instead.
            return fileBinary;
        }
    }
}
