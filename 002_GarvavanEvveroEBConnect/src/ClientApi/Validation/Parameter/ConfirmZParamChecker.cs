/*
 * Validates the ConfirmZ client API call through three independent public checks that work on the
 * raw object array rather than on Parameters. IsValidTcbBlock requires parameters[0] to be a byte
 * array of exactly 48 bytes. IsValidFunctionId accepts only the function IDs F5 and F6.
 * IsValidInputParameter checks the selection number in parameters[1] and, for selection 1, the
 * eight-digit transaction authentication number in parameters[2]. These methods produce result
 * codes only, never messages.
 */
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// None of its methods read paramNames, so any names array works, including null.
    /// </summary>
    internal class ConfirmZParamChecker : BaseParamChecker 
    {
        #region 固定値
        /// <summary>項目「選択番号」の長さ（最小値）</summary>
        private const int PARAM_CHOICES_NO_MIN_LENGTH = 1;
        /// <summary>項目「選択番号」の長さ（最大値）</summary>
        private const int PARAM_CHOICES_NO_MAX_LENGTH = 1;
        /// <summary>項目「選択番号」の妥当な値１</summary>
        private const string PARAM_CHOICES_NO_VALID_VALUE_1 = "1";
        /// <summary>項目「選択番号」の妥当な値２</summary>
        private const string PARAM_CHOICES_NO_VALID_VALUE_2 = "2";

        /// <summary>項目「トランザクション認証番号」の長さ（最小値）</summary>
        private const int PARAM_TR_AUTH_NUMBER_MIN_LENGTH = 8;
        /// <summary>項目「トランザクション認証番号」の長さ（最大値）</summary>
        private const int PARAM_TR_AUTH_NUMBER_MAX_LENGTH = 8;

        /// <summary>チェックブロックの長さ（最小値）</summary>
        private const int TCB_BLOCK_MIN_LENGTH = 48;
        /// <summary>チェックブロックの長さ（最大値）</summary>
        private const int TCB_BLOCK_MAX_LENGTH = 48;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramNames">パラメータ名</param>
        public ConfirmZParamChecker(string[] paramNames) : base(paramNames)
        { 
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// クライアント API パラメータチェック（ ConfirmZ ）
        /// </summary>
        /// <param name="parameters">パラメータ（クライアント API より引数）</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        public bool IsValidTcbBlock(object[] parameters)
        {
            // 初期化
            bool isValid = false;

            // パラメータを格納
            if (null != parameters && 0 < parameters.Length)
            {
                // 第１引数「TCBブロック」
                byte[] value = parameters[0] as byte[];
                // The as cast yields null for an entry of any type other than byte[], so those
                // fail like a null entry. A 47- or 49-byte array also fails the 48-to-48 bound.
                if (null != value)
                {
                    // バイト配列の長さチェック
                    isValid = DataUtilities.IsWithinBounds(value.Length,
                                                           TCB_BLOCK_MIN_LENGTH,
                                                           TCB_BLOCK_MAX_LENGTH);
                }
            }

            // 処理結果を返します。
            return isValid;
        }

        /// <summary>
        /// ファンクションIDのチェック
        /// </summary>
        /// <param name="functionId">ファンクションID</param>
        /// <param name="resultCd">リザルトコード格納用</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        public bool IsValidFunctionId(string functionId, out string resultCd)
        {
            // 初期化
            bool isValid = true;
            // This is the success code; the failure code below is fixed and does not depend on a
            // parameter position.
            resultCd = "00000000";

            //　ファンクションIDがF5～F6の範囲外の場合
            if (!"F5".Equals(functionId) && !"F6".Equals(functionId))
            {
                // 処理が不正
                isValid = false;
                // Any ID other than the exact, case-sensitive strings F5 and F6 fails, including
                // null and f5.
                resultCd = "16701002";
            }

            // 処理結果を返します。
            return isValid;
        }

        /// <summary>
        /// 選択番号及びトランザクション認証番号のチェック
        /// </summary>
        /// <param name="parameters">パラメータ（クライアント API より引数）</param>
        /// <param name="resultCd">リザルトコード格納用</param>
        /// <returns>
        /// <c>true</c> : 正常
        /// <c>false</c> : 異常
        /// </returns>
        public bool IsValidInputParameter(object[] parameters, out string resultCd)
        {
            // 初期化
            bool isValid = true;
            // parameters[1] is read unconditionally and parameters[2] once the selection passes,
            // so a shorter array throws IndexOutOfRangeException.
            resultCd = "00000000";

            // 第１パラメータ「選択番号」のチェック
            string choicesNo = parameters[1] as string;
            // A non-string entry becomes null through the as cast and fails here.
            if (!IsValidChoicesNo(choicesNo))
            {
                // Clearing isValid skips the authentication-number check, so only the selection
                // error is reported.
                isValid = false;
                // Position 1 gives code 14002001.
                resultCd = GetResultCode(1);
            }

            // 第２パラメータ「トランザクション認証番号」のチェック
            if (isValid)
            {
                // This is read only after a valid selection, and its value is not examined for
                // selection 2.
                string trAuthNumber = parameters[2] as string;
                // The selection is passed along because the authentication number is required only
                // for selection 1.
                if (!IsValidTrAuthNumber(choicesNo, trAuthNumber))
                {
                    isValid = false;
                    // Position 2 gives code 14003001.
                    resultCd = GetResultCode(2);
                }
            }

            // 処理結果を返します。
            return isValid;
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// 第１引数「選択番号」の正常値をチェックする
        /// </summary>
        /// <param name="choicesNo">項目値</param>
        /// <returns>
        /// <c>true</c> : チェック内容が許容範囲内
        /// <c>false</c> : チェック内容が許容範囲外
        /// </returns>
        private bool IsValidChoicesNo(string choicesNo)
        {
            // 初期化
            bool isValid = true;

            // 長さ・属性
            isValid = DataUtilities.IsValidDataLengthAndAttr(choicesNo,
                                                PARAM_CHOICES_NO_MIN_LENGTH,
                                                PARAM_CHOICES_NO_MAX_LENGTH,
                                                DataAttributeTypes.Number);

            // 選択番号の値チェック
            if (isValid && !PARAM_CHOICES_NO_VALID_VALUE_1.Equals(choicesNo) &&
                           !PARAM_CHOICES_NO_VALID_VALUE_2.Equals(choicesNo))
            {
                // Values other than 1 and 2, such as 3 or 0, fail here even after passing the
                // length and digit check.
                isValid = false;
            }

            // 処理結果を返します。
            return isValid;
        }

        /// <summary>
        /// 第２引数「トランザクション認証番号」のチェック
        /// </summary>
        /// <param name="choicesNo">第１引数「選択番号」</param>
        /// <param name="trAuthNumber">第２引数「トランザクション認証番号」</param>
        /// <returns>
        /// <c>true</c> : チェック内容が許容範囲内
        /// <c>false</c> : チェック内容が許容範囲外
        /// </returns>
        private bool IsValidTrAuthNumber(string choicesNo, string trAuthNumber)
        {
            // 初期化
            bool isValid = true;

            // 選択番号が1「承認する」の場合
            if (PARAM_CHOICES_NO_VALID_VALUE_1.Equals(choicesNo))
            {
                // 長さ・属性
                isValid = DataUtilities.IsValidDataLengthAndAttr(trAuthNumber,
                                                PARAM_TR_AUTH_NUMBER_MIN_LENGTH,
                                                PARAM_TR_AUTH_NUMBER_MAX_LENGTH,
                                                DataAttributeTypes.Number);
            }

            // 処理結果を返します。
            return isValid;
        }
        #endregion
    }
}
