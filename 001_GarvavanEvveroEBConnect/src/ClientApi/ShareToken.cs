/*
 * Client API method that validates a share-token request synchronously and then runs it
 * asynchronously through the business layer. ExecService checks the client version, the three
 * parameters, the method permission and the current Online state, stopping with a result code at
 * the first failure. On success it resets the output properties, stores the parameters and calls
 * PrepareExecAsync. ExecServiceAsync then takes the first non-empty client certificate serial
 * number and runs the business function whose ID is CA followed by the request code. Exceptions in
 * either step go to ExceptionHandler.Exec with this method's identifier.
 */
using Garvavan.Evvero.EBConnect.Business.Control;

using Garvavan.Evvero.EBConnect.Business.Control.Token;

using Garvavan.Evvero.EBConnect.ClientApi;

using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;

using Garvavan.Evvero.EBConnect.ClientApi.Utilities;

using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;

using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;

using Garvavan.Evvero.EBConnect.Common;

using Garvavan.Evvero.EBConnect.FileIO.Data.Common;

using Garvavan.Evvero.EBConnect.IOManagement;

using System;



using System.Security.Principal;





namespace Garvavan.Evvero.EBConnect.ClientApi
{
    internal class ShareToken : BaseClientApi
    {
        
        #region ’è”
        
        /// <summary>
        /// Positions in the method parameter array; the async step reads index 0 as the request
        /// code.
        /// </summary>
        public const int PARAM_IDX_REQUEST_CD = 0;
        
        public const int PARAM_IDX_TR_TOKEN_SERIAL_NUM = 1;
        
        public const int PARAM_IDX_TR_AUTH_NUM = 2;
        
        
        /// <summary>
        /// Parameter names handed to ShareTokenParamChecker in the same order as the indexes above.
        /// </summary>
        private const string PARAM_NAME_REQUEST_CD = "リクエストコード";
        
        private const string PARAM_NAME_TR_TOKEN_SERIAL_NUM = "トランザクション認証トークン製造番号";
        
        private const string PARAM_NAME_TR_AUTH_NUM = "トランザクション認証番号";
        #endregion
        
        #region §Oïñ
        
        private ShareTokenParamChecker paramChecker;

        private ShareTokenPropChecker propChecker;
        #endregion
        
        #region ƒRƒ“ƒXƒgƒ‰ƒNƒ^
        
        /// <summary>
        /// methodPermission and onlineInfo are set here so the base class's default termination can
        /// release the permission and apply the next Online value.
        /// </summary>
        public ShareToken(Garvavan.Evvero.EBConnect.Common.Properties properties) : base(properties) {
            this.paramChecker = new Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter.ShareTokenParamChecker(new string[]
            {
                PARAM_NAME_REQUEST_CD,
                PARAM_NAME_TR_TOKEN_SERIAL_NUM,
                PARAM_NAME_TR_AUTH_NUM
            });
            this.propChecker = new Garvavan.Evvero.EBConnect.ClientApi.Validation.Property.ShareTokenPropChecker();
            this.methodPermission = new Garvavan.Evvero.EBConnect.ClientApi.Utilities.MethodPermission(ClientApiMethod.ShareToken);
            this.onlineInfo = new Garvavan.Evvero.EBConnect.ClientApi.Utilities.OnlineInfo();
        }
        #endregion
        
        #region ƒƒ\ƒbƒh
        protected override object ExecService(params object[] methodParameters)
        {
            try
            {
                Garvavan.Evvero.EBConnect.Common.Parameters parameters = new Garvavan.Evvero.EBConnect.Common.Parameters(methodParameters);
                string resultCd;
                // Checks run in a fixed order, and the first one that fails writes its code into
                // the properties and returns null.
                bool clientVersionNotNull = this.propChecker.IsClientVersionNotNull(this.properties.External.ClientVersion, out resultCd);
                if (!clientVersionNotNull)
                {
                    base.SetResult(this.properties, resultCd, null);
                    return null;
                }
                string paramResultCd;
                string paramResultMsg;
                if (!this.paramChecker.Check(parameters, out paramResultCd, out paramResultMsg))
                {
                    base.SetResult(this.properties, paramResultCd, paramResultMsg);
                    return null;
                }
                // Entry is refused with 14000002 unless the permission check returns Accept.
                if (this.methodPermission.EntryPermission() != MethodPermissionResults.Accept)
                {
                    base.SetResult(this.properties, "14000002", null);
                    return null;
                }
                // From here on, a failed check must release the permission, so sync termination is
                // armed; Exec runs it after ExecService returns.
                this.syncTermination = new BaseClientApi.MethodTerminationDlg(this.DoSyncTermination);
                string onlineResultCd;
                // Online must match one of the two allowed flags combined with |.
                bool onlineResultOk = this.propChecker.IsValidOnline(this.properties.External.Online, OnlineFlags.Online1|OnlineFlags.Online8, out onlineResultCd);
                if (!onlineResultOk)
                {
                    base.SetResult(this.properties, onlineResultCd, null);
                    return null;
                }
                // Online becomes 2 while the method is in progress, and 1 is recorded as the value
                // termination may apply afterwards.
                this.onlineInfo.Next = 1;
                this.properties.External.Online = 2;
                // Output fields are reset before the async step so values from an earlier call are
                // not read; EndingReasonCd becomes three spaces rather than null.
                this.properties.External.ResultCd = "00000000";
                this.properties.External.ResultMessage = null;
                this.properties.External.ReceivedRecord = 0;
                this.properties.External.EndingMessage = null;
                this.properties.External.EndingReasonCd = "   ";
                this.properties.External.TransactionDate = null;
                this.properties.External.Guidance1 = null;
                this.properties.External.Guidance2 = null;
                this.properties.External.AccountChange = null;
                this.properties.External.ToAccountChange = null;
                this.properties.External.PRMessage = null;
                this.properties.External.TrAuth2dCode = null;
                this.parameters = parameters;
                // On success, async work is enabled and sync termination is disarmed, so the
                // permission is still held until the async callback's termination releases it.
                base.PrepareExecAsync();
                this.syncTermination = null;
            }
            catch (System.Exception e)
            {
                // Exceptions go to ExceptionHandler rather than the base class's generic handler,
                // and the method still returns null.
                ExceptionHandler.Exec(this.properties, e, ClientApiMethod.ShareToken);
            }
            return null;
        }
        
        protected override void ExecServiceAsync()
        {
            try
            {
                // The loop keeps the first serial that is neither null nor empty; if none
                // qualifies, clientCertSerial ends as the last entry, or null when the array is
                // empty.
                ClientCertFileData fileData = ClientCertManager.GetFileData();
                string clientCertSerial = null;
                for (int i = 0; i < fileData.SerialNo.Length; i++)
                {
                    clientCertSerial = fileData.SerialNo[i];
                    if (null != clientCertSerial && 0 != clientCertSerial.Length)
                    {
                        break;
                    }
                }
                // For example, a request code of 01 gives the function ID CA01.
                string functionId = "CA" + this.parameters[0];
                TokenBizRequest request = new TokenBizRequest(this.properties, this.parameters, clientCertSerial);
                TokenBizResult result = (TokenBizResult)BusinessController.Exec(functionId, request);
                string resultCd = result.ResultCd;
                string resultMsg = result.ResultMsg;
                // A result code other than 00000000 is copied out with its message; otherwise the
                // result becomes 00000000 with no message.
                if (!"00000000".Equals(resultCd))
                {
                    base.SetResult(this.properties, resultCd, resultMsg);
                    return;
                }
                resultCd = "00000000";
                resultMsg = null;
                base.SetResult(this.properties, resultCd, resultMsg);
            }
            catch (System.Exception e)
            {
                // Runs on the async worker; the base callback then performs async termination
                // whether or not this step failed.
                ExceptionHandler.Exec(this.properties, e, ClientApiMethod.ShareToken);
            }
        }
        #endregion
    }
}
