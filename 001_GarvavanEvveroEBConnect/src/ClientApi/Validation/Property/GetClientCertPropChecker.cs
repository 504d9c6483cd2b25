using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// GetClientCert メソッドのプロパティチェッククラスです。
    /// </summary>
    internal class GetClientCertPropChecker : BasePropChecker
    {
        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public GetClientCertPropChecker()
        {
            // クライアント証明書発行エラー：1640
            onlineErrCd = "16400001";   // オンラインフラグエラー
        }

    }
}
