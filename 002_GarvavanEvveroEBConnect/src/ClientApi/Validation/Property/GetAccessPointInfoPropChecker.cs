/*
 * Checker for the access-point-info (1) call, which uses the inherited checks and replaces only
 * the general access-flag error code.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// アクセスポイント情報取得（1）呼出 プロパティチェッククラス
    /// </summary>
    internal class GetAccessPointInfoPropChecker : BasePropChecker
    {
        /// <summary>
        /// 初期化します。
        /// </summary>
        public GetAccessPointInfoPropChecker() : base()
        {
            this.onlineErrCd = "15100001";
        }
    }
}
