/*
 * Runs the Execute client API method in two phases that share the properties object. ExecService
 * checks the client version, method permission and online state, marks the call as in progress,
 * resets the result properties, refuses to start while a holding file exists, then stores the
 * parameters and calls PrepareExecAsync. ExecServiceAsync validates properties and arguments,
 * derives the customer code, downloads a new session when one is needed, loads bank and input-item
 * data, checks the variable items and runs the business named by ServiceCd. The fields
 * canInitInProp and isReservation carry state into DoAsyncTermination and HandleException, which
 * save results and report failures.
 */
namespace Garvavan.Evvero.EBConnect.ClientApi
{
    using System;
    using System.Collections;
    using Garvavan.Evvero.EBConnect.Business.Control;
    using Garvavan.Evvero.EBConnect.Business.Control.Anser;
    using Garvavan.Evvero.EBConnect.Business.Control.Download;
    using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
    using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
    using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
    using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;
    using Garvavan.Evvero.EBConnect.Common;
    using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
    using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
    using Garvavan.Evvero.EBConnect.IOManagement;
    using Garvavan.Evvero.EBConnect.Utilities;
    internal class Execute : BaseClientApi
    {
        /// <summary>
        /// Validates property values; the same instance is used by both phases.
        /// </summary>
        private ExecutePropChecker propChecker;
        /// <summary>
        /// Knows only the file-path parameter name, so it checks the fixed argument alone; a second
        /// checker that also knows the variable input items is built later in ExecServiceAsync.
        /// </summary>
        private ExecuteParamChecker paramChecker;

        /// <summary>
        /// OutputResultFile reads the receive file path from this slot, and the name list built for
        /// the variable-item checker also puts the file-path name first.
        /// </summary>
        public const int PARAM_IDX_FILEPATH = 0;
        public const int PARAM_IDX_START_INPUTITEM = 1;
        private const string PARAM_NAME_FILEPATH = "データ受取ファイル名";
        private const int IDX_SINGLE_RECORD = 0;

        /// <summary>
        /// True when the business result or a failure shows a temporarily saved transaction; while
        /// true, the result file is written, and if HandleException cannot write it, a holding file
        /// is saved instead.
        /// </summary>
        private bool isReservation = false;
        /// <summary>
        /// Only the constructor sets this to true; validation failures, a Waiting result and an
        /// ErrorContinuable result set it to false, after which DoAsyncTermination leaves the
        /// customer code, session id and business contexts in place for this instance.
        /// </summary>
        private bool canInitInProp = false;

        public Execute(Properties properties) : base(properties)
        {
            this.paramChecker = new ExecuteParamChecker(new string[] { Execute.PARAM_NAME_FILEPATH });
            this.propChecker = new ExecutePropChecker();
            this.methodPermission = new MethodPermission(ClientApiMethod.Execute);
            this.onlineInfo = new OnlineInfo();
            this.canInitInProp = true;
        }

        /// <summary>
        /// Returns null on every path; the outcome of the call is reported only through properties,
        /// via SetResult or ExceptionHandler.
        /// </summary>
        protected override object ExecService(params object[] methodParameters)
        {
            try
            {
                Parameters parameters = new Parameters(methodParameters);

                // クライアントバージョンが指定されていない場合
                string resultCode;
                // The checks run in a fixed order: client version, then method permission, then
                // online state, and each failure ends the call before any property is reset.
                if(!this.propChecker.IsClientVersionNotNull(properties.External.ClientVersion, out resultCode))
                {
                    this.SetResult(properties, resultCode, null);
                    return null;
                }

                // ★メソッド実行権限がない場合
                if (this.methodPermission.EntryPermission() != MethodPermissionResults.Accept)
                {
                    this.SetResult(properties, "14000002", null);   // メソッド非入力中
                    return null;
                }

                // Set only after permission is accepted and cleared once PrepareExecAsync returns;
                // if an exception is thrown in between, the delegate stays assigned.
                this.syncTermination = new MethodTerminationDlg(this.DoSyncTermination);

                // ★通信状態が非通信中以外の場合
                if (!this.propChecker.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8, out resultCode))
                {
                    this.SetResult(properties, resultCode, null);
                    return null;
                }

                // Next is set before Online changes; if anything later throws, the catch block
                // sets Next back to 1 when onlineInfo reports it was updated.
                this.onlineInfo.Next = 1;

                //通信状態アップデート
                properties.External.Online = 2;
                // Clearing the flag here keeps a cancel request left over from an earlier call
                // from being seen by the cancel check after the download.
                properties.Internal.CancelFlag = false;

                //プロパティ初期化
                properties.External.ResultCd = "00000000";
                properties.External.ResultMessage = null;
                properties.External.ReceivedRecord = 0;
                properties.External.EndingMessage = null;
                // The ending reason code is reset to three spaces rather than null.
                properties.External.EndingReasonCd = new string(' ', 3);
                properties.External.Guidance1 = null;
                properties.External.Guidance2 = null;
                properties.External.AccountChange = null;
                properties.External.ToAccountChange = null;
                // Twelve digits of local time, year down to minute.
                properties.External.TransactionDate = DateTime.Now.ToString("yyyyMMddHHmm");
                properties.External.PRMessage = null;
                properties.External.TrAuth2dCode = null;

                // ★一時保存ファイルが存在する場合
                if (TemporaryManager.ExistsHoldingFile())
                {
                    this.onlineInfo.Next = 9;
                    this.SetResult(properties, "14000000", null);
                    return null;
                }

                // Stored on the instance so ExecServiceAsync and OutputResultFile can read the
                // arguments.
                this.parameters = parameters;
                this.PrepareExecAsync();
                this.syncTermination = null;
            }
            catch (Exception exception)
            {
                if (this.onlineInfo.IsUpdated)
                {
                    this.onlineInfo.Next = 1;
                }
                ExceptionHandler.Exec(properties, exception, ClientApiMethod.Execute);
            }

            return null;
        }

        protected override void ExecServiceAsync()
        {
            try
            {
                // 全項目の妥当性とメソッド実行可否のチェック
                string resultCode;
                // Validation failures here clear canInitInProp, so DoAsyncTermination keeps the
                // internal customer and session state.
                if (!this.propChecker.Check(properties, out resultCode))
                {
                    this.SetResult(properties, resultCode, null);
                    this.canInitInProp = false;
                    return;
                }
                // 一認証システム利用機関アクセスポイントの妥当性チェック
                if (!this.propChecker.IsValidAccessPointNo(properties, out resultCode))
                {
                    this.SetResult(properties, resultCode, null);
                    this.canInitInProp = false;
                    return;
                }

                // 契約者コードの編集
                // 依頼人から金融機関
                if (properties.External.BranchCd != null && properties.External.AccountNo != null){
                    properties.Internal.NoType = "1";
                    properties.Internal.CustomerCd = properties.External.BranchCd + properties.External.AccountNo;
                }
                // 総合振込
                else if (properties.External.CustomerNo != null)
                {
                    properties.Internal.NoType = "2";
                    properties.Internal.CustomerCd = properties.External.CustomerNo;
                }
                // 委託者払込
                else if (properties.External.ConsignorNo != null)
                {
                    properties.Internal.NoType = "4";
                    properties.Internal.CustomerCd = properties.External.ConsignorNo;
                }
                // 給与・賞与振込
                else if (properties.External.TransferClientCd != null)
                {
                    properties.Internal.NoType = "3";
                    properties.Internal.CustomerCd = properties.External.TransferClientCd;
                }
                else
                {
                    // With no customer identifier, NoType "0" makes the check-point lookup below
                    // skip.
                    properties.Internal.CustomerCd = null;
                    properties.Internal.NoType = "0";
                }

                // 振出受付結果通知データの「顧客番号／契約者ID」、「企業コード」と合致するデータの「顧客番号／契約者ID」、「企業コード」がある場合
                if (!"0".Equals(properties.Internal.NoType))
                {
                    // A non-null Record means a matching pending entry exists for this bank and
                    // customer, so Next becomes 8 and the call stops; canInitInProp is left
                    // unchanged.
                    CheckPointAnserFileData tmpCheckPointAnserFileData = CheckPointAnserManager.GetCheckPoint(properties.External.BankCd, properties.Internal.NoType, properties.Internal.CustomerCd);

                    if (null != tmpCheckPointAnserFileData.Record)
                    {
                        this.onlineInfo.Next = 8;
                        this.SetResult(properties, "14300005", null); // 振出受付結果未了取引エラー
                        return;
                    }
                }

                // 引数の妥当性チェック
                string errorItemName;

                // This first check covers only the file-path argument, because the variable item
                // names are not known until the input-item file has been read.
                if (!this.paramChecker.Check(this.parameters, out resultCode, out errorItemName))
                {
                    this.SetResult(properties, resultCode, errorItemName);
                    this.canInitInProp = false;
                    return;
                }

                // Read before the session decision so that its serial number is available if the
                // business ends with ErrorContinuable.
                BindClientCertData clientCertData = ClientCertManager.GetCert(properties.External.ContentCd);
                bool execDownload = true;
                // When the last request code is valid, the existing session is reused unless
                // MustChangeSession says otherwise; in that case the session is cancelled as
                // TacitUserCancel and a fresh download follows. When the code is not valid, a
                // download always runs.
                if (this.propChecker.IsValidLastReqTeleCd(properties))
                {
                    if (this.propChecker.MustChangeSession(properties, clientCertData))
                    {
                        this.DoCancelBiz(properties, properties.Internal.SessionId, "1", "TacitUserCancel");
                    }
                    else
                    {
                        execDownload = false;
                    }
                }

                if (execDownload)
                {
                    // Business contexts and the session id are cleared before DL01, so the
                    // download starts with no prior session state.
                    properties.Internal.CenterBusinessContext.Clear();
                    properties.Internal.SessionId = null;

                    // Download
                    DownloadBizRequest downloadBizRequest = new DownloadBizRequest(properties);
                    DownloadBizResult downloadBizResult = (DownloadBizResult) BusinessController.Exec("DL01", downloadBizRequest);

                    // The returned session is cancelled, but processing continues to the
                    // result-code check, so a success code still leads on to the business step.
                    if ("DownloadNotRequired".Equals(downloadBizResult.StatusCd))
                    {
                        this.DoCancelBiz(properties, downloadBizResult.SessionId, "1", downloadBizResult.StatusCd);
                    }

                    // Any result code other than "00000000" is passed to the caller together with
                    // the business message; canInitInProp is not changed.
                    if (!"00000000".Equals(downloadBizResult.ResultCd))
                    {
                        this.SetResult(properties, downloadBizResult.ResultCd, downloadBizResult.ResultMsg);
                        return;
                    }

                    // ポップアップメッセージが返却されている場合
                    properties.External.PRMessage = downloadBizResult.OptionalData;

                    // 中断が行なわれていた場合
                    if (properties.Internal.CancelFlag)
                    {
                        properties.Internal.CancelFlag = false;
                        this.SetResult(properties, "10000002", null); // キャンセル
                        return;
                    }
                }

                // サービス情報ファイルを取得する。
                BankInfoFileData bankioInfo = BankInfoManager.GetFileData(properties.External.BankCd, properties.External.ContentCd);

                // サービス情報ファイルが存在しない場合
                string resultMsg;
                // The checker returns a result code through resultMsg, and that value is what
                // SetResult receives as the code.
                if (!this.propChecker.IsValidCustomerCd(bankioInfo , properties, out resultMsg))
                {
                    this.SetResult(properties, resultMsg, null);
                    return;
                }

                // 入力していない項目の取得
                BankDetailRecord bankDetailRecord = bankioInfo.BankInfoRecord.DetailRecord;
                properties.External.BankName = bankDetailRecord.BankName;
                properties.External.NoType = PropertyUtilities.ConvertNoType(bankDetailRecord.UserType);
                properties.External.MultiTransferNoType = PropertyUtilities.ConvertNoType(bankDetailRecord.UserTypeMultiTransfer);
                properties.External.BankServiceName = bankDetailRecord.ServiceName;

                // 入力項目ファイルを取得する。
                bool isNormal;

                // When isNormal is false, the item data is not used and the call ends with a
                // result code.
                InputItemFileData inputItemData = BankInfoManager.GetInputItemInfo(properties.External.ServiceCd, properties.External.BankCd, properties.External.ContentCd, out isNormal);
                if (!isNormal)
                {
                    this.SetResult(properties, "14300006", null); // サービス情報取得依頼中
                    return;
                }

                // 可変項目用の入力項目名を連結
                ArrayList targetParamNameList = new ArrayList();
                targetParamNameList.Add(Execute.PARAM_NAME_FILEPATH);
                foreach(InputItemRecord record in inputItemData.Record)
                {
                    targetParamNameList.Add(record.ItemName);
                }
                
                // 入力された可変項目の妥当性チェック
                ExecuteParamChecker checker = new ExecuteParamChecker((string[])targetParamNameList.ToArray(typeof(string)));
                if(!checker.CheckInputItem(properties, parameters, inputItemData, out resultCode, out resultMsg))
                {
                    this.SetResult(properties, resultCode, resultMsg);
                    this.canInitInProp = false;
                    return;
                }

                AnserBizRequest anserBizRequest = new AnserBizRequest(properties, parameters);
                // ServiceCd selects which business BusinessController runs, whereas the download
                // always uses the fixed id "DL01".
                AnserBizResult anserBizResult = (AnserBizResult)BusinessController.Exec(properties.External.ServiceCd, anserBizRequest);

                // 最終取引通信状態コード
                this.isReservation = anserBizResult.IsTemporarySaved;

                bool hasWaited = false;
                // Status codes other than these three cause no extra action here.
                switch (anserBizResult.StatusCd)
                {
                    case "UserCancel":
                        this.DoCancelBiz(properties, properties.Internal.SessionId, "1", anserBizResult.StatusCd);
                        break;
                        
                    case "Waiting":
                        this.canInitInProp = false;
                        hasWaited = true;
                        break;

                    case "ErrorContinuable":
                        // エラー継続用のクライアント証明書を保持します。
                        this.canInitInProp = false;
                        // The certificate serial is stored in the context of the current session;
                        // if the context lookup fails, the exception goes to HandleException.
                        BusinessContext businessContext = properties.Internal.CenterBusinessContext[properties.Internal.SessionId];
                        businessContext.LastClientCertSerialNo = clientCertData.SerialNo;
                        break;
                }

                // The result file is written before the result is set. If writing throws,
                // isReservation stays true, so HandleException tries the write again and falls
                // back to a holding file.
                if (isReservation)
                {
                    OutputResultFile();
                    isReservation = false;
                }

                // 業務結果が正常の場合、アプリケーション結果とアプリケーションメッセージをプロパティへ格納する。
                if ("00000000".Equals(anserBizResult.ResultCd))
                {
                    this.SetResult(properties, "00000000", null);
                }
                else
                {
                    this.SetResult(properties, anserBizResult.ResultCd, anserBizResult.ResultMsg);
                }

                // 終了局メッセージ、終了理由コードをプロパティに格納する。
                properties.External.EndingMessage = anserBizResult.EndingMessage;
                properties.External.EndingReasonCd = anserBizResult.EndingReasonCode;
                
                // 未了の場合、受信１レコード、通信状態（次工程）、返却パラメータ初期化、プロパティ初期化を行う。
                if (hasWaited)
                {
                    // 受信レコード件数
                    properties.External.ReceivedRecord = 1;

                    // 次工程を未了取引問合せに設定
                    this.onlineInfo.Next = 3;

                    // 中断は行われていない
                    properties.Internal.CancelFlag = false;
                }
            }
            catch(Exception exception)
            {
                this.HandleException(exception);
            }
        }

        /// <summary>
        /// The base termination runs whether or not the internal fields were cleared.
        /// </summary>
        protected override void DoAsyncTermination()
        {
            // 非同期処理中断中に呼ばれるため、通信状態によらず、必ずInitialize()を行う。
            if (this.canInitInProp)
            {
                properties.Internal.CustomerCd = null;
                properties.Internal.NoType = null;
                properties.Internal.SessionId = null;
                properties.Internal.CenterBusinessContext.Clear();
            }
            base.DoAsyncTermination();
        }

        /// <summary>
        /// Next is reset to 1 first and becomes 9 only if a holding file is attempted. Every later
        /// failure is added to the exception list, and the finally block always reports the whole
        /// list through ExceptionHandler.
        /// </summary>
        private void HandleException(Exception exception)
        {
            this.onlineInfo.Next = 1;
            ApplicationExceptionList e = new ApplicationExceptionList(exception);
            try
            {
                try
                {
                    BusinessContext businessContext = properties.Internal.CenterBusinessContext[e.Current.SessionId];
                    // && binds tighter than ||, so an ExternalFileSave exception marks a
                    // reservation even when no business context was found.
                    if (businessContext != null && businessContext.IsTemporarySaved || "ExternalFileSave".Equals(e.Current.ExceptionCd))
                    {
                        isReservation = true;
                    }

                    string sessionId = e.Current.SessionId;
                    // Falls back to the current session id when the exception carries none.
                    if (sessionId == null)
                        sessionId = properties.Internal.SessionId;

                    this.DoCancelBizOnException(properties, sessionId, ref e);

                    // The result file is retried; on success the flag is cleared, so no holding
                    // file is saved.
                    if (isReservation)
                    {
                        try
                        {
                            OutputResultFile();
                            isReservation = false;
                        }
                        catch (Exception ex)
                        {
                            e.Add(ex);
                        }
                    }

                    // Reached only if the result file still could not be written; Next becomes 9
                    // even when saving the holding file also fails.
                    if (isReservation)
                    {
                        try
                        {
                            TemporaryManager.SaveToHoldingFile();
                        }
                        catch (Exception ex)
                        {
                            e.Add(ex);
                        }
                        this.onlineInfo.Next = 9;
                    }
                }
                catch (Exception ex)
                {
                    e.Add(ex);
                }
            }
            finally
            {
                ExceptionHandler.Exec(properties, e, ClientApiMethod.Execute);
            }
        }
        
        /// <summary>
        /// The file type and the receive path from the file-path argument are passed to
        /// ExternalIOManager. ExternalFileSaveException and FatalApplicationException pass through
        /// unchanged, and any other exception is wrapped in FatalApplicationException, so callers
        /// see only those two types.
        /// </summary>
        private void OutputResultFile()
        {
            try
            {
                TemporaryFileInfo tmpInfo = new TemporaryFileInfo();
                tmpInfo.FileType = "02010006";
                //データ受取ファイル名
                tmpInfo.FilePath = parameters[Execute.PARAM_IDX_FILEPATH];

                ExternalIOManager.SaveToFile(tmpInfo);
            }
            catch (ExternalFileSaveException e)
            {
                throw e;
            }catch (FatalApplicationException e)
            {
                throw e;
            }catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
        }
    }
}
