/*
 * Checker for the check-point-list (7) call, which keeps the inherited checks with its own general
 * access-flag error code.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// 照合確認リスト取得（7）呼出 プロパティチェッククラス
    /// </summary>
    internal class GetCheckPointListPropChecker : BasePropChecker
    {
        /// <summary>
        /// 初期化します。
        /// </summary>
        public GetCheckPointListPropChecker() : base()
        {
            this.onlineErrCd = "15500003";
        }
    }
}
