/*
 * Runs a multi-step transfer-result inquiry against a remote service through EBServiceProxy,
 * picking each step from the telegram code of the previous response. On the first pass the default
 * branch builds a start request from the request's properties and parameters. Each result response
 * then saves either its remark text or its first attachment to temporary storage and builds a
 * check request that copies the common headers of the previous request. The loop ends on an end
 * code, an error code or a user cancel, and each of these produces an AnserBizResult. After every
 * service call, whether it succeeds or fails, the session-keyed BusinessContext records the
 * request and is stored back into the shared context list. Exceptions are turned into a normal
 * result when the context says to ignore them, rethrown unchanged for the listed types, or wrapped
 * in FatalApplicationException.
 */
using System;
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.Services;
using EBCSvc = Garvavan.Evvero.EBConnect.WebReferences;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.IOManagement;

namespace Garvavan.Evvero.EBConnect.Business.Control.Anser
{
    //----------------------------------------
    // 振込結果照会
    //----------------------------------------
    class MultiTransferResultBizCtrler : IBizCtrler
    {

        //----------------------------------------
        // 各種定数郡
        //----------------------------------------
        private const int PARAM_IDX_PASSWORD = 1;
        /// <summary>
        /// Indexes 2 and 3 mean different things per service: for ServiceCd "8300" they hold the
        /// request number and data code, for "8800" the month and day, with the data code at index
        /// 4; CreateStartRequest chooses the meaning.
        /// </summary>
        private const int PARAM_IDX_REQUEST_NO_RSLT = 2;
        private const int PARAM_IDX_DATA_CODE_APP_RSLT = 3;
        private const int PARAM_IDX_MONTH_NO_INQUIRY = 2;
        private const int PARAM_IDX_DAY_NO_INQUIRY = 3;
        private const int PARAM_IDX_DATA_CODE_NO_INQUIRY = 4;
        /// <summary>
        /// A pageEditInfo of "0" makes a result response save its remark text instead of an
        /// attachment; "3" on a continue response marks the saved attachment with a page break.
        /// </summary>
        private const string PAGE_EDIT_INFO_NONE = "0";
        private const string PAGE_EDIT_INFO_END_OF_PAGE = "3";
        /// <summary>
        /// Month and day parameters are left-padded with this character to this length, so a month
        /// of "7" is sent as "07".
        /// </summary>
        private const char PADDING_CAHR_ZERO = '0';
        private const int MONTH_DAY_LENGTH = 2;

        //--------------------------------------------------------------
        // ！！！！！！！実行制御メソッド(必須)！！！！！！！
        //
        /// <summary>
        /// 業務実行メソッド
        /// </summary>
        /// <param name="bizRequest">業務実行コンテキスト</param>
        //--------------------------------------------------------------
        public IBizResult Exec(IBizRequest bizRequest)
        {
            //--------------------------------------------------------------
            //
            // （１）初期値のセット
            //
            //--------------------------------------------------------------
            AnserBizResult bizResult = null;
            // reqData and resData outlive each loop pass, so every result case reads the response
            // received on the previous pass and derives the next request from the previous
            // request.
            EBCSvc.MultiTransferResultRequest reqData = null;
            EBCSvc.MultiTransferResultResponse resData = null;
            string lastResult = null;
            string lastResultExt = null;
            string lastErrMessage = null;
            // Starts as three spaces and is only replaced when an uncontinuable error arrives
            // before the final request; every other result carries this value.
            string lastReasonCode = "   ";
            // True when the latest saved response was remark text rather than an attachment; an
            // end or uncontinuable response after a remark save then reports "10000012" instead of
            // the server's result.
            Boolean gatheredAttachements = false;
            BusinessContext businessCtx = null;
            try
            {
                // The inner try decides whether an exception is ignorable and records it on the
                // context; the outer try sorts rethrown exceptions into pass-through or wrapped.
                try
                {
                    //--------------------------------------------------------------
                    //
                    // 引数から「コンテキスト」を取り込む
                    //
                    //--------------------------------------------------------------
                    AnserBizRequest anserBizRequest = (AnserBizRequest)bizRequest;
                    Garvavan.Evvero.EBConnect.Common.Properties properties = anserBizRequest.Properties;
                    Garvavan.Evvero.EBConnect.Common.Parameters parameters = anserBizRequest.Parameters;

                    //--------------------------------------------------------------
                    businessCtx =
                        properties.Internal.CenterBusinessContext[properties.Internal.SessionId];

                    //--------------------------------------------------------------
                    // 交換電送コンテキストの初期化
                    //--------------------------------------------------------------
                    if (businessCtx != null)
                    {
                        // A reused context has its sync status reset before the new exchange
                        // begins.
                        businessCtx.InitializeSyncStatus();
                    } else {
                        businessCtx = new BusinessContext(properties.Internal.SessionId);
                    }

                    //--------------------------------------------------------------
                    // ServiceProxyインスタンスの取得
                    //
                    EBServiceProxy proxy = new EBServiceProxy(businessCtx.SessionId);
                    //
                    //--------------------------------------------------------------
                    //--------------------------------------------------------------
                    // 要求応答サイクル
                    //
                    // 前回応答の電文コードにより次の処理が異なってくる。
                    //--------------------------------------------------------------
                    while (businessCtx.IsContinuable) {

                        // The case is chosen by the last stored response code; any code not
                        // listed, as on the first pass, falls to default and builds the start
                        // request.
                        switch (businessCtx.LastResTeleCode) {
                            case BusinessConstants.TC_RES_A_MLT_TRN_RSLT_FINISH:
                                // Finish response: after saving, the check request is marked as
                                // final, so a later uncontinuable error is treated as completion
                                // rather than as a failure of the inquiry.
                                if (PAGE_EDIT_INFO_NONE.Equals(resData.multiTransferResult.pageEditInfo)) {
                                    gatheredAttachements = true;
                                    // 摘要の一時保存
                                    WriteTemporary(reqData, resData);
                                } else {
                                    gatheredAttachements = false;
                                    // 添付ファイルの一時保存
                                    SaveAttachementFile(proxy, reqData, resData);
                                }
                                // Once set, IsTemporarySaved is passed into every result built
                                // afterwards, so the caller knows that partial data was stored.
                                businessCtx.IsTemporarySaved = true;
                                // 次の要求を設定する
                                reqData = CreateCheckRequest(reqData);
                                // Read by the uncontinuable branch to tell an error before the
                                // final request from one after it.
                                businessCtx.IsFinalRequest = true;
                                break;
                            // Continue response: the page is saved before the cancel check, so
                            // data already received is kept even when the user cancels.
                            case BusinessConstants.TC_RES_A_MLT_TRN_RSLT_CONTINUE:
                                if (PAGE_EDIT_INFO_NONE.Equals(resData.multiTransferResult.pageEditInfo)) {
                                    gatheredAttachements = true;
                                    // 摘要の一時保存
                                    WriteTemporary(reqData, resData);
                                } else {
                                    gatheredAttachements = false;
                                    // 添付ファイルの一時保存
                                    SaveAttachementFile(proxy, reqData, resData);
                                }
                                businessCtx.IsTemporarySaved = true;
                                // 利用者による中断
                                if (properties.Internal.CancelFlag) {
                                    properties.Internal.SessionId = businessCtx.SessionId;
                                    // Exit loop
                                    bizResult = new AnserBizResult(
                                        "10000002",
                                        null,
                                        lastResultExt,
                                        lastReasonCode,
                                        resData.com.telegramCd,
                                        businessCtx.IsTemporarySaved,
                                        "UserCancel");
                                    businessCtx.IsContinuable = false;
                                    // This break only leaves the switch; the IsContinuable check
                                    // after the switch ends the loop.
                                    break;
                                }
                                // 次の要求を設定する
                                reqData = CreateCheckRequest(reqData);
                                break;
                            case BusinessConstants.TC_RES_C_END:
                                // An end response normally reports the server's result code and
                                // message as they are.
                                lastResult = resData.com.resultCd;
                                lastErrMessage = resData.com.comInfo;
                                businessCtx.IsFinalResponse = true;

                                // 摘要を一時保存した場合
                                if (gatheredAttachements) {
                                    // When the last saved response was remark text, the end result
                                    // is replaced by "10000012" with no error message.
                                    lastResult = "10000012";
                                    lastErrMessage = null;
                                }

                                // Exit loop
                                bizResult = new AnserBizResult(
                                    lastResult,
                                    lastErrMessage,
                                    lastResultExt,
                                    lastReasonCode,
                                    resData.com.telegramCd,
                                    businessCtx.IsTemporarySaved,
                                    "NormalEnd");
                                businessCtx.IsContinuable = false;
                                break;
                            case BusinessConstants.TC_RES_C_ERR_CONTINUABLE:
                                // A continuable error copies the session id back to the properties
                                // and, unlike the end and uncontinuable cases, does not set
                                // IsFinalResponse.
                                properties.Internal.SessionId = businessCtx.SessionId;

                                // Exit loop
                                bizResult = new AnserBizResult(
                                     resData.com.resultCd,
                                     resData.com.comInfo,
                                     lastResultExt,
                                     lastReasonCode,
                                     resData.com.telegramCd,
                                     businessCtx.IsTemporarySaved,
                                     "ErrorContinuable");
                                // Exit loop
                                businessCtx.IsContinuable = false;
                                break;
                            case BusinessConstants.TC_RES_C_ERR_UNCONTINUABLE:
                                businessCtx.IsFinalResponse = true;
                                // Default outcome for an uncontinuable error after the final
                                // request: success code "00000000" with no message.
                                lastResult = "00000000";
                                lastErrMessage = null;

                                // 最終要求の前に異常応答を受信した場合は、応答の結果を返す
                                if (!(businessCtx.IsFinalRequest)) {
                                    // Exit loop
                                    lastResult = resData.com.resultCd;
                                    // Before the final request the error is real, so the server's
                                    // result, message, anserInfo and reason code are all reported.
                                    lastErrMessage = resData.com.comInfo;
                                    lastResultExt = resData.bizCom1.anserInfo;
                                    lastReasonCode = resData.bizCom1.reasonCd;
                                    bizResult = new AnserBizResult(
                                          lastResult,
                                          lastErrMessage,
                                          lastResultExt,
                                          lastReasonCode,
                                          resData.com.telegramCd,
                                          businessCtx.IsTemporarySaved,
                                          "ErrorUncontinuable");
                                    businessCtx.IsContinuable = false;
                                    break;
                                }
                                // 摘要を一時保存した場合
                                if (gatheredAttachements)
                                {
                                    // After the final request, a remark save turns the success
                                    // code into "10000012"; the error message stays null.
                                    lastResult = "10000012";
                                }
                                // Exit loop
                                bizResult = new AnserBizResult(
                                     lastResult,
                                     lastErrMessage,
                                     lastResultExt,
                                     lastReasonCode,
                                     resData.com.telegramCd,
                                     businessCtx.IsTemporarySaved,
                                     "ErrorUncontinuable");
                                businessCtx.IsContinuable = false;
                                break;
                            default:
                                // 初回限定処理
                                // （２）送信電文の作成

                                reqData = CreateStartRequest(properties, parameters);
                                break;
                        }

                        // Stops before sending when a branch above has ended the exchange.
                        if (!businessCtx.IsContinuable) break;

                        try {

                            //--------------------------------------------------------------
                            //
                            // （３）サービスメソッドの呼び出し
                            //
                            //--------------------------------------------------------------
                            resData = (EBCSvc.MultiTransferResultResponse)proxy.GetResponse(reqData);
                            // This stored code selects the switch case on the next pass.
                            businessCtx.LastResTeleCode = resData.com.telegramCd;
                            businessCtx.LastResponseTelegram = resData;
                        } finally {

                            // 成功・失敗問わず、交換電文保管箱への登録は行う
                            businessCtx.SetRequestStatus(proxy.IsConnected, proxy.SessionId, reqData);
                            BusinessContext.AddToList(
                              properties.Internal.CenterBusinessContext, businessCtx.SessionId, businessCtx);

                        }
                    }
                }
                //--------------------------------------------------------------
                //
                // （４）例外処理
                //
                //--------------------------------------------------------------
                catch (Exception ex) {
                    // An exception the context marks as ignorable becomes a normal end with code
                    // "00000000" and the last stored response code, instead of propagating.
                    if (businessCtx != null && businessCtx.IsExceptionIgnored(ex)) {
                        bizResult = new AnserBizResult(
                            "00000000",
                            null,
                            lastResultExt,
                            lastReasonCode,
                            businessCtx.LastResTeleCode,
                            businessCtx.IsTemporarySaved,
                            "NormalEnd");
                    } else {
                        // The exception is recorded on the context before it is rethrown to the
                        // outer handlers.
                        BusinessContext.SetProperties(businessCtx, ex);

                        throw ex;
                    }
                }
            }
            catch (NoAttachementException ex)
            {
                // The listed exception types pass to the caller unchanged; only other types are
                // wrapped.
                throw ex;
            }
            catch (IllegalResponseException ex) {
                throw ex;
            } 
            catch (InternalFileAccessException ex) {
                throw ex;
            } catch (ConnectionException ex) {
                throw ex;
            } catch (EBServiceProxyException ex) {
                throw ex;
            } catch (FatalApplicationException ex) {
                throw ex;
            } catch (Exception ex) {
                // Any other exception is wrapped, recorded on the context (which is still null if
                // the failure happened before the lookup) and thrown.
                FatalApplicationException exception = new FatalApplicationException(ex);
                BusinessContext.SetProperties(businessCtx, exception);

                throw exception;
            }

            // Reached only when no exception escaped; every branch that ends the loop assigns
            // bizResult first.
            return bizResult;
        }


        //--------------------------------------------------------------
        /// <summary>
        /// 最初の要求を作成する
        /// </summary>
        /// <returns></returns>
        //--------------------------------------------------------------
        private EBCSvc.MultiTransferResultRequest CreateStartRequest(Garvavan.Evvero.EBConnect.Common.Properties properties, Garvavan.Evvero.EBConnect.Common.Parameters parameters)
        {
            // The start request holds the common header, the business header and the inquiry
            // input; check requests later copy only the first two.
            EBCSvc.MultiTransferResultRequest reqData = new EBCSvc.MultiTransferResultRequest();
            try
            {

                //--------------------------------------------------------------
                // 共通部.....
                //--------------------------------------------------------------
                reqData.com = new EBCSvc.Com();
                reqData.com.telegramCd = BusinessConstants.TC_REQ_A_MLT_TRN_RSLT_START;
                // The business id comes from the mapping service keyed by ServiceCd; a lookup
                // failure surfaces as FatalApplicationException through the catches below.
                reqData.com.bizID = MappingService.GetProperty(
                    MappingCategory.BizId, properties.External.ServiceCd);
                reqData.com.mode = properties.External.Mode;
                reqData.com.softwareID = properties.External.ClientVersion;
                reqData.com.contentCd = properties.External.ContentCd;

                //--------------------------------------------------------------
                //　業務共通部.....
                //--------------------------------------------------------------
                reqData.bizCom1 = new EBCSvc.BizCom1();
                reqData.bizCom1.bankCd = properties.External.BankCd;
                reqData.bizCom1.termType = properties.External.TermType;
                reqData.bizCom1.areaNo = properties.Internal.AccessPointNo;

                //----------------------------------------
                // 個別部......
                //
                reqData.multiTransferResultInput = new EBCSvc.MultiTransferResultInput();
                reqData.multiTransferResultInput.accountNo = properties.Internal.CustomerCd;
                // The password is taken from parameter index 1 for both services.
                reqData.multiTransferResultInput.pwd = parameters[PARAM_IDX_PASSWORD];

                //--------------------------------------------------------------
                // サービス判別処理
                //--------------------------------------------------------------
                switch (properties.External.ServiceCd) {
                    // Service "8300" looks up results by request number and data code.
                    case "8300":
                        reqData.multiTransferResultInput.requestNo = parameters[PARAM_IDX_REQUEST_NO_RSLT];
                        reqData.multiTransferResultInput.dataCd = parameters[PARAM_IDX_DATA_CODE_APP_RSLT];
                        break;
                    // Service "8800" looks up results by date; any other ServiceCd leaves
                    // requestNo, month, day and dataCd unset.
                    case "8800":
                        string dat1 = DataUtilities.GetLeftPaddedString(
                            parameters[PARAM_IDX_MONTH_NO_INQUIRY], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                        string dat2 = DataUtilities.GetLeftPaddedString(
                            parameters[PARAM_IDX_DAY_NO_INQUIRY], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                        reqData.multiTransferResultInput.month = dat1;
                        reqData.multiTransferResultInput.day = dat2;
                        reqData.multiTransferResultInput.dataCd = parameters[PARAM_IDX_DATA_CODE_NO_INQUIRY];
                        break;
                }
                //--------------------------------------------------------------
            }
            //--------------------------------------------------------------
            // 例外ハンドリング
            //--------------------------------------------------------------
            catch (MappingServiceException e) { throw new FatalApplicationException(e); } 
            catch (Exception e)               { throw new FatalApplicationException(e); }

            // Any exception raised while building is thrown as FatalApplicationException, so Exec
            // rethrows it unchanged.
            return reqData;
        }

        //--------------------------------------------------------------
        /// <summary>
        /// 確認要求を作成する
        /// </summary>
        /// <returns></returns>
        //--------------------------------------------------------------
        private EBCSvc.MultiTransferResultRequest CreateCheckRequest(EBCSvc.MultiTransferResultRequest lastRequest) {
            // A check request has no inquiry input; it only repeats the header fields of the
            // previous request, which, traced back, come from the start request.
            EBCSvc.MultiTransferResultRequest reqData = new EBCSvc.MultiTransferResultRequest();

            //--------------------------------------------------------------
            // 共通部.....
            //--------------------------------------------------------------
            reqData.com = new EBCSvc.Com();
            // The check telegram code is what the server answers with the next result, end or
            // error code.
            reqData.com.telegramCd = BusinessConstants.TC_REQ_A_MLT_TRN_RSLT_CHECK;
            reqData.com.bizID =  lastRequest.com.bizID;
            reqData.com.mode = lastRequest.com.mode;
            reqData.com.softwareID = lastRequest.com.softwareID;
            reqData.com.contentCd = lastRequest.com.contentCd;

            //--------------------------------------------------------------
            //　業務共通部.....
            //--------------------------------------------------------------
            reqData.bizCom1 = new EBCSvc.BizCom1();
            reqData.bizCom1.bankCd = lastRequest.bizCom1.bankCd;
            reqData.bizCom1.termType = lastRequest.bizCom1.termType;
            reqData.bizCom1.areaNo = lastRequest.bizCom1.areaNo;
            return reqData;
        }


        //--------------------------------------------------------------
        /// <summary>
        /// 添付ファイル保存応答
        /// </summary>
        //--------------------------------------------------------------
        private void SaveAttachementFile(
            EBServiceProxy proxy,
            EBCSvc.MultiTransferResultRequest request,
            EBCSvc.MultiTransferResultResponse response) {

            //--------------------------------------------------------------
            // 添付ファイルがあるか
            //--------------------------------------------------------------
            System.IO.Stream attachedResFile = null;
            // Only the first response attachment is considered; any others are ignored.
            if (0 < proxy.ResponseAttachments.Count) {
                attachedResFile = proxy.ResponseAttachments[0].Stream;
            }

            // A missing or empty attachment throws NoAttachementException, which Exec passes to
            // its caller unchanged.
            if (attachedResFile != null && 0 < attachedResFile.Length) {
                AttachmentFileData fileData = new AttachmentFileData(new System.IO.Stream[] { attachedResFile });
                AttachmentFileInfo fileInfo = new AttachmentFileInfo();
                //----------------------------------------------------------------------------------------------
                // 業務ファイル情報設定
                //----------------------------------------------------------------------------------------------
                fileInfo.FileType = "01020005";
                fileInfo.FileData = fileData;
                //--------------------------------------------------------------
                // 初回要求以外の応答は一時保存とする
                //--------------------------------------------------------------
                if(!(BusinessConstants.TC_REQ_A_MLT_TRN_RSLT_START.Equals(request.com.telegramCd))) {
                    // A response to any request other than the start request gets FileMode 1; the
                    // first response keeps the default mode.
                    fileInfo.FileMode = 1;
                }
                if(BusinessConstants.TC_RES_A_MLT_TRN_RSLT_CONTINUE.Equals(response.com.telegramCd) &&
                     PAGE_EDIT_INFO_END_OF_PAGE.Equals(response.multiTransferResult.pageEditInfo)) {
                    // A page break is flagged only for continue responses whose pageEditInfo is
                    // "3"; finish responses never get one.
                    fileInfo.FileEditInfo = FileEditFlags.PageBreak;
                }
                
                // 添付ファイルの登録
                IOManagement.TemporaryManager.SaveToFile(fileInfo);
            } else {
                throw new NoAttachementException();
            }
        }

        //--------------------------------------------------------------
        /// <summary>
        /// 摘要ファイルを一時保存する
        /// </summary>
        //--------------------------------------------------------------

        private void WriteTemporary(
            EBCSvc.MultiTransferResultRequest request,
            EBCSvc.MultiTransferResultResponse response) {
            // The remark file is built from the remark field of the response only; no attachment
            // is read on this path.
            MultiTransferRemarkFileData fileData = this.CreateFileData(response);
            // MultiTransferRemarkFileInfoの登録
            MultiTransferRemarkFileInfo fileInfo = new MultiTransferRemarkFileInfo();

            //----------------------------------------------------------------------------------------------
            // 業務ファイル情報設定
            //----------------------------------------------------------------------------------------------
            fileInfo.FileType = "01020010";
            // The file type code for remark files, which differs from the attachment type.
            fileInfo.FileData = fileData;

            //--------------------------------------------------------------
            // 初回要求以外の応答は一時保存とする
            //--------------------------------------------------------------
            if (!(BusinessConstants.TC_REQ_A_MLT_TRN_RSLT_START.Equals(request.com.telegramCd))) {
                // Same rule as for attachments: only the response to the start request keeps the
                // default file mode.
                fileInfo.FileMode = 1;
            }

            // 摘要ファイルの登録
            IOManagement.TemporaryManager.SaveToFile(fileInfo);
        }


        //--------------------------------------------------------------
        /// <summary>
        /// 摘要ファイルデータ作成
        /// </summary>
        //--------------------------------------------------------------
        private MultiTransferRemarkFileData CreateFileData(EBCSvc.MultiTransferResultResponse response) {
            // Wraps the response's remark string unchanged in the file data object that
            // WriteTemporary saves.
            MultiTransferRemarkFileData fileData = new MultiTransferRemarkFileData(
                 response.multiTransferResult.remark);

            return fileData;
        }
    }
}
