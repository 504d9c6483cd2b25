/*
 * Checker for the cancel (7) call, which keeps every base check and sets both access-flag error
 * codes to 14400001, so the Online9 state and any other mismatch report the same code.
 */
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// 取消（7）呼出 プロパティチェッククラス
    /// </summary>
    internal class CancelPropChecker : BasePropChecker
    {
        /// <summary>
        /// 初期化します
        /// </summary>
        public CancelPropChecker() : base()
        {
            this.onlineErrCd = "14400001";
            this.online9ErrCd = "14400001";
        }
    }
}
