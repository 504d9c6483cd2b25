/*
 * Fetches the result of a Zengin file transfer by looping over request and response telegrams on
 * one EBServiceProxy. Exec takes the BusinessContext stored under the request's session ID, or
 * makes a new one. On each pass it switches on the last response's telegram code to pick the next
 * request, sends it, and keeps both the code and the response in the context, which is put back
 * into CenterBusinessContext after every send. The result round trip can stop with "Waiting" and
 * be resumed by a later call with ResumeAfterResultGot, which sends the end request. A returned
 * file is saved temporarily, and GrbData is updated through SetGrbResult under its lock.
 */
using System;
using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.Business.Net.Message.Attachments;
using Garvavan.Evvero.EBConnect.Common;
using Ebi = Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.FileIO.Info.Zengin;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.WebReferences;

namespace Garvavan.Evvero.EBConnect.Business.Control.Zengin
{
    /**
     * クラス名: 全銀ファイル転送結果取得クラス
     * 
     * 機能:    全銀ファイル転送結果取得内でのビジネスロジック
     * 
     * 作成日: 2014/05/02
     * 
     * 変更履歴：
     * 対応バージョン 修正日              変更内容
     * 5.0.1.0       2014/05/02        新規作成
     * 対応バージョン 修正日              変更内容
     * 4.0.0.0       2016/12/08        セッションIDを変数で引き継ぐべき箇所を
     *                                 プロパティからの引き継ぎに修正した
     * 
     * 5.1.0        2019/03/28        ファイル転送結果要求電文受信処理の修正
     */
    class ResultGetBizCtrler : IBizCtrler
    {
        /// <summary>
        /// Start request timeout used when there is no GrbData or its Timer is blank; a Timer is
        /// scaled by 60*1000 instead, so "3" gives 180000, while "3.5" fails to parse.
        /// </summary>
        private const int TIMEOUT_FIRST_DEFAULT = 210000;
        private const int TIMEOUT_SECOND = 60000;
        /// <summary>
        /// Values of fileTransmitResult.status. In case "202210" the first three lead to operation
        /// mode "4", while "6" and unknown values lead to "0". In case "202211", "6" also switches
        /// the GRB mapping.
        /// </summary>
        private const string RST_WAITING_FOR_REQUEST = "1";         // 指示待ち
        private const string RST_DEALING_WITH_BANK = "2";           // 伝送中
        private const string RST_RETURNING_RESULT = "3";            // 処理結果通知中
        private const string RST_TRANSFER_NOT_STARTED = "6";        // 転送開始前エラー
        /** (非 Javadoc)
         * @see EBServices.BizManagement.Control.IBizManager#exec(Garvavan.Evvero.EBConnect.Business.BizRequest)
         */
        public IBizResult Exec(IBizRequest bizRequest)
        {
            // Returns the last result a case assigned, or the NormalEnd result of an ignored
            // error; unlike the file transfer controller, a stored context is used as is rather
            // than copied into a new one.
            ZenginBizResult bizResult = null;
            FileTransmitRequest lastRequest = null;
            FileTransmitResponse lastResponse = null;
            BusinessContext context = null;
            
            try
            {
                try
                {
                    // 引数からデータ抽出
                    ResultGetBizRequest request = (ResultGetBizRequest)bizRequest;

                    // 必要なデータを取り出し
                    Ebi.Properties properties = request.Properties;
                    GrbData grb = request.GrbData;
                    ZenginOrderFileData order = request.Order;
                    ZenginConfigFileData config = request.Config;
                    
                    // -------------------
                    // 業務の初期化処理
                    // -------------------
                    context = properties.Internal.CenterBusinessContext[request.SessionId];
                    // Because the stored context is used directly, flags such as IsFinalRequest
                    // and IsTemporarySaved set by an earlier call still apply; LastResTeleCode is
                    // reseeded from the stored response so that the loop resumes right after it.
                    if (context != null)
                    {
                        // 同期状況参照の初期化処理
                        context.InitializeSyncStatus();

                        lastRequest = (FileTransmitRequest)context.LastRequestTelegram;
                        lastResponse = (FileTransmitResponse)context.LastResponseTelegram;
                        if (lastResponse != null)
                        {
                            context.LastResTeleCode = lastResponse.com.telegramCd;
                        }
                        
                    }
                    else
                    {
                        // A new context takes the request's session ID and has no stored
                        // telegrams; the other cases read lastRequest or lastResponse, so the run
                        // is expected to begin in the default case.
                        context = new BusinessContext(request.SessionId);
                    }

                    // ---------------------------------
                    // 電文送受信処理（送信・受信）
                    // ---------------------------------
                    EBServiceProxy service = new EBServiceProxy(context.SessionId);
                    while (context.IsContinuable)
                    {
                        switch (context.LastResTeleCode)
                        {
                            // Round trip 2 branches on the command. StopImmediatelyWhenResultGot
                            // returns Waiting without touching files or GrbData.
                            // ResumeAfterResultGot sends the end request and marks it final. Any
                            // other command saves the result, updates GrbData and returns Waiting,
                            // leaving the context at this code so that a later
                            // ResumeAfterResultGot call continues from here.
                            case "202211":
                                // ----------------------
                                // ファイル転送結果要求往復2
                                // ----------------------
                                if (request.RequestCommand == BizRequestCommand.StopImmediatelyWhenResultGot)
                                {
                                    // 結果取得後は電文送信せずに終了する
                                    bizResult = new ZenginBizResult(
                                            lastResponse.com.resultCd,
                                            lastResponse.com.comInfo,
                                            context.SessionId,
                                            "Waiting",
                                            context.IsTemporarySaved);
                                    context.IsContinuable = false;
                                }
                                else if (request.RequestCommand == BizRequestCommand.ResumeAfterResultGot)
                                {
                                    lastRequest = CreateEndRequest(lastRequest);
                                    service.Timeout = TIMEOUT_SECOND;

                                    // 同期状況参照（リクエスト処理）の設定
                                    context.IsFinalRequest = true;
                                }
                                else
                                {
                                    // A missing attachment is not an error here: the file step is
                                    // skipped and only GrbData is updated.
                                    if (0 < service.ResponseAttachments.Count)
                                    {
                                        System.IO.Stream attachmentStream = service.ResponseAttachments[0].Stream;

                                        ZenginAttachmentFileData receivedData = new ZenginAttachmentFileData(new System.IO.Stream[] { attachmentStream });

                                        ZenginAttachmentFileInfo fileInfo = new ZenginAttachmentFileInfo();
                                        // Services "Z510", "Z520", "Z610" and "Z611" save the file
                                        // as type "01030007"; all others save it as "01030004".
                                        if ("Z510".Equals(order.ServiceCd) ||
                                            "Z520".Equals(order.ServiceCd) ||
                                            "Z610".Equals(order.ServiceCd) ||
                                            "Z611".Equals(order.ServiceCd))
                                        {
                                            fileInfo.FileType = "01030007";
                                        }
                                        else
                                        {
                                            fileInfo.FileType = "01030004";
                                        }
                                        fileInfo.FileData = receivedData;
                                        fileInfo.RecordID = order.RecId;
                                        fileInfo.RecordCount = request.RecLength;
                                        fileInfo.ReceivedRecordSeparator = order.ReceiveRecordSeparater;
                                        fileInfo.ReceivedRecordEof = order.ReceiveFileEof;
                                        fileInfo.BlockData = grb;
                                        TemporaryManager.SaveToFile(fileInfo);
                                        context.IsTemporarySaved = true;
                                    }
                                    // 結果データファイルのBLOCK管理情報を設定する
                                    if (grb != null)
                                    {
                                        // 処理状況
                                        string resultMode = "54";

                                        // エラー有無
                                        string errorCd = "19";

                                        // 処理結果
                                        string exResultCd = "99";

                                        // The defaults "54", "19" and "99" stand unless a convert
                                        // call replaces them. For status "6" the center's code is
                                        // replaced by "16000008" and mapped as a client code, and
                                        // resultMode stays "56" because that call does not take
                                        // it.
                                        string orgCode = lastResponse.fileTransmitResult.orgResultCd;
                                        string orgMsg = lastResponse.fileTransmitResult.orgComInfo;

                                        if (RST_TRANSFER_NOT_STARTED.Equals(lastResponse.fileTransmitResult.status))
                                        {
                                            resultMode = "56";
                                            orgCode = "16000008";
                                            BlockDataUtilities.ConvertClientResultCd(orgCode, ref errorCd, ref exResultCd);
                                        }
                                        else
                                        {
                                            // Otherwise the center's code is mapped as is into all
                                            // three values, and for the success code "00000000"
                                            // the message is cleared so no text is stored.
                                            BlockDataUtilities.ConvertCenterResultCd(orgCode, ref resultMode, ref errorCd, ref exResultCd);
                                            if ("00000000".Equals(orgCode))
                                            {
                                                orgMsg = null;
                                            }
                                        }
                                        // Operation mode "0" is written together with the mapped
                                        // values and the center's code and message.
                                        SetGrbResult(grb, "0", resultMode, errorCd,
                                            exResultCd, orgCode, orgMsg);
                                    }
                                    bizResult = new ZenginBizResult(
                                            lastResponse.com.resultCd,
                                            lastResponse.com.comInfo,
                                            context.SessionId,
                                            "Waiting",
                                            context.IsTemporarySaved);
                                    context.IsContinuable = false;
                                }
                                break;

                            case "202200":
                                // ----------------------------
                                // ファイル転送結果通知往復2
                                // ----------------------------
                                context.IsFinalResponse = true;
                                
                                bizResult = new ZenginBizResult(
                                    lastResponse.com.resultCd,
                                    lastResponse.com.comInfo,
                                    context.SessionId,
                                    "NormalEnd",
                                    context.IsTemporarySaved);
                                context.IsContinuable = false;
                                break;

                            case "202210":
                                // ----------------------------
                                // データ送受信結果通知
                                // ----------------------------
                                context.IsFinalResponse = true;
                                // 結果データファイルのBLOCK管理情報を設定する
                                string operationMode;
                                string enResultCd;

                                switch (lastResponse.fileTransmitResult.status)
                                {
                                    case RST_WAITING_FOR_REQUEST:
                                    case RST_DEALING_WITH_BANK:
                                    case RST_RETURNING_RESULT:
                                        operationMode = "4";
                                        enResultCd = "16600006";
                                        break;
                                    case RST_TRANSFER_NOT_STARTED:
                                    default:
                                        operationMode = "0";
                                        enResultCd = "16600007";
                                        break;
                                }

                                if (grb != null)
                                {
                                    SetGrbResult(grb, operationMode, "54", "00", "00", null, null);
                                }
                                bizResult = new ZenginBizResult(
                                    enResultCd,
                                    null,
                                    context.SessionId,
                                    "NormalEnd",
                                    context.IsTemporarySaved);
                                context.IsContinuable = false;
                                break;
                            case "202290":
                                // --------------------------
                                // データ装置接続終了通知業務
                                // --------------------------
                                context.IsFinalResponse = true;
                                // IsFinalRequest, set when the end request was built in this or an
                                // earlier call, decides between NormalEnd with "00000000" and
                                // ErrorUncontinuable with the center's codes.
                                if (context.IsFinalRequest)
                                {
                                    bizResult = new ZenginBizResult(
                                        "00000000",
                                        null,
                                        context.SessionId,
                                        "NormalEnd",
                                        context.IsTemporarySaved);
                                }
                                else
                                {
                                    bizResult = new ZenginBizResult(
                                        lastResponse.com.resultCd,
                                        lastResponse.com.comInfo,
                                        context.SessionId,
                                        "ErrorUncontinuable",
                                        context.IsTemporarySaved);
                                }
                                context.IsContinuable = false;
                                break;
                            default:
                                // ----------------------
                                // ファイル転送結果要求往復1
                                // ----------------------
                                lastRequest = CreateStartRequest(properties, config, order, request.AcceptId);

                                // A Timer made only of spaces counts as blank. A non-numeric Timer
                                // throws FormatException, which ends up wrapped in
                                // FatalApplicationException unless the context ignores it. The
                                // timeout stays on the proxy until the end request replaces it.
                                if ((grb != null) && !(string.Empty.Equals(grb.Timer.Trim())))
                                {
                                    service.Timeout = int.Parse(grb.Timer) * 60 * 1000;
                                }
                                else
                                {
                                    service.Timeout = TIMEOUT_FIRST_DEFAULT;
                                }

                                break;
                        }

                        if (context.IsContinuable)
                        {
                            try
                            {
                                // Keeping the full response as well as its code lets a later call
                                // restore the exact point this run reached.
                                lastResponse = (FileTransmitResponse)service.GetResponse(lastRequest);

                                // return電文種別の取得
                                context.LastResTeleCode = lastResponse.com.telegramCd;

                                // return電文の取得
                                context.LastResponseTelegram = lastResponse;
                            }
                            finally
                            {
                                // 同期状況参照（リクエスト終了）の設定（メソッド終了は遅れるので先に終了にしておく。）
                                context.SetRequestStatus(service.IsConnected, service.SessionId, lastRequest);

                                // Runs even when the send throws, so the request status and the
                                // context stored under its session ID reflect the last attempt.
                                BusinessContext.AddToList(properties.Internal.CenterBusinessContext, context.SessionId, context);
                            }
                        }

                    }
                }
                catch (Exception ignorable)
                {
                    // An error the context chooses to ignore becomes a NormalEnd result with
                    // "00000000"; any other error is recorded on the context and rethrown to the
                    // outer handlers.
                    if (context != null && context.IsExceptionIgnored(ignorable))
                    {
                        bizResult = new ZenginBizResult(
                            "00000000",
                            null,
                            context.SessionId,
                            "NormalEnd",
                            context.IsTemporarySaved);
                    }
                    else
                    {
                        BusinessContext.SetProperties(context, ignorable);
                        throw ignorable;
                    }
                }
            }
            catch (IllegalResponseException iresEx)
            {
                // 不正なレスポンスが戻ってきた時
                throw iresEx;
            }
            catch (InternalFileAccessException ife)
            {
                // This and the other listed types pass through unchanged; any other exception type
                // is recorded on the context again and wrapped in FatalApplicationException.
                throw ife;
            }
            catch (ConnectionException cex)
            {
                throw cex;
            }
            catch (EBServiceProxyException spex)
            {
                // 通信エラー発生時
                throw spex;
            }
            catch (FatalApplicationException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                // それ以外のシステムエラー発生時
                FatalApplicationException ex = new FatalApplicationException(e);
                BusinessContext.SetProperties(context, ex);
                throw ex;
            }
            return bizResult;
        }

        /// <summary>
        /// Builds result start telegram "202110". bizID is mapped from "R" plus the service code,
        /// so "Z510" looks up "RZ510", and acceptID comes from the request. Mapping failures and
        /// any other failures are rethrown as FatalApplicationException.
        /// </summary>
        private FileTransmitRequest CreateStartRequest(Ebi.Properties properties,
                                                       ZenginConfigFileData config,
                                                       ZenginOrderFileData order,
                                                       string acceptId)
        {
            FileTransmitRequest request = new FileTransmitRequest();

            try
            {
                // --- com ---
                request.com = new Com();

                request.com.telegramCd = "202110";
                request.com.bizID = MappingService.GetProperty(MappingCategory.BizId, ("R" + order.ServiceCd)); //2015/03/05
                request.com.mode = properties.External.Mode;
                request.com.softwareID = properties.External.ClientVersion;
                request.com.contentCd = properties.External.ContentCd;

                // --- bizCom2 ---
                request.bizCom2 = new BizCom2();

                request.bizCom2.toTelNo = config.AccessPointTel;
                request.bizCom2.toAddress = DataUtilities.FormatIpAddressString(config.AccessPointAddress);
                request.bizCom2.acceptID = acceptId;
            }
            catch (MappingServiceException mse)
            {
                throw new FatalApplicationException(mse);
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }

            return request;
        }

        /// <summary>
        /// End telegram "202100" copies every field, acceptID included, from the previous request,
        /// so it needs a stored lastRequest.
        /// </summary>
        private FileTransmitRequest CreateEndRequest(FileTransmitRequest lastRequest)
        {
            FileTransmitRequest request = new FileTransmitRequest();

            // --- com ---
            request.com = new Com();

            request.com.telegramCd = "202100";
            request.com.bizID = lastRequest.com.bizID;
            request.com.mode = lastRequest.com.mode;
            request.com.softwareID = lastRequest.com.softwareID;
            request.com.contentCd = lastRequest.com.contentCd;

            // --- bizCom2 ---
            request.bizCom2 = new BizCom2();

            request.bizCom2.toTelNo = lastRequest.bizCom2.toTelNo;
            request.bizCom2.toAddress = lastRequest.bizCom2.toAddress;
            request.bizCom2.acceptID = lastRequest.bizCom2.acceptID;

            return request;
        }

        /// <summary>
        /// Writes the GRB result fields while its lock is held, passing null for the two values
        /// between errorCd and exResultCd; the finally calls Unlock even when a setter throws.
        /// </summary>
        private void SetGrbResult(GrbData grb, string operationMode,
                                               string statusMode,
                                               string errorCd,
                                               string exResultCd,
                                               string resultCd,
                                               string resultMsg)
        {
            try
            {
                grb.Lock();
                grb.SetResultValuesWithoutLock(operationMode, statusMode, errorCd, null, null, exResultCd);
                grb.ResultCd = resultCd;
                grb.ResultMessage = resultMsg;
            }
            finally
            {
                grb.Unlock();
            }
        }

    }
}
