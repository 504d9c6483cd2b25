/*
 * Validates the Execute client API call. Check tests only that parameters[0] is a path
 * FileUtilities.ExistsFileAndDirectory reports as FileDirResult.ParentDirectory. CheckInputItem
 * picks one validation delegate per parameter, defaulting to a length-and-attribute check driven
 * by the matching InputItemRecord. For the 指定日 item it swaps in a fixed-length check, and for the
 * 金額 item an amount check, depending on service code and terminal type. IsValidInputItems walks
 * the records in order, pairing record i with parameter i + 1, stops at the first failure, and
 * finally rejects a surplus parameter that holds a value.
 */
using System;
using System.Text.RegularExpressions;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// In the attribute check, items with attribute C are tested against a character set chosen by
    /// item name, and the account holder name's set also depends on terminal type K. All other C
    /// items must be alphanumeric, attribute N items must be digits, and any other attribute value
    /// passes without a character check.
    /// </summary>
    internal class ExecuteParamChecker : BaseParamChecker
    {
        #region デリゲートクラス
        /// <summary>
        /// 入力項目のチェックを行うメソッドのデリゲートクラス
        /// </summary>
        /// <param name="properties">Properties</param>
        /// <param name="param">パラメータ（入力項目）</param>
        /// <param name="record">入力項目情報のレコード</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        private delegate bool IsValidInputItemDlg(Properties properties, string param, InputItemRecord record);
        #endregion

        #region 固定値
        /// <summary>ファイルの項目名 transferPassword</summary>
        private const string TRANSFER_PASSWORD = "振込振替暗証番号";

        /// <summary>ファイルの項目名 transferMessage</summary>
        private const string TRANSFER_MESSAGE = "振込メッセージ";

        /// <summary>ファイルの項目名 transferAccount</summary>
        private const string TRANSFER_ACCOUNT = "口座名義人名";

        /// <summary>属性（区分値：C）</summary>
        private const string PARAM_CHECK_ATTR_CHAR = "C";
        /// <summary>属性（区分値：N）</summary>
        private const string PARAM_CHECK_ATTR_NUMERIC = "N";

        /// <summary>取引指定日のファイル固定値</summary>
        private const string TRANSFER_MONTH_DAY_HT = "指定日";

        /// <summary>ファイルの項目名 金額</summary>
        private const string TRANSFER_AMOUNT = "金額";

        /// <summary>金額フォーマットチェック 入力値 ゼロチェック</summary>
        private const string PATTERN_AMOUNT_ZERO = @"^[0]*[0]$";

        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramNames">パラメータ名</param>
        public ExecuteParamChecker(string[] paramNames) : base(paramNames)
        {
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// クライアント API パラメータチェック（ Execute ）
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
                resultMsg = this.GetResultMessage(ClientApiMethod.Execute, 0, paramNames[0]);
            }

            // 処理結果を返します。
            return isNormal;
        }

        /// <summary>
        /// クライアント API パラメータチェック（入力項目名）
        /// </summary>
        /// <param name="properties">Properties</param>
        /// <param name="parameters">パラメータ（クライアント API より引数）</param>
        /// <param name="inputItemFileData">入力項目ファイルデータ</param>
        /// <param name="resultCd">処理結果コード格納用</param>
        /// <param name="resultMsg">処理結果メッセージ格納用</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        public bool CheckInputItem(Properties properties, Parameters parameters,
                                   InputItemFileData inputItemFileData,
                                   out string resultCd, out string resultMsg)
        {
            // 初期化
            bool isValid = true;

            // 入力項目チェックメソッド格納用
            IsValidInputItemDlg[] isValidMethods = new IsValidInputItemDlg[parameters.Length];
            // There is one delegate per parameter slot, including slot 0 for the output path, so
            // slot indexes line up with parameter positions; IsValidInputItems starts at slot 1.
            for (int i = 0; i < isValidMethods.Length; i++)
            {
                // Every slot starts with the general length and attribute check, and the blocks
                // below replace selected slots.
                isValidMethods[i] = new IsValidInputItemDlg(IsValidInputItem);
            }

            // 固定長の入力項目チェック
            // サービス区分：7600と7700、7800の場合に入力項目が「指定日」なら、固定長の入力チェック
            if ("7600".Equals(properties.External.ServiceCd) ||
                "7700".Equals(properties.External.ServiceCd) ||
                "7800".Equals(properties.External.ServiceCd))
            {
                // The fixed-length date check applies only when the terminal type is K as well as
                // the service code being 7600, 7700 or 7800.
                if ("K".Equals(properties.External.TermType))
                {
                    // 入力項目情報ファイルをチェック
                    for (int i = 0; i < inputItemFileData.Record.Length; i++)
                    {
                        // Record i describes parameter i + 1, because parameter 0 is the output
                        // path. The slot write below therefore needs i + 1 to be below
                        // parameters.Length.
                        InputItemRecord rec = inputItemFileData.Record[i];

                        // 入力項目が「指定日」の場合
                        if (TRANSFER_MONTH_DAY_HT.Equals(rec.ItemName))
                        {
                            // 固定長をチェックするメソッドをセットする
                            int index = i + 1;
                            // For example, if the third record is 指定日, slot 3 checks parameters[3]
                            // with IsValidFixedInputItem.
                            isValidMethods[index] = new IsValidInputItemDlg(IsValidFixedInputItem);
                        }
                    }
                }
            }

            // サービス区分が7100、7400、7500、7600、7700、7800、8600の場合
            switch (properties.External.ServiceCd)
            {
                // This block runs after the date block. The two blocks replace different items,
                // 指定日 and 金額, so neither overrides the other.
                case "7100":
                case "7400":
                case "7500":
                case "7600":
                case "7700":
                case "7800":
                case "8600":
                    // 金額項目は金額専用の入力値チェックを行う
                    for (int i = 0; i < inputItemFileData.Record.Length; i++)
                    {
                        InputItemRecord rec = inputItemFileData.Record[i];

                        // 入力項目が「金額」の場合
                        if (TRANSFER_AMOUNT.Equals(rec.ItemName))
                        {
                            // 金額の入力チェックするメソッドをセットする
                            int index = i + 1;
                            // IsValidAmount requires digits within the record's length bounds and
                            // rejects all-zero values such as 0 or 000.
                            isValidMethods[index] = new IsValidInputItemDlg(IsValidAmount);
                        }
                    }
                    // Under other service codes, 金額 items keep the general check.
                    break;
            }

            // 入力値電文をチェック
            isValid = IsValidInputItems(properties, parameters, inputItemFileData,
                                        isValidMethods, out resultCd, out resultMsg);

            // 処理結果を返します。
            return isValid;
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// 入力値（値のみ）のチェックを行います。
        /// </summary>
        /// <param name="properties">Properties</param>
        /// <param name="parameters">パラメータ（クライアント API より引数）</param>
        /// <param name="inputItemFileData">項目情報ファイルのデータ</param>
        /// <param name="validCheckMethods">入力項目のチェックを行うメソッドのリスト</param>
        /// <param name="resultCd">処理結果コード格納用</param>
        /// <param name="resultMsg">処理結果メッセージ格納用</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        bool IsValidInputItems(Properties properties, Parameters parameters,
                               InputItemFileData inputItemFileData,
                               IsValidInputItemDlg[] validCheckMethods,
                               out string resultCd, out string resultMsg)
        {
            // 初期化
            bool isValid = true;
            resultCd = "00000000";
            resultMsg = null;

            // パラメータの数が項目ファイルに存在する項目の数より少ない場合
            if ((parameters.Length - 1) < inputItemFileData.Record.Length)
            {
                // Fewer values than records fails up front: with three records, a call with the
                // path and two values gives 2 < 3.
                isValid = false;

                // A short parameter list gets a fixed code and no message, unlike the per-position
                // codes below.
                resultCd = "14000999";
                resultMsg = null;
            }
            else
            {
                // index starts at 1 because parameter 0 is the output path already handled by
                // Check.
                int index = 1;

                // 「ファイル定義分」
                foreach (InputItemRecord record in inputItemFileData.Record)
                {
                    // The argument is read as an object so that Type.Missing can be detected; the
                    // delegate below receives the string form from the indexer.
                    object rowValue = parameters.GetOriginalParam(index);
                    // Calling Equals on Type.Missing also handles a null rowValue without
                    // throwing, and null is not treated as missing.
                    if (Type.Missing.Equals(rowValue))
                    {
                        // An omitted argument fails whatever the record says, even when its
                        // minimum length is 0.
                        isValid = false;
                    }
                    else
                    {
                        // 入力チェック
                        isValid = validCheckMethods[index].Invoke(properties,
                                                                  parameters[index], record);
                    }
                    // isValid is overwritten for each item, so it reflects only the item just
                    // checked.
                    if (!isValid)
                    {
                        // For example, a failure at index 3 gives code 14004001 and a message
                        // naming paramNames[3].
                        resultCd = this.GetResultCode(index);
                        resultMsg = this.GetResultMessage(ClientApiMethod.Execute, 
                                                          index, paramNames[index]);
                        // The loop stops at the first failing item, so index still names that item
                        // when the code is built.
                        break;
                    }
                    index++;
                }

                // 「ファイル定義以上」    
                if (isValid)
                {
                    // After the loop, index equals the record count plus one, the first position
                    // beyond the defined items.
                    if (index < parameters.Length)
                    {
                        // Only this one position is examined: with two records and five
                        // parameters, parameters[3] is checked and parameters[4] is not.
                        object rowValue = parameters.GetOriginalParam(index);
                        // An omitted or null surplus argument is accepted; anything else is an
                        // excess parameter.
                        if (!Type.Missing.Equals(rowValue) && null != rowValue)
                        {
                            isValid = false;

                            // With two records the surplus position is 3, giving code 14004001.
                            resultCd = this.GetResultCode(index);
                            // The message uses the fixed label 不要パラメータ rather than paramNames, so
                            // the names array need not cover this position.
                            resultMsg = this.GetResultMessage(ClientApiMethod.Execute, index, RM_PARAM_NAME_EXCESS_PARAM);
                        }
                    }
                }
            }

            // 処理結果を返します。
            return isValid;
        }

        /// <summary>
        /// 入力値のチェックを行います。
        /// </summary>
        /// <param name="properties">Properties</param>
        /// <param name="param">パラメータ（入力項目）</param>
        /// <param name="record">入力項目情報のレコード</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        private bool IsValidInputItem(Properties properties,string param, InputItemRecord record)
        {
            // 初期化
            bool isValid = true;
            // A null value is checked as an empty string, so it passes when the record's minimum
            // length allows zero, and the attribute check is then skipped.
            string inputValue = string.Empty;
            
            // 対象パラメータ値を取得
            if (null != param)
            {
                inputValue = param;
            }
            
            // 長さをチェック
            if (!DataUtilities.IsValidDataLength(inputValue, record.MinLength,
                                                 record.MaxLength))
            {
                // 異常が発生
                isValid = false;
            }
            else if (0 < inputValue.Length)
            {
                // パラメータ属性をチェック
                isValid = this.IsValidParamAttr(properties, inputValue, record);
            }

            // 処理結果を返します。
            return isValid;
        }

        /// <summary>
        /// パラメータ属性をチェック
        /// </summary>
        /// <param name="properties">Properties</param>
        /// <param name="param">入力値</param>
        /// <param name="record">項目情報のレコード</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        bool IsValidParamAttr(Properties properties, string param, InputItemRecord record)
        {
            // 初期化
            bool isValid = true;

            if (PARAM_CHECK_ATTR_CHAR.Equals(record.ItemAttribute))
            {
                if (TRANSFER_PASSWORD.Equals(record.ItemName))
                {
                    // 使用可能文字のチェック（EBcon独自）
                    isValid = ParameterUtilities.CanUseWordType(param, UseWordType.Password);
                }
                else if (TRANSFER_MESSAGE.Equals(record.ItemName))
                {
                    // 使用可能文字のチェック（EBcon独自）
                    isValid = ParameterUtilities.CanUseWordType(param,UseWordType.TransferMessage);
                }
                else if (TRANSFER_ACCOUNT.Equals(record.ItemName))
                {
                    // 端末種別「K」管理コード使用可能文字のチェック（EBcon独自）
                    if ("K".Equals(properties.External.TermType))
                    {
                        // 使用可能文字のチェック（ひらがなｶﾅ）
                        isValid = ParameterUtilities.CanUseWordType(param,UseWordType.TransferAccountK);
                    }
                    else
                    {
                        // 使用可能文字のチェック（ひらがな含む）
                        isValid = ParameterUtilities.CanUseWordType(param, UseWordType.TransferAccount);
                    }
                }
                else
                {
                    // 英数字列かをチェック
                    isValid = DataUtilities.IsValidDataAttr(param, DataAttributeTypes.AlphabetOrNumber);
                }
            }
            else if (PARAM_CHECK_ATTR_NUMERIC.Equals(record.ItemAttribute))
            {
                // 数字列かをチェック
                isValid = DataUtilities.IsValidDataAttr(param, DataAttributeTypes.Number);
            }

            // 処理結果を返します。
            return isValid;
        }

        /// <summary>
        /// 入力値のチェックを行います（指定項目）
        /// </summary>
        /// <param name="properties">Properties</param>
        /// <param name="param">パラメータ（入力項目）</param>
        /// <param name="record">入力項目情報のレコード</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        private bool IsValidFixedInputItem(Properties properties, string param, InputItemRecord record)

        {
            // 初期化
            bool isValid = true;
            // Null is treated as empty. An empty value passes only if the record's minimum or
            // maximum length is 0, and then the attribute check is skipped.
            string inputValue = string.Empty;

            // 対象パラメータ値を取得
            if (null != param)
            {
                // With MinLength 4 and MaxLength 8, lengths 4 and 8 pass while 6 fails, unlike the
                // range check in IsValidInputItem.
                inputValue = param;
            }

            // 長さをチェック（最小値・最大値のいずれかと一致すること）
            if ((inputValue.Length != record.MinLength) && (inputValue.Length != record.MaxLength))
            {
                // 異常が発生
                isValid = false;
            }
            else if (0 < inputValue.Length)
            {
                // パラメータ属性をチェック
                isValid = IsValidParamAttr(properties, inputValue, record);
            }

            // 処理結果を返します。
            return isValid;
        }

       
        /// <summary>
        /// 金額の入力チェックを行います。
        /// </summary>
        /// <param name="properties">Properties</param>
        /// <param name="param">パラメータ（入力項目）</param>
        /// <param name="record">入力項目情報のレコード</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        private bool IsValidAmount(Properties properties, string param, InputItemRecord record)
        {
            // 初期化
            bool isValid = true;

            // 長さ・属性チェック
            isValid = DataUtilities.IsValidDataLengthAndAttr(param,
                                                             record.MinLength,
                                                             record.MaxLength,
                                                             DataAttributeTypes.Number);
            // 値のチェック（数字０を認めない）
            if (isValid)
            {
                // 正規表現にマッチした場合は異常
                isValid = !Regex.IsMatch(param, PATTERN_AMOUNT_ZERO);
            }

            // 処理結果を返します。
            return isValid;
        }
        #endregion

    }
}
