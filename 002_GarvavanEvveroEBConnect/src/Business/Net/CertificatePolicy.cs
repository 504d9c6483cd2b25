/*
 * Validates server certificates for HttpWebRequest calls through the SERVER_CERTIFICATE_VALIDATOR
 * delegate. A host-name mismatch is forgiven when a cookie on the request carries an external host
 * name equal to the certificate's CN. Any error that remains is reduced to a single code, and that
 * code is stored in a cookie on the request's CookieContainer for its RequestUri, where the caller
 * can read it after the handshake fails. The sender must be an HttpWebRequest that has a
 * CookieContainer.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.Business.Net
{
    /// <summary>
    /// サーバ証明書を検証します。
    /// </summary>
    internal class CertificatePolicy
    {
        /// <summary>
        /// 外部ホスト名を示すCookieの名前。
        /// </summary>
        public const string HEADER_INTERNET_HOST = "EBCONNECT_INTERNET_HOST";
        /// <summary>
        /// サーバ証明書の検証結果コードを示すCookieの名前。
        /// </summary>
        public const string HEADER_SERVER_AUTH_ERROR_CD = "EBCONNECT_SERVER_AUTH_ERROR_CODE";

        #region Private Const

        private const string CERT_SUBJECT_DELIMITER_COMMA = ",";

        private const string CERT_SUBJECT_DELIMITER_EQUAL = "=";

        private const string CERT_SUBJECT_NAME_CN = "CN";

        #endregion

        #region Public Field

        /// <summary>
        /// Static readonly, so every request that uses this validator shares one delegate instance
        /// bound to ValidateServerCertificate.
        /// </summary>
        public static readonly RemoteCertificateValidationCallback SERVER_CERTIFICATE_VALIDATOR 
            = new RemoteCertificateValidationCallback(ValidateServerCertificate);

        #endregion

        #region Private Method

        private static bool ValidateServerCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            bool ret = false;
            SslPolicyErrors errorCd = sslPolicyErrors;
            X509ChainStatusFlags certchainErrorCd = X509ChainStatusFlags.NoError;
            // The cast throws if the sender passed to the callback is not an HttpWebRequest.
            HttpWebRequest request = (HttpWebRequest)sender;
            // Cookieを取得
            CookieCollection cookies = request.CookieContainer.GetCookies(request.RequestUri);

            // サーバ証明書：検証エラー発生
            if (errorCd != SslPolicyErrors.None)
            {
                // HTTPS通信でホスト名不一致
                if ((errorCd & SslPolicyErrors.RemoteCertificateNameMismatch)
                        == SslPolicyErrors.RemoteCertificateNameMismatch)
                {
                    // Starts as true, so a missing host cookie or a CN that does not match leaves
                    // the mismatch in place.
                    bool isMismatch = true;
                    Cookie internetHostCookie = cookies[HEADER_INTERNET_HOST];
                    if (internetHostCookie != null)
                    {
                        // HTTPSの外部ホスト名 ＆ サーバ証明書のCNが接続先アドレスに該当
                        X509Certificate2 tmp = (X509Certificate2)certificate;
                        // The subject's distinguished name is split on "=" and "," into name/value
                        // pairs so that the CN entry can be looked up by name, and Get returns
                        // null when there is no CN.
                        NameValueCollection certSubject = DataUtilities.GetNameAndValue(
                            tmp.SubjectName.Name, CERT_SUBJECT_DELIMITER_EQUAL, CERT_SUBJECT_DELIMITER_COMMA);
                        string commonName = certSubject.Get(CERT_SUBJECT_NAME_CN);
                        if (IsValidHostName(commonName, internetHostCookie.Value))
                        {
                            // SslPolicyErrorの変更：名前不一致のフラグを解除する
                            errorCd = errorCd ^ SslPolicyErrors.RemoteCertificateNameMismatch;
                            isMismatch = false;
                        }
                    }
                    // Without a matching host, every other flag is dropped. For example,
                    // NameMismatch|ChainErrors with no cookie is reported as NameMismatch alone.
                    if (isMismatch)
                    {
                        // エラーコード＝名前不一致
                        errorCd = SslPolicyErrors.RemoteCertificateNameMismatch;
                    }
                }
                
                // エラーが上記に該当しない場合、下記を設定する。
                switch (errorCd)
                {
                    // None and a lone name mismatch are already single codes, so they are left as
                    // they are.
                    case SslPolicyErrors.None:
                    case SslPolicyErrors.RemoteCertificateNameMismatch:
                        // 上記はエラーコードをそのまま使用する。
                        break;
                    // Combined flags are reduced to one code. NotAvailable takes precedence over
                    // ChainErrors, and a combination that contains neither is kept as it is.
                    default:
                        // サーバ証明書がない場合
                        if ((errorCd & SslPolicyErrors.RemoteCertificateNotAvailable)
                            == SslPolicyErrors.RemoteCertificateNotAvailable)
                        {
                            errorCd = SslPolicyErrors.RemoteCertificateNotAvailable;
                        }
                        // サーバ証明書チェーンエラー
                        else if ((errorCd & SslPolicyErrors.RemoteCertificateChainErrors)
                            == SslPolicyErrors.RemoteCertificateChainErrors)
                        {
                            errorCd = SslPolicyErrors.RemoteCertificateChainErrors;
                            // Only the first chain status is kept. Its flag name, for example
                            // UntrustedRoot, becomes the recorded code in place of the generic
                            // chain error.
                            certchainErrorCd = chain.ChainStatus[0].Status;
                        }
                        break;
                }
            }

            // サーバ証明書の検証OKの場合
            if (errorCd == SslPolicyErrors.None)
            {
                // The certificate is accepted only when no error flag is left after the
                // adjustments above.
                ret = true;
            }
            else
            {
                // サーバ証明書のエラーコードをCookieに設定
                string internetValue = string.Empty;
                // A chain status, when one was captured, is more specific than the SslPolicyErrors
                // name, so it is stored in preference to it.
                if (certchainErrorCd != X509ChainStatusFlags.NoError)
                {
                    internetValue = certchainErrorCd.ToString();
                }
                else
                {
                    internetValue = errorCd.ToString();
                }
                // An existing error cookie is not overwritten, so the first code recorded for this
                // URI is the one that stays.
                if (cookies[HEADER_SERVER_AUTH_ERROR_CD] == null)
                {
                    request.CookieContainer.Add(request.RequestUri, new Cookie(HEADER_SERVER_AUTH_ERROR_CD, internetValue));
                }
            }

            return ret;
        }

        /// <summary>
        /// Uses string.Equals, an exact ordinal and case-sensitive comparison. A null or empty CN
        /// never matches, even if the host is also empty.
        /// </summary>
        private static bool IsValidHostName(string commonName, string host)
        {
            bool ret = false;


            if (commonName != null && !string.Empty.Equals(commonName))
            {
                if (commonName.Equals(host))
                {
                    ret = true;
                }
            }

            return ret;
        }

        #endregion

    }
}
