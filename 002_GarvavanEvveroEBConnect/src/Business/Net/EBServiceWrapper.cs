/*
 * Sends a request telegram to the SOAP service and returns the response telegram, turning
 * transport failures into application exceptions. A shared table, filled by the first instance,
 * maps each request type name to a service operation. GetResponse looks up the operation by the
 * telegram's runtime type, invokes it by reflection on this instance's client and wraps the
 * result. The session id and other values travel as cookies for the service URL.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net
{
    using System;
    using System.Collections.Generic;
    using System.Net;
    using System.Reflection;
    using System.Security.Cryptography.X509Certificates;
    using System.Web.Services.Protocols;
    using Garvavan.Evvero.EBConnect.Business.Net.Message;
    using Garvavan.Evvero.EBConnect.WebReferences;

    internal class EBServiceWrapper : IDisposable
    {
        private const string COOKIE_NAME_SESSION_ID = "SessionID";
        /// <summary>
        /// Keyed by the request type's full name. Only each delegate's MethodInfo is used, and
        /// GetResponse invokes it on the calling wrapper's own client, so the instance captured
        /// when the table was filled does not matter.
        /// </summary>
        private static readonly Dictionary<string, Delegate> EB_SERVICE_METHODS;
        private EbsrvService svc;

        static EBServiceWrapper()
        {
            EB_SERVICE_METHODS = new Dictionary<string, Delegate>();
        }

        public EBServiceWrapper(string url)
        {
            svc = new EbsrvService();
            svc.Url = url;
            svc.CookieContainer = new CookieContainer();
            // -1 means calls never time out; callers can change this through the Timeout property.
            svc.Timeout = -1;
            svc.Proxy = WebRequest.DefaultWebProxy;
            svc.Proxy.Credentials = CredentialCache.DefaultNetworkCredentials;
            // This callback is process-wide on ServicePointManager, so it affects every HTTPS
            // connection in the process; it is assigned only when some other callback is currently
            // set.
            if (!CertificatePolicy.SERVER_CERTIFICATE_VALIDATOR.Equals(
                System.Net.ServicePointManager.ServerCertificateValidationCallback))
            {
                System.Net.ServicePointManager.ServerCertificateValidationCallback
                    = CertificatePolicy.SERVER_CERTIFICATE_VALIDATOR;
            }

            // The table is filled only while empty, which is during the first wrapper's
            // construction. A new request type needs both a delegate type and an entry here, or
            // GetResponse fails with KeyNotFoundException.
            if (EB_SERVICE_METHODS.Count == 0)
            {
                EB_SERVICE_METHODS.Add(typeof(BalanceRequest).FullName, new BalanceDlg(svc.balance));
                EB_SERVICE_METHODS.Add(typeof(DetailsRequest).FullName, new DetailsDlg(svc.details));
                EB_SERVICE_METHODS.Add(typeof(TransferRequest).FullName, new TransferDlg(svc.transfer));
                EB_SERVICE_METHODS.Add(typeof(TransferResultRequest).FullName, new TransferResultDlg(svc.transferResult));
                EB_SERVICE_METHODS.Add(typeof(MultiTransferResultRequest).FullName, new MultiTransferResultDlg(svc.multiTransferResult));
                EB_SERVICE_METHODS.Add(typeof(MultiTransferRequest).FullName, new MultiTransferDlg(svc.multiTransfer));
                EB_SERVICE_METHODS.Add(typeof(FileTransmitRequest).FullName, new FileTransmitDlg(svc.fileTransmit));
                EB_SERVICE_METHODS.Add(typeof(DownloadRequest).FullName, new DownloadDlg(svc.download));
                EB_SERVICE_METHODS.Add(typeof(CancelRequest).FullName, new CancelDlg(svc.cancel));
            }
        }

        /// <summary>
        /// Kept as a cookie for the service URL so that it is sent with each request; setting null
        /// expires an existing cookie.
        /// </summary>
        public string InternetHost
        {
            get => GetCookieValue("EBCONNECT_INTERNET_HOST");
            set => SetCookieValue("EBCONNECT_INTERNET_HOST", value);
        }

        public int Timeout
        {
            get => svc.Timeout;
            set => svc.Timeout = value;
        }

        public X509CertificateCollection ClientCertificates
        {
            get => svc.ClientCertificates;
        }

        public string SessionId
        {
            get => GetCookieValue(COOKIE_NAME_SESSION_ID);
            set => SetCookieValue(COOKIE_NAME_SESSION_ID, value);
        }

        public string Url
        {
            get => svc.Url;
        }

        public IWebProxy Proxy
        {
            get => svc.Proxy;
        }

        private delegate BalanceResponse BalanceDlg(BalanceRequest request);

        private delegate CancelResponse CancelDlg(CancelRequest request);

        private delegate DetailsResponse DetailsDlg(DetailsRequest request);

        private delegate DownloadResponse DownloadDlg(DownloadRequest request);

        private delegate FileTransmitResponse FileTransmitDlg(FileTransmitRequest request);

        private delegate MultiTransferResponse MultiTransferDlg(MultiTransferRequest request);

        private delegate MultiTransferResultResponse MultiTransferResultDlg(MultiTransferResultRequest request);

        private delegate TransferResponse TransferDlg(TransferRequest request);

        private delegate TransferResultResponse TransferResultDlg(TransferResultRequest request);

        /// <summary>
        /// Dispatches on the exact runtime type of requestWrapper.Telegram, so a type that is not
        /// registered fails at the lookup.
        /// </summary>
        public EBTelegramWrapper GetResponse(EBTelegramWrapper requestWrapper)
        {
            EBTelegramWrapper responseWrapper = null;
            try
            {
                object request = requestWrapper.Telegram;
                Type requestType = request.GetType();
                MethodInfo serviceMethod = EB_SERVICE_METHODS[requestType.FullName].Method;

                EBServiceManager.SetInfiniteSvc(svc);
                // Reflection wraps any exception from the service call in
                // TargetInvocationException, which is why the handler inspects InnerException; a
                // KeyNotFoundException from the lookup is not wrapped and passes through
                // unchanged.
                object response = serviceMethod.Invoke(svc, new object[] { request });

                responseWrapper = new EBTelegramWrapper(response);
            }
            catch (TargetInvocationException tie)
            {
                // WebException
                if (tie.InnerException is WebException)
                {
                    // WebExceptionと仮定して処理
                    WebException we = (WebException)tie.InnerException;
                    BaseApplicationException appException = null;
                    switch (we.Status)
                    {
                        // On a certificate trust failure the reason code comes from the
                        // EBCONNECT_SERVER_AUTH_ERROR_CODE cookie, and it is null when that cookie
                        // is absent.
                        case WebExceptionStatus.TrustFailure:
                            string serverAuthErrCode = GetCookieValue("EBCONNECT_SERVER_AUTH_ERROR_CODE");
                            appException = new ServerAuthenticationException(serverAuthErrCode, tie);
                            break;

                        case WebExceptionStatus.ProtocolError:
                            // The numeric HTTP status becomes the reason code; for example,
                            // NotFound gives "404".
                            HttpStatusCode statusCode = ((HttpWebResponse)we.Response).StatusCode;
                            string httpStatusCd = ((int)statusCode).ToString();
                            appException = new HttpConnectionException(httpStatusCd, tie);
                            break;

                        default:
                            // Other statuses use the enum name as the reason; for example,
                            // WebExceptionStatus.Timeout gives "Timeout".
                            string reasonCd = Enum.GetName(typeof(WebExceptionStatus), we.Status);
                            appException = new WebCommonException(reasonCd, tie);
                            break;
                    }
                    throw appException;
                }
                // SoapException
                else if (tie.InnerException is SoapException)
                {
                    SoapException se = (SoapException)tie.InnerException;
                    // The reason is the local name of the SOAP fault code, without its namespace.
                    SoapConnectionException appException = new SoapConnectionException(se.Code.Name, tie);
                    throw appException;
                }
                // For any other inner exception, the TargetInvocationException itself propagates.
                throw tie;
            }
            finally
            {
                // Runs on success and on every failure, including a failed lookup that occurs
                // before SetInfiniteSvc was called.
                EBServiceManager.ReleaseInfiniteSvc();
            }

            return responseWrapper;
        }

        /// <summary>
        /// After this call svc is null, so any later use of the wrapper's members throws
        /// NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            svc.Dispose();
            svc = null;
        }

        /// <summary>
        /// There are four cases: no cookie with a null value does nothing, no cookie with a value
        /// adds one, an existing cookie gets the new value, and null marks an existing cookie
        /// expired.
        /// </summary>
        private void SetCookieValue(string name, string value)
        {
            Uri uri = new Uri(svc.Url);
            CookieCollection cookies = svc.CookieContainer.GetCookies(uri);
            if (cookies[name] == null)
            {
                if (value != null)
                {
                    svc.CookieContainer.Add(uri, new Cookie(name, value));
                }
            }
            else
            {
                if (value != null)
                {
                    cookies[name].Value = value;
                }
                else
                {
                    cookies[name].Expired = true;
                }
            }
        }

        private string GetCookieValue(string name)
        {
            string value = null;
            CookieCollection cookies = svc.CookieContainer.GetCookies(new Uri(svc.Url));
            if (cookies[name] != null)
            {
                value = cookies[name].Value;
            }
            return value;
        }
    }
}
