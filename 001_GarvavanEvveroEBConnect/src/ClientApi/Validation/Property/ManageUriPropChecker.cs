using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// ManageURI メソッドのプロパティチェッククラスです。
    /// </summary>
    internal class ManageUriPropChecker : BasePropChecker
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public ManageUriPropChecker()
        {
            // ＵＲＩ設定管理エラー：1620
            onlineErrCd = "16200003";   // オンラインフラグエラー
        }
    }
}
