/*
 * Drives a Zengin file transfer that includes a transaction authentication step, as a loop of
 * request and response telegrams over one EBServiceProxy. Exec restores or creates a
 * ZenginBizContext, then on each pass switches on the telegram code of the last response, builds
 * the next request with the Create methods here or the base class, sends it and records the new
 * code, until a case clears IsContinuable or returns. After the second transfer round trip the run
 * can pause with a "Waiting" result, leaving a checkpoint and the context under its session ID. A
 * later call with ResumeAfterConfirm picks the run up at that same case.
 */
using System;
using System.IO;
using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.Business.Net.Message.Attachments;
using Garvavan.Evvero.EBConnect.Common;
using Ebi = Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.FileIO.Info.Zengin;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.WebReferences;

namespace Garvavan.Evvero.EBConnect.Business.Control.Zengin
{
    /**
     * クラス名: 全銀ファイル転送依頼認証局要求処理クラス
     * 
     * 機能:    全銀ファイル転送依頼認証局要求処理内でのビジネスロジック
     * 
     * 作成日: 2014/04/30
     * 
     * 変更履歴：
     * 対応バージョン 修正日              変更内容
     * 5.0.1.0       2014/04/30        新規作成
     * 
     * 非互換       2017/06/01        ・認証局要求状況通知（応答メッセージ）を受信するまで
     *                                 処理が戻らないように修正
     * 
     * 非互換       2018/12/24        ・認証局要求送信後にセッションIDを再採番して認証局要求状況通知を受信するように修正
     * 5.1.0        2019/03/28        ファイル転送依頼認証局要求処理の修正
     */
    class FileTranTrCertRequestBizCtrler : FileTranBaseBizCtrler, IBizCtrler
    {
        #region 定数宣言
        /// <summary>
        /// Set on the proxy before round trip 1 of the transfer request and before the result end
        /// request; every other step leaves the proxy timeout as it is.
        /// </summary>
        private const int TIMEOUT_SECOND = 60000;
        /// <summary>
        /// For this RecId, CreateStartRequest leaves recLength and block unset; any other RecId,
        /// for example "1", sends both.
        /// </summary>
        private const string ORD_REC_ID_VARIABLE = "0";
        /// <summary>
        /// Together with ORD_PROTOCOL_TYPE_CPU this decides whether fileInfo is sent: only when
        /// ProtocolType is "0" and the element at index 10 of order.FileName equals 0xF1.
        /// </summary>
        private const int ORD_FILENAME_TYPE_IDX = 10;
        private const byte ORD_FILENAME_TYPE_CHECK_BYTE = (byte)0xF1;
        private const string ORD_PROTOCOL_TYPE_CPU = "0";
        private const string CONTENT_TYPE_TEXT_PLANE = "text/plane";
        /// <summary>
        /// Number of leading characters cut from tcb.RecordCount to form recNum, so "0000001234"
        /// becomes "00001234".
        /// </summary>
        private const int REC_CNT_ST_IDX = 2;
        #endregion

        #region IBizCtrler の実装
        /** (非 Javadoc)
         * @see EBServices.BizManagement.Control.IBizManager#exec(Garvavan.Evvero.EBConnect.Business.BizRequest)
         */
        public IBizResult Exec(IBizRequest bizRequest)
        {
            // Runs the telegram loop for one call and returns the last bizResult a case assigned;
            // it stays null if the loop exits without any case assigning one, for example when the
            // context is not continuable to begin with.
            ZenginBizResult bizResult = null;
            FileTranBizRequest request = null;
            FileTransmitRequest lastRequest = null;
            FileTransmitResponse lastResponse = null;
            ZenginBizContext context = null;

            try
            {
                try
                {
                    // A request of any other type fails here with InvalidCastException, which then
                    // reaches the catch blocks below like any other error.
                    request = (FileTranBizRequest)bizRequest;

                    // All inputs are read from the request once; tcb is the block data that the
                    // base class helpers update during the loop and that is stored with saved
                    // files.
                    Ebi.Properties properties = request.Properties;
                    TcbData tcb = request.TcbData;
                    ZenginConfigFileData config = request.Config;
                    ZenginOrderFileData order = request.Order;
                    ZenginAttachmentFileData dataFile = request.DataFile;
                    Ebi.Parameters parameters = request.Parameters;
                    byte[] centerCd = request.CenterCd;

                    // *******************************************
                    // 業務の初期化処理
                    // *******************************************
                    ZenginBizContext bizContext = (ZenginBizContext)properties.Internal.CenterBusinessContext[properties.Internal.SessionId];
                    // A context stored by an earlier call under properties.Internal.SessionId is
                    // not reused as is: a new ZenginBizContext is built for the current tcb, and
                    // the session ID, last telegrams, last output file data and last client
                    // certificate serial number are copied into it, so the loop resumes where the
                    // earlier call stopped.
                    if (bizContext != null)
                    {
                        context = new ZenginBizContext(tcb);
                        context.SessionId = bizContext.SessionId;
                        context.LastRequestTelegram = bizContext.LastRequestTelegram;
                        context.LastResponseTelegram = bizContext.LastResponseTelegram;
                        context.LastOutputFileData = bizContext.LastOutputFileData;
                        context.LastClientCertSerialNo = bizContext.LastClientCertSerialNo; //2019/03/20

                        // 同期状況参照の初期化処理
                        context.InitializeSyncStatus();

                        lastRequest = (FileTransmitRequest)context.LastRequestTelegram;
                        lastResponse = (FileTransmitResponse)context.LastResponseTelegram;
                        // Seeding LastResTeleCode from the stored response is what routes the
                        // first pass; for a run paused by StopWhenConfirm the code is "201230", so
                        // the loop goes straight to the ResumeAfterConfirm branch instead of
                        // sending a new start request.
                        if (lastResponse != null)
                        {
                            context.LastResTeleCode = lastResponse.com.telegramCd;
                        }                    
                    }
                    else
                    {
                        // A new context has no stored telegrams; the cases other than default read
                        // lastRequest or lastResponse, which are still null, so the run is
                        // expected to begin in the default case.
                        context = new ZenginBizContext(tcb);
                    }
                    var requestCommand = request.RequestCommand;
                    // A zero command is replaced by StopWhenConfirm, so unless the caller says
                    // otherwise the run pauses after the second transfer round trip.
                    if (requestCommand == 0)
                    {
                        requestCommand = BizRequestCommand.StopWhenConfirm;
                    }

                    // 同期状況参照（リクエスト処理）の初期化処理
                    context.PresetStatusAction("2");

                    // *******************************************
                    // 電文送受信処理（送信・受信）
                    // *******************************************
                    EBServiceProxy service = new EBServiceProxy(context.SessionId);
                    // Each pass builds at most one request in the switch and sends it in the block
                    // below; a case that ends the run clears IsContinuable, so nothing is sent and
                    // the loop condition then stops the loop.
                    while (context.IsContinuable)
                    {
                        switch (context.LastResTeleCode) 
                        {
                            case "201210":
                                // ----------------------
                                // ファイル転送要求往復1
                                // ----------------------
                                context.PresetStatusCondition("52", "52");

                                // Round trip 1 reuses the com fields and addressing of the start
                                // request and takes the acceptID returned for it.
                                lastRequest = CreateTransferRequest(lastRequest, lastResponse);

                                // Only the first stream of the data file is attached; the finally
                                // disposes it even when building or adding the attachment throws.
                                var attachmentStream = dataFile.DataRecord[0];
                                try
                                {
                                    // 添付ファイルの設定
                                    Attachment attachment = new Attachment(attachmentStream);
                                    service.RequestAttachments.Add(attachment);
                                }
                                finally 
                                {
                                    if (attachmentStream != null)
                                        attachmentStream.Dispose();
                                }
                                service.Timeout = TIMEOUT_SECOND;
                                break;
                            case "201230":
                                // ----------------------
                                // ファイル転送要求往復2
                                // ----------------------
                                switch (requestCommand)
                                {
                                    // ResumeAfterConfirm continues a run paused by the branch
                                    // below. If parameters[1] is "1", the certificate request is
                                    // sent with parameters[2] as the transaction authentication
                                    // number. Any other value cancels the run: the checkpoint is
                                    // released, status "54" is set, and the result is "UserCancel"
                                    // with code "00000000".
                                    case BizRequestCommand.ResumeAfterConfirm:
                                        // ----------------------
                                        // ファイル転送要求認証局要求送信往復2
                                        // ----------------------
                                        if (!"1".Equals(parameters[1]))
                                        {
                                            try
                                            {
                                                // A failed release is swallowed so that the cancel
                                                // result is still returned.
                                                CheckPointZenginManager.ReleaseCheckPoint(order.BankCd, centerCd);
                                            }
                                            catch (Exception)
                                            {
                                                //チェックポイント解放失敗。
                                                //フォーマットチェック・フォーマット作成のみ実行だろうから、何もしない
                                            }
                                            context.PresetStatusCondition("54", "54");
                                            context.SetNextBlockStatus();
                                            bizResult = new ZenginBizResult(
                                                    "00000000",
                                                    null,
                                                    context.SessionId,
                                                    "UserCancel",
                                                    context.IsTemporarySaved);
                                            context.IsContinuable = false;
                                            // This break leaves only the inner switch; the outer
                                            // break then ends the case, and the cleared
                                            // IsContinuable ends the loop.
                                            break;
                                        }
                                        // 認証局要求送信
                                        lastRequest = CreateTransferTranCertRequest(lastRequest, lastResponse, parameters[2]);
                                        break;
                                    case BizRequestCommand.StopWhenConfirm:
                                    default:
                                        // 金融EDIシステムから指定されたデータを受け取り、トランザクション認証番号を取得し、
                                        // データ伝送結果照会を返して終了する
                                        properties.External.TrAuth2dCode = Convert.FromBase64String(lastResponse.transactionAuthInfo.trAuth2dCode);
                                        properties.Internal.SessionId = context.SessionId;
                                        context.LastRequestTelegram = lastRequest;
                                        context.LastResponseTelegram = lastResponse;
                                        properties.Internal.CenterCd = tcb.CenterCd;
                                        properties.Internal.OrderFileData = order;
                                        properties.Internal.ConfigFileData = config;
                                        // －チェックポイント情報の退避－
                                        CheckPointZenginRecord inRecord = new CheckPointZenginRecord(
                                                                                  order.BankCd,
                                                                                  tcb.CenterCd,
                                                                                  order.ServiceCd,
                                                                                  lastResponse.bizCom2.acceptID,
                                                                                  config.AccessPointTel,
                                                                                  config.AccessPointAddress,
                                                                                  order.RecId,
                                                                                  order.RecLength);
                                        // The checkpoint holds the bank, center and service codes,
                                        // the acceptID from this response, the access point and
                                        // the record layout; if EntryCheckPoint throws, bizResult
                                        // is never set to Waiting.
                                        CheckPointZenginFileData inFileData = new CheckPointZenginFileData(
                                                                                      new CheckPointZenginRecord[] { inRecord });
                                        CheckPointZenginManager.EntryCheckPoint(inFileData);

                                        // Waiting carries the center's result code and info from
                                        // this response together with the temporary save flag.
                                        bizResult = new ZenginBizResult(
                                                lastResponse.com.resultCd,
                                                lastResponse.com.comInfo,
                                                context.SessionId,
                                                "Waiting",
                                                context.IsTemporarySaved);
                                        context.IsContinuable = false;
                                        break;
                                }
                                break;
                            case "201220":
                                // ----------------------
                                // 認証局要求状況通知の受信
                                // ----------------------
                                // セッションIDを再採番する
                                service.SessionId = null;
                                // Clearing the session ID on both the proxy and the context keeps
                                // the old ID off the next exchange; the status notice is then
                                // requested with a result start request built by the base class.
                                context.SessionId = null;

                                lastRequest = CreateResultStartRequest(properties, config, order, lastRequest);
                                context.PresetStatusCondition("52", "53");
                                break;

                            case "202210":
                                // ----------------------
                                // データ送受信結果通知（処理継続中）
                                // ----------------------
                                SetTcbDataInfoUnContinuable(tcb, lastResponse);
                                DoInterval();
                                break;

                            case "202211":
                                // ----------------------
                                // データ送受信結果通知往復2
                                // ----------------------
                                properties.Internal.SessionId = context.SessionId;
                                // The tcb takes the continuable result from this response before
                                // the result code below is checked.
                                SetTcbDataInfoContinuable(tcb, lastResponse);

                                // Result codes "00000000" and "a0000001" both count as success.
                                // Any other code returns at once with "AbnormalEnd" and the
                                // center's code and info, sending nothing more and not storing the
                                // context again.
                                if ("00000000".Equals(lastResponse.fileTransmitResult.orgResultCd) ||
                                    "a0000001".Equals(lastResponse.fileTransmitResult.orgResultCd))
                                {
                                    // For service "Z611" a returned attachment is required. The
                                    // first one is saved as a temporary file, and IsTemporarySaved
                                    // is set, which later results report. A response with no
                                    // attachments throws NoAttachementException instead.
                                    if ("Z611".Equals(order.ServiceCd))
                                    {
                                        // 口座振替振込勘定系デジタル帳票データ提供応答業務は根拠データファイルを保存する
                                        if (0 < service.ResponseAttachments.Count)
                                        {
                                            System.IO.Stream receivedStream = service.ResponseAttachments[0].Stream;

                                            ZenginAttachmentFileData receivedData = new ZenginAttachmentFileData(new System.IO.Stream[] { receivedStream });

                                            TemporaryManager.SaveToFile(new ZenginAttachmentFileInfo
                                                                       {
                                                                           FileType = "01030007",
                                                                           FileData = receivedData,
                                                                           RecordID = order.RecId,
                                                                           RecordCount = request.RecLength,
                                                                           BlockData = tcb
                                                                       });
                                            context.IsTemporarySaved = true;
                                        }
                                        else
                                        {
                                            throw new NoAttachementException(service.SessionId);
                                        }
                                    }
                                    // A failed checkpoint release is swallowed so that the run can
                                    // still send the end request.
                                    try
                                    {
                                        CheckPointZenginManager.ReleaseCheckPoint(order.BankCd, centerCd);
                                    }
                                    catch (Exception)
                                    {
                                        // チェックポイント解放失敗。
                                        // WFで再開する電文系の処理だろうから、何もしない
                                    }
                                    // The end request is the last one sent; IsFinalRequest makes
                                    // the connection end notice that follows count as NormalEnd
                                    // instead of ErrorUncontinuable.
                                    lastRequest = CreateResultEndRequest(lastRequest);

                                    service.Timeout = TIMEOUT_SECOND;

                                    // 同期状況参照（リクエスト処理）の設定
                                    context.PresetStatusCondition("54", "54");
                                    context.IsFinalRequest = true;
                                }
                                else
                                {
                                    bizResult = new ZenginBizResult(
                                            lastResponse.fileTransmitResult.orgResultCd,
                                            lastResponse.fileTransmitResult.orgComInfo,
                                            context.SessionId,
                                            "AbnormalEnd");
                                    return bizResult;
                                }
                                break;

                            case "202200":
                                // ----------------------
                                // ファイル転送結果通知往復2
                                // ----------------------
                                context.IsFinalResponse = true;
                                // The transfer result notice ends the run normally with the
                                // center's result code and info.
                                bizResult = new ZenginBizResult(
                                    lastResponse.com.resultCd,
                                    lastResponse.com.comInfo,
                                    context.SessionId,
                                    "NormalEnd",
                                    context.IsTemporarySaved);
                                context.IsContinuable = false;
                                break;
                            case "201290":
                            case "202290":
                                // --------------------------
                                // データ装置接続終了通知業務
                                // --------------------------
                                context.IsFinalResponse = true;
                                // In this class IsFinalRequest is set true only in the success
                                // branch of "202211", so an end notice after any other step is
                                // reported as ErrorUncontinuable with the center's codes.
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
                            case "201291":
                                // --------------------------
                                // 認証局要求応答
                                // --------------------------
                                properties.External.TrAuth2dCode = Convert.FromBase64String(lastResponse.transactionAuthInfo.trAuth2dCode);
                                bizResult = new ZenginBizResult(
                                        lastResponse.com.resultCd,
                                        lastResponse.com.comInfo,
                                        context.SessionId,
                                        "ErrorContinuable",
                                        context.IsTemporarySaved);
                                context.IsContinuable = false;
                                break;

                            default:
                                // Start request for a new exchange, with status condition "51"
                                // preset before it is sent.
                                lastRequest = CreateStartRequest(properties, tcb, config, order, request.RecLength);

                                // 同期状況参照の設定
                                context.PresetStatusCondition("51", "51");
                                break;
                        }

                        if (context.IsContinuable)
                        {
                            // The status is marked as in-block before the send and as next-block
                            // only after a response has been parsed; a failed send skips
                            // SetNextBlockStatus.
                            try
                            {
                                // 同期状況参照（ブロック内処理中）の設定
                                context.SetCurrentBlockStatus();
                                // The reply is cast to FileTransmitResponse, and its telegram code
                                // picks the case on the next pass.
                                lastResponse = (FileTransmitResponse)service.GetResponse(lastRequest);

                                // return電文種別の取得
                                context.LastResTeleCode = lastResponse.com.telegramCd;

                                // 同期状況参照（ブロック終了）の設定
                                context.SetNextBlockStatus();
                            }
                            finally
                            {
                                // 同期状況参照（リクエスト終了）の設定（メソッド終了は遅れるので先に終了にしておく。）
                                context.SetRequestStatus(service.IsConnected, service.SessionId, lastRequest);

                                // Runs even when the send throws, so the request status and the
                                // context stored under its session ID reflect the last attempt,
                                // which is what a later call restores from.
                                BusinessContext.AddToList(properties.Internal.CenterBusinessContext, context.SessionId, context);
                            }
                        }
                    }
                }
                catch (Exception ignorable)
                {
                    // An error the context chooses to ignore becomes a NormalEnd result with code
                    // "00000000"; any other error is recorded on the context by SetProperties and
                    // rethrown to the outer handlers.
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
            catch (NoAttachementException nothing)
            {
                // The listed exception types pass through unchanged; any other type is recorded on
                // the context again and wrapped in FatalApplicationException by the last catch.
                throw nothing;
            }
            catch (IllegalResponseException iresEx)
            {
                // 不正なレスポンスが戻ってきた時
                throw iresEx;
            }
            catch (CheckPointEntryException cpee)
            {
                // チェックポイント情報退避エラー時
                throw cpee;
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
            catch (InternalFileAccessException ice)
            {
                // 中間ファイルの操作エラー
                throw ice;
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
        /// Builds start telegram "201110" from scratch. bizID is looked up through MappingService
        /// by the order's service code. Mode, client version and content code come from the
        /// external properties, the access point comes from config, and the transfer details come
        /// from tcb and order. Any exception, including an index or substring error on short input,
        /// is rethrown as FatalApplicationException.
        /// </summary>
        private FileTransmitRequest CreateStartRequest(Ebi.Properties properties,
                                                       TcbData tcb,
                                                       ZenginConfigFileData config,
                                                       ZenginOrderFileData order,
                                                       string recLength)
        {
            FileTransmitRequest request = new FileTransmitRequest();

            try
            {
                // --- com ---
                request.com = new Com();

                request.com.telegramCd = "201110";
                request.com.bizID = MappingService.GetProperty(MappingCategory.BizId, order.ServiceCd);
                request.com.mode = properties.External.Mode;
                request.com.softwareID = properties.External.ClientVersion;
                request.com.contentCd = properties.External.ContentCd;

                // --- bizCom2 ---
                request.bizCom2 = new BizCom2();

                request.bizCom2.toTelNo = config.AccessPointTel;
                request.bizCom2.toAddress = DataUtilities.FormatIpAddressString(config.AccessPointAddress);

                // --- fileTransmitInput ---
                request.fileTransmitInput = new FileTransmitInput();

                request.fileTransmitInput.centerCd = tcb.CenterCd;
                request.fileTransmitInput.toCenterCd = tcb.ToCenterCd;
                request.fileTransmitInput.pwd = tcb.TransmissionPwd;
                request.fileTransmitInput.fileName = order.FileName;
                request.fileTransmitInput.fileKey = tcb.FileAccessKey;

                request.fileTransmitInput.recID = order.RecId;
                if (!ORD_REC_ID_VARIABLE.Equals(order.RecId))
                {
                    request.fileTransmitInput.recLength = recLength;
                    request.fileTransmitInput.block = order.Block;
                }
                // A RecordCount shorter than two characters throws ArgumentOutOfRangeException
                // here, which the catch below wraps.
                request.fileTransmitInput.recNum = tcb.RecordCount.Substring(REC_CNT_ST_IDX);

                request.fileTransmitInput.blockLength = order.BlockLength;
                request.fileTransmitInput.compressID = order.CompressId;
                
                request.fileTransmitInput.protocolType = order.ProtocolType;
                // Because && stops at the first false test, order.FileName is read at index 10
                // only when ProtocolType is "0"; a shorter FileName then throws, and the catch
                // wraps the error.
                if (ORD_PROTOCOL_TYPE_CPU.Equals(order.ProtocolType) &&
                    ORD_FILENAME_TYPE_CHECK_BYTE == order.FileName[ORD_FILENAME_TYPE_IDX])
                {
                    request.fileTransmitInput.fileInfo = order.FileInfo;
                }
                request.fileTransmitInput.commitType = order.CommitType;
                request.fileTransmitInput.retryType = order.RetryType;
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
        /// ファイル転送要求往復1。
        /// </summary>
        /// <remarks>
        /// 業務固有のみインターネットEDIと差異があるが
        /// ファイル転送要求に必要な情報はリクエスト電文に出揃うので
        /// 外部インターフェースからエンキューするレイヤーで不足するグループ
        /// は次の処理で補完かける。
        /// </remarks>
        /// <param name="lastRequest"></param>
        /// <param name="lastResponse"></param>
        /// <returns></returns>
        private FileTransmitRequest CreateTransferRequest(FileTransmitRequest lastRequest,
                                                          FileTransmitResponse lastResponse)
        {
            // Both arguments must be non-null: com fields and addressing come from the previous
            // request, acceptID comes from the previous response, and no fileTransmitInput is sent
            // in this round trip.
            FileTransmitRequest request = new FileTransmitRequest();

            // --- com ---
            request.com = new Com();

            request.com.telegramCd = "201120";
            request.com.bizID = lastRequest.com.bizID;
            request.com.mode = lastRequest.com.mode;
            request.com.softwareID = lastRequest.com.softwareID;
            request.com.contentCd = lastRequest.com.contentCd;

            // --- bizCom2 ---
            request.bizCom2 = new BizCom2();

            request.bizCom2.toTelNo = lastRequest.bizCom2.toTelNo;
            request.bizCom2.toAddress = lastRequest.bizCom2.toAddress;
            request.bizCom2.acceptID = lastResponse.bizCom2.acceptID;

            return request;
        }

        /// <summary>
        /// ファイル転送要求往復2　認証局要求送信
        /// </summary>
        /// <param name="lastRequest"></param>
        /// <param name="lastResponse"></param>
        /// <returns></returns>
        private FileTransmitRequest CreateTransferTranCertRequest(FileTransmitRequest lastRequest,
                                                                  FileTransmitResponse lastResponse,
                                                                  string trAuthNumber)
        {
            // Built like the round 1 request, but with telegram code "201130" and a
            // transactionAuthInfo holding the number that Exec passes from parameters[2]; the
            // number is sent as given, even when null.
            FileTransmitRequest request = new FileTransmitRequest();

            // --- com ---
            request.com = new Com();

            request.com.telegramCd = "201130";
            request.com.bizID = lastRequest.com.bizID;
            request.com.mode = lastRequest.com.mode;
            request.com.softwareID = lastRequest.com.softwareID;
            request.com.contentCd = lastRequest.com.contentCd;

            // --- bizCom2 ---
            request.bizCom2 = new BizCom2();

            request.bizCom2.toTelNo = lastRequest.bizCom2.toTelNo;
            request.bizCom2.toAddress = lastRequest.bizCom2.toAddress;
            request.bizCom2.acceptID = lastResponse.bizCom2.acceptID;

            // --- transactionAuthInfo ---
            request.transactionAuthInfo = new TransactionAuthInfo();
            request.transactionAuthInfo.trAuthNumber = trAuthNumber;
            return request;
        }
        #endregion
    }
}
