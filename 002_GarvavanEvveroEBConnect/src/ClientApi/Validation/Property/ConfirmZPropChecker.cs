/*
 * Checker for the result-receive confirmation (Z) call. Besides the base checks, it reports
 * whether the internal session ID is set, failing with 16700006.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// 結果受信情報確認（Z）呼出 プロパティチェッククラス
    /// </summary>
    internal class ConfirmZPropChecker : BasePropChecker
    {
        /// <summary>
        /// 初期化します。
        /// </summary>
        public ConfirmZPropChecker() : base()
        {
            // Only the general access error is overridden.
            this.onlineErrCd = "16700001";
        }


        /// <summary>
        /// API呼出し情報の必須プロパティを検証します。
        /// 結果受信用取引セッションが有効であることを検証します。
        /// </summary>
        /// <param name="properties">プロパティ情報</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: 存在している<br></br>
        /// false: 存在していない
        /// </returns>
        public bool ExistsSessionId(Properties properties, out string resultCd)
        {
            bool retBool = true;

            // SessionID
            if (properties.Internal.SessionId != null)
            {
                // Only a non-null ID is required; whether a session with this ID exists is not
                // checked here.
                resultCd = "00000000";
            }
            else
            {
                retBool = false;
                // 取引セッション ノットヒット
                resultCd = "16700006";
            }

            return retBool;
        }
    }
}
