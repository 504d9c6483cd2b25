/*
 * Checker for the result-receive (Z) call. IsValidContentCd accepts only content codes valid under
 * the Zengin rules and otherwise reports 13207002.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// 結果受信（Z）呼出 プロパティチェッククラス
    /// </summary>
    internal class GetResultZPropChecker : BasePropChecker
    {
        /// <summary>
        /// 初期化します。
        /// </summary>
        public GetResultZPropChecker() : base()
        {
            this.onlineErrCd = "16600001";
        }

        /// <summary>
        /// API呼出し情報の必須プロパティを検証します。
        /// </summary>
        /// <param name="contentCd">画面種別ID</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: パラメータ正常<br></br>
        /// false: パラメータ不正
        /// </returns>
        public bool IsValidContentCd(string contentCd, out string resultCd)
        {
            bool retBool = true;
            resultCd = "00000000";

            // 画面種別IDが不正である場合
            if (!PropertyUtilities.IsValidZenginContentCd(contentCd))
            {
                // An Anser-only content code is rejected here, because no Anser validator is
                // consulted.
                retBool = false;
                resultCd = "13207002";
            }

            return retBool;
        }
    }
}
