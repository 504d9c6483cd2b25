using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// ShareToken メソッドのプロパティチェッククラスです。
    /// </summary>
    internal class ShareTokenPropChecker : BasePropChecker
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public ShareTokenPropChecker()
        {
            // 標準作業用トークンの登録エラー：1690
            onlineErrCd = "16900001"; // オンラインフラグエラー
        }
    }
}
