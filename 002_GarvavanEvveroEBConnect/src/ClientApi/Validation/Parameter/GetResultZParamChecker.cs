/*
 * Validates the inputs of the result-receive (Z) call: the size of the raw GRB byte array, the
 * function code of the transaction message, fields of the parsed GRB data, the configuration file
 * and the instruction file. Each check returns true and leaves resultCd at "00000000" on success,
 * or returns false with a code naming the failing item. Within a method the steps run in order,
 * and each later step runs only while retBool is still true, so the first failure's code is the
 * one reported. CheckOrderFileParams also yields the data record length, filling in a per-service
 * default when the file leaves it blank. It compares the output file name with paths built from
 * the configuration's output path and the GRB input search path, so both must already be parsed.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// 結果受信（Z）呼出 パラメータチェッククラス
    /// </summary>
    internal class GetResultZParamChecker : BaseParamChecker
    {
        /// <summary>ディレクトリ区切り文字</summary>
        private static readonly char DIR_SEPARATOR = Path.DirectorySeparatorChar;


        // GRBデータ関連の定義
        /// <summary>GRBデータ、パディングサイズ 最低値</summary>
        private const int GRB_BLOCK_MIN_LENGTH = 63;
        /// <summary>GRBデータ、パディングサイズ 最大値</summary>
        private const int GRB_BLOCK_MAX_LENGTH = 304;
        /// <summary>GRBデータ、タイマーのデフォルト値</summary>
        private const string GRB_TIMER_VALUE_DEFAULT = "    ";


        // 設定ファイル関連の定義
        /// <summary>設定ファイル、第二レコード、出力交換媒体格納パス 最小バイト数</summary>
        private const int CONFIG_OUT_FILE_PATH_MIN = 3;
        /// <summary>設定ファイル、第二レコード、出力交換媒体格納パス 最大バイト数</summary>
        private const int CONFIG_OUT_FILE_PATH_MAX = 244;


        // 指示書ファイル関連の定義
        /// <summary>指示書ファイル、第一レコードの長さ</summary>
        private const int ORDER_FIRST_RECORD_MIN = 128;
        /// <summary>
        /// Min and max are equal, so this pins the instruction file's first record to the single
        /// length 128.
        /// </summary>
        private const int ORDER_FIRST_RECORD_MAX = 128;
        /// <summary>指示書ファイル、第二レコードの長さ</summary>
        private const int ORDER_SECOND_RECORD_MIN = 0;
        /// <summary>
        /// A zero-length second record is within range, but a null one is still rejected by
        /// CheckOrderFileParams.
        /// </summary>
        private const int ORDER_SECOND_RECORD_MAX = 256;
        /// <summary>指示書ファイル、データレコード種別、可変長固定</summary>
        private const string ORDER_REC_ID_VARIABLE = "0";
        /// <summary>
        /// Only the fixed type "1" triggers the numeric and range check of the record length; the
        /// variable type "0" passes the length through unchecked.
        /// </summary>
        private const string ORDER_REC_ID_FIXED = "1";
        /// <summary>指示書ファイル、データレコードの長さ Minバイト数</summary>
        private const int ORDER_REC_LENGTH_MIN = 1;
        /// <summary>指示書ファイル、データレコードの長さ Maxバイト数</summary>
        private const int ORDER_REC_LENGTH_MAX = 32687;
        /// <summary>指示書ファイル、データレコードの長さデフォルト値</summary>
        private const string ORDER_REC_LENGTH_DEF_1 = "00120";
        /// <summary>
        /// "00200" is the default for Z110, Z120, Z510 and Z520, while "00120" is the default for
        /// Z130, Z610 and Z611.
        /// </summary>
        private const string ORDER_REC_LENGTH_DEF_2 = "00200";
        /// <summary>
        /// Five spaces is a blank length field, which means the service default should be used.
        /// </summary>
        private const string ORD_REC_LENGTH_DEFAULT = "     ";
        /// <summary>指示書ファイル、受信データレコード区切り</summary>
        private const string ORDER_RCV_FILE_SEP_NOT_APPEND = "0";
        /// <summary>
        /// The pattern accepts exactly one digit from 1 to 8, so "9", "10" or "" fail; "0" is
        /// accepted separately through the NOT_APPEND constant.
        /// </summary>
        private const string ORDER_RCV_FILE_SEP_APPEND = "^[1-8]$";
        /// <summary>指示書ファイル、受信ファイル終端記号</summary>
        private const string ORDER_RCV_FILE_EOF_NOT_APPEND = "0";
        /// <summary>
        /// The end-of-file flag is accepted only as the literal "0" or "1".
        /// </summary>
        private const string ORDER_RCV_FILE_EOF_APPEND = "1";

        /// <summary>設定ファイル、第一レコードの長さ</summary>
        private const int CONFIG_FIRST_RECORD_MIN = 256;
        /// <summary>
        /// Equal bounds pin the configuration file's first record to 256 bytes.
        /// </summary>
        private const int CONFIG_FIRST_RECORD_MAX = 256;

        // 設定ファイル関連の定義
        /// <summary>設定ファイル、アクセスポイント番号（電話） 最小バイト数</summary>
        private const int CONFIG_ACCESS_POINT_TEL_MIN = 9;
        /// <summary>設定ファイル、アクセスポイント番号（電話） 最大バイト数</summary>
        private const int CONFIG_ACCESS_POINT_TEL_MAX = 11;

        /// <summary>
        /// These are compared with the FileId of the parsed files: "F1" for the configuration file
        /// and "F2" for the instruction file.
        /// </summary>
        private const string FILE_FILEID_CONFIG = "F1";
        private const string FILE_FILEID_ORDER = "F2";

        /// <summary>IPアドレス、ドット区切りアドレス型の書式</summary>
        private const string IP_ADDRESS_FORMAT = @"^\d{1,3}\.\d{1,3}\.\d{1,3}\.\d{1,3}$";
        /// <summary>IPアドレス、数字の書式</summary>
        private const string IP_NUMBER_FORMAT = @"\d{1,3}";
        /// <summary>IPアドレス、数字のパディング文字</summary>
        private const char IP_ADDRESS_PAD = '0';
        /// <summary>IPアドレス、数字の桁数</summary>
        private const int IP_NUMBER_LENGTH = 3;

        /// <summary>
        /// 引数を指定して初期化します。
        /// </summary>
        /// <param name="paramNames">パラメータ名の配列</param>
        public GetResultZParamChecker(string[] paramNames) : base(paramNames)
        {
        }

        /// <summary>
        /// メソッド引数のObject配列から、GRBデータを検証します。
        /// <br></br>
        /// GRBデータが存在するかを検証します。
        /// <br></br>
        /// バイト配列が63バイト以上304バイト以下であるかを検証します。
        /// </summary>
        /// <param name="parameters">引数リスト</param>
        /// <returns>
        /// true: 正常<br></br>
        /// false: パラメータ不正
        /// </returns>
        public bool IsValidParameter(object[] parameters)
        {
            // The method stays false when the array is null or empty or its first element is not a
            // byte array.
            bool retBool = false;

            if (parameters != null && 0 < parameters.Length)
            {
                // The as cast yields null instead of throwing, so a first argument of any other
                // type falls through to false.
                byte[] paddingSize = parameters[0] as byte[];
                if (paddingSize != null)
                {
                    // バイト配列が63バイト以上304バイト以下
                    retBool = DataUtilities.IsWithinBounds(paddingSize.Length, GRB_BLOCK_MIN_LENGTH, GRB_BLOCK_MAX_LENGTH);
                }
            }

            return retBool;
        }

        /// <summary>
        /// 機能指定がF5、F6であるかを検証します。
        /// </summary>
        /// <param name="functionId">Web-EB取引電文の機能指定</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: パラメータ正常<br></br>
        /// false: パラメータ不正
        /// </returns>
        public bool IsValidFunctionId(string functionId, out string resultCd)
        {
            bool retBool = true;
            // resultCd starts as the success code and is overwritten only when the check fails.
            resultCd = "00000000";

            // The comparison is exact and case-sensitive, so "f5" and a null functionId both fail.
            if (!"F5".Equals(functionId)
                && !"F6".Equals(functionId))
            {
                // 機能指定がF5、F6でない。（取引電文内）
                retBool = false;
                // This code covers every function code other than F5 and F6.
                resultCd = "16601001";
            }

            return retBool;
        }

        /// <summary>
        /// GRBデータを検証します。
        /// <br></br>
        /// 交換媒体ファイルの格納パスが存在するかを検証します。
        /// </summary>
        /// <param name="grb">GRBデータ</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: パラメータ正常<br></br>
        /// false: パラメータ不正
        /// </returns>
        public bool CheckGrbData(GrbData grb, out string resultCd)
        {
            bool retBool = true;
            resultCd = "00000000";

            // 交換媒体ファイルの格納パスが存在しない
            if (!Directory.Exists(grb.InputFileSearchPath))
            {
                // Directory.Exists returns false for a null, empty or missing path and for a path
                // naming a file, so all of these fail with 16601003.
                retBool = false;
                resultCd = "16601003";
            }

            return retBool;
        }

        /// <summary>
        /// GRBデータのタイマー値を検証します。
        /// </summary>
        /// <param name="grb">GRBデータ</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: パラメータ正常<br></br>
        /// false: パラメータ不正
        /// </returns>
        public bool CheckGrbTimer(GrbData grb, out string resultCd)
        {
            bool retBool = true;
            resultCd = "00000000";

            // 結果受信用のGRBデータのタイマー値が仕様外の値
            if (!GRB_TIMER_VALUE_DEFAULT.Equals(grb.Timer) &&
                !DataUtilities.IsValidDataAttr(grb.Timer, DataAttributeTypes.Number))
            {
                // The timer passes when it is exactly four spaces (the default) or when
                // DataUtilities accepts it as a number; anything else, such as "12a ", gets
                // 16601002.
                retBool = false;
                resultCd = "16601002";
            }

            return retBool;
        }

        /// <summary>
        /// 設定ファイルの出力交換媒体格納パスのパラメータを検証します。
        /// </summary>
        /// <param name="fileData">設定ファイルのデータ</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: パラメータ正常<br></br>
        /// false: パラメータ不正
        /// </returns>
        public bool CheckConfigOutputFilePath(ZenginConfigFileData fileData, out string resultCd)
        {
            bool retBool = true;
            resultCd = "00000000";

            // 第二レコードの長さ
            ZenginConfigFileData configData = fileData;
            // A null second record is treated the same as one whose length is out of range.
            if (configData.SecondRecord != null)
            {
                retBool = DataUtilities.IsWithinBounds(configData.SecondRecord.Length,
                        CONFIG_OUT_FILE_PATH_MIN, CONFIG_OUT_FILE_PATH_MAX);
            }
            else
            {
                retBool = false;
            }

            // 第二レコードの長さがファイル仕様定義を満たしていない
            if (!retBool)
            {
                // The same code, 16602002, is used here and for a missing output directory, so the
                // caller cannot tell the two failures apart.
                resultCd = "16602002";
            }

            // 出力交換媒体格納パス
            // （第二レコードで設定）
            if (retBool && !Directory.Exists(configData.OutputFilePath))
            {
                // The directory is probed only after the length check has passed; OutputFilePath
                // is the parsed value, not the raw record.
                retBool = false;
                resultCd = "16602002";
            }

            return retBool;
        }

        /// <summary>
        /// 設定ファイルのパラメータを検証します。
        /// </summary>
        /// <param name="fileData">設定ファイルのデータ</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: パラメータ正常<br></br>
        /// false: パラメータ不正
        /// </returns>
        public bool CheckConfigFileParams(ZenginConfigFileData fileData, out string resultCd)
        {
            bool retBool = true;
            resultCd = "00000000";

            // 第一レコードの長さ
            ZenginConfigFileData configData = fileData;
            // A null first record is handled like a wrong length and reported as 16602003.
            if (configData.FirstRecord != null)
            {
                retBool = DataUtilities.IsWithinBounds(configData.FirstRecord.Length,
                                                       CONFIG_FIRST_RECORD_MIN, CONFIG_FIRST_RECORD_MAX);
            }
            else
            {
                retBool = false;
            }

            // 第一レコードの長さがファイル仕様定義を満たしていない
            if (!retBool)
            {
                resultCd = "16602003";
            }

            // ファイル種別が設定ファイルか？
            if (retBool)
            {
                // F1：設定ファイル
                if (!FILE_FILEID_CONFIG.Equals(configData.FileId))
                {
                    // The file is accepted only when its FileId is exactly "F1".
                    retBool = false;
                    resultCd = "16602004";
                }
            }

            // アクセスポイント番号指定
            if (retBool)
            {
                // アクセスポイント番号（電話）
                retBool = DataUtilities.IsValidDataLengthAndAttr(configData.AccessPointTel,
                                                                    CONFIG_ACCESS_POINT_TEL_MIN, CONFIG_ACCESS_POINT_TEL_MAX,
                                                                    DataAttributeTypes.Number);
                // The telephone access point must be 9 to 11 bytes and numeric, both judged by
                // IsValidDataLengthAndAttr in one call.
                if (!retBool)
                {
                    resultCd = "16602005";
                }
            }

            // アクセスポイント番号（ＩＰアドレス）
            if (retBool)
            {
                // 文字タイプの検証
                retBool = ParameterUtilities.CanUseWordType(configData.AccessPointAddress, UseWordType.AccessPointAddress);
                // The IP access point is judged only by the allowed character set for
                // UseWordType.AccessPointAddress.
                if (!retBool)
                {
                    retBool = false;
                    resultCd = "16602006";
                }
            }

            return retBool;
        }

        /// <summary>
        /// 指示書ファイルのパラメータを検証します。
        /// </summary>
        /// <param name="fileData">指示書ファイルのデータ</param>
        /// <param name="grb">GRBデータ</param>
        /// <param name="configFileData">設定ファイルのデータ</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <param name="recLength">データレコードの長さ格納先</param>
        /// <returns>
        /// true: パラメータ正常<br></br>
        /// false: パラメータ不正
        /// </returns>
        public bool CheckOrderFileParams(ZenginOrderFileData fileData, GrbData grb, ZenginConfigFileData configFileData, out string resultCd, out string recLength)
        {
            bool retBool = true;
            resultCd = "00000000";

            // 業務区分の格納先
            ZenginBizType bizType = ZenginBizType.None;

            // 出力先のデータレコードの長さ
            recLength = null;

            // 第一レコードの長さ
            ZenginOrderFileData orderData = fileData;
            // The first record must be non-null and 128 bytes long; otherwise the result is
            // 16603002 and every later step is skipped.
            if (orderData.FirstRecord != null)
            {
                retBool = DataUtilities.IsWithinBounds(orderData.FirstRecord.Length,
                                                       ORDER_FIRST_RECORD_MIN, ORDER_FIRST_RECORD_MAX);
            }
            else
            {
                retBool = false;
            }

            // 第一レコードの長さがファイル仕様定義を満たしていない
            if (!retBool)
            {
                resultCd = "16603002";
            }

            // 第二レコードの長さ
            if (retBool)
            {
                // Null fails here even though a zero length would be in range.
                if (orderData.SecondRecord != null)
                {
                    // 第二レコードの長さが256バイト以内である。
                    retBool = DataUtilities.IsWithinBounds(orderData.SecondRecord.Length,
                                                           ORDER_SECOND_RECORD_MIN, ORDER_SECOND_RECORD_MAX);
                }
                else
                {
                    retBool = false;
                }

                // 第二レコードの長さがファイル仕様定義を満たしていない
                if (!retBool)
                {
                    resultCd = "16603003";
                }
            }

            // ファイル種別が指示書ファイルか？
            if (retBool)
            {
                // F2：指示書
                if (!FILE_FILEID_ORDER.Equals(orderData.FileId))
                {
                    // The file is accepted only when its FileId is exactly "F2".
                    retBool = false;
                    resultCd = "16603012";
                }
            }

            // サービス指定
            if (retBool)
            {
                // 業務区分の特定
                if (!PropertyUtilities.IsValidZenginServiceCd(orderData.ServiceCd, out bizType))
                {
                    // 有効と定められていないサービスコード
                    retBool = false;
                    // IsValidZenginServiceCd also fills bizType, and the steps below use that
                    // value to decide which fields apply.
                    resultCd = "16603004";
                }
            }

            // データレコード種別
            if (retBool)
            {
                // 取引情報照会、またはZ610、Z611であるか？
                if (ZenginBizType.Inquiry == bizType
                        || ((int)bizType == 0 && "Z610".Equals(orderData.ServiceCd))
                        || ((int)bizType == 0 && "Z611".Equals(orderData.ServiceCd)))
                {
                    // The record type is checked only for inquiries, or when bizType casts to zero
                    // and the service code is Z610 or Z611. The same three-way condition selects
                    // the record-length and file-name steps below, and every other business type
                    // skips all three.
                    if (!ORDER_REC_ID_FIXED.Equals(orderData.RecId)
                         && !ORDER_REC_ID_VARIABLE.Equals(orderData.RecId))
                    {
                        // 固定長または可変長以外の値
                        retBool = false;
                        resultCd = "16603005";
                    }
                }
            }

            // データレコードの長さ
            if (retBool)
            {
                // 取引情報照会、またはZ610、Z611であるか？
                if (ZenginBizType.Inquiry == bizType
                       || ((int)bizType == 0 && "Z610".Equals(orderData.ServiceCd))
                       || ((int)bizType == 0 && "Z611".Equals(orderData.ServiceCd)))
                {
                    // recLength is returned only for these services and stays null for the others.
                    // For the variable type "0" it is the raw field, unchecked.
                    recLength = orderData.RecLength;
                    // データレコードの長さ
                    // データレコード種別が固定なら
                    if (ORDER_REC_ID_FIXED.Equals(orderData.RecId))
                    {
                        // デフォルト値である。
                        if (ORD_REC_LENGTH_DEFAULT.Equals(recLength))
                        {
                            // A blank length is replaced with the service default; for example,
                            // Z130 with "     " becomes "00120". A service not listed here keeps
                            // its blanks and still goes to the numeric check.
                            switch (orderData.ServiceCd)
                            {
                                case "Z110":
                                    recLength = ORDER_REC_LENGTH_DEF_2;
                                    break;
                                case "Z120":
                                    recLength = ORDER_REC_LENGTH_DEF_2;
                                    break;
                                case "Z130":
                                    recLength = ORDER_REC_LENGTH_DEF_1;
                                    break;
                                case "Z510":
                                    recLength = ORDER_REC_LENGTH_DEF_2;
                                    break;
                                case "Z520":
                                    recLength = ORDER_REC_LENGTH_DEF_2;
                                    break;
                                case "Z610":
                                    recLength = ORDER_REC_LENGTH_DEF_1;
                                    break;
                                case "Z611":
                                    recLength = ORDER_REC_LENGTH_DEF_1;
                                    break;
                                default:
                                    break;
                            }
                        }

                        // バイト数チェック
                        retBool = DataUtilities.IsValidDataAttr(recLength, DataAttributeTypes.Number);
                        // long.Parse is reached only after the numeric-attribute check passes. For
                        // example, "00200" parses to 200 and lies within 1 to 32687, while "00000"
                        // parses to 0, falls below the minimum and yields 16603006.
                        if (retBool)
                        {
                            // データレコードの長さが(Min/Max)の範囲内であるか
                            retBool = DataUtilities.IsWithinBounds(long.Parse(recLength),
                                                                   ORDER_REC_LENGTH_MIN, ORDER_REC_LENGTH_MAX);
                        }
                        if (!retBool)
                        {
                            resultCd = "16603006";
                        }
                    }
                }
            }

            // 受信データレコード区切り
            if (retBool)
            {
                // 取引情報照会であるか？
                if (ZenginBizType.Inquiry == bizType)
                {
                    // The separator applies only to inquiries, not to Z610 or Z611. It passes as
                    // "0" or as a single digit from 1 to 8.
                    if (!ORDER_RCV_FILE_SEP_NOT_APPEND.Equals(orderData.ReceiveRecordSeparater)
                         && !Regex.IsMatch(orderData.ReceiveRecordSeparater, ORDER_RCV_FILE_SEP_APPEND))
                    {
                        // 受信データレコードの区切が仕様に定義されている以外の値である。
                        retBool = false;
                        resultCd = "16603008";
                    }
                }
            }

            // 受信ファイル終端記号
            if (retBool)
            {
                // 取引情報照会であるか？
                if (ZenginBizType.Inquiry == bizType)
                {
                    // 受信ファイル終端記号が仕様定義値ではない
                    if (!ORDER_RCV_FILE_EOF_NOT_APPEND.Equals(orderData.ReceiveFileEof)
                         && !ORDER_RCV_FILE_EOF_APPEND.Equals(orderData.ReceiveFileEof))
                    {
                        // The EOF flag, also checked only for inquiries, must be "0" or "1".
                        retBool = false;
                        resultCd = "16603009";
                    }
                }
            }

            // 受付ＩＤ
            if (retBool)
            {
                // The acceptance ID must be numeric for every business type that reaches this
                // step.
                if (!DataUtilities.IsValidDataAttr(orderData.AcceptId, DataAttributeTypes.Number))
                {
                    // 受付ＩＤ数値エラー
                    retBool = false;
                    resultCd = "16603010";
                }
            }

            // 出力ファイル名
            if (retBool)
            {
                // 取引情報照会、またはZ610、Z611であるか？
                if (ZenginBizType.Inquiry == bizType
                        || ((int)bizType == 0 && "Z610".Equals(orderData.ServiceCd))
                        || ((int)bizType == 0 && "Z611".Equals(orderData.ServiceCd)))
                {
                    // STATUS.BIZ, CONFIG.BIZ, ORDER.BIZ, RSTATUS.BIZであるか？
                    string filePrefix1 = configFileData.OutputFilePath + DIR_SEPARATOR;
                    // STATUS.BIZ and RSTATUS.BIZ are placed under the configuration output path,
                    // while CONFIG.BIZ and ORDER.BIZ are placed under the GRB input search path.
                    string filePrefix2 = grb.InputFileSearchPath + DIR_SEPARATOR;
                    // Array.IndexOf uses ordinary string equality, so the data file name is
                    // rejected only when it exactly equals one of these composed paths.
                    string[] reserveFileNames = {
                        filePrefix1 + "STATUS.BIZ",
                        filePrefix2 + "CONFIG.BIZ",
                        filePrefix2 + "ORDER.BIZ",
                        filePrefix1 + "RSTATUS.BIZ"
                    };

                    // 予約ファイル名に同一が存在しているか？
                    if (0 <= Array.IndexOf(reserveFileNames, orderData.DataFileName))
                    {
                        // 存在する場合
                        retBool = false;
                    }

                    // 出力ファイル名
                    if (retBool)
                    {
                        // Any result other than FileDirResult.ParentDirectory rejects the output
                        // file name.
                        FileDirResult catchVal = FileUtilities.ExistsFileAndDirectory(orderData.DataFileName);
                        if (FileDirResult.ParentDirectory != catchVal)
                        {
                            retBool = false;
                        }
                    }

                    // 出力ファイル格納ディレクトリ、ファイル名不正
                    if (!retBool)
                    {
                        // A reserved name and a failed path check share the code 16603011.
                        resultCd = "16603011";
                    }
                }
            }

            return retBool;
        }
    }
}
