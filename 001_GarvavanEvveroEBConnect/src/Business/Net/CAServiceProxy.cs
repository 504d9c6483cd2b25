/*
 * Sends certificate-authority requests as UTF-8 XML over an HTTP POST and turns the replies back
 * into response objects. GetResponse drives the flow: SetAccessInfo picks the target URL and host,
 * CreateMessage builds the XML from the request's aliased getters, Send posts it (with the client
 * certificate if one was loaded), and ReadMessage checks the reply and fills the response type
 * found by name. A 407 from the proxy hands control to HandleProxyException, which calls
 * GetResponseUseProxy in a loop; it prompts for proxy credentials, resends and saves them.
 * isProxyAuthFailed carries state from one attempt to the next, and url and internetHost must be
 * set before Send runs. Every failure is logged and then mapped to one of three exception types by
 * category.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Garvavan.Evvero.EBConnect.Business.Net.Forms;
using Garvavan.Evvero.EBConnect.Business.Net.Message;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.Business.Net
{
    /// <summary>
    /// 認証局サービスのプロキシクラスです。
    /// </summary>
    /// <remarks>
    /// The message is UTF-8 XML, the same both ways: a system-area tag holding SOFT_ID and a
    /// contents-area tag whose attributes are CONTENTS_GROUP_CODE, REQUEST_CODE and MODE and whose
    /// child tags are the other items. Items are the request's getters and the response's setters
    /// that carry MessageAlias; a null item is not sent, an absent one stays null.
    /// </remarks>
    internal class CAServiceProxy
    {
        #region Private Const

        /// <summary>
        /// Root element; the system area comes before the contents area inside it (see
        /// CreateMessage).
        /// </summary>
        private const string TAG_MESSAGE = "MESSAGE";

        private const string TAG_SYSTEM_AREA = "SYSTEM_AREA";

        private const string TAG_CONTENTS_AREA = "CONTENTS_AREA";

        /// <summary>
        /// The only item placed in the system area; every other aliased item goes to the contents
        /// area.
        /// </summary>
        private const string ITEM_SOFT_ID = "SOFT_ID";

        /// <summary>
        /// ReadMessage also compares this attribute of the reply with request.RequestCd to pair the
        /// reply with its request.
        /// </summary>
        private const string ITEM_REQUEST_CODE = "REQUEST_CODE";

        /// <summary>Items sent as attributes of the contents-area tag.</summary>
        private static readonly string[] CONTENTS_ATTRIBUTES = { "CONTENTS_GROUP_CODE", ITEM_REQUEST_CODE, "MODE" };

        /// <summary>
        /// Removed from the end of the request's full type name to find the response type:
        /// "N.CertIssueRequest" minus these 7 characters, plus "Response", gives
        /// "N.CertIssueResponse".
        /// </summary>
        private const string CLASS_SUFFIX_REQUEST = "Request";

        private const string CLASS_SUFFIX_RESPONSE = "Response";

        private const string CONTENT_TYPE = "text/xml; charset=utf-8";

        /// <summary>
        /// Reason code of the InconsistentException thrown when the contents area is missing or its
        /// REQUEST_CODE does not match.
        /// </summary>
        private const string REASON_REQUEST_CODE = "RequestCode";

        /// <summary>
        /// HttpWebResponse.StatusCode()の結果を設定する際に、
        /// その結果がプロキシ認証エラー時に設定する値。
        /// </summary>
        private const string HTE_PROXY_AUTHENTICATION_REQUIRED = "407";

        /// <summary>
        /// The false argument turns off the byte-order mark, so the message bytes start directly
        /// with the XML declaration.
        /// </summary>
        private static readonly Encoding ENCODING_UTF8 = new UTF8Encoding(false);

        #endregion

        #region Private Field

        /// <summary>
        /// Set only by the serial-number constructor; while it is null, Send attaches no client
        /// certificate.
        /// </summary>
        private X509Certificate clientCert;

        /// <summary>
        /// Overwritten by SetAccessInfo on every GetResponse call; Send posts to it.
        /// </summary>
        private string url;

        /// <summary>The URL's host, the name a server certificate must carry under IP access.</summary>
        private string internetHost;

        /// <summary>
        /// Kept on the instance across attempts and calls: a 407 sent with entered or stored
        /// credentials sets it, which forces the dialog next time, and a successful send clears it.
        /// </summary>
        private bool isProxyAuthFailed;

        #endregion

        #region Public Constructor

        /// <summary>
        /// クライアント証明書を使用しないプロキシを生成します（証明書発行）。
        /// </summary>
        public CAServiceProxy()
        {
        }

        /// <summary>
        /// 指定したシリアル番号のクライアント証明書で認証するプロキシを生成します。
        /// </summary>
        /// <param name="certSerialNo">クライアント証明書のシリアル番号</param>
        public CAServiceProxy(string certSerialNo)
        {
            // A missing certificate and an expired one both surface as CAServiceProxyException
            // with the original codes, after logging.
            try
            {
                X509Certificate2 cert = ClientCertManager.GetCertFromStore(certSerialNo);
                if (cert == null)
                {
                    throw new NoSuchClientCertException();
                }
                // NotAfter is converted to UTC so the comparison does not depend on the local time
                // zone.
                if (cert.NotAfter.ToUniversalTime() < DateTime.UtcNow)
                {
                    throw new ClientCertExpiredException();
                }
                this.clientCert = cert;
            }
            catch (BaseApplicationException bae)
            {
                LoggingService.ErrorLog(bae);
                throw new CAServiceProxyException(bae.ExceptionCd, bae.ReasonCd, bae);
            }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// 要求電文を送信し、同名の応答電文（XxxRequest → XxxResponse）を返します。
        /// </summary>
        /// <param name="request">要求電文</param>
        /// <returns>応答電文</returns>
        public object GetResponse(ICARequest request)
        {
            object response = null;

            try
            {
                try
                {
                    // Must come before Send, because it fills url and internetHost.
                    SetAccessInfo(request);
                    byte[] message = CreateMessage(request);
                    LoggingService.TransmissionLog(request.RequestCd, null, request.ContentsGroupCd, null, null, null);

                    byte[] reply;
                    try
                    {
                        // The first attempt gives the proxy the logged-on user's default
                        // credentials; only a 407 reason code leads to the prompt loop.
                        reply = Send(message, CredentialCache.DefaultNetworkCredentials);
                    }
                    catch (HttpConnectionException hce) when (HTE_PROXY_AUTHENTICATION_REQUIRED.Equals(hce.ReasonCd))
                    {
                        // A 407 from the proxy starts the credential prompt and retry loop.
                        reply = HandleProxyException(message, hce);
                    }

                    ICAResponse caResponse = ReadMessage(request, reply);
                    // Return and detail codes are joined into one logged value; "00" and "01"
                    // would be logged as "0001".
                    LoggingService.TransmissionLog(caResponse.RequestCd, null, caResponse.ContentsGroupCd, null, null,
                        caResponse.ReturnCd + caResponse.DetailCd);
                    response = caResponse;
                }
                catch (Exception ex)
                {
                    // Every failure is logged here once, then rethrown for the outer catches to
                    // map.
                    LoggingService.ErrorLog(ex);
                    throw;
                }
            }
            catch (InconsistentException ice)
            {
                // A malformed or mismatched reply becomes IllegalResponseException with the same
                // codes.
                throw new IllegalResponseException(ice.ExceptionCd, ice.ReasonCd, ice);
            }
            catch (BaseConnectionException bce)
            {
                // BaseConnectionException failures keep their codes inside a ConnectionException.
                throw new ConnectionException(bce.ExceptionCd, bce.ReasonCd, bce);
            }
            catch (BaseApplicationException bae)
            {
                throw new CAServiceProxyException(bae.ExceptionCd, bae.ReasonCd, bae);
            }
            catch (Exception ex)
            {
                // Anything else uses the CLR type name as its exception code, such as
                // "NullReferenceException", with a null reason code.
                throw new CAServiceProxyException(ex.GetType().Name, null, ex);
            }
            return response;
        }

        #endregion

        #region Private Method

        /// <summary>
        /// URL指定の場合は接続先のURLを、IP指定の場合はホストをIPアドレスに置換したURLを使用します。
        /// </summary>
        private void SetAccessInfo(ICARequest request)
        {
            try
            {
                // Every request other than issue or update uses the token access type.
                AccessType accessType = AccessType.CACenterToken;
                if (request is CertIssueRequest)
                {
                    accessType = AccessType.CACenterNew;
                }
                else if (request is CertUpdateRequest)
                {
                    accessType = AccessType.CACenterUpdate;
                }
                UriData uriData = UriManager.GetUriData(accessType);

                string uri = null;
                if (uriData != null && uriData.Url != null)
                {
                    // Internet access uses the configured URL. IP-VPN access uses the IP-form URI
                    // and needs Ip to be set.
                    if (uriData.AccessMethod == (short)AccessMethod.Internet)
                    {
                        uri = uriData.Url.AbsoluteUri;
                    }
                    else if (uriData.AccessMethod == (short)AccessMethod.IpVpn && uriData.Ip != null)
                    {
                        uri = uriData.Ip.AbsoluteUri;
                    }
                }
                // Missing settings, an unknown access method, or IP-VPN without an IP all end
                // here.
                if (uri == null)
                {
                    throw new UriSettingException();
                }
                this.url = uri;
                // The host always comes from Url, even under IP-VPN, so the certificate check can
                // still compare against the host name while the connection goes to the IP address.
                this.internetHost = uriData.Url.Host;
            }
            catch (UriSettingException)
            {
                // These two pass through unchanged; any other failure is wrapped in
                // UriSettingException.
                throw;
            }
            catch (InternalFileAccessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new UriSettingException(ex);
            }
        }

        /// <summary>
        /// Returns the accessor's MessageAlias only when it was declared for this accessor kind. A
        /// null accessor (no public getter or setter) or a mismatched kind gives null, so the
        /// property is skipped.
        /// </summary>
        private static MessageAliasAttribute GetAlias(MethodInfo accessor, AccessorType accessorType)
        {
            MessageAliasAttribute alias = null;
            if (accessor != null)
            {
                alias = (MessageAliasAttribute)Attribute.GetCustomAttribute(accessor, typeof(MessageAliasAttribute));
            }
            return alias != null && alias.AccessorType == accessorType ? alias : null;
        }

        private static byte[] CreateMessage(ICARequest request)
        {
            XElement systemArea = new XElement(TAG_SYSTEM_AREA);
            XElement contentsArea = new XElement(TAG_CONTENTS_AREA);
            // Elements are written in the order that GetProperties returns.
            foreach (PropertyInfo property in request.GetType().GetProperties())
            {
                MethodInfo getter = property.GetGetMethod();
                MessageAliasAttribute alias = GetAlias(getter, AccessorType.Getter);
                // Aliased getters are cast to string; a null value leaves the item out of the
                // message entirely.
                string value = alias != null ? (string)getter.Invoke(request, null) : null;
                if (value == null)
                {
                    continue;
                }
                if (ITEM_SOFT_ID.Equals(alias.Name))
                {
                    systemArea.Add(new XElement(alias.Name, value));
                }
                else if (Array.IndexOf(CONTENTS_ATTRIBUTES, alias.Name) >= 0)
                {
                    // SetAttributeValue overwrites, so when two properties share an attribute
                    // alias, the last one visited wins.
                    contentsArea.SetAttributeValue(alias.Name, value);
                }
                else
                {
                    // Duplicate element aliases are appended as repeated child elements.
                    contentsArea.Add(new XElement(alias.Name, value));
                }
            }

            MemoryStream stream = new MemoryStream();
            // The writer is disposed before ToArray so that all buffered XML is flushed into the
            // stream.
            using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = ENCODING_UTF8 }))
            {
                // For SOFT_ID "A", REQUEST_CODE "B" and an item X "c", the result is
                // <MESSAGE><SYSTEM_AREA><SOFT_ID>A</SOFT_ID></SYSTEM_AREA><CONTENTS_AREA
                // REQUEST_CODE="B"><X>c</X></CONTENTS_AREA></MESSAGE>.
                new XDocument(new XElement(TAG_MESSAGE, systemArea, contentsArea)).Save(writer);
            }
            return stream.ToArray();
        }

        /// <summary>
        /// A reply that is not the message layout, or whose REQUEST_CODE is not the request's,
        /// throws InconsistentException.
        /// </summary>
        private static ICAResponse ReadMessage(ICARequest request, byte[] reply)
        {
            XElement systemArea;
            XElement contentsArea;
            try
            {
                // An empty or non-XML reply raises XmlException here. The root's own name is not
                // checked; only its two child areas are looked up.
                XElement root = XDocument.Load(new MemoryStream(reply)).Root;
                systemArea = root.Element(TAG_SYSTEM_AREA);
                contentsArea = root.Element(TAG_CONTENTS_AREA);
            }
            catch (XmlException ex)
            {
                throw new InconsistentException(ex);
            }
            // A missing REQUEST_CODE attribute casts to null, so it matches only when
            // request.RequestCd is also null.
            if (contentsArea == null || !string.Equals(request.RequestCd, (string)contentsArea.Attribute(ITEM_REQUEST_CODE)))
            {
                throw new InconsistentException(REASON_REQUEST_CODE);
            }

            // Items are merged as attributes, then contents elements, then system elements, and
            // later writes win. A system-area item therefore overrides a contents item with the
            // same name, and a nested element contributes all of its descendant text.
            Dictionary<string, string> items = new Dictionary<string, string>();
            foreach (XAttribute attribute in contentsArea.Attributes())
            {
                items[attribute.Name.LocalName] = attribute.Value;
            }
            foreach (XElement element in contentsArea.Elements())
            {
                items[element.Name.LocalName] = element.Value;
            }
            if (systemArea != null)
            {
                foreach (XElement element in systemArea.Elements())
                {
                    items[element.Name.LocalName] = element.Value;
                }
            }

            // Passing true makes a missing response type throw, and the response needs a public
            // parameterless constructor.
            string requestTypeName = request.GetType().FullName;
            Type responseType = request.GetType().Assembly.GetType(
                requestTypeName.Substring(0, requestTypeName.Length - CLASS_SUFFIX_REQUEST.Length) + CLASS_SUFFIX_RESPONSE, true);
            ICAResponse response = (ICAResponse)Activator.CreateInstance(responseType);
            foreach (PropertyInfo property in responseType.GetProperties())
            {
                MethodInfo setter = property.GetSetMethod();
                MessageAliasAttribute alias = GetAlias(setter, AccessorType.Setter);
                string value;
                // Properties with no alias, or whose item is absent from the reply, keep their
                // default value.
                if (alias != null && items.TryGetValue(alias.Name, out value))
                {
                    setter.Invoke(response, new object[] { value });
                }
            }
            return response;
        }

        /// <summary>
        /// 認証局へ電文を送信し、応答の本文を返します。
        /// </summary>
        private byte[] Send(byte[] message, ICredentials proxyCredentials)
        {
            // The validator is process-wide, as the EB service wrapper sets it.
            if (!CertificatePolicy.SERVER_CERTIFICATE_VALIDATOR.Equals(ServicePointManager.ServerCertificateValidationCallback))
            {
                // Assigned only when a different callback is installed, so the shared validator is
                // left in place otherwise.
                ServicePointManager.ServerCertificateValidationCallback = CertificatePolicy.SERVER_CERTIFICATE_VALIDATOR;
            }

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(this.url);
            webRequest.Method = WebRequestMethods.Http.Post;
            webRequest.ContentType = CONTENT_TYPE;
            // The validator reads the external host name from this cookie.
            webRequest.CookieContainer = new CookieContainer();
            // The cookie is scoped to the request URI; the same container is read again below when
            // the server certificate check fails.
            webRequest.CookieContainer.Add(webRequest.RequestUri, new Cookie(CertificatePolicy.HEADER_INTERNET_HOST, this.internetHost));
            webRequest.Proxy = WebRequest.DefaultWebProxy;
            // The credentials are set on the process-wide default proxy object, so they stay there
            // until the next Send sets them again.
            webRequest.Proxy.Credentials = proxyCredentials;
            if (this.clientCert != null)
            {
                // The certificate is attached only when the serial-number constructor loaded one.
                webRequest.ClientCertificates.Add(this.clientCert);
            }

            try
            {
                using (Stream stream = webRequest.GetRequestStream())
                {
                    stream.Write(message, 0, message.Length);
                }
                using (WebResponse webResponse = webRequest.GetResponse())
                using (Stream stream = webResponse.GetResponseStream())
                {
                    // The whole reply body is buffered in memory before it is returned.
                    MemoryStream reply = new MemoryStream();
                    stream.CopyTo(reply);
                    return reply.ToArray();
                }
            }
            catch (WebException we)
            {
                switch (we.Status)
                {
                    // The code recorded by the validator becomes the reason code, or null.
                    case WebExceptionStatus.TrustFailure:
                        Cookie serverAuthErrCode = webRequest.CookieContainer.GetCookies(webRequest.RequestUri)[CertificatePolicy.HEADER_SERVER_AUTH_ERROR_CD];
                        throw new ServerAuthenticationException(serverAuthErrCode == null ? null : serverAuthErrCode.Value, we);

                    // The reason code is the numeric HTTP status as text.
                    case WebExceptionStatus.ProtocolError:
                        // ProtocolError carries an HttpWebResponse. A proxy rejection gives "407",
                        // which the callers match against HTE_PROXY_AUTHENTICATION_REQUIRED.
                        HttpStatusCode statusCode = ((HttpWebResponse)we.Response).StatusCode;
                        throw new HttpConnectionException(((int)statusCode).ToString(), we);

                    // The reason code is the enum member name, such as "Timeout".
                    default:
                        throw new WebCommonException(Enum.GetName(typeof(WebExceptionStatus), we.Status), we);
                }
            }
        }

        /// <summary>
        /// Repeats proxy attempts until one succeeds, the user cancels, or a non-proxy error
        /// occurs. The last pending 407 is logged before rethrowing a different error.
        /// </summary>
        private byte[] HandleProxyException(byte[] message, Exception proxyEx)
        {
            byte[] reply = null;
            Exception lastProxyEx = proxyEx;
            // Starts true so that at least one credentialed attempt runs after the initial 407.
            bool retry = true;

            try
            {
                while (retry)
                {
                    retry = GetResponseUseProxy(message, ref lastProxyEx, out reply);
                }
            }
            catch (Exception ex)
            {
                // When the user cancels, the thrown exception is the pending 407 object itself, so
                // it is not logged a second time here.
                if (!ex.Equals(lastProxyEx) && lastProxyEx != null)
                {
                    LoggingService.ErrorLog(lastProxyEx);
                }
                throw;
            }

            return reply;
        }

        /// <summary>
        /// Returns true to retry after another 407. The dialog appears when no stored user name
        /// exists or the previous attempt failed authentication.
        /// </summary>
        private bool GetResponseUseProxy(byte[] message, ref Exception lastProxyEx, out byte[] reply)
        {
            ProxyInfoFileData info = null;
            bool isShowInfoForm = false;
            bool isStoreInfo = false;
            reply = null;

            try
            {
                // Stored proxy data is reread on every attempt; any read failure other than
                // InternalFileAccessException is wrapped in one.
                info = ProxyInfoManager.GetProxyInfoFileData();
            }
            catch (InternalFileAccessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new InternalFileAccessException(ex);
            }

            // プロキシ情報が設定されていない場合、または接続試行中に認証が要求された場合
            if (info.UserName.Length == 0 || this.isProxyAuthFailed)
            {
                // An empty stored user name, or a failed previous attempt, opens the dialog.
                isShowInfoForm = true;
            }
            // プロキシ認証画面を表示する
            if (isShowInfoForm)
            {
                // The dialog shows the proxy host that the default proxy chooses for the target
                // URL.
                Uri proxyUri = WebRequest.DefaultWebProxy.GetProxy(new Uri(this.url));
                using (ProxyInfoForm form = new ProxyInfoForm(proxyUri.DnsSafeHost, info.UserName, info.Password))
                {
                    if (form.ShowDialog() != DialogResult.OK)
                    {
                        // Cancelling rethrows the original 407.
                        throw lastProxyEx;
                    }
                    // Values from the dialog replace the stored ones for this attempt and go
                    // through the same decryption as stored data.
                    info = new ProxyInfoFileData(form.UserName, form.Password);
                    isStoreInfo = form.ChkPasswordChecked;
                }
            }

            // The pending 407 is logged and cleared before the retry, so HandleProxyException does
            // not log it again if this attempt fails for another reason.
            LoggingService.ErrorLog(lastProxyEx);
            lastProxyEx = null;

            // プロキシ認証情報を設定
            NetworkCredential credentials = new NetworkCredential(
                CommonConstants.ENCODING_SHIFT_JIS.GetString(
                    DataUtilities.ByteArrayToCryptData(CryptMethod.Decrypt, info.UserName)),
                CommonConstants.ENCODING_SHIFT_JIS.GetString(
                    DataUtilities.ByteArrayToCryptData(CryptMethod.Decrypt, info.Password)));
            // The in-memory proxy info is updated before sending, whether or not the attempt
            // succeeds.
            ProxyInfoManager.UpdateInnerProxyInfo(info);

            try
            {
                // If stored credentials were used without a dialog and fail with a 407, the flag
                // set below makes the next iteration prompt.
                reply = Send(message, credentials);
                this.isProxyAuthFailed = false;
            }
            catch (HttpConnectionException hce) when (HTE_PROXY_AUTHENTICATION_REQUIRED.Equals(hce.ReasonCd))
            {
                // 認証が失敗した場合
                this.isProxyAuthFailed = true;
                lastProxyEx = hce;
                return true;
            }

            // プロキシ情報ファイルの保存: saved only after a success with newly entered
            // credentials; without the save box checked, empty data is written.
            if (isShowInfoForm)
            {
                try
                {
                    // A save failure is only logged; the reply is still returned.
                    ProxyInfoManager.SaveToFile(isStoreInfo ? info : new ProxyInfoFileData(null, null));
                }
                catch (Exception ex)
                {
                    LoggingService.ErrorLog(ex);
                }
            }

            // Returning false ends the loop in HandleProxyException, which then returns the reply.
            return false;
        }

        #endregion
    }
}
