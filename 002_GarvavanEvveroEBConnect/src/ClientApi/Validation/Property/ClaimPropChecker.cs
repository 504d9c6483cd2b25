/*
 * Checker for the claim-consent (6) call, which inherits the base checks and only replaces the
 * general access-flag error code.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// 請求同意（6）呼出 プロパティチェッククラス
    /// </summary>
    internal class ClaimPropChecker : BasePropChecker
    {
        /// <summary>
        /// 初期化します。
        /// </summary>
        public ClaimPropChecker() : base()
        {
            this.onlineErrCd = "14600001";
        }
    }
}
