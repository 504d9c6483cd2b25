/*
 * Validates ShareToken arguments by the function code in parameters[0]. Code 3040 checks only the
 * token serial number in parameters[1]. Code 3050 checks that number and then the password in
 * parameters[2]. Any other code fails on index 0. The serial number uses 10 as both length bounds
 * and the password uses 8, each with the Number attribute. These are the same values
 * ActivateTokenParamChecker uses, though there the password sits at index 3.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter
{
    /// <summary>
    /// ShareToken メソッドの各パラメータをチェックするコンポーネントです。
    /// </summary>
    internal class ShareTokenParamChecker : BaseParamChecker
    {
        #region 定数の定義

        /// <summary>
        /// トークンシリアル番号の長さ
        /// </summary>
        private const int TOKEN_SERIAL_NUM_LENGTH = 10;

        /// <summary>
        /// 認証用パスワードの桁数
        /// </summary>
        private const int AUTH_NUM_LENGTH = 8;

        #endregion

        /// <summary>
        /// プロパティ情報をセットしてコンポーネントを初期化します。
        /// </summary>
        public ShareTokenParamChecker(string[] paramNames)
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
            bool result = true;
            resultCd = "00000000";
            resultMsg = null;

            string funcCode = (string)parameters[0];

            if ("3040".Equals(funcCode))
            {
                #region 標準作業用トークンの登録

                // Both branches begin with the same serial number check and report it on index 1,
                // which is code 14002001.
                string tokenSerialNum = (string)parameters[1];
                result = DataUtilities.IsValidDataLengthAndAttr(tokenSerialNum, TOKEN_SERIAL_NUM_LENGTH,
                    TOKEN_SERIAL_NUM_LENGTH, DataAttributeTypes.Number);
                if (!result)
                {
                    resultCd = GetResultCode(1);
                    resultMsg = GetResultMessage(ClientApiMethod.ShareToken, 1, paramNames[1]);
                }

                #endregion
            }
            else if ("3050".Equals(funcCode))
            {
                #region システム管理者用トークンの登録

                string tokenSerialNum = (string)parameters[1];
                result = DataUtilities.IsValidDataLengthAndAttr(tokenSerialNum, TOKEN_SERIAL_NUM_LENGTH,
                    TOKEN_SERIAL_NUM_LENGTH, DataAttributeTypes.Number);
                if (!result)
                {
                    resultCd = GetResultCode(1);
                    resultMsg = GetResultMessage(ClientApiMethod.ShareToken, 1, paramNames[1]);
                }

                // The password is checked only when the serial number has passed, so a bad serial
                // number hides a bad password.
                if (result)
                {
                    string authNum = (string)parameters[2];
                    result = DataUtilities.IsValidDataLengthAndAttr(authNum, AUTH_NUM_LENGTH,
                        AUTH_NUM_LENGTH, DataAttributeTypes.Number);
                    if (!result)
                    {
                        // Index 2 gives code 14003001.
                        resultCd = GetResultCode(2);
                        resultMsg = GetResultMessage(ClientApiMethod.ShareToken, 2, paramNames[2]);
                    }
                }

                #endregion
            }
            else
            {
                // Null and unknown codes land here, because "3040".Equals(null) is false.
                result = false;
                resultCd = GetResultCode(0);
                resultMsg = GetResultMessage(ClientApiMethod.ShareToken, 0, paramNames[0]);
            }

            return result;
        }
    }
}
