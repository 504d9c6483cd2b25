/*
 * Checker for the check-point (Z) call. Check requires a bank code and a valid Zengin service
 * code, and reports both failures with the same code, 16100001.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    internal class CheckPointZPropChecker : BasePropChecker
    {
        /// <summary>
        /// 初期化します。
        /// </summary>
        public CheckPointZPropChecker() : base()
        {
            // Only the general access error is overridden; Online9 keeps the base code.
            this.onlineErrCd = "16100004";
        }

        /// <summary>
        /// API呼出し情報のプロパティ指定の組合せを検証します。
        /// <br></br>
        /// 金融機関コードを検証します。
        /// </summary>
        /// <param name="properties">プロパティ情報</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: パラメータ正常<br></br>
        /// false: パラメータ不正
        /// </returns>
        public bool Check(Properties properties, out string resultCd)
        {
            bool retBool = true;
            resultCd = "00000000";

            // 金融機関コード
            if (properties.External.BankCd == null)
            {
                // A null bank code fails, but an empty string passes this step.
                resultCd = "16100001";
                retBool = false;
            }

            // サービスコード
            if (retBool && !PropertyUtilities.IsValidZenginServiceCd(properties.External.ServiceCd))
            {
                // サービスコード（Zengin）が有効な値ではない
                resultCd = "16100001";
                // The service code is tested only when the bank code is present, so a missing bank
                // code is reported first.
                retBool = false;
            }

            return retBool;
        }
    }
}
