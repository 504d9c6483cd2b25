/*
 * Sends a request telegram to the EB center service and returns the response telegram. The first
 * call loads the endpoint, the external host name, the client certificate and the timeout from
 * settings. Request attachments are written into the telegram by reflection, and any attachment in
 * the response is collected into ResponseAttachments. A 407 proxy error starts a loop that prompts
 * for credentials and retries. Each response is checked against its request, and failures are
 * rethrown as proxy exception types that carry the session id.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Garvavan.Evvero.EBConnect.Business.Net.Forms;
using Garvavan.Evvero.EBConnect.Business.Net.Message;
using Garvavan.Evvero.EBConnect.Business.Net.Message.Attachments;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.WebReferences;

namespace Garvavan.Evvero.EBConnect.Business.Net
{
    /// <summary>
    /// ebMS メッセージサービスのプロキシクラスです。
    /// </summary>
    internal class EBServiceProxy
    {
        #region Private Const

        /// <summary>
        /// The value -2 marks a timeout the caller never set. SetServiceInitialData replaces it
        /// with a value chosen by content code; -1 is the value it assigns to content codes that
        /// are neither Anser nor Zengin.
        /// </summary>
        private const int DEFAULT_TIMEOUT = -2;

        private const int DEFAULT_TIMEOUT_ANSER = 210000;

        private const int DEFAULT_TIMEOUT_ZENGIN = 60000;

        private const int RESULT_CD_LENGTH = 8;

        /// <summary>
        /// Produces year/month/day hour:minute from the response's date fields exactly as they
        /// arrive, with no padding added, for the transmission log.
        /// </summary>
        private const string PROCESS_DATE_FORMAT = "{0}/{1}/{2} {3}:{4}";

        private const string REASON_TELEGRAM_CODE = "TelegramCode";

        private const string REASON_BUSINESS_ID = "BusinessID";

        private const string REASON_RESULT_CODE = "ResultCode";

        private const string TGM_FIELD_ATTACHMENT_FILE = "attachmentFile";

        /// <summary>アクセス先情報の配列からURLを取得する際はこのインデックスを使用する。</summary>
        private const int ACCESS_IDX_URL = 0;

        /// <summary>アクセス先情報の配列から外部ホスト名を取得する際は、このインデックスを使用する。</summary>
        private const int ACCESS_IDX_INTERNET_HOST = 1;

        /// <summary>
        /// HttpWebResponse.StatusCode()の結果を設定する際に、
        /// その結果がプロキシ認証エラー時に設定する値。
        /// </summary>
        private const string HTE_PROXY_AUTHENTICATION_REQUIRED = "407";

        #endregion

        #region Private Field

        /// <summary>
        /// Holds two entries: the URL to connect to at index 0 and the host name of the configured
        /// URL at index 1.
        /// </summary>
        private string[] accessInfo;

        private X509Certificate clientCert;

        private int timeout;

        private AttachmentCollection requestAttachments;

        private AttachmentCollection responseAttachments;

        private string sessionId;

        private bool isConnected;
        /// <summary>
        /// Set only after all settings load without error. The content code of the first successful
        /// setup therefore decides the certificate and timeout used by every later call on this
        /// instance.
        /// </summary>
        private bool isServiceInitialized;

        /// <summary>
        /// Set when a retry through the proxy fails with 407 again. It forces the credential form
        /// to appear on the next pass even if saved credentials exist.
        /// </summary>
        private bool isProxyAuthFailed;
        #endregion

        #region Public Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="T:EBServiceProxy"/> class.
        /// </summary>
        public EBServiceProxy()
        {
            Initialize();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:EBServiceProxy"/> class.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        public EBServiceProxy(string sessionId)
        {
            Initialize();
            // The session id is sent with every call and replaced by the service's session id
            // after each successful response.
            this.sessionId = sessionId;
        }

        #endregion

        #region Public Property

        /// <summary>
        /// サーバから応答を受信できたかどうかを示す値を取得します。
        /// </summary>
        /// <value>
        /// 受信済みの場合は <code>true</code>、
        /// 未受信の場合は <code>false</code>。
        /// </value>
        public bool IsConnected
        {
            get { return isConnected; }
        }

        public string SessionId
        {
            get { return sessionId; }
            set { sessionId = value; }
        }

        /// <summary>
        /// Gets or sets the timeout.
        /// </summary>
        /// <value>The timeout.</value>
        public int Timeout
        {
            get { return timeout; }
            // A value set before the first GetResponse and not equal to -2 is kept; otherwise it
            // is overwritten during setup.
            set { timeout = value; }
        }

        public AttachmentCollection RequestAttachments
        {
            get { return requestAttachments; }
        }

        public AttachmentCollection ResponseAttachments
        {
            get { return responseAttachments; }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// 各業務単位の応答を取得する処理
        /// </summary>
        /// <param name="request">Request_Telegram</param>
        /// <returns>Response_Telegram</returns>
        public object GetResponse(object request)
        {
            object response = null;

            try
            {
                try
                {
                    // 再送でも実行されるため
                    this.isConnected = false;
                    // Attachmentsでの末回収分をクリアしておく
                    this.responseAttachments.Clear();
                    EBTelegramWrapper request_wrapper = new EBTelegramWrapper(request);
                    EBTelegramWrapper response_wrapper = null;

                    if (!this.isServiceInitialized)
                    {
                        SetServiceInitialData(request_wrapper.Com.contentCd);
                    }

                    try
                    {
                        // A new service wrapper is created and disposed for each call; only the
                        // settings cached on this instance carry over between calls.
                        using (EBServiceWrapper svc = new EBServiceWrapper(this.accessInfo[(int)ACCESS_IDX_URL]))
                        {
                            svc.InternetHost = this.accessInfo[ACCESS_IDX_INTERNET_HOST];
                            svc.ClientCertificates.Add(this.clientCert);
                            svc.SessionId = this.sessionId;
                            svc.Timeout = this.timeout;

                            // Every attachment is written to the same attachmentFile property, so
                            // each assignment replaces the previous one and the telegram holds the
                            // last.
                            foreach (Attachment attachmentData in this.requestAttachments)
                            {
                                SetAttachmentFile(request_wrapper, attachmentData);
                            }

                            LoggingService.TransmissionLog(request_wrapper.Com.telegramCd, request_wrapper.Com.bizID,
                                request_wrapper.Com.contentCd, null, this.sessionId, null);

                            response_wrapper = svc.GetResponse(request_wrapper);
                            this.isConnected = true;
                            // Request attachments are cleared only after a response arrives, so
                            // after a failure they are still there for a resend.
                            this.requestAttachments.Clear();
                            GetAttachmentFile(response_wrapper);
                            this.sessionId = svc.SessionId;

                            string processDate = string.Format(PROCESS_DATE_FORMAT,
                                response_wrapper.Com.year,
                                response_wrapper.Com.month,
                                response_wrapper.Com.day,
                                response_wrapper.Com.hour,
                                response_wrapper.Com.minute);
                            LoggingService.TransmissionLog(response_wrapper.Com.telegramCd, response_wrapper.Com.bizID,
                                response_wrapper.Com.contentCd, processDate, this.sessionId, response_wrapper.Com.resultCd);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Only a 407 proxy authentication failure is handled by the proxy retry
                        // path; any other exception goes on to the logging catch below.
                        bool isProxyException = IsProxyException(ex);
                        if (isProxyException)
                        {
                            response_wrapper = HandleProxyException(request_wrapper, ex);
                        }
                        else
                        {
                            throw ex;
                        }
                    }

                    string reason;
                    // Validation runs on responses from both the direct call and the proxy path. A
                    // mismatch becomes an InconsistentException, which the outer catch turns into
                    // IllegalResponseException.
                    if (!IsValidResponse(request_wrapper, response_wrapper, out reason))
                    {
                        throw new InconsistentException(reason);
                    }

                    response = response_wrapper.Telegram;
                }
                catch (Exception ex)
                {
                    // Each failure is logged here once and then rethrown, and the outer catch
                    // clauses translate its type.
                    LoggingService.ErrorLog(ex);
                    throw ex;
                }
            }
            catch (InconsistentException ice)
            {
                // The catch clauses are tried in order, so a specific exception type must stay
                // above any base type it derives from. Anything unmatched becomes
                // EBServiceProxyException, with the exception's type name as its code.
                throw new IllegalResponseException(ice.ExceptionCd, ice.ReasonCd, this.sessionId, ice);
            }
            catch (BaseConnectionException bce)
            {
                throw new ConnectionException(bce.ExceptionCd, bce.ReasonCd, this.sessionId, bce);
            }
            catch (BaseApplicationException bae)
            {
                throw new EBServiceProxyException(bae.ExceptionCd, bae.ReasonCd, this.sessionId, bae);
            }
            catch (Exception ex)
            {
                throw new EBServiceProxyException(ex.GetType().Name, null, this.sessionId, ex);
            }
            return response;

        }

        #endregion

        #region Private Method

        private void SetAttachmentFile(EBTelegramWrapper request, Attachment attachmentData)
        {
            Type t = request.Telegram.GetType();
            // Telegram types that have no attachmentFile property are sent unchanged.
            PropertyInfo pi = t.GetProperty(TGM_FIELD_ATTACHMENT_FILE);
            if (pi != null)
            {
                base64Binary data = new base64Binary();
                data.Value = attachmentData.ByteData;
                pi.SetValue(request.Telegram, data, null);
            }
        }

        private void GetAttachmentFile(EBTelegramWrapper response)
        {
            Type t = response.Telegram.GetType();
            PropertyInfo pi = t.GetProperty(TGM_FIELD_ATTACHMENT_FILE);
            if (pi != null)
            {
                // A response with no attachment value adds nothing, and a response adds at most
                // one attachment.
                base64Binary data = (base64Binary)pi.GetValue(response.Telegram, null);

                if (data != null)
                {
                    Attachment atData = new Attachment(data.Value);
                    responseAttachments.Add(atData);
                }
            }
        }

        private void Initialize()
        {
            requestAttachments = new AttachmentCollection();
            responseAttachments = new AttachmentCollection();
            timeout = DEFAULT_TIMEOUT;
        }

        /// <summary>
        /// Loads the settings in order: access info, then the client certificate, then the timeout.
        /// The initialized flag is set only when all three succeed, so a failed setup is tried
        /// again on the next GetResponse.
        /// </summary>
        private void SetServiceInitialData(string contentCd)
        {
            try
            {
                SetAccessInfo();
                SetClientCert(contentCd);
                // Only a timeout the caller left unset is chosen here. For example, a Zengin
                // content code gives 60000, an Anser code gives 210000, and any other code gives
                // -1.
                if (this.timeout == DEFAULT_TIMEOUT)
                {
                    if (PropertyUtilities.IsValidAnserContentCd(contentCd))
                    {
                        this.timeout = DEFAULT_TIMEOUT_ANSER;
                    }
                    else if (PropertyUtilities.IsValidZenginContentCd(contentCd))
                    {
                        this.timeout = DEFAULT_TIMEOUT_ZENGIN;
                    }
                    else
                    {
                        this.timeout = -1;
                    }
                }
                this.isServiceInitialized = true;
            }
            catch (InternalFileAccessException ex)
            {
                throw (ex);
            }
            catch (UriSettingException ex)
            {
                throw (ex);
            }
            catch (NoSuchClientCertException ex)
            {
                throw (ex);
            }
            catch (ClientCertExpiredException ex)
            {
                throw (ex);
            }
            catch (ClientCertSettingException ex)
            {
                throw (ex);
            }
        }

        private void SetAccessInfo()
        {
            try
            {
                UriData uriData = UriManager.GetUriData(AccessType.EBCenter);

                // URL指定の場合は接続先のURLを、
                // IP指定の場合は接続先のIPアドレスを
                // アクセス先情報に格納しています。
                string uri = null;
                if (uriData.Url != null)
                {
                    // The Internet access method connects to the URL. The IP-VPN method connects
                    // to the IP address, and only when one is set. Every other case leaves uri
                    // null and raises UriSettingException.
                    if (uriData.AccessMethod == (short)AccessMethod.Internet)
                    {
                        uri = uriData.Url.AbsoluteUri;
                    }
                    else if (uriData.AccessMethod == (short)AccessMethod.IpVpn
                        && uriData.Ip != null)
                    {
                        uri = uriData.Ip.AbsoluteUri;
                    }
                }
                if (uri == null)
                {
                    throw new UriSettingException();
                }

                // The host is always taken from the URL, even when connecting by IP, so the
                // expected external host name stays the configured one.
                this.accessInfo = new string[] { uri, uriData.Url.Host };
            }
            catch (UriSettingException ex)
            {
                throw (ex);
            }
            catch (InternalFileAccessException ex)
            {
                throw (ex);
            }
            catch (Exception ex)
            {
                // Any unexpected failure, such as missing URI data, is reported as a URI setting
                // error.
                throw new UriSettingException(ex);
            }
        }

        private void SetClientCert(string contentCd)
        {
            try
            {   
                BindClientCertData data = ClientCertManager.GetCert(contentCd);
                if (data.X509Cert == null)
                {
                    throw new NoSuchClientCertException();
                }

            	// The current time is built from UtcNow with 0 given for its Millisecond field
            	// before it is compared with the service validity period.
            	DateTime now = DateTimeUtilities.CreateDateTime(
                    DateTime.UtcNow, DateTimeFields.Millisecond, 0);
                // A certificate counts as expired only when its validity period is strictly
                // earlier than now; a period equal to now is still accepted.
                if (data.ServiceValidityPeriod < now)
                {
                    throw new ClientCertExpiredException();
                }

                this.clientCert = data.X509Cert;
            }
            catch (NoSuchClientCertException ex)
            {
                throw (ex);
            }
            catch (ClientCertExpiredException ex)
            {
                throw (ex);
            }
            catch (InternalFileAccessException ex)
            {
                throw (ex);
            }
            catch (Exception ex)
            {
                // Failures other than the three rethrown types above are reported as a client
                // certificate setting error.
                throw new ClientCertSettingException(ex);
            }
        }

        private bool IsValidResponse(EBTelegramWrapper requestWrapper, EBTelegramWrapper responseWrapper, out string reason)
        {
            bool isValid = true;
            reason = string.Empty;

            try
            {
                string reqTgmCd = requestWrapper.Com.telegramCd;
                string reqBizId = requestWrapper.Com.bizID;
                string reqContCd = requestWrapper.Com.contentCd;

                string resTgmCd = responseWrapper.Com.telegramCd;
                string resBizId = responseWrapper.Com.bizID;
                string resRtCd = responseWrapper.Com.resultCd;

                // The response telegram codes allowed for this request are looked up from the
                // mapping service by the request's telegram code.
                string[] responseTgmCds = MappingService.GetProperties(ListMappingCategory.ResponseTelegram, reqTgmCd);

                // The checks run in order, and each one runs only if the earlier checks passed, so
                // reason names the first failed check.
                if (Array.IndexOf(responseTgmCds, resTgmCd) < 0)
                {
                    isValid = false;
                    reason = REASON_TELEGRAM_CODE;
                }

                // ・BizIDが要求と応答で一致
                if (isValid && !reqBizId.Equals(resBizId))
                {
                    isValid = false;
                    reason = REASON_BUSINESS_ID;
                }

                // ・ResultCd が 8桁
                if (isValid && !DataUtilities.IsValidDataLength(resRtCd, RESULT_CD_LENGTH, RESULT_CD_LENGTH))
                {
                    isValid = false;
                    reason = REASON_RESULT_CODE;
                }
            }
            catch (MappingServiceException ex)
            {
                // A failure in the mapping lookup is treated as fatal and not as an inconsistent
                // response.
                throw new FatalApplicationException(ex);
            }

            return isValid;
        }

        private bool IsProxyException(Exception ex)
        {
            bool ret = false;
            HttpConnectionException hee = ex as HttpConnectionException;
            if (hee != null)
            {
                // A proxy error is recognized only by an HttpConnectionException whose reason code
                // is the string "407".
                if (HTE_PROXY_AUTHENTICATION_REQUIRED.Equals(
                        hee.ReasonCd))
                {
                    ret = true;
                }
            }
            return ret;
        }

        private EBTelegramWrapper HandleProxyException(EBTelegramWrapper request, Exception proxyEx)
        {
            EBTelegramWrapper response = null;
            Exception lastProxyEx = proxyEx;
            bool retry = true;

            try
            {
                // Repeats proxy attempts until GetResponseUseProxy returns false, which it does
                // only after a successful response. Every other way out is by exception.
                while (retry)
                {
                    retry = GetResponseUseProxy(request, ref lastProxyEx, out response);
                }
            }
            catch (Exception ex)
            {
                // A proxy error that is still pending is logged before a different exception
                // leaves the loop, so it is not lost. When the pending error itself is thrown, as
                // on cancel, GetResponse logs it instead.
                if (!ex.Equals(lastProxyEx) && lastProxyEx != null)
                {
                    LoggingService.ErrorLog(lastProxyEx);
                }
                throw ex;
            }

            return response;
        }

        private bool GetResponseUseProxy(EBTelegramWrapper request, ref Exception lastProxyEx, out EBTelegramWrapper response)
        {
            bool retry = true;
            ProxyInfoFileData info = null;
            bool isShowInfoForm = false;
            bool isStoreInfo = false;
            response = null;

            try
            {
                info = ProxyInfoManager.GetProxyInfoFileData();
            }
            catch (InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Failure to read the saved proxy information is reported as
                // InternalFileAccessException.
                throw new InternalFileAccessException(ex);
            }

            // プロキシ情報が設定されていない場合
            if (info.UserName.Length == 0)
            {
                isShowInfoForm = true;
            }
            // 接続試行中に認証が要求された場合
            if (this.isProxyAuthFailed)
            {
                isShowInfoForm = true;
            }
            // プロキシ認証画面を表示する
            if (isShowInfoForm)
            {
                // The proxy host shown in the form comes from the system default proxy for the
                // endpoint URL.
                Uri proxyUri = HttpWebRequest.DefaultWebProxy.GetProxy(new Uri(this.accessInfo[(int)ACCESS_IDX_URL]));
                using (ProxyInfoForm form = new ProxyInfoForm(proxyUri.DnsSafeHost, info.UserName, info.Password))
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        info = new ProxyInfoFileData(form.UserName, form.Password);
                        isStoreInfo = form.ChkPasswordChecked;
                    }
                    // キャンセルボタンがクリックされた場合は引用元の処理をそのままスローします。
                    else
                    {
                        // Cancel rethrows the pending 407 error, which ends the retry loop.
                        throw lastProxyEx;
                    }
                }
            }

            // The pending proxy error is logged and cleared here, so HandleProxyException does not
            // log it a second time.
            LoggingService.ErrorLog(lastProxyEx);
            lastProxyEx = null;

            using (EBServiceWrapper svc = new EBServiceWrapper(this.accessInfo[(int)ACCESS_IDX_URL]))
            {
                svc.InternetHost = this.accessInfo[ACCESS_IDX_INTERNET_HOST];
                svc.ClientCertificates.Add(this.clientCert);
                svc.SessionId = this.sessionId;
                svc.Timeout = this.timeout;

                // プロキシ認証情報を設定
                svc.Proxy.Credentials = new NetworkCredential(
                        CommonConstants.ENCODING_SHIFT_JIS.GetString(
                        DataUtilities.ByteArrayToCryptData(CryptMethod.Decrypt, info.UserName)),
                        CommonConstants.ENCODING_SHIFT_JIS.GetString(
                        DataUtilities.ByteArrayToCryptData(CryptMethod.Decrypt, info.Password))
                    );

                // The in-memory proxy information is updated before the call, whether or not the
                // call succeeds.
                ProxyInfoManager.UpdateInnerProxyInfo(info);

                LoggingService.TransmissionLog(
                    request.Com.telegramCd,
                    request.Com.bizID,
                    request.Com.contentCd,
                    null,
                    svc.SessionId,
                    null);

                try
                {
                    response = svc.GetResponse(request);
                    retry = false;
                    this.isProxyAuthFailed = false;
                }
                catch (Exception ex)
                {
                    // 認証が失敗した場合
                    bool isProxyException = IsProxyException(ex);
                    if (isProxyException)
                    {
                        // Returns true so the loop runs again, and the flag set here makes the
                        // next pass show the form.
                        this.isProxyAuthFailed = true;
                        lastProxyEx = ex;
                        return retry;
                    }
                    else
                    {
                        throw ex;
                    }
                }

                // プロキシ情報ファイルの保存
                if (isShowInfoForm)
                {
                    try
                    {
                        if (isStoreInfo)
                        {
                            ProxyInfoManager.SaveToFile(info);
                        }
                        else
                        {
                            ProxyInfoFileData tempInfo
                                = new ProxyInfoFileData(null, null);
                            ProxyInfoManager.SaveToFile(tempInfo);
                        }
                    }
                    catch (Exception ex)
                    {
                        LoggingService.ErrorLog(ex);
                    }
                }

                // The same post-processing as the direct path: mark the call as connected, clear
                // the request attachments, collect the response attachment, adopt the service's
                // session id and log the response.
                this.isConnected = true;
                this.requestAttachments.Clear();
                GetAttachmentFile(response);
                this.sessionId = svc.SessionId;

                string processDate = string.Format(PROCESS_DATE_FORMAT,
                    response.Com.year,
                    response.Com.month,
                    response.Com.day,
                    response.Com.hour,
                    response.Com.minute);
                LoggingService.TransmissionLog(response.Com.telegramCd, response.Com.bizID,
                    response.Com.contentCd, processDate, this.sessionId, response.Com.resultCd);
            }

            return retry;
        }

        #endregion
    }
}
