/*
 * Checker for the execute (Z) call. Besides the base checks, it tests a content code against the
 * Zengin set alone and reports 13207002 on failure.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// Only the general access-flag error is replaced; the Online9 code stays at the base value.
    /// </summary>
    internal class ExecuteZPropChecker : BasePropChecker
    {
        /// <summary>
        /// 初期化します。
        /// </summary>
        public ExecuteZPropChecker() : base()
        {
            this.onlineErrCd = "16000012";
        }

        /// <summary>
        /// API呼出し情報の必須プロパティを検証します。
        /// </summary>
        /// <param name="contentCode">画面種別ID</param>
        /// <param name="resultCd">結果コードの格納先</param>
        /// <returns>
        /// true: パラメータ正常<br></br>
        /// false: パラメータ不正
        /// </returns>
        public bool IsValidZenginContentCd(string contentCode, out string resultCd)
        {
            bool retBool = true;
            resultCd = "00000000";

            // 画面種別IDが不正である場合
            if (!PropertyUtilities.IsValidZenginContentCd(contentCode))
            {
                // The content code is judged only by the Zengin validator, so a code valid only
                // for Anser fails.
                retBool = false;
                resultCd = "13207002";
            }
            return retBool;
        }
    }
}
