/*
 * Validates the Confirm client API call in two separate passes. Check only tests that
 * parameters[0] is a path FileUtilities.ExistsFileAndDirectory reports as
 * FileDirResult.ParentDirectory. IsValidInputParam then checks the selection number in
 * parameters[1] and the optional password and authentication entries in parameters[2] to
 * parameters[4]. Each step runs only after the previous one passed, and the first failing position
 * is reported. Whether an entry is required depends on the service code in properties.External,
 * the selection number, and approval-password flags read from the last response telegram of the
 * current session's business context.
 */
using System;
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Net.Message;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// Error reporting reads paramNames up to index 4, so the names array needs at least five
    /// entries.
    /// </summary>
    internal class ConfirmParamChecker : BaseParamChecker
    {
        #region 固定値
        /// <summary>項目「選択番号」の長さ（固定長）</summary>
        private const int PARAM_CHOICES_NO_LENGTH = 1;
        /// <summary>項目「選択番号」の妥当な値１</summary>
        private const string CHOICES_NO_VALID_VALUE_1 = "1";
        /// <summary>項目「選択番号」の妥当な値２</summary>
        private const string CHOICES_NO_VALID_VALUE_2 = "2";
        /// <summary>項目「選択番号」の妥当な値３</summary>
        private const string CHOICES_NO_VALID_VALUE_3 = "3";

        /// <summary>入力項目「承認用パスワード」の長さ（最小値）</summary>
        private const int INPUT_DATA_CHECK1_MIN_LENGTH = 1;
        /// <summary>入力項目「承認用パスワード」の長さ（最大値）</summary>
        private const int INPUT_DATA_CHECK1_MAX_LENGTH = 5;
        /// <summary>入力項目「承認用パスワード2回目」の長さ（最小値）</summary>
        private const int INPUT_DATA_CHECK2_MIN_LENGTH = 2;
        /// <summary>入力項目「承認用パスワード2回目」の長さ（最大値）</summary>
        private const int INPUT_DATA_CHECK2_MAX_LENGTH = 5;
        /// <summary>入力項目「トランザクション認証番号」の長さ（最小値）</summary>
        private const int INPUT_DATA_CHECK3_MIN_LENGTH = 8;
        /// <summary>入力項目「トランザクション認証番号」の長さ（最大値）</summary>
        private const int INPUT_DATA_CHECK3_MAX_LENGTH = 8;

        /// <summary>
        /// 最終受信電文内フィールド名
        /// （振込依頼確認）・承認用パスワードFLG
        /// </summary>
        private const string TGM_FIELD_TRN_CONF_APP_PWD = "transferConfirm.approvalPwdFlag";
        /// <summary>
        /// 最終受信電文内フィールド名
        /// （あらかじめ登録された振込先あて複数の振込依頼確認）・承認用パスワードFLG
        /// </summary>
        private const string TGM_FIELD_MLT_TRN_CONF_APP_PWD = "multiTransferConfirm.approvalPwdFlag";
        /// <summary>
        /// 最終受信電文内フィールド名
        /// （ビジネス口座あて振込・振替）複数振込使用可フラグ・「1」=複数振込使用可
        /// </summary>
        private const string MULTI_TRANSFER_HOLD_USE_TRUE = "1";
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramNames">パラメータ名</param>
        public ConfirmParamChecker(string[] paramNames) : base(paramNames)
        {
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// クライアント API パラメータチェック（ Confirm ）
        /// </summary>
        /// <param name="parameters">パラメータ（クライアント API より引数）</param>
        /// <param name="resultCd">処理結果コード格納用</param>
        /// <param name="resultMsg">処理結果メッセージ格納用</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        public bool Check(Parameters parameters, out string resultCd, out string resultMsg)
        {
            // 初期化
            bool isNormal = true;
            // The outputs start as success; only a failed path check changes them.
            resultCd = "00000000";
            resultMsg = null;

            // 指定ディレクトリの存在チェック
            FileDirResult result = FileUtilities.ExistsFileAndDirectory(parameters[0]);

            // 指定ディレクトリの存在が確認できなかった場合
            if (FileDirResult.ParentDirectory != result)
            {
                // 異常
                isNormal = false;

                // A path failure is reported at position 0, as code 14001001.
                resultCd = this.GetResultCode(0);
                // This reads paramNames[0], so the names array must not be null.
                resultMsg = this.GetResultMessage(ClientApiMethod.Confirm, 0, paramNames[0]);
            }

            // 処理結果を返します。
            return isNormal;
        }

        /// <summary>
        /// クライアント API パラメータチェック（ 入力値 ）
        /// </summary>
        /// <param name="properties">Properties情報</param>
        /// <param name="parameters">パラメータ（クライアント API より引数）</param>
        /// <param name="bankInfoFileData">金融機関情報ファイルデータ</param>
        /// <param name="resultCd">処理結果コード格納用</param>
        /// <param name="resultMsg">処理結果メッセージ格納用</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        public bool IsValidInputParam(Properties properties, Parameters parameters,
                    BankInfoFileData bankInfoFileData,
                    out string resultCd, out string resultMsg)
        {
            // 初期化
            bool isNormal = true;
            // index ends as the position checked by the last step that ran, so a failure reports
            // that step's parameter. A bad selection number leaves 1; IsValidInputData1 sets 2 for
            // parameters[2], IsValidInputData2 sets 3 and IsValidInputData3 sets 4.
            int index = 1;
            
            // 第１引数の長さ・属性チェック
            isNormal = IsValidChoicesNo(properties, parameters, bankInfoFileData);

            // 入力値チェック（第１引数）
            if (isNormal)
            {
                // IsValidInputData1 checks parameters[2], the first password entry, and only when
                // the service code, selection and telegram flag call for it.
                isNormal = IsValidInputData1(properties, parameters);
                // index is assigned even when the call just failed, because it must match
                // parameters[2], the value that call checked.
                index = 2;
            }

            // 入力値チェック（第２引数）
            if (isNormal)
            {
                // This checks parameters[3], and only for selection 1 under service code 8600.
                isNormal = IsValidInputData2(properties, parameters);
                // Matches parameters[3], the value IsValidInputData2 checked.
                index = 3;
            }

            // 入力値チェック（第３引数）
            if (isNormal)
            {
                // parameters[4], the transaction authentication number, is checked only for
                // selection 1 under 8600 when properties.External.TrAuth2dCode is not null. It
                // must then be digits of exactly eight characters.
                isNormal = IsValidInputData3(properties, parameters);
                // Matches parameters[4], the value IsValidInputData3 checked.
                index = 4;
            }

            // チェック結果
            if (isNormal)
            {
                // Reached when every step either passed or was skipped because it did not apply.
                resultCd = "00000000";
                resultMsg = null;
            }
            else
            {
                // For example, a failed transaction authentication number at index 4 gives code
                // 14005001 and a message naming the fifth parameter.
                resultCd = GetResultCode(index);
                // The ReadOnlyCollection indexer throws if the names array is shorter than index +
                // 1.
                resultMsg = this.GetResultMessage(ClientApiMethod.Confirm, index, paramNames[index]);
            }

            // 処理結果を返します。
            return isNormal;
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// 第１引数の長さ・属性チェック
        /// </summary>
        /// <param name="properties">Properties情報</param>
        /// <param name="parameters">パラメータ（クライアント API より引数）※ チェック対象：第１引数</param>
        /// <param name="bankInfoFileData">金融機関情報ファイルデータ</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        bool IsValidChoicesNo(Properties properties, Parameters parameters, BankInfoFileData bankInfoFileData)
        {
            // 初期化
            bool isValid = true;

            // 第１引数の長さチェック
            if (!DataUtilities.IsValidDataLengthAndAttr(parameters[1], PARAM_CHOICES_NO_LENGTH,
                                                        PARAM_CHOICES_NO_LENGTH, DataAttributeTypes.Number))
            {
                // The value fails unless DataUtilities accepts it as a Number of length 1 to 1.
                // When it fails, none of the value tests below run.
                isValid = false;
            }

            // 第１引数の値チェック
            if (isValid)
            {
                // パラメータ「選択番号」が"1"・"2"ではない場合
                if (!CHOICES_NO_VALID_VALUE_1.Equals(parameters[1]) &&
                    !CHOICES_NO_VALID_VALUE_2.Equals(parameters[1]))
                {
                    // パラメータ「選択番号」が"3"ではない場合
                    if (!CHOICES_NO_VALID_VALUE_3.Equals(parameters[1]))
                    {
                        // Any accepted single value other than 1, 2 or 3 fails here, and the later
                        // tests are skipped.
                        isValid = false;
                    }

                    // サービス区分が"8700"（クライアント指定以来処理）ではない場合
                    if (isValid && !"8700".Equals(properties.External.ServiceCd))
                    {
                        // Selection "3" is accepted only under service code 8700; with any other
                        // service code it fails here.
                        isValid = false;
                    }

                    // 金融機関情報ファイルデータ・複数振込使用可フラグをチェック
                    if (isValid)
                    {
                        // bankInfoFileData and its nested records are dereferenced only for
                        // selection "3" under 8700, so it must be non-null only in that case.
                        string multiTransferHoldUse =
                            bankInfoFileData.BankInfoRecord.DetailRecord.MultiTransferHoldUse;
                        if (!MULTI_TRANSFER_HOLD_USE_TRUE.Equals(multiTransferHoldUse))
                        {
                            // Only the exact string "1" enables selection 3. Null or any other
                            // flag value, for example "0", rejects it.
                            isValid = false;
                        }
                    }
                }
            }

            // 処理結果を返します。
            return isValid;
        }

        /// <summary>
        /// 入力値チェック（第１引数）
        /// </summary>
        /// <param name="properties">Properties情報</param>
        /// <param name="parameters">パラメータ（クライアント API より引数）</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        bool IsValidInputData1(Properties properties, Parameters parameters)
        {
            // 初期化
            bool isValid = true;

            // 取引パスワード入力可否
            bool isUsePasswordInput = false;

            // サービス区分が8700以外の場合
            if (!"8700".Equals(properties.External.ServiceCd))
            {
                // 選択番号1が「1」の場合
                if (CHOICES_NO_VALID_VALUE_1.Equals(parameters[1]))
                {
                    // サービス区分が８６００の場合
                    if ("8600".Equals(properties.External.ServiceCd))
                    {
                        // 取引パスワード入力可
                        isUsePasswordInput = true;
                    }
                    else
                    {
                        // 最終受信電文のフィールド振込依頼確認承認用パスワードFLG
                        EBTelegramWrapper wrapper = this.GetLastResponseWrapper(properties);
                        // Without a context or last response there is no flag to read, so no
                        // password is required and the entry passes unchecked.
                        if (null != wrapper)
                        {
                            // （最終受信電文内）振込依頼確認承認用パスワードFLG
                            string fieldValue = (string)wrapper.GetFiledValue(TGM_FIELD_TRN_CONF_APP_PWD);
                            // Only "1" in transferConfirm.approvalPwdFlag makes the password
                            // required here; under 8600 the password is required whatever this
                            // flag holds.
                            if (CHOICES_NO_VALID_VALUE_1.Equals(fieldValue))
                            {
                                // 取引パスワード入力可
                                isUsePasswordInput = true;
                            }
                        }
                    }

                    // 取引パスワード入力可の場合
                    if (isUsePasswordInput)
                    {
                        // 第２引数の長さ・属性チェック
                        isValid = IsValidInputData(parameters[2]);
                    }
                }
            }
            // サービス区分が8700の場合（クライアント指定）
            else if (CHOICES_NO_VALID_VALUE_1.Equals(parameters[1]) ||
                     CHOICES_NO_VALID_VALUE_2.Equals(parameters[1]))
            {
                // 最終受信電文のフィールド振込依頼確認承認用パスワードFLG
                EBTelegramWrapper wrapper = this.GetLastResponseWrapper(properties);
                // Under 8700, selections 1 and 2 both take this path, while selection 3 checks
                // nothing in this method. Under other service codes only selection 1 can require
                // an entry.
                if (null != wrapper)
                {
                    // （最終受信電文内）振込依頼確認承認用パスワードFLG
                    string fieldValue = (string)wrapper.GetFiledValue(TGM_FIELD_MLT_TRN_CONF_APP_PWD);
                    // Here the entry is checked as digits of length 2 to 5 using the CHECK2
                    // bounds, not the password character set used for other service codes. For
                    // example, "7" fails because it is one character.
                    if (CHOICES_NO_VALID_VALUE_1.Equals(fieldValue))
                    {
                        // 第２引数の長さ・属性チェック
                        isValid = DataUtilities.IsValidDataLengthAndAttr(parameters[2],
                                                                         INPUT_DATA_CHECK2_MIN_LENGTH,
                                                                         INPUT_DATA_CHECK2_MAX_LENGTH,
                                                                         DataAttributeTypes.Number);
                    }
                }
            }

            // 処理結果を返します。
            return isValid;
        }

        /// <summary>
        /// 入力値チェック（第２引数）
        /// </summary>
        /// <param name="properties">Properties情報</param>
        /// <param name="parameters">パラメータ（クライアント API より引数）</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        bool IsValidInputData2(Properties properties, Parameters parameters)
        {
            // 初期化
            bool isValid = true;

            // 選択番号1が「1」でサービス区分が８６００の場合
            if (CHOICES_NO_VALID_VALUE_1.Equals(parameters[1]) &&
                "8600".Equals(properties.External.ServiceCd))
            {
                // 最終受信電文のフィールド振込依頼確認承認用パスワードFLG
                EBTelegramWrapper wrapper = this.GetLastResponseWrapper(properties);
                // A missing context or telegram skips the check and returns valid.
                if (null != wrapper)
                {
                    // （最終受信電文内）振込依頼確認承認用パスワードFLG
                    string fieldValue = (string)wrapper.GetFiledValue(TGM_FIELD_TRN_CONF_APP_PWD);
                    // Under 8600 with selection 1, parameters[3] is checked only when the flag is
                    // "1", under the same rules as the first password entry.
                    if (CHOICES_NO_VALID_VALUE_1.Equals(fieldValue))
                    {
                        // 第３引数の長さ・属性チェック
                        isValid = IsValidInputData(parameters[3]);
                    }
                }
            }

            // 処理結果を返します。
            return isValid;
        }

        /// <summary>
        /// 入力値チェック（第３引数）
        /// </summary>
        /// <param name="properties">Properties情報</param>
        /// <param name="parameters">パラメータ（クライアント API より引数）</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        bool IsValidInputData3(Properties properties, Parameters parameters)
        {
            // 初期化
            bool isValid = true;

            // 選択番号1が「1」でサービス区分が８６００の場合
            if (CHOICES_NO_VALID_VALUE_1.Equals(parameters[1]) &&
                "8600".Equals(properties.External.ServiceCd) &&
                null != properties.External.TrAuth2dCode)
            {
                // 第４引数の長さ・属性チェック
                isValid = DataUtilities.IsValidDataLengthAndAttr(parameters[4],
                                                                 INPUT_DATA_CHECK3_MIN_LENGTH,
                                                                 INPUT_DATA_CHECK3_MAX_LENGTH,
                                                                 DataAttributeTypes.Number);
            }

            // 処理結果を返します。
            return isValid;
        }

        /// <summary>
        /// 入力値チェック
        /// </summary>
        /// <param name="parameter">入力値</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        bool IsValidInputData(string parameter)
        {
            // 初期化
            bool isValid = true;

            // 使用可能文字のチェック（EBcon独自）
            isValid = ParameterUtilities.CanUseWordType(parameter, UseWordType.Password);

            // データの長さチェック
            if (isValid)
            {
                // The length check runs only after the character-set check passes, with bounds 1
                // to 5; a six-character password fails here.
                isValid = DataUtilities.IsValidDataLength(parameter, INPUT_DATA_CHECK1_MIN_LENGTH,
                                                          INPUT_DATA_CHECK1_MAX_LENGTH);
            }

            // 処理結果を返します。
            return isValid;
        }

        /// <summary>
        /// 最終受信電文のラッパクラスを取得
        /// </summary>
        /// <param name="properties">Properties情報</param>
        /// <returns>最終受信電文のラッパークラス</returns>
        EBTelegramWrapper GetLastResponseWrapper(Properties properties)
        {
            // 初期化
            EBTelegramWrapper wrapper = null;

            // 現在のセッションIDを取得
            string sessionId = properties.Internal.SessionId;

            // 取得したセッションIDよりビジネスコンテキスト情報を取得
            BusinessContext context = properties.Internal.CenterBusinessContext[sessionId];
            // A null context yields a null wrapper, which each caller treats as having no
            // approval-password flag.
            if (null != context)
            {
                // 最終受信電文のWrapperを取得
                wrapper = context.GetLastResponseWrapper();
            }

            // 処理結果を返します。
            return wrapper;
        }
        #endregion
    }
}
