/*
 * Validates the related inputs of the Zengin execute call: a raw TCB byte length, the function ID,
 * the TCB input search directory, the settings file (file ID "F1"), the order file (file ID "F2")
 * and finally a data record count. Each check method returns true or false and reports a result
 * code through an out parameter: "00000000" on success, otherwise an eight-digit code starting
 * 16001 for function ID and TCB, 16002 for the settings file, 16003 for the order file and 16000
 * for the record count. Inside each method the checks run in a fixed order, and each one is
 * guarded by the running result, so the first failure decides the returned code.
 * CheckOrderFileParams also hands back the business type derived from the service code and the
 * effective record length, which is the string form IsValidRecordCount multiplies by a record
 * count. It also builds paths from both the TCB search directory and the settings output
 * directory.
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
    /// EBExecute_Zの相関チェック処理
    /// </summary>
    /// <remarks>
    /// 単一項目チェックの処理は、{@link Garvavan.Evvero.EBConnect.ClientApi.ClientApi#EBExecute_Z EBExecute_Z}で実施。
    /// </remarks>
    /// <seealso cref="Garvavan.Evvero.EBConnect.ClientApi.ClientApi#EBExecute_Z">Garvavan.Evvero.EBConnect.ClientApi.ClientApi.EBExecute_Z</seealso>
    /// <version>5.0.0</version>
    internal class ExecuteZParamChecker : BaseParamChecker
    {
        /// <summary>ディレクトリ区切り文字</summary>
        private static readonly char DIR_SEPARATOR = Path.DirectorySeparatorChar;

        /// <summary>重要業務アクセスポイント情報ファイルブロックの最小サイズ</summary>
        private const int TCB_BLOCK_MIN_LENGTH = 51;

        /// <summary>重要業務アクセスポイント情報ファイルブロックの最大サイズ</summary>
        private const int TCB_BLOCK_MAX_LENGTH = 292;

        /// <summary>一般ファイルからの全銀8単位のデータを伝送ファイル作成の際に参照する環境設定ファイルのサイズ</summary>
        private const int CONFIG_FIRST_RECORD_MIN = 256;

        /// <summary>一般ファイルからの全銀8単位のデータを伝送ファイル作成の際に参照する環境設定ファイルのサイズ</summary>
        private const int CONFIG_FIRST_RECORD_MAX = 256;

        /// <summary>一般ファイルからの全銀8単位のデータを伝送ファイル作成の際に参照する環境設定ファイルの環境設定ファイルの2レコード目のサイズ</summary>
        private const int CONFIG_SECOND_RECORD_MIN = 3;

        /// <summary>一般ファイルからの全銀8単位のデータを伝送ファイル作成の際に参照する環境設定ファイルの環境設定ファイルの2レコード目のサイズ</summary>
        private const int CONFIG_SECOND_RECORD_MAX = 244;

        /// <summary>伝送時の銀行接続先情報設定の電話番号の最小サイズ</summary>
        private const int CONFIG_ACCESS_POINT_TEL_MIN = 9;

        /// <summary>伝送時の銀行接続先情報設定の電話番号の最大サイズ</summary>
        private const int CONFIG_ACCESS_POINT_TEL_MAX = 11;

        /// <summary>一般多重ファイルからの全銀8単位のデータを伝送ファイル作成の際に参照する依頼ファイルのサイズ</summary>
        private const int ORDER_FIRST_RECORD_MIN = 128;

        /// <summary>一般多重ファイルからの全銀8単位のデータを伝送ファイル作成の際に参照する依頼ファイルのサイズ</summary>
        private const int ORDER_FIRST_RECORD_MAX = 128;

        /// <summary>一般多重ファイルからの全銀8単位のデータを伝送ファイル作成の際に参照する依頼ファイルのサイズ（固定長）</summary>
        private const int ORDER_SECOND_RECORD_MIN = 3;

        /// <summary>一般多重ファイルからの全銀8単位のデータを伝送ファイル作成の際に参照する依頼ファイルのサイズ（固定長）</summary>
        private const int ORDER_SECOND_RECORD_MAX = 256;

        /// <summary>一般多重ファイルからの全銀8単位のデータを伝送ファイル作成の際に参照する依頼ファイルのサイズ（マルチメディア）</summary>
        private const int ORDER_SECOND_RECORD_MAX_XML = 249;

        /// <summary>一般多重ファイルからの全銀8単位のデータを伝送ファイル作成の際に参照する依頼ファイルのファイルID</summary>
        private const string FILE_FILEID_CONFIG = "F1";

        /// <summary>一般多重ファイルからの全銀8単位のデータを伝送ファイル作成の際に参照する依頼ファイルのファイルID</summary>
        private const string FILE_FILEID_ORDER = "F2";

        /// <summary>依頼ファイルのレコードIDの値</summary>
        /// <remarks>可変長の場合</remarks>
        private const string ORD_REC_ID_VARIABLE = "0";

        /// <summary>依頼ファイルのレコードIDの値</summary>
        /// <remarks>固定長の場合</remarks>
        private const string ORD_REC_ID_FIXED = "1";

        /// <summary>依頼ファイルの１データレコード長の最小値</summary>
        private const int ORD_REC_LENGTH_MIN = 1;

        /// <summary>依頼ファイルの１レコード長の最大値</summary>
        private const int ORD_REC_LENGTH_MAX = 32687;

        /// <summary>依頼ファイルの１データレコード長のデフォルト値</summary>
        /// <remarks>全銀EDI（従来伝送）データ授受の場合</remarks>
        private const string ORD_REC_LENGTH_DEF_1 = "00120";

        /// <summary>依頼ファイルの１データレコード長のデフォルト値</summary>
        /// <remarks>「固定長の時」かつ、「全銀EDI（従来伝送）データ授受、口振HULFT依頼データ強制終了通知、口振HULFT依頼前日データ登録以外」以外の場合</remarks>
        private const string ORD_REC_LENGTH_DEF_2 = "00200";

        /// <summary>依頼ファイルの固定長レコードで1レコード長未設定を表す値</summary>
        private const string ORD_REC_LENGTH_DEFAULT = "     ";

        /// <summary>データレコード数の値が全て0</summary>
        private const string ORD_BLOCK_ALL_ZERO = "00000";

        /// <summary>依頼ファイルのデータレコード数の最小値</summary>
        private const int ORD_BLOCK_MIN = 0;

        /// <summary>依頼ファイルのデータレコード数の最大値</summary>
        private const int ORD_BLOCK_MAX = 32687;

        /// <summary>依頼ファイルの全銀Zフォーマット拡張使用フラグの値</summary>
        private const string ORD_EXTEND_Z_NOT_USE = "0";

        /// <summary>依頼ファイルの全銀Zフォーマット拡張使用フラグの値</summary>
        private const string ORD_EXTEND_Z_USE = "1";

        /// <summary>依頼ファイルのデータレコード長計の最小値</summary>
        private const int ORD_BLOCK_LENGTH_MIN_VARIABLE = 5;

        /// <summary>依頼ファイルのデータレコード長計の最大値</summary>
        /// <remarks>全銀Zフォーマットを拡張した場合</remarks>
        private const int ORD_BLOCK_LENGTH_MAX_EX_Z = 32692;

        /// <summary>依頼ファイルのデータレコード長計の最大値</summary>
        /// <remarks>全銀Zフォーマットを拡張しない場合</remarks>
        private const int ORD_BLOCK_LENGTH_MAX = 2048;

        /// <summary>依頼ファイルのデータレコード長計の足し込む値</summary>
        private const int ORD_BLOCK_LENGTH_OFFSET = 5;

        /// <summary>依頼ファイルの圧縮指定の値</summary>
        private const string ORD_COMPRESS_ID_OFF = "0";

        /// <summary>依頼ファイルの圧縮指定の値</summary>
        private const string ORD_COMPRESS_ID_ON = "1";

        /// <summary>依頼ファイルのプロトコル形式の値</summary>
        private const string ORD_PROTOCOL_TYPE_CPU = "0";

        /// <summary>依頼ファイルのプロトコル形式の値</summary>
        private const string ORD_PROTOCOL_TYPE_PC = "1";

        /// <summary>依頼ファイルのコミット指定の値</summary>
        private const string ORD_COMMIT_TYPE_AFTER_CLOSE = "0";

        /// <summary>依頼ファイルのコミット指定の値</summary>
        private const string ORD_COMMIT_TYPE_AFTER_FINISH = "1";

        /// <summary>依頼ファイルの再送信指定の値</summary>
        private const string ORD_RESEND_TYPE_NOT_EXEC = "0";

        /// <summary>依頼ファイルの再送信指定の値</summary>
        private const string ORD_RESEND_TYPE_EXEC = "1";

        /// <summary>依頼ファイルの再送信指定開始地点の最小値</summary>
        private const int ORD_RESEND_POINT_MIN = 1;

        /// <summary>依頼ファイルの再送信指定開始地点の最大値</summary>
        private const int ORD_RESEND_POINT_MAX = 65535;

        /// <summary>依頼ファイルのリトライ種別の値</summary>
        private const string ORD_RETRY_TYPE_TEXT = "0";

        /// <summary>依頼ファイルのリトライ種別の値</summary>
        private const string ORD_RETRY_TYPE_FILE = "1";

        /// <summary>依頼ファイルの送信データレコード間の区切り制御の値</summary>
        private const string ORD_SEND_REC_SEP_NONE = "0";

        /// <summary>依頼ファイルの送信データレコード間の区切り制御の値</summary>
        private const string ORD_SEND_REC_SEP_ADD = "1";

        /// <summary>依頼ファイルの応答ファイルの区切り制御の値</summary>
        private const string ORD_RCV_FILE_SEP_NOT_APPEND = "0";

        /// <summary>依頼ファイルの応答ファイルの区切り制御の値</summary>
        private const string ORD_RCV_FILE_SEP_APPEND = "^[1-8]$";

        /// <summary>依頼ファイルの送信ファイル終端の除去指定の値</summary>
        private const int ORD_SEND_FILE_EOF_NOT_REMOVE = 0;

        /// <summary>依頼ファイルの送信ファイル終端の除去指定の値</summary>
        private const int ORD_SEND_FILE_EOF_REMOVE = 2;

        /// <summary>依頼ファイルの応答ファイル終端の付加指定の値</summary>
        private const string ORD_RECEIVE_FILE_EOF_NOT_APPEND = "0";

        /// <summary>依頼ファイルの応答ファイル終端の付加指定の値</summary>
        private const string ORD_RECEIVE_FILE_EOF_APPEND = "1";

        /// <summary>データファイルの最小レコード数</summary>
        private const int DATA_FILE_REC_COUNT_MIN_LENGTH = 0;

        /// <summary>データファイルの最大レコード数</summary>
        private const int DATA_FILE_REC_COUNT_MAX_LENGTH = 99999;

        /// <summary>データファイルの最小レコードサイズ</summary>
        private const int DATA_FILE_RECORD_SIZE_MIN = 0;

        /// <summary>データファイルのレコードサイズ</summary>
        private const int DATA_FILE_RECORD_SIZE_MAX = 6291456;

        /// <summary>マルチ伝文のファイルの拡張子</summary>
        private const string RSLT_MULTI_TRANSFER_NAME = "pain002";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramNames">パラメータ名のリスト</param>
        /// <version>4.0.0</version>
        public ExecuteZParamChecker(string[] paramNames) : base(paramNames)
        { }

        /// <summary>
        /// 単一項目チェック処理をする
        /// </summary>
        /// <param name="parameters">パラメータ</param>
        /// <returns>チェック結果</returns>
        /// <remarks>TCBの長さチェック</remarks>
        /// <version>4.0.0</version>
        public bool IsValidParameter(object[] parameters)
        {
            //TCBの長さチェックを行い結果を返す
            bool checkResult = false;
            // A null or empty parameter array fails. Only the first element is examined, and it
            // must be a byte array; for any other type the as cast yields null and the result
            // stays false.
            if (parameters != null && 0 < parameters.Length)
            {
                byte[] tcb = parameters[0] as byte[];
                if (tcb != null)
                {
                    // The TCB passes only when its byte count lies within TCB_BLOCK_MIN_LENGTH
                    // (51) to TCB_BLOCK_MAX_LENGTH (292), as judged by
                    // DataUtilities.IsWithinBounds.
                    checkResult = DataUtilities.IsWithinBounds(tcb.Length, TCB_BLOCK_MIN_LENGTH, TCB_BLOCK_MAX_LENGTH);
                }
            }

            return checkResult;
        }

        /// <summary>
        /// 機能IDのチェック
        /// </summary>
        /// <param name="functionId">機能ID</param>
        /// <param name="resultCd">チェック結果コード</param>
        /// <returns>チェック結果（ture:OK false:NG）</returns>
        /// <version>4.0.0</version>
        public bool IsValidFunctionId(string functionId, out string resultCd)
        {
            bool result = true;
            // The code starts as the success value and is overwritten only when the check fails;
            // every other method in this class follows the same pattern.
            resultCd = "00000000";

            // Only the IDs "F5" and "F6" are accepted. string.Equals compares ordinally and
            // case-sensitively, and a null ID fails because Equals with a null argument returns
            // false.
            if (!"F5".Equals(functionId) &&
                !"F6".Equals(functionId))
            {
                result = false;
                resultCd = "16001002";
            }

            return result;
        }

        /// <summary>
        /// TCBデータのチェック
        /// </summary>
        /// <param name="tcb">TCBデータ</param>
        /// <param name="resultCd">チェック結果コード</param>
        /// <returns>チェック結果（true:OK false:NG）</returns>
        /// <version>4.0.0</version>
        public bool CheckTcbData(TcbData tcb, out string resultCd)
        {
            bool result = true;
            resultCd = "00000000";

            // 指定したTCB情報の存在有無チェック
            if (!Directory.Exists(tcb.InputFileSearchPath))
            {
                // Directory.Exists returns false for a null, empty or non-existent path, so each
                // of these cases yields 16001003.
                result = false;
                resultCd = "16001003";
            }

            return result;
        }

        /// <summary>
        /// 環境設定データの出力先ファイルパスのチェック
        /// </summary>
        /// <param name="fileData">ファイルデータ</param>
        /// <param name="resultCd">チェック結果コード</param>
        /// <returns>チェック結果（true:OK false:NG）</returns>
        /// <version>4.0.0</version>
        public bool CheckConfigOutputFilePath(ZenginConfigFileData fileData, out string resultCd)
        {
            bool result = true;
            resultCd = "00000000";

            // 環境設定ファイルの2レコード目チェック
            if (fileData.SecondRecord != null)
            {
                // The second record must have a length within 3 to 244. A null record fails with
                // the same code 16002002.
                result = DataUtilities.IsWithinBounds(fileData.SecondRecord.Length, CONFIG_SECOND_RECORD_MIN,
                        CONFIG_SECOND_RECORD_MAX);
            }
            else
            {
                result = false;
            }
            // After this step, a failed second record skips the folder check, so a bad record
            // reports 16002002 even when the output folder is also missing.
            if (!result)
            {
                resultCd = "16002002";
            }

            // 銀行アクセスポイント情報取得時の取得情報を格納するフォルダが存在しない場合
            if (result)
            {
                // OutputFilePath must name an existing directory. The order-file check later joins
                // STATUS.BIZ and CSTATUS.BIZ onto this same path.
                if (!Directory.Exists(fileData.OutputFilePath))
                {
                    result = false;
                    resultCd = "16002006";
                }
            }

            return result;
        }

        /// <summary>
        /// 環境設定ファイルデータのチェック
        /// </summary>
        /// <param name="fileData">ファイルデータ</param>
        /// <param name="resultCd">チェック結果コード</param>
        /// <returns>チェック結果（true:OK false:NG）</returns>
        /// <version>4.0.0</version>
        public bool CheckConfigFileParams(ZenginConfigFileData fileData, out string resultCd)
        {
            bool result = true;
            resultCd = "00000000";

            // 環境設定ファイルの1レコード目チェック
            if (fileData.FirstRecord != null)
            {
                // CONFIG_FIRST_RECORD_MIN and MAX are both 256, so this bound admits no length
                // other than 256. A null first record also fails with 16002001.
                result = DataUtilities.IsWithinBounds(fileData.FirstRecord.Length, CONFIG_FIRST_RECORD_MIN,
                        CONFIG_FIRST_RECORD_MAX);
            }
            else
            {
                result = false;
            }
            if (!result)
            {
                resultCd = "16002001";
            }

            // 環境設定ファイルのファイルIDチェック
            if (result)
            {
                // The file ID must equal "F1" exactly, whereas the order file checked below must
                // carry "F2".
                if (!FILE_FILEID_CONFIG.Equals(fileData.FileId))
                {
                    result = false;
                    resultCd = "16002003";
                }
            }

            // 環境設定ファイルの電話番号チェック
            if (result)
            {
                // The access point telephone number must pass IsValidDataLengthAndAttr with length
                // bounds 9 to 11 and the numeric attribute.
                result = DataUtilities.IsValidDataLengthAndAttr(fileData.AccessPointTel, CONFIG_ACCESS_POINT_TEL_MIN,
                        CONFIG_ACCESS_POINT_TEL_MAX, DataAttributeTypes.Number);
                if (!result)
                {
                    resultCd = "16002004";
                }
            }

            // 環境設定ファイルのアクセスポイント [HULFT：ID] チェック
            if (result)
            {
                // The access point address is accepted only when ParameterUtilities allows it for
                // the AccessPointAddress word type.
                result = ParameterUtilities.CanUseWordType(fileData.AccessPointAddress, UseWordType.AccessPointAddress);
                if (!result)
                {
                    result = false;
                    resultCd = "16002005";
                }
            }

            return result;
        }

        /// <summary>
        /// 依頼ファイルデータのチェック
        /// </summary>
        /// <param name="fileData">依頼ファイルデータ</param>
        /// <param name="tcb">TCBデータ</param>
        /// <param name="configFileData">環境設定ファイルデータ</param>
        /// <param name="resultCd">チェック結果コード</param>
        /// <param name="businessType">業務種別</param>
        /// <param name="recLength">レコード長</param>
        /// <returns>チェック結果（true:OK false:NG）</returns>
        /// <version>4.0.0</version>
        public bool CheckOrderFileParams(ZenginOrderFileData fileData, TcbData tcb, ZenginConfigFileData configFileData,
                out string resultCd, out ZenginBizType businessType, out string recLength)
        {
            bool result = true;
            resultCd = "00000000";
            // All out values are preset so every path assigns them. businessType stays None unless
            // the service-code check succeeds, and later steps branch only on Request or Inquiry.
            businessType = ZenginBizType.None;
            recLength = null;

            // 依頼ファイルの1レコード目チェック
            if (fileData.FirstRecord != null)
            {
                // The first record is bounded by 128 on both sides, so it can have only that one
                // length.
                result = DataUtilities.IsWithinBounds(fileData.FirstRecord.Length, ORDER_FIRST_RECORD_MIN,
                        ORDER_FIRST_RECORD_MAX);
            }
            else
            {
                result = false;
            }
            if (!result)
            {
                resultCd = "16003001";
            }

            // 依頼ファイルの2レコード目チェック
            if (result)
            {
                if (fileData.SecondRecord != null)
                {
                    // Service codes Z610 and Z611 get a tighter upper bound of 249 instead of 256;
                    // the minimum is 3 in both cases. Example: a 252-character second record
                    // passes for Z110 but fails with 16003002 for Z610.
                    if ("Z610".Equals(fileData.ServiceCd) ||
                            "Z611".Equals(fileData.ServiceCd))
                    {
                        result = DataUtilities.IsWithinBounds(fileData.SecondRecord.Length,
                                ORDER_SECOND_RECORD_MIN, ORDER_SECOND_RECORD_MAX_XML);
                    }
                    else
                    {
                        result = DataUtilities.IsWithinBounds(fileData.SecondRecord.Length,
                                ORDER_SECOND_RECORD_MIN, ORDER_SECOND_RECORD_MAX);
                    }
                }
                else
                {
                    result = false;
                }
                if (!result)
                {
                    resultCd = "16003002";
                }
            }

            // 依頼ファイルのファイルIDチェック
            if (result)
            {
                // The file ID must equal "F2", distinguishing the order file from the "F1"
                // settings file.
                if (!FILE_FILEID_ORDER.Equals(fileData.FileId))
                {
                    result = false;
                    resultCd = "16003003";
                }
            }

            // 依頼ファイルの平文データ電文仕向先銀行のチェック
            if (result)
            {
                // The destination bank code only has to satisfy the numeric attribute here; this
                // method applies no length bound to it.
                if (!DataUtilities.IsValidDataAttr(fileData.BankCd, DataAttributeTypes.Number))
                {
                    result = false;
                    resultCd = "16003004";
                }
            }

            // 依頼ファイルの依頼コードのチェック
            if (result)
            {
                // IsValidZenginServiceCd both validates the service code and yields the business
                // type through its out parameter. Every later Request/Inquiry branch depends on
                // that value, which is why this step must run before them.
                if (!PropertyUtilities.IsValidZenginServiceCd(fileData.ServiceCd, out businessType))
                {
                    result = false;
                    resultCd = "16003005";
                }
            }

            // 依頼ファイルのレコードIDチェック
            if (result)
            {
                // RecId must be "1" (fixed length) or "0" (variable length). The later length,
                // count and size checks all branch on it.
                if (!ORD_REC_ID_FIXED.Equals(fileData.RecId) && !ORD_REC_ID_VARIABLE.Equals(fileData.RecId))
                {
                    result = false;
                    resultCd = "16003006";
                }
            }

            // 依頼ファイルの1データレコード長チェック
            recLength = fileData.RecLength;
            // recLength was copied from the order file before this guard, so the caller receives
            // the raw value even when an earlier check failed. Only fixed-length records are
            // tested here; variable-length records leave result unchanged and keep the raw length.
            if (result)
            {
                // 固定長の場合
                if (ORD_REC_ID_FIXED.Equals(fileData.RecId))
                {
                    // Five spaces mean the length was left unset, and the listed service codes
                    // then get a default: Z110, Z120, Z510 and Z520 get "00200", while Z130, Z610
                    // and Z611 get "00120". Any other service code keeps the blank value and goes
                    // on to the numeric check unchanged.
                    if (ORD_REC_LENGTH_DEFAULT.Equals(recLength))
                    {
                        switch (fileData.ServiceCd)
                        {
                            case "Z110":
                                recLength = ORD_REC_LENGTH_DEF_2;
                                break;
                            case "Z120":
                                recLength = ORD_REC_LENGTH_DEF_2;
                                break;
                            case "Z130":
                                recLength = ORD_REC_LENGTH_DEF_1;
                                break;
                            case "Z510":
                                recLength = ORD_REC_LENGTH_DEF_2;
                                break;
                            case "Z520":
                                recLength = ORD_REC_LENGTH_DEF_2;
                                break;
                            case "Z610":
                                recLength = ORD_REC_LENGTH_DEF_1;
                                break;
                            case "Z611":
                                recLength = ORD_REC_LENGTH_DEF_1;
                                break;
                            default:
                                break;
                        }
                    }
                    // The numeric test comes first so that long.Parse sees only accepted input;
                    // the value must then lie within 1 to 32687. Example: "00200" parses to 200
                    // and passes.
                    result = DataUtilities.IsValidDataAttr(recLength, DataAttributeTypes.Number);
                    if (result)
                    {
                        result = DataUtilities.IsWithinBounds(long.Parse(recLength), ORD_REC_LENGTH_MIN,
                                ORD_REC_LENGTH_MAX);
                    }
                }

                // 固定長の場合で1データレコード長未設定値以外、最小値～最大値の範囲を超えている場合
                if (!result)
                {
                    // For fixed-length records, either a non-numeric or an out-of-range length
                    // ends here with 16003007.
                    resultCd = "16003007";
                }
            }

            // データレコード数のチェック
            if (result)
            {
                // 相手先利用＋全銀EDIデータ授受、EBCOMデータ伝送且つ固定長の場合に有効
                if (businessType == ZenginBizType.Request && ORD_REC_ID_FIXED.Equals(fileData.RecId))
                {
                    // The data record count is checked only for Request business with fixed-length
                    // records: it must be numeric and within 0 to 32687. For every other
                    // combination, result passes through and 16003008 cannot be set.
                    result = DataUtilities.IsValidDataAttr(fileData.Block, DataAttributeTypes.Number);
                    if (result)
                    {
                        result = DataUtilities.IsWithinBounds(long.Parse(fileData.Block), ORD_BLOCK_MIN,
                                ORD_BLOCK_MAX);
                    }
                }

                // 範囲を超えている場合
                if (!result)
                {
                    resultCd = "16003008";
                }
            }

            // 全銀Zフォーマット拡張使用フラグチェック
            // 相手先利用＋全銀EDIデータ授受の場合に有効
            if (result && businessType == ZenginBizType.Request)
            {
                // For Request business, the extension flag must be "0" or "1". This guarantees
                // that the block-length step below assigns a maximum.
                if (!ORD_EXTEND_Z_NOT_USE.Equals(fileData.ExpandZOrderUse)
                        && !ORD_EXTEND_Z_USE.Equals(fileData.ExpandZOrderUse))
                {
                    result = false;
                    resultCd = "16003009";
                }
            }

            // 依頼ファイルのデータレコード長計のチェック
            if (result)
            {
                // 相手先利用＋全銀EDIデータ授受、EBCOMデータ伝送の場合に有効
                if (businessType == ZenginBizType.Request)
                {
                    // The total length must pass the numeric test before it is parsed below.
                    result = DataUtilities.IsValidDataAttr(fileData.BlockLength, DataAttributeTypes.Number);

                    if (result)
                    {
                        long maxLength = 0;
                        long minLength = 0;
                        // Variable length uses a fixed minimum of 5. For fixed length, the minimum
                        // is record length × record count + 5, or record length + 5 when the count
                        // is "00000". Example: recLength "00200" with Block "00003" gives 200 × 3
                        // + 5 = 605, and Block "00000" gives 205. Both strings were shown numeric
                        // by earlier Request/fixed checks before these parses run.
                        if (ORD_REC_ID_VARIABLE.Equals(fileData.RecId))
                        {
                            // 可変長の場合、最小値だけ設定
                            minLength = ORD_BLOCK_LENGTH_MIN_VARIABLE;
                        }
                        else
                        {
                            // 固定長の場合、最小値はデータレコード数の影響をうける
                            if (ORD_BLOCK_ALL_ZERO.Equals(fileData.Block))
                            {
                                // データレコード数の値が全て0の時は、レコードの長さ＋5(レコードID(1)消去フラグ(1)データレコード数(3))
                                minLength = long.Parse(recLength) + ORD_BLOCK_LENGTH_OFFSET;
                            }
                            else
                            {
                                // データレコード数の値が0以外ならば、レコードの長さ＊データレコード数＋5(レコードID(1)消去フラグ(1)データレコード数(3))
                                minLength = long.Parse(recLength) * long.Parse(fileData.Block) + ORD_BLOCK_LENGTH_OFFSET;
                            }
                        }

                        // Flag "1" allows up to 32692 and flag "0" up to 2048. Since the flag was
                        // limited to these two values above, maxLength is set on this path.
                        // Example: with flag "0" and the minimum 605, a total of 3000 fails with
                        // 16003010.
                        if (ORD_EXTEND_Z_USE.Equals(fileData.ExpandZOrderUse))
                        {
                            // 全銀Zフォーマット拡張使用フラグが拡張使用の時 (全銀Zフォーマット拡張使用フラグチェック処理済み)
                            maxLength = ORD_BLOCK_LENGTH_MAX_EX_Z;
                        }
                        else if (ORD_EXTEND_Z_NOT_USE.Equals(fileData.ExpandZOrderUse))
                        {
                            // 全銀Zフォーマット拡張使用フラグが非拡張使用の時 (全銀Zフォーマット拡張使用フラグチェック処理済み)
                            maxLength = ORD_BLOCK_LENGTH_MAX;
                        }

                        result = DataUtilities.IsWithinBounds(long.Parse(fileData.BlockLength), minLength,
                                maxLength);
                    }
                }
                // Non-Request business types skip the whole computation, so only Request input can
                // produce 16003010.
                if (!result)
                {
                    resultCd = "16003010";
                }
            }

            // 依頼ファイルの圧縮指定のチェック
            if (result)
            {
                // Compression, protocol and commit settings are checked for every business type,
                // and each accepts only "0" or "1".
                if (!ORD_COMPRESS_ID_OFF.Equals(fileData.CompressId)
                        && !ORD_COMPRESS_ID_ON.Equals(fileData.CompressId))
                {
                    result = false;
                    resultCd = "16003011";
                }
            }

            // 依頼ファイルのプロトコル形式のチェック
            if (result)
            {
                if (!ORD_PROTOCOL_TYPE_CPU.Equals(fileData.ProtocolType)
                        && !ORD_PROTOCOL_TYPE_PC.Equals(fileData.ProtocolType))
                {
                    result = false;
                    resultCd = "16003012";
                }
            }

            // 依頼ファイルのコミット指定のチェック
            if (result)
            {
                if (!ORD_COMMIT_TYPE_AFTER_CLOSE.Equals(fileData.CommitType)
                        && !ORD_COMMIT_TYPE_AFTER_FINISH.Equals(fileData.CommitType))
                {
                    result = false;
                    resultCd = "16003013";
                }
            }

            // 依頼ファイルの再送指定のチェック
            if (result && businessType == ZenginBizType.Inquiry)
            {
                // Resend settings apply only to Inquiry business; other types skip both this and
                // the start-point step.
                if (!ORD_RESEND_TYPE_NOT_EXEC.Equals(fileData.ResendType)
                        && !ORD_RESEND_TYPE_EXEC.Equals(fileData.ResendType))
                {
                    result = false;
                    resultCd = "16003014";
                }
            }
            // 依頼ファイルの再送信指定の値が1:行番号から再送の場合のみ依頼ファイルの再送指定開始地点のチェック処理を行う
            if (result && businessType == ZenginBizType.Inquiry && ORD_RESEND_TYPE_EXEC.Equals(fileData.ResendType))
            {
                // The start point is checked only when the resend type is "1". It must be numeric
                // and within 1 to 65535.
                result = DataUtilities.IsValidDataAttr(fileData.ResendPoint, DataAttributeTypes.Number);
                if (result)
                {
                    result = DataUtilities.IsWithinBounds(long.Parse(fileData.ResendPoint), ORD_RESEND_POINT_MIN,
                            ORD_RESEND_POINT_MAX);
                }
                if (!result)
                {
                    resultCd = "16003015";
                }
            }

            // 依頼ファイルのリトライ種別のチェック
            if (result)
            {
                // The retry type accepts "0" or "1" for all business types.
                if (!ORD_RETRY_TYPE_TEXT.Equals(fileData.RetryType)
                        && !ORD_RETRY_TYPE_FILE.Equals(fileData.RetryType))
                {
                    result = false;
                    resultCd = "16003016";
                }
            }

            // 依頼ファイルの送信データレコード間の区切り制御のチェック
            // 相手先利用＋全銀EDIデータ授受、EBCOMデータ伝送の場合に有効
            if (result && businessType == ZenginBizType.Request)
            {
                // Only Request business checks the send record separator, which must be "0" or
                // "1".
                if (!ORD_SEND_REC_SEP_NONE.Equals(fileData.SendRecordSeparater)
                        && !ORD_SEND_REC_SEP_ADD.Equals(fileData.SendRecordSeparater))
                {
                    result = false;
                    resultCd = "16003017";
                }
            }

            // 依頼ファイルの応答ファイルの区切り制御のチェック
            if (result && businessType == ZenginBizType.Inquiry)
            {
                // Inquiry business accepts "0" or a single digit from 1 to 8, matched by the
                // anchored pattern in ORD_RCV_FILE_SEP_APPEND. Values such as "9" or "12" fail
                // with 16003018.
                if (!ORD_RCV_FILE_SEP_NOT_APPEND.Equals(fileData.ReceiveRecordSeparater)
                        && !Regex.IsMatch(fileData.ReceiveRecordSeparater, ORD_RCV_FILE_SEP_APPEND))
                {
                    result = false;
                    resultCd = "16003018";
                }
            }

            // 依頼ファイルの送信ファイル終端の除去指定のチェック
            // 相手先利用＋全銀EDIデータ授受、EBCOMデータ伝送の場合に有効
            if (result && businessType == ZenginBizType.Request)
            {
                // For Request business, the send EOF removal value must be numeric and within 0 to
                // 2; the numeric test guards long.Parse.
                result = DataUtilities.IsValidDataAttr(fileData.SendFileEof, DataAttributeTypes.Number);
                if (result)
                {
                    result = DataUtilities.IsWithinBounds(long.Parse(fileData.SendFileEof), ORD_SEND_FILE_EOF_NOT_REMOVE,
                            ORD_SEND_FILE_EOF_REMOVE);
                }
                if (!result)
                {
                    resultCd = "16003019";
                }
            }

            // 依頼ファイルの応答ファイル終端の付加指定のチェック
            if (result && businessType == ZenginBizType.Inquiry)
            {
                // For Inquiry business only, the receive EOF append setting must be "0" or "1".
                if (!ORD_RECEIVE_FILE_EOF_NOT_APPEND.Equals(fileData.ReceiveFileEof)
                        && !ORD_RECEIVE_FILE_EOF_APPEND.Equals(fileData.ReceiveFileEof))
                {
                    result = false;
                    resultCd = "16003020";
                }
            }

            // 依頼ファイルの送信時のデータファイル名のチェック
            if (result)
            {
                // The data file may not be one of four control files: STATUS.BIZ and CSTATUS.BIZ
                // under the settings output path, and CONFIG.BIZ and ORDER.BIZ under the TCB input
                // search path, each joined with the platform directory separator.
                string[] skipFileList = new string[] { configFileData.OutputFilePath + DIR_SEPARATOR + "STATUS.BIZ",
                                                        tcb.InputFileSearchPath + DIR_SEPARATOR + "CONFIG.BIZ",
                                                        tcb.InputFileSearchPath + DIR_SEPARATOR + "ORDER.BIZ",
                                                        configFileData.OutputFilePath + DIR_SEPARATOR + "CSTATUS.BIZ"
                                                     };

                // Array.IndexOf compares the strings with equality, so the name is rejected only
                // when it matches one of these built paths exactly.
                if (0 <= Array.IndexOf(skipFileList, fileData.DataFileName))
                {
                    result = false;
                }

                if (result)
                {
                    // Request business needs the data file to exist as a file, while Inquiry needs
                    // ExistsFileAndDirectory to report ParentDirectory. Any other business type
                    // passes this step.
                    FileDirResult ret = FileUtilities.ExistsFileAndDirectory(fileData.DataFileName);
                    if (businessType == ZenginBizType.Request)
                    {
                        if (ret != FileDirResult.File)
                        {
                            result = false;
                        }
                    }
                    else if (businessType == ZenginBizType.Inquiry)
                    {
                        if (ret != FileDirResult.ParentDirectory)
                        {
                            result = false;
                        }
                    }
                }

                if (result)
                {
                    // サービスコードがZ610,Z611の場合
                    if ("Z610".Equals(fileData.ServiceCd) ||
                            "Z611".Equals(fileData.ServiceCd))
                    {
                        // For Z610 and Z611, a second name must also report ParentDirectory: the
                        // data file name with "pain002" appended directly, with no separator or
                        // dot.
                        string multiFileName = fileData.DataFileName + RSLT_MULTI_TRANSFER_NAME;
                        FileDirResult ret = FileUtilities.ExistsFileAndDirectory(multiFileName);
                        if (ret != FileDirResult.ParentDirectory)
                        {
                            result = false;
                        }
                    }
                }
                // Every failure in the data-file-name step shares 16003021, including a match with
                // a control file name.
                if (!result)
                {
                    resultCd = "16003021";
                }
            }

            // Returns true only if every applicable step passed. resultCd then holds the code of
            // the first failed step, or "00000000".
            return result;
        }

        /// <summary>
        /// 依頼ファイルのデータレコード数をチェックする
        /// </summary>
        /// <param name="recordCount">データファイルのデータレコード数</param>
        /// <param name="recLength">依頼ファイルのデータレコード長</param>
        /// <param name="fileData">依頼ファイルデータ</param>
        /// <param name="resultCd">チェック結果コード</param>
        /// <returns>チェック結果（true:OK false:NG）</returns>
        /// <version>4.0.0</version>
        public bool IsValidRecordCount(string recordCount, string recLength, ZenginOrderFileData fileData, out string resultCd)
        {
            bool result = false;
            resultCd = "00000000";

            // 固定長の場合かつ、REC_ID が1である場合のみ、チェック対象とする
            if (ORD_REC_ID_FIXED.Equals(fileData.RecId))
            {
                // Only fixed-length order files are checked. recordCount and recLength must be
                // digit strings at this point, since long.Parse throws on anything else.
                long longdataRecordCount = long.Parse(recordCount);
                // The record count must lie within 0 to 99999, and then record length × count must
                // lie within 0 to 6291456. Example: length 200 with 30000 records gives 6,000,000
                // and passes, but 40000 records gives 8,000,000 and fails with 16000001.
                result = DataUtilities.IsWithinBounds(longdataRecordCount, DATA_FILE_REC_COUNT_MIN_LENGTH,
                        DATA_FILE_REC_COUNT_MAX_LENGTH);
                if (result)
                {
                    result = DataUtilities.IsWithinBounds(long.Parse(recLength) * longdataRecordCount, DATA_FILE_RECORD_SIZE_MIN,
                            DATA_FILE_RECORD_SIZE_MAX);
                }
            }
            else
            {
                // Variable-length files skip both bounds and pass.
                result = true;
            }
            if (!result)
            {
                resultCd = "16000001";
            }
            return result;
        }
    }
}
