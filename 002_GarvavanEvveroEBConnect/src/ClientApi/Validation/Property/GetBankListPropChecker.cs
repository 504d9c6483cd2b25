/*
 * Checker for the participating-bank-list (Z) call. Its Check accepts a content code that is valid
 * under either the Anser or the Zengin rules.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// 参加金融機関情報取得（Z）呼出 プロパティチェッククラス
    /// </summary>
    internal class GetBankListPropChecker : BasePropChecker
    {
        /// <summary>
        /// 初期化します。
        /// </summary>
        public GetBankListPropChecker() : base()
        {
            this.onlineErrCd = "16500001";
        }

        /// <summary>
        /// パラメーターを検証します。
        /// </summary>
        /// <param name="properties">プロパティ情報</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns></returns>
        public bool Check(Properties properties, out string resultCd)
        {
            bool retBool = true; ;
            resultCd = "00000000";

            // 画面種別ID
            if (!PropertyUtilities.IsValidAnserContentCd(properties.External.ContentCd) &&
                !PropertyUtilities.IsValidZenginContentCd(properties.External.ContentCd))
            {
                // The code fails only when both validators reject it, and then gets 13207002.
                resultCd = "13207002";
                retBool = false;
            }
            return retBool;
        }
    }
}
