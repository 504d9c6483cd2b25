/*
 * Decrypts a check-point file with the crypt method from its CheckPointAnserFileInfo, then parses
 * each tab-separated Shift_JIS line into a CheckPointAnserRecord. Every line must have exactly 20
 * fields, and there are no header lines to skip. Only the multi-transfer number type is converted
 * to Int16, after values that fail the Number check are replaced by "0". Crypt failures become
 * FileCryptException, format errors pass through as FileFormatException, and anything else is
 * wrapped in FileIOException.
 */
using System;
using System.Collections;
using System.IO;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Anser
{
    /// <summary>ANSER用 チェックポイント情報ファイル ローダークラス</summary>
    class CheckPointAnserFileLoader : BaseFileLoader
    {
        /// <summary>
        /// An exact field count, one per REC_IDX_ constant (0 to 19): shorter and longer lines,
        /// including blank lines, are rejected.
        /// </summary>
        const int RECORD_LENGTH = 20;

        const int REC_IDX_BANK_CD = 0;
        const int REC_IDX_NO_TYPE = 1;
        const int REC_IDX_BRANCH_CD = 2;
        const int REC_IDX_ACCOUNT_NO = 3;
        const int REC_IDX_CUSTOMER_NO = 4;
        const int REC_IDX_BANK_NAME = 5;
        const int REC_IDX_SERVICE_CD = 6;
        const int REC_IDX_CHECK_POINT_DATA = 7;
        const int REC_IDX_FUND_TRANSFER_SERVICE_CD = 8;
        const int REC_IDX_MONETARY_TYPE_CD = 9;
        const int REC_IDX_MONETARY_TYPE_NAME = 10;
        const int REC_IDX_MULTI_TRANSFER_NO_TYPE = 11;
        const int REC_IDX_CONSIGNOR_NO = 12;
        const int REC_IDX_TRANSFER_CLIENT_CD = 13;
        const int REC_IDX_MULTI_TRANSFER_RESULT_SERVICE_CD = 14;
        const int REC_IDX_REQUEST_NO = 15;
        const int REC_IDX_CONTENT_CD = 16;
        const int REC_IDX_TERM_TYPE = 17;
        const int REC_IDX_ACCESS_POINT_NO = 18;
        const int REC_IDX_DATA_CODE = 19;

        /// <summary>ファイルを読み込み、FileDataオブジェクトに変換して返す。</summary>
        /// <param name="byteArray">バイト配列</param>
        /// <returns>FileData</returns>
        protected override IFileData ConvertToFileData(byte[] byteArray)
        {
            CheckPointAnserFileData resultFileData = null;

            try
            {
                // The cast requires the paired info object to be a CheckPointAnserFileInfo; any
                // other type throws InvalidCastException, which the general handler wraps as
                // FileIOException.
                var anserFileInfo = (CheckPointAnserFileInfo)fileInfo;

                //格納データの復号
                var decryptedArray = ByteArrayToCryptData(anserFileInfo.CryptMethod, byteArray);

                // Null for empty input, so CheckPointAnserFileData receives null rather than an
                // empty array.
                CheckPointAnserRecord[] records = null;

                if (0 < byteArray.Length)
                {
                    // Parsing reads the decrypted bytes, not the raw input.
                    using (var byteStream = new MemoryStream(decryptedArray))
                    using (var reader = new StreamReader(byteStream, CommonConstants.ENCODING_SHIFT_JIS))
                    {
                        ArrayList recordList = new ArrayList();

                        while (0 <= reader.Peek())
                        {
                            string line = reader.ReadLine();

                            string[] values = line.Split('\t');

                            // The count is checked before indexing, so every REC_IDX_ lookup below
                            // is in range.
                            if (RECORD_LENGTH != values.Length)
                            {
                                throw new FileFormatException(anserFileInfo.FileType);
                            }

                            // A value that fails the Number check becomes "0" so Int16.Parse
                            // succeeds. A numeric value beyond the Int16 range still throws, and
                            // the general handler wraps it.
                            if (!DataUtilities.IsValidDataAttr(values[REC_IDX_MULTI_TRANSFER_NO_TYPE], DataAttributeTypes.Number))
                            {
                                values[REC_IDX_MULTI_TRANSFER_NO_TYPE] = "0";
                            }

                            // Every field except the multi-transfer number type stays a string,
                            // passed in index order.
                            CheckPointAnserRecord record = new CheckPointAnserRecord(
                                values[REC_IDX_BANK_CD],
                                values[REC_IDX_NO_TYPE],
                                values[REC_IDX_BRANCH_CD],
                                values[REC_IDX_ACCOUNT_NO],
                                values[REC_IDX_CUSTOMER_NO],
                                values[REC_IDX_BANK_NAME],
                                values[REC_IDX_SERVICE_CD],
                                values[REC_IDX_CHECK_POINT_DATA],
                                values[REC_IDX_FUND_TRANSFER_SERVICE_CD],
                                values[REC_IDX_MONETARY_TYPE_CD],
                                values[REC_IDX_MONETARY_TYPE_NAME],
                                Int16.Parse(values[REC_IDX_MULTI_TRANSFER_NO_TYPE]),
                                values[REC_IDX_CONSIGNOR_NO],
                                values[REC_IDX_TRANSFER_CLIENT_CD],
                                values[REC_IDX_MULTI_TRANSFER_RESULT_SERVICE_CD],
                                values[REC_IDX_REQUEST_NO],
                                values[REC_IDX_CONTENT_CD],
                                values[REC_IDX_TERM_TYPE],
                                values[REC_IDX_ACCESS_POINT_NO],
                                values[REC_IDX_DATA_CODE]
                                );

                            recordList.Add(record);
                        }

                        records = (CheckPointAnserRecord[])recordList.ToArray(typeof(CheckPointAnserRecord));
                    }
                }

                resultFileData = new CheckPointAnserFileData(records);
            }
            catch(CryptException cryptEx)
            {
                // Comes first so that failures from the decryption step are reported as
                // FileCryptException with the file type, not as FileIOException.
                throw new FileCryptException(fileInfo.FileType, cryptEx);
            }
            catch (FileFormatException e)
            {
                // Format errors are passed on unchanged instead of reaching the general handler.
                throw e;
            }
            catch (Exception e)
            {
                // Any other failure, including the cast or Int16.Parse, is wrapped with the file
                // type.
                throw new FileIOException(fileInfo.FileType, e);
            }

            return resultFileData;
        }
    }
}
