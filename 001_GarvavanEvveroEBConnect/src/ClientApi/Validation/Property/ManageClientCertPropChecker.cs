using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// ManageClientCert メソッドのプロパティチェッククラスです。
    /// </summary>
    internal class ManageClientCertPropChecker : BasePropChecker
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public ManageClientCertPropChecker()
        {
            // クライアント証明書管理エラー：1630
            onlineErrCd = "16300003";  // オンラインフラグエラー
        }
    }
}
