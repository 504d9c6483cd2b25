/*
 * Validates the arguments of the ActivateToken call, choosing the checks from the function code in
 * parameters[0]. Codes 3010 and 3090 pass with no further checks. Code 3020 checks the serial
 * number and then the authentication code. Code 3030 checks the serial number and then the
 * password at index 3. Any other code fails on index 0. Checks run in index order and stop at the
 * first failure, and the base class turns that index into a result code and a message.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// ActivateToken メソッドの各パラメータをチェックするコンポーネントです。
    /// </summary>
    internal class ActivateTokenParamChecker : BaseParamChecker
    {
        #region 定数の定義

        /// <summary>
        /// トークンシリアル番号の長さ
        /// </summary>
        private const int TOKEN_SERIAL_NUM_LENGTH = 10;

        /// <summary>
        /// トークン認証コードの長さ
        /// </summary>
        private const int TOKEN_AUTH_CD_LENGTH = 12;

        /// <summary>
        /// 認証用パスワードの桁数
        /// </summary>
        private const int AUTH_NUM_LENGTH = 8;

        #endregion

        /// <summary>
        /// プロパティ情報をセットしてコンポーネントを初期化します。
        /// </summary>
        public ActivateTokenParamChecker(string[] paramNames)
            : base(paramNames)
        {
            // 基本クラスの処理
        }

        /// <summary>
        /// パラメータのチェックを行います。
        /// </summary>
        /// <param name="parameters">[I ]ユーザ定義のパラメータリスト</param>
        /// <param name="resultCd">[ O]結果コード文字列</param>
        /// <param name="resultMsg">[ O]結果メッセージ文字列</param>
        /// <returns>エラーの場合はfalseを、正常終了の場合はtrueを返します。</returns>
        public bool Check(Parameters parameters, out string resultCd, out string resultMsg)
        {
            // Starts as success: resultCd keeps "00000000" and resultMsg stays null unless a check
            // fails.
            bool result = true;
            resultCd = "00000000";
            resultMsg = null;

            string funcCode = (string)parameters[0];

            if ("3010".Equals(funcCode) ||
                "3090".Equals(funcCode))
            {
                #region 標準作業用トークンのアクティベーション/システム管理者用トークンのアクティベーション

                // 2パラメータ以降はチェックせず

                #endregion
            }
            else if ("3020".Equals(funcCode))
            {
                #region 標準作業用トークンのアクティベーション（トークンの証明書を払い出す）

                string tokenSerialNum = (string)parameters[1];
                // TOKEN_SERIAL_NUM_LENGTH is passed as both the lower and the upper bound, with
                // the Number attribute.
                result = DataUtilities.IsValidDataLengthAndAttr(tokenSerialNum, TOKEN_SERIAL_NUM_LENGTH,
                                            TOKEN_SERIAL_NUM_LENGTH, DataAttributeTypes.Number);
                if (!result)
                {
                    resultCd = GetResultCode(1);
                    // The base class adds one to the index, so index 1 gives code 14002001 and a
                    // message naming the second parameter.
                    resultMsg = GetResultMessage(ClientApiMethod.ActivateToken, 1, paramNames[1]);
                }

                // Each later check runs only while every earlier one has passed, so the outputs
                // describe the first failing parameter only.
                if (result)
                {
                    string tokenAuthCd = (string)parameters[2];
                    result = DataUtilities.IsValidDataLengthAndAttr(tokenAuthCd, TOKEN_AUTH_CD_LENGTH,
                                        TOKEN_AUTH_CD_LENGTH, DataAttributeTypes.Number);
                    if (!result)
                    {
                        resultCd = GetResultCode(2);
                        resultMsg = GetResultMessage(ClientApiMethod.ActivateToken, 2, paramNames[2]);
                    }
                }

                #endregion
            }
            else if ("3030".Equals(funcCode))
            {
                #region システム管理者用トークンのアクティベーション（管理者にパスワードを印字する）

                string tokenSerialNum = (string)parameters[1];
                result = DataUtilities.IsValidDataLengthAndAttr(tokenSerialNum, TOKEN_SERIAL_NUM_LENGTH,
                    TOKEN_SERIAL_NUM_LENGTH, DataAttributeTypes.Number);
                if (!result)
                {
                    resultCd = GetResultCode(1);
                    resultMsg = GetResultMessage(ClientApiMethod.ActivateToken, 1, paramNames[1]);
                }

                if (result)
                {
                    // The 3030 branch reads the password from index 3 and skips index 2, so its
                    // error also uses index 3 (code 14004001).
                    string authNum = (string)parameters[3];
                    result = DataUtilities.IsValidDataLengthAndAttr(authNum, AUTH_NUM_LENGTH,
                        AUTH_NUM_LENGTH, DataAttributeTypes.Number);
                    if (!result)
                    {
                        resultCd = GetResultCode(3);
                        resultMsg = GetResultMessage(ClientApiMethod.ActivateToken, 3, paramNames[3]);
                    }
                }

                #endregion
            }
            else
            {
                // An unknown function code fails on index 0 with code 14001001. A null code also
                // lands here, because "3010".Equals(null) is false.
                result = false;
                resultCd = GetResultCode(0);
                resultMsg = GetResultMessage(ClientApiMethod.ActivateToken, 0, paramNames[0]);
            }

            return result;
        }
    }
}
