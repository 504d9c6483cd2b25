/*
 * Drives one ANSER multi-transfer session as a loop that picks the next request telegram from the
 * code of the last response telegram, which is kept in a BusinessContext. Exec looks up that
 * context in the center context table by session id, or creates it, so a later call with
 * ResumeAfterConfirm can pick up at the 105210 stage with the stored request and response. The
 * private Create*Request methods build the start (105110), execute (105120) and check (105130)
 * telegrams; the later two copy the common and bank sections from the previous request. Response
 * data is turned into MultiTransferConfirmFileData and saved through WriteTemporary. A checkpoint
 * is registered when the session pauses for confirmation and released on a 100200 response.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Business.Net;

namespace Garvavan.Evvero.EBConnect.Business.Control.Anser
{
    /// <summary>
    /// ANSERまとめ振込制御クラスです。
    /// </summary>
    internal class MultiTransferBizCtrler : IBizCtrler
    {
        /// <summary>
        /// Parameters配列のパスワードのインデックス
        /// </summary>
        private const int PARAM_IDX_PASSWORD = 1;

        /// <summary>
        ///  Parameters配列の依頼書番号のインデックス
        /// </summary>
        private const int PARAM_IDX_REQUEST_NO = 2;

        /// <summary>
        /// Parameters配列の商品集計コードのインデックス
        /// </summary>
        private const int PARAM_IDX_DATA_CODE = 3;

        /// <summary>
        /// まとめ振込利用「利用する」
        /// </summary>
        private const string MULTI_TRANSFER_HOLD_USE_FALSE = "0";

        /// <summary>
        /// まとめ振込利用「利用しない」
        /// </summary>
        private const string MULTI_TRANSFER_HOLD_USE_TRUE = "1";

        /// <summary>
        /// ビジネスを実行します。
        /// </summary>
        /// <param name="bizRequest">ビジネスリクエスト</param>
        /// <returns>ビジネス結果</returns>
        /// <exception cref="Garvavan.Evvero.EBConnect.FileIO.Access.LocalAccessException" />
        /// <exception cref="Garvavan.Evvero.EBConnect.Business.Net.IllegalResponseException" />
        /// <exception cref="Garvavan.Evvero.EBConnect.IOManagement.InternalFileAccessException" />
        /// <exception cref="Garvavan.Evvero.EBConnect.Business.Net.ConnectionException" />
        /// <exception cref="Garvavan.Evvero.EBConnect.Business.Net.EBServiceProxyException" />
        /// <exception cref="Garvavan.Evvero.EBConnect.Business.Net.IllegalStateException" />
        /// <exception cref="FatalApplicationException" />
        /// <exception cref="EBServiceConnectionException" />
        public IBizResult Exec(IBizRequest bizRequest)
        {
            AnserBizResult							bizResult			= null;
            Garvavan.Evvero.EBConnect.WebReferences.MultiTransferRequest      request				= null;
            Garvavan.Evvero.EBConnect.WebReferences.MultiTransferResponse     response			= null;
            String									errorCommentCode	= null;
            // Starts as three spaces. Only the 100290 branch before a final request replaces it
            // with the bank reason code; every other result passes these spaces.
            String									bankResultCode		= "   ";
            BusinessContext							bizContext			= null; // 安全性を考慮してキャストしない
            AnserBizRequest							multiTransferBizRequest;
            Properties								properties;
            Parameters								parameters;
            BizRequestCommand						bizRequestCommand;
            Garvavan.Evvero.EBConnect.Business.Net.EBServiceProxy								serviceProxy;
            BankInfoFileData						bankInfoFileData;

            MultiTransferConfirmFileData			interfaceFileData;
            MultiTransferConfirmFileData			resultFileData;
            MultiTransferConfirmFileData			temporaryData;

            try
            {
                // リクエストのキャスト
                multiTransferBizRequest	= (AnserBizRequest)bizRequest;
                properties				= multiTransferBizRequest.Properties;
                parameters				= multiTransferBizRequest.Parameters;

                // ビジネスコンテキストの生成
                bizContext = properties.Internal.CenterBusinessContext[properties.Internal.SessionId];
                // A context already stored under this session id means a resumed call. Its sync
                // status is reset and the last request and response are restored, so the loop
                // continues from the last response code instead of sending a new start request.
                if( bizContext != null)
                {
                    bizContext.InitializeSyncStatus();
                    request		= (Garvavan.Evvero.EBConnect.WebReferences.MultiTransferRequest)bizContext.LastRequestTelegram;
                    response	= (Garvavan.Evvero.EBConnect.WebReferences.MultiTransferResponse)bizContext.LastResponseTelegram;
                    if( response != null )
                    {
                        // Seeding LastResTeleCode from the stored response routes the first pass.
                        // For example, a stored 105210 response with ResumeAfterConfirm goes
                        // straight to building the execute request.
                        bizContext.LastResTeleCode = response.com.telegramCd;
                    }
                }
                else
                {
                    // A new context has no last response code, so the first pass falls to the
                    // default case and sends the start telegram.
                    bizContext = new BusinessContext(properties.Internal.SessionId);
                }

                // コマンドの生成
                bizRequestCommand = multiTransferBizRequest.RequestCommand;
                // NormalStart is handled as StopWhenConfirm, so a plain start halts at the 105210
                // stage; only ResumeAfterConfirm goes past it.
                if( bizRequestCommand == BizRequestCommand.NormalStart )
                {
                    bizRequestCommand = BizRequestCommand.StopWhenConfirm;	// 標準停止コマンド設定
                }

                // One proxy per Exec call, bound to the context's session id; its connection state
                // is read by the 100291 branch and recorded after each send.
                serviceProxy = new Garvavan.Evvero.EBConnect.Business.Net.EBServiceProxy(bizContext.SessionId);

                // Each pass either builds the next request and sends it, or builds bizResult and
                // clears IsContinuable to leave the loop. A response code not listed below falls
                // to the default case and builds the start request again.
                while(bizContext.IsContinuable)
                {
                    switch(bizContext.LastResTeleCode)
                    {
                        case "105210":
                        {
                            switch (bizRequestCommand)
                            {
                                // Resume path: the restored request and response plus the caller's
                                // parameters give the 105120 execute telegram, which is sent at
                                // the end of this pass.
                                case BizRequestCommand.ResumeAfterConfirm:
                                {
                                        request				= CreateExecuteRequest(request, response, parameters);
                                        break;
                                }
                                // Pausing path: registers a checkpoint, writes the confirmation
                                // data as file type 01021004, writes the session id back to the
                                // properties and returns a Waiting result, so a later call can
                                // resume with ResumeAfterConfirm.
                                default:
                                {
                                    // チェックポイント登録
                                    CreateCheckPointData(properties, parameters, response);
                                    // インターフェースファイル作成
                                    bankInfoFileData	= BankInfoManager.GetFileData(properties.External.BankCd, properties.External.ContentCd);
                                    interfaceFileData	= CreateInterfaceFileData(response, bankInfoFileData.BankInfoRecord);
                                    // 一時ファイル出力
                                    WriteTemporary(properties, "01021004", interfaceFileData);
                                    bizContext.IsTemporarySaved = true;
                                    properties.Internal.SessionId = bizContext.SessionId;
                                    // Kept so the 100291 branch can write the same confirmation
                                    // file again if the execute request later fails with a
                                    // continuable error.
                                    bizContext.LastOutputFileData = interfaceFileData;
                                    bizResult = new AnserBizResult(response.com.resultCd, null, errorCommentCode, bankResultCode, response.com.telegramCd, bizContext.IsTemporarySaved, "Waiting");
                                    // Stored so a resumed call restores this response and can read
                                    // its approval password flag in CreateExecuteRequest.
                                    bizContext.LastResponseTelegram = response;
                                    bizContext.IsContinuable = false;
                                    break;
                                }
                            }
                            break;
                        }
                        case "105220":
                        {
                            // 明細表示用データ作成
                            resultFileData		= CreateResultFileData(response);
                            // 一時ファイル出力
                            WriteTemporary(properties, "01020004", resultFileData);
                            bizContext.IsTemporarySaved = true;
                            // 確認要求作成
                            request				= CreateCheckRequest(request);
                            // Marks that the check request has gone out; this changes how a later
                            // 100290 response is reported.
                            bizContext.IsFinalRequest = true;
                            break;
                        }
                        case "100200":
                        {
                            // A 100200 response ends the session normally.
                            bizContext.IsFinalResponse = true;
                            
                            // チェックポイントの解放
                            try
                            {
								// Release errors are swallowed, so a 100200 response still returns
								// NormalEnd even when the checkpoint cannot be released.
								CheckPointAnserManager.ReleaseCheckPoint(properties.External.BankCd, properties.Internal.NoType, properties.Internal.CustomerCd);
                            }
                            catch
                            {
                                // 何もしない
                            }
                            bizResult = new AnserBizResult(response.com.resultCd, response.com.comInfo, errorCommentCode, bankResultCode, response.com.telegramCd, bizContext.IsTemporarySaved, "NormalEnd");
                            bizContext.IsContinuable = false;
                            break;
                        }
                        case "100291":
                        {
                            // A 100291 response is a continuable error. The result is
                            // ErrorContinuable and the session id is written back so the caller
                            // can retry.
                            if ("105110".Equals(request.com.telegramCd))
                            {
                                // If the start telegram failed before a line was established, the
                                // start request is rebuilt. This break only leaves the switch and
                                // IsContinuable stays true, so the loop sends it again and repeats
                                // until it is connected or another code arrives.
                                if (!serviceProxy.IsConnected)
                                {
                                    // 回線が未確立の場合は、打合せ開始情報を再送
                                    request = CreateStartRequest(properties, parameters);
                                    break;
                                }

                                bizContext.LastResponseTelegram = response;
                            }
                            // When the failed request was the execute telegram, the confirmation
                            // file saved at the Waiting stage is written again from the context
                            // and marked saved for this call.
                            if ("105120".Equals(request.com.telegramCd))
                            {
                                // 一時ファイル出力
                                temporaryData		= (MultiTransferConfirmFileData)bizContext.LastOutputFileData;
                                WriteTemporary(properties, "01021004", temporaryData);
                                bizContext.IsTemporarySaved = true;
                            }
                            properties.Internal.SessionId = bizContext.SessionId;
                            bizResult = new AnserBizResult(response.com.resultCd, response.com.comInfo, errorCommentCode, bankResultCode, response.com.telegramCd, bizContext.IsTemporarySaved, "ErrorContinuable");
                            bizContext.IsContinuable = false;
                            break;
                        }
                        case "100290":
                        {
                            // A 100290 response is an uncontinuable error and ends the loop.
                            bizContext.IsFinalResponse = true;
                            string resultCode = "00000000";
                            string resultComment = null;
                            // After the 105130 check request, a 100290 response is reported with
                            // result code 00000000 and no comment, error comment code or reason
                            // code. Before that, the response's own codes are passed through.
                            if (!bizContext.IsFinalRequest)
                            {
                                resultCode = response.com.resultCd;
                                resultComment = response.com.comInfo;
                                errorCommentCode = response.bizCom1.anserInfo;
                                bankResultCode = response.bizCom1.reasonCd;
                            }
                            bizResult = new AnserBizResult(resultCode, resultComment, errorCommentCode, bankResultCode, response.com.telegramCd, bizContext.IsTemporarySaved, "ErrorUncontinuable");
                            bizContext.IsContinuable = false;
                            break;
                        }
                        default:
                        {
                            // 要求電文作成
                            request = CreateStartRequest(properties, parameters);
                            break;
                        }
                    }
                    // Only a pass that built a request reaches the send; branches that made a
                    // result have cleared IsContinuable.
                    if(bizContext.IsContinuable)
                    {
                        try
                        {
                            // 通信
                            response = (Garvavan.Evvero.EBConnect.WebReferences.MultiTransferResponse)serviceProxy.GetResponse(request);
                            // The new code drives the next pass of the switch.
                            bizContext.LastResTeleCode = response.com.telegramCd;
                        }
                        finally
                        {
                            // Runs even when GetResponse throws. The connection state, proxy
                            // session id and sent request are recorded, and the context is stored
                            // in the center table so a later call can find it.
                            bizContext.SetRequestStatus(serviceProxy.IsConnected, serviceProxy.SessionId, request);
                            BusinessContext.AddToList(properties.Internal.CenterBusinessContext, bizContext.SessionId, bizContext);
                        }
                    }
                }
            }
            catch(Exception exception)
            {
                try
                {
                    // bizContext is still null if the failure came before it was found or created.
                    // Otherwise, exceptions the context chooses to ignore become a NormalEnd
                    // result with 00000000 and the last response code.
                    if (bizContext != null && bizContext.IsExceptionIgnored(exception))
                    {
                        bizResult = new AnserBizResult("00000000", null, errorCommentCode, bankResultCode, bizContext.LastResTeleCode, bizContext.IsTemporarySaved, "NormalEnd");
                    }
                    else
                    {
                        // Records the exception in the context, then rethrows it into the catch
                        // clauses below. Those pass the listed types on unchanged and wrap any
                        // other type.
                        BusinessContext.SetProperties(bizContext, exception);
                        throw;
                    }
                }
                catch(Garvavan.Evvero.EBConnect.Business.Net.IllegalResponseException exc)
                {
                    throw exc;
                }
                catch(Garvavan.Evvero.EBConnect.IOManagement.InternalFileAccessException exc)
                {
                    throw exc;
                }
                catch(Garvavan.Evvero.EBConnect.Business.Net.ConnectionException exc)
                {
                    throw exc;
                }
                catch (Garvavan.Evvero.EBConnect.Business.Net.EBServiceProxyException exc)
                {
                    throw exc;
                }
                catch (FatalApplicationException exc)
                {
                    throw exc;
                }
                catch (CheckPointEntryException exc)
                {
                    // OL対応：チェックポイント追加時のエラー
                    throw exc;
                }
                catch(Exception exc)
                {
                    // An unlisted exception is wrapped in FatalApplicationException and recorded
                    // in the context again, this time as the wrapper.
                    FatalApplicationException exep = new FatalApplicationException(exc);
                    BusinessContext.SetProperties(bizContext, exep);
                    throw exep;
                }
            }
            // Every branch that leaves the loop sets bizResult, and so does the ignored-exception
            // path.
            return bizResult;
        }

        /// <summary>
        /// 打合せ開始情報を作成します。
        /// </summary>
        /// <param name="properties">ビジネスプロパティ</param>
        /// <param name="parameters">ビジネスパラメータ</param>
        /// <returns>打合せ開始情報</returns>
        /// <exception cref="FatalApplicationException" />
        private Garvavan.Evvero.EBConnect.WebReferences.MultiTransferRequest CreateStartRequest(Properties properties, Parameters parameters)
        {
            // Fills every section of the 105110 telegram from Properties and Parameters. The bizID
            // is looked up by service code through MappingService.
            Garvavan.Evvero.EBConnect.WebReferences.MultiTransferRequest request = new Garvavan.Evvero.EBConnect.WebReferences.MultiTransferRequest();

            try
            {
                request.com = new Garvavan.Evvero.EBConnect.WebReferences.Com();
                request.com.telegramCd				= "105110";
                request.com.bizID					= MappingService.GetProperty(MappingCategory.BizId, properties.External.ServiceCd);
                request.com.mode					= properties.External.Mode;
                request.com.softwareID				= properties.External.ClientVersion;
                request.com.contentCd				= properties.External.ContentCd;
                request.bizCom1						= new Garvavan.Evvero.EBConnect.WebReferences.BizCom1();
                request.bizCom1.bankCd				= properties.External.BankCd;
                request.bizCom1.termType			= properties.External.TermType;
                request.bizCom1.areaNo				= properties.Internal.AccessPointNo;
                request.multiTransferInput			= new Garvavan.Evvero.EBConnect.WebReferences.MultiTransferInput();
                request.multiTransferInput.accountNo = properties.Internal.CustomerCd;
                request.multiTransferInput.pwd		= parameters[PARAM_IDX_PASSWORD];
                request.multiTransferInput.requestNo = parameters[PARAM_IDX_REQUEST_NO];
                request.multiTransferInput.dataCd	= parameters[PARAM_IDX_DATA_CODE];
            }
            catch(MappingServiceException exception)
            {
                // A mapping lookup failure is turned into FatalApplicationException.
                throw new FatalApplicationException(exception);
            }
            catch(Exception exception)
            {
                // Any other failure while filling the request is wrapped in the same way, so
                // callers see only FatalApplicationException from here.
                throw new FatalApplicationException(exception);
            }
            return request;
        }

        /// <summary>
        /// 処理実行を作成します。
        /// </summary>
        /// <param name="lastRequest">最終要求電文ボディ</param>
        /// <returns>運用処理実行</returns>
        /// <exception cref="FatalApplicationException" />
        private Garvavan.Evvero.EBConnect.WebReferences.MultiTransferRequest CreateExecuteRequest(Garvavan.Evvero.EBConnect.WebReferences.MultiTransferRequest lastRequest, Garvavan.Evvero.EBConnect.WebReferences.MultiTransferResponse lastResponse, Parameters parameters)
        {
            // Copies the common and bank sections from the previous request, so the 105120
            // telegram carries the same identity values as the start telegram.
            Garvavan.Evvero.EBConnect.WebReferences.MultiTransferRequest request = new Garvavan.Evvero.EBConnect.WebReferences.MultiTransferRequest();
            request.com = new Garvavan.Evvero.EBConnect.WebReferences.Com();
            request.com.telegramCd				= "105120";
            request.com.bizID					= lastRequest.com.bizID;
            request.com.mode					= lastRequest.com.mode;
            request.com.softwareID				= lastRequest.com.softwareID;
            request.com.contentCd				= lastRequest.com.contentCd;
            request.bizCom1						= new Garvavan.Evvero.EBConnect.WebReferences.BizCom1();
            request.bizCom1.bankCd				= lastRequest.bizCom1.bankCd;
            request.bizCom1.termType			= lastRequest.bizCom1.termType;
            request.bizCom1.areaNo				= lastRequest.bizCom1.areaNo;
            request.multiTransferConfirmInput	= new Garvavan.Evvero.EBConnect.WebReferences.MultiTransferConfirmInput();

            // In this phase parameter index 1 holds the chosen action. 3 maps to intention 7, 1 to
            // 0 and 2 to 6; any other value leaves intentionCd unset.
            string	selectedButton	= parameters[PARAM_IDX_PASSWORD];
            if("3".Equals(selectedButton))
            {
                // 振込結果取消
                request.multiTransferConfirmInput.intentionCd = "7";
            }
            else
            {
                if ("1".Equals(selectedButton))
                {
                    // 明細表示振込実行
                    request.multiTransferConfirmInput.intentionCd = "0";
                }
                else if ("2".Equals(selectedButton))
                {
                    // 要求取消
                    request.multiTransferConfirmInput.intentionCd = "6";
                }
                // The approval password from index 2 is added only when the stored confirmation
                // response has flag 1, and never for action 3.
                if ("1".Equals(lastResponse.multiTransferConfirm.approvalPwdFlag))
                {
                    request.multiTransferConfirmInput.approvalPwd	= parameters[PARAM_IDX_REQUEST_NO];
                }
            }

            return request;
        }

        /// <summary>
        /// 照会要求を作成します。
        /// </summary>
        /// <param name="lastRequest">最終要求電文ボディ</param>
        /// <returns>照会要求</returns>
        /// <exception cref="FatalApplicationException" />
        private Garvavan.Evvero.EBConnect.WebReferences.MultiTransferRequest CreateCheckRequest(Garvavan.Evvero.EBConnect.WebReferences.MultiTransferRequest lastRequest)
        {
            // Builds the 105130 check telegram from the common and bank sections of the previous
            // request. It carries no input body.
            Garvavan.Evvero.EBConnect.WebReferences.MultiTransferRequest request = new Garvavan.Evvero.EBConnect.WebReferences.MultiTransferRequest();
            request.com						= new Garvavan.Evvero.EBConnect.WebReferences.Com();
            request.com.telegramCd			= "105130";
            request.com.bizID				= lastRequest.com.bizID;
            request.com.mode				= lastRequest.com.mode;
            request.com.softwareID			= lastRequest.com.softwareID;
            request.com.contentCd			= lastRequest.com.contentCd;
            request.bizCom1					= new Garvavan.Evvero.EBConnect.WebReferences.BizCom1();
            request.bizCom1.bankCd			= lastRequest.bizCom1.bankCd;
            request.bizCom1.termType		= lastRequest.bizCom1.termType;
            request.bizCom1.areaNo			= lastRequest.bizCom1.areaNo;
            return request;
        }

        /// <summary>
        /// チェックポイントデータを作成します。
        /// </summary>
        /// <param name="properties">ビジネスプロパティ情報</param>
        /// <param name="response">AXEレスポンス情報</param>
        /// <param name="parameters">ビジネスパラメータ情報</param>
        private void CreateCheckPointData(Properties properties, Parameters parameters, Garvavan.Evvero.EBConnect.WebReferences.MultiTransferResponse response)
        {
            // Stays null unless the bank's service file lists service code 8300.
            String holdSaveUse = null;

            ServiceFileData bankServiceFileData = BankInfoManager.GetServiceFileData(properties.External.BankCd, properties.External.ContentCd);
            // Stops at the first match; the stored value is the code itself, not a flag.
            foreach (ServiceRecord srvRecord in bankServiceFileData.Record)
            {
                if ("8300".Equals(srvRecord.ServiceCd))
                {
                    holdSaveUse = "8300";
                    break;
                }
            }

            // リクエストNO
            string requestNo = response.multiTransferConfirm.multiTransferData.requestNo;

            // データコード
            string dataCode = parameters[PARAM_IDX_DATA_CODE];

            // Four middle fields are passed as null. The request number and data code come from
            // the locals above, holdSaveUse from the scan, and every other field from the external
            // properties.
            CheckPointAnserRecord anserRecord = new CheckPointAnserRecord(
                    properties.External.BankCd, properties.External.NoType.ToString(), properties.External.BranchCd,
                    properties.External.AccountNo, properties.External.CustomerNo, properties.External.BankName,
                    properties.External.ServiceCd, null, null, null, null,
                    properties.External.MultiTransferNoType, properties.External.ConsignorNo, properties.External.TransferClientCd,
                    holdSaveUse, requestNo, properties.External.ContentCd, properties.External.TermType,
                    properties.External.AccessPointNo, dataCode);

            // Wrapped as a one-record file for registration. Exec releases the checkpoint on a
            // 100200 response.
            CheckPointAnserFileData anserCheckPointData = new CheckPointAnserFileData(new CheckPointAnserRecord[] { anserRecord });

            // チェックポイント登録
            CheckPointAnserManager.EntryCheckPoint(anserCheckPointData);
        }

        /// <summary>
        /// インターフェースファイルを作成します。
        /// </summary>
        /// <param name="response">レスポンス</param>
        /// <param name="bankInfoRecord">銀行情報レコード</param>
        /// <returns>インターフェースファイル情報</returns>
        private MultiTransferConfirmFileData CreateInterfaceFileData(Garvavan.Evvero.EBConnect.WebReferences.MultiTransferResponse response, BankInfoRecord bankInfoRecord)
        {
            Garvavan.Evvero.EBConnect.WebReferences.MultiTransferConfirm		body		= response.multiTransferConfirm;
            Garvavan.Evvero.EBConnect.WebReferences.MultiTransferData			data		= response.multiTransferConfirm.multiTransferData;
            // Takes month and day from the response's common section. The time, customer and
            // account fields are null here, unlike in CreateResultFileData.
            MultiTransferConfirmRecord	comRecord	= new MultiTransferConfirmRecord("明細", response.com.month, response.com.day, null, null, null, null, null, null, null, null, data.requestNo, data.status, data.transferTitle, data.appointYear, data.appointMonth, data.appointDay, data.totalNum, data.totalAmount, data.acceptTitle, data.acceptYear, data.acceptMonth, data.acceptDay, null);

            // まとめ口座で使用
            String holdUseMulti = bankInfoRecord.DetailRecord.MultiTransferHoldUse;
            String hold = null;
            // Any value other than "1" or "0" leaves hold null.
            if (MULTI_TRANSFER_HOLD_USE_TRUE.Equals(holdUseMulti)) {
              hold = "1110000000000000";
            } else if (MULTI_TRANSFER_HOLD_USE_FALSE.Equals(holdUseMulti)) {
                hold = "1100000000000000";
            }

            String[] anserInfo = null;
            // Flag 1 adds one input description line for the approval password, flag 0 gives an
            // empty array, and any other value leaves anserInfo null.
            if ("1".Equals(body.approvalPwdFlag))
            {
                anserInfo = new String[1];
                // 承認暗証番号
                anserInfo[0] = "承認暗証番号,N,*,02,05";
            }
            else if ("0".Equals(body.approvalPwdFlag))
            {
                anserInfo = new String[0];
            }

            MultiTransferConfirmRecord[] comRecordAry = { comRecord };
            // The control record carries the hold string and input descriptions alongside the
            // single detail record.
            InputControlRecord conRecord = new InputControlRecord("制御", hold, anserInfo);

            MultiTransferConfirmFileData infFileData = new MultiTransferConfirmFileData(comRecordAry, conRecord);
            return infFileData;
        }

        /// <summary>
        /// 結果ファイルを作成します。
        /// </summary>
        /// <param name="response">レスポンス</param>
        /// <returns>結果ファイル情報</returns>
        private MultiTransferConfirmFileData CreateResultFileData(Garvavan.Evvero.EBConnect.WebReferences.MultiTransferResponse response)
        {
            // Reads the multiTransfer section of a 105220 response, not multiTransferConfirm, and
            // fills the header fields from bizHeader1.
            Garvavan.Evvero.EBConnect.WebReferences.BizHeader1					header	= response.multiTransfer.bizHeader1;
            Garvavan.Evvero.EBConnect.WebReferences.MultiTransferData			data	= response.multiTransfer.multiTransferData;
            MultiTransferConfirmRecord	comRecord	= new MultiTransferConfirmRecord("明細", header.month, header.day, header.hour, header.minute, header.customerName, header.bankName, header.branchName, header.accountTitle, header.accountType, header.accountNo, data.requestNo, data.status, data.transferTitle, data.appointYear, data.appointMonth, data.appointDay, data.totalNum, data.totalAmount, data.acceptTitle, data.acceptYear, data.acceptMonth, data.acceptDay, null);
            MultiTransferConfirmRecord[] comRecordAry = { comRecord };

            // No control record is attached, unlike the interface file built for the confirmation
            // stage.
            MultiTransferConfirmFileData resFileData = new MultiTransferConfirmFileData(comRecordAry, null);
            return resFileData;
        }

        /// <summary>
        /// 一時ファイルを出力します。
        /// </summary>
        /// <param name="properties">プロパティ情報</param>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="fileData">ファイルデータ</param>
        /// <exception cref="Garvavan.Evvero.EBConnect.FileIO.Access.LocalAccessException" />
        private void WriteTemporary(Properties properties, string fileType, MultiTransferConfirmFileData fileData)
        {
            // All formatting options come from the external properties. The file type string
            // chooses the saved file: 01021004 for confirmation data, 01020004 for results.
            TemporaryManager.SaveToFile(
                new MultiTransferConfirmFileInfo()
                {
                    FileType = fileType,
                    FileData = fileData,
                    Delimiter = properties.External.ItemDelimitter,
                    DoubleQuotRequired = properties.External.DoubleQuotation,
                    ItemNameRequired = properties.External.ItemTitle,
                    ItemAttributeRequired = properties.External.ItemAttribute,
                    ItemLengthRequired = properties.External.ItemLength
                }
            );
        }
    }
}
