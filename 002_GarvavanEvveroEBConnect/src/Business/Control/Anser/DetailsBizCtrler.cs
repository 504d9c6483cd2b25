/*
 * Runs one account-details exchange with a remote service, saves the details it receives to a
 * temporary file, and returns the outcome as an AnserBizResult. Exec keeps a BusinessContext for
 * each session ID in properties.Internal.CenterBusinessContext and loops, sending one request
 * telegram per pass. The telegram code of the previous response picks the next step: send a start
 * request, save data and send a check request, or build a result and stop. Before a check request
 * is built, WriteTemporary runs CreateFileData and the record builders, which turn the received
 * rows, totals and remarks into DetailsRecord rows. Every row carries account header fields held
 * in currentBizHeader, and that field lasts across responses for as long as this instance lives.
 * Known exception types pass through unchanged; any other failure is wrapped in
 * FatalApplicationException.
 */
using System;
using System.Collections;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.Business.Control.Anser
{
    /// <summary>
    /// 明細ビジネスコントローラ
    /// </summary>
    internal class DetailsBizCtrler : IBizCtrler
    {
        #region private consts

        /// <summary>
        /// パラメータインデックス：月
        /// </summary>
        private const int PARAM_IDX_MONTH = 1;

        /// <summary>
        /// パラメータインデックス：日
        /// </summary>
        private const int PARAM_IDX_DAY = 2;
        /// <summary>
        /// パラメータインデックス：年月日範囲（編集後の配列の開始インデックス）
        /// </summary>
        private const int PARAM_IDX_MONTH_DAY_HT = 1;
        /// <summary>
        /// パラメータインデックス：開始取引No
        /// </summary>
        private const int PARAM_IDX_FROM_TRADE = 1;
        /// <summary>
        /// パラメータインデックス：終了取引No
        /// </summary>
        private const int PARAM_IDX_TO_TRADE = 2;

        /// <summary>
        /// パラメータインデックス：取引No範囲（編集後の配列の開始インデックス）
        /// </summary>
        private const int PARAM_IDX_TRADE_HT = 1;

        /// <summary>
        /// パラメータインデックス：開始取引No（磁気）
        /// </summary>
        private const int PARAM_IDX_FROM_TRADE_SC_ACT_DATE = 3;
        /// <summary>
        /// パラメータインデックス：終了取引No（磁気）
        /// </summary>
        private const int PARAM_IDX_TO_TRADE_SC_ACT_DATE = 4;
        /// <summary>
        /// パラメータインデックス：取引No範囲（編集後の配列の開始インデックス）
        /// </summary>
        private const int PARAM_IDX_TRADE_SC_ACT_DATE_HT = 2;
        /// <summary>
        /// パラメータインデックス：同社発行月
        /// </summary>
        private const int PARAM_IDX_TO_MONTH = 3;
        /// <summary>
        /// パラメータインデックス：同社発行日
        /// </summary>
        private const int PARAM_IDX_TO_DAY = 4;

        /// <summary>
        /// 年月日の長さ
        /// </summary>
        private const int MONTH_DAY_LENGTH = 2;

        /// <summary>
        /// 開始年月日範囲の月の開始インデックス
        /// </summary>
        private const int START_IDX_MONTH_HT = 0;

        /// <summary>
        /// 開始年月日範囲の開始日の開始インデックス
        /// </summary>
        private const int START_IDX_DAY_HT = 2;

        /// <summary>
        /// 0を意味する文字
        /// </summary>
        private const char PADDING_CAHR_ZERO = '0';

        /// <summary>
        /// 取引No長さ
        /// </summary>
        private const int TRADE_NO_LENGTH = 3;

        /// <summary>
        /// 開始取引No範囲の開始取引Noの開始インデックス
        /// </summary>
        private const int START_IDX_FROM_TRADE_NO_HT = 0;

        /// <summary>
        /// 終了取引No範囲の終了取引Noの開始インデックス
        /// </summary>
        private const int START_IDX_TO_TRADE_NO_HT = 3;

        /// <summary>
        /// 取引種類：入金
        /// </summary>
        private const string TRADE_NAME_DEPOSIT = "入金";

        /// <summary>
        /// 取引種類：取立
        /// </summary>
        private const string TRADE_NAME_POSTING = "取立";

        /// <summary>
        /// 取引種類：出金
        /// </summary>
        private const string TRADE_NAME_WITHDRAWAL = "出金";

        /// <summary>
        /// 取引種類：引落し
        /// </summary>
        private const string TRADE_NAME_DIRECT = "引落し";

        /// <summary>
        /// 取引種類：残高
        /// </summary>
        private const string TRADE_NAME_BALANCE = "残高";

        /// <summary>
        /// 取引種類：振込
        /// </summary>
        private const string TRADE_NAME_TOTAL_AMOUNT = "振込";
        /// <summary>
        /// 取引種類：取立入金
        /// </summary>
        private const string TRADE_NAME_POSTING_DEPOSIT = "取立入金";
        /// <summary>
        /// 取引種類：振込入金
        /// </summary>
        private const string TRADE_NAME_TOTAL_AMOUNT_DEPOSIT = "振込入金";
        #endregion

        #region private members

        /// <summary>
        /// 現在ビジネスヘッダ
        /// </summary>
        private WebReferences.BizHeader1 currentBizHeader;
        #endregion

        #region IBizCtrler メンバ

        /// <summary>
        /// ビジネスコントローラー処理メソッド
        /// </summary>
        /// <param name="bizRequest">ビジネスリクエストデータ</param>
        /// <returns>ビジネスレスポンスデータ</returns>
        public IBizResult Exec(IBizRequest bizRequest)
        {
            // Stays null unless a terminal response code or an ignored exception builds a result,
            // so a loop that never runs makes Exec return null.
            AnserBizResult resInfo = null;
            WebReferences.DetailsRequest request = null;
            WebReferences.DetailsResponse response = null;
            string anserInfo = null;
            // Three spaces is the reason code reported in every result except a 100290 error that
            // arrives before the final request, which replaces it with the service's reasonCd.
            string reasonCode = "   ";
            BusinessContext businessCtx = null;

            try
            {
                try
                {
                    // A request of any other type throws InvalidCastException here while
                    // businessCtx is still null; the outer System.Exception handler then wraps it
                    // as fatal.
                    AnserBizRequest req = (AnserBizRequest)bizRequest;
                    EBConnect.Common.Properties properties = req.Properties;
                    EBConnect.Common.Parameters parameters = req.Parameters;
                    // The context is looked up by session ID, so a later Exec call for the same
                    // session picks up the state stored by AddToList at the end of each pass.
                    businessCtx = properties.Internal.CenterBusinessContext[properties.Internal.SessionId];
                    if (businessCtx != null)
                    {
                        // A stored context is reused and only its sync status is reset, so it
                        // keeps what earlier calls recorded.
                        businessCtx.InitializeSyncStatus();
                    }
                    else
                    {
                        // With no stored context, a new one starts with no last response code, so
                        // the first pass sends a start request.
                        businessCtx = new BusinessContext(properties.Internal.SessionId);
                    }
                    // The proxy is bound to the context's session ID. After each send, its
                    // connection state and session ID are copied back into the context.
                    Net.EBServiceProxy proxy = new Net.EBServiceProxy(businessCtx.SessionId);

                    // Each pass sends one request and records the reply. A branch that builds a
                    // result sets IsContinuable to false, which ends the loop through the check
                    // after the switch.
                    while (businessCtx.IsContinuable)
                    {
                        // A null last response code marks the first pass for this context; every
                        // later pass branches on the code of the reply just received.
                        if (businessCtx.LastResTeleCode != null) //初回ではない
                        {
                            switch (businessCtx.LastResTeleCode)
                            {
                                // The reply asks for confirmation input. Its details are saved
                                // before anything else, so the temporary file is complete even if
                                // the user cancels.
                                case "102211": //確認情報入力（要保存）
                                    WriteTemporary(properties, request, response);  //一時ファイルの保存
                                    businessCtx.IsTemporarySaved = true;
                                    // On cancel, the result is the fixed code 10000002 with reason
                                    // UserCancel. The session ID is written back so the caller can
                                    // refer to this exchange.
                                    if (properties.Internal.CancelFlag)  //キャンセルフラグ in_trueだったら、中断処理をする
                                    {
                                        properties.Internal.SessionId = businessCtx.SessionId; //セッションIDをプロパティにセットする
                                        resInfo = new AnserBizResult("10000002"
                                                                   , null
                                                                   , anserInfo
                                                                   , reasonCode
                                                                   , response.com.telegramCd
                                                                   , businessCtx.IsTemporarySaved
                                                                   , "UserCancel");
                                        businessCtx.IsContinuable = false;
                                        // This break leaves only the switch; the IsContinuable
                                        // check below is what stops the loop before another
                                        // request is sent.
                                        break;
                                    }
                                    // The check request copies the header fields of the request
                                    // just sent, so request must already hold the previous
                                    // telegram here.
                                    request = CreateCheckRequest(request);
                                    break;
                                case "102210": //確認要求
                                    // Same save-and-check path as 102211, but with no cancel
                                    // point. The service's anserInfo is kept for the final result.
                                    WriteTemporary(properties, request, response);  //一時ファイルの保存
                                    businessCtx.IsTemporarySaved = true;
                                    anserInfo = response.bizCom1.anserInfo;
                                    request = CreateCheckRequest(request);
                                    // Marks the coming check request as the last one. A 100290
                                    // error after this point is then reported as a normal result
                                    // code, as handled below.
                                    businessCtx.IsFinalRequest = true;
                                    break;
                                // Normal end: the result takes the response's own result code and
                                // common info and closes the loop. The save and check steps done
                                // on earlier passes have already put the data in the temporary
                                // file.
                                case "100200":  //正常終了（最終電文受信中）
                                    businessCtx.IsFinalResponse = true;
                                    resInfo = new AnserBizResult(response.com.resultCd
                                                               , response.com.comInfo
                                                               , anserInfo
                                                               , reasonCode
                                                               , response.com.telegramCd
                                                               , businessCtx.IsTemporarySaved
                                                               , "NormalEnd");
                                    businessCtx.IsContinuable = false;
                                    break;
                                case "100291":  //処理続行可能エラー
                                    // A continuable error writes the session ID back and stops
                                    // without marking the final response, so the context stays
                                    // open for a later call.
                                    properties.Internal.SessionId = businessCtx.SessionId;
                                    resInfo = new AnserBizResult(response.com.resultCd
                                                               , response.com.comInfo
                                                               , anserInfo
                                                               , reasonCode
                                                               , response.com.telegramCd
                                                               , businessCtx.IsTemporarySaved
                                                               , "ErrorContinuable");
                                    businessCtx.IsContinuable = false;
                                    break;
                                case "100290":  //処理続行不能エラー
                                    businessCtx.IsFinalResponse = true;
                                    string resultCode = "00000000";
                                    string comInfo = null;
                                    // Before the final request, the error's own codes and info are
                                    // reported. After it, for example after a 102210 reply, the
                                    // defaults stay in place: result 00000000, null comInfo, the
                                    // anserInfo saved earlier and the three-space reason code.
                                    if (!businessCtx.IsFinalRequest)
                                    {
                                        resultCode = response.com.resultCd;
                                        comInfo = response.com.comInfo;
                                        anserInfo = response.bizCom1.anserInfo;
                                        reasonCode = response.bizCom1.reasonCd;
                                    }
                                    resInfo = new AnserBizResult(resultCode
                                                               , comInfo
                                                               , anserInfo
                                                               , reasonCode
                                                               , response.com.telegramCd
                                                               , businessCtx.IsTemporarySaved
                                                               , "ErrorUncontinuable");
                                    businessCtx.IsContinuable = false;
                                    break;
                                default:
                                    // An unrecognised response code starts the exchange over with
                                    // a fresh start request instead of failing.
                                    request = CreateStartRequest(properties, parameters); ///開始要求の電文
                                    break;
                            }
                        }
                        else  //通信リクエストが初回だった場合
                        {
                            // First pass: build the start request from the caller's properties and
                            // parameters.
                            request = CreateStartRequest(properties, parameters); ///開始要求の電文
                        }

                        // Stops before sending once a terminal branch has built the result, so no
                        // extra telegram goes out after the exchange ends.
                        if (!businessCtx.IsContinuable)
                        {
                            break;
                        }

                        try
                        {
                            // The reply is cast to DetailsResponse. A reply of another type raises
                            // InvalidCastException, which is rethrown and then wrapped as fatal
                            // unless IsExceptionIgnored accepts it.
                            response = (WebReferences.DetailsResponse)proxy.GetResponse(request);
                            // The code saved here drives the switch on the next pass and is
                            // carried by the stored context into later Exec calls.
                            businessCtx.LastResTeleCode = response.com.telegramCd;
                            businessCtx.LastResponseTelegram = response;
                        }
                        finally
                        {
                            // Runs even when the send throws, so the context always records the
                            // request attempted and the proxy's connection state, and is stored
                            // again under its session ID.
                            businessCtx.SetRequestStatus(proxy.IsConnected, proxy.SessionId, request);
                            BusinessContext.AddToList(properties.Internal.CenterBusinessContext, businessCtx.SessionId, businessCtx);
                        }
                    } //while
                    
                }
                catch (System.Exception ex)
                {
                    // An exception the context chooses to ignore becomes a normal-end result with
                    // code 00000000 and the last telegram code received.
                    if (businessCtx != null && businessCtx.IsExceptionIgnored(ex))
                    {
                        resInfo = new AnserBizResult("00000000"
                                                        , null
                                                        , anserInfo
                                                        , reasonCode
                                                        , businessCtx.LastResTeleCode
                                                        , businessCtx.IsTemporarySaved
                                                        , "NormalEnd");
                    }
                    else
                    {
                        // Before the rethrow, the exception is recorded in the context, which may
                        // still be null if the failure came before the context was set.
                        BusinessContext.SetProperties(businessCtx, ex);
                        throw;
                    }
                }
            }
            catch (Net.IllegalResponseException)
            {
                // These known exception types are rethrown as they are, so callers can tell them
                // apart; the last handler catches only what is left.
                throw;
            }
            catch (IOManagement.InternalFileAccessException)
            {
                throw;
            }
            catch (Net.ConnectionException)
            {
                throw;
            }
            catch (Net.EBServiceProxyException)
            {
                throw;
            }
            catch (FatalApplicationException)
            {
                throw;
            }
            catch (System.Exception ex)
            {
                // Any other exception, including one rethrown from the inner handler, is wrapped,
                // recorded in the context and thrown as fatal.
                FatalApplicationException fatalEx = new FatalApplicationException(ex);
                BusinessContext.SetProperties(businessCtx, fatalEx);
                throw fatalEx;
            }
        
            // Reached only after the loop has ended without an exception escaping, or after an
            // ignored exception.
            return resInfo;
        }
        #endregion

        #region private methods
        /// <summary>
        /// 開始要求電文を作成する
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        private WebReferences.DetailsRequest CreateStartRequest(EBConnect.Common.Properties properties, EBConnect.Common.Parameters parameters)
        {
            WebReferences.DetailsRequest request = new WebReferences.DetailsRequest();
            try
            {
                request.com = new WebReferences.Com();
                // Telegram code 102110 marks a start request. WriteTemporary compares against this
                // code to tell the first save from later ones.
                request.com.telegramCd = "102110";
                // The business ID is mapped from the service code. A mapping failure surfaces as
                // FatalApplicationException through the handlers below.
                request.com.bizID = Services.MappingService.GetProperty(Services.MappingCategory.BizId, properties.External.ServiceCd);
                request.com.mode = properties.External.Mode;
                request.com.softwareID = properties.External.ClientVersion;
                request.com.contentCd = properties.External.ContentCd;
                request.bizCom1 = new WebReferences.BizCom1();
                request.bizCom1.bankCd = properties.External.BankCd;
                request.bizCom1.termType = properties.External.TermType;
                request.bizCom1.areaNo = properties.Internal.AccessPointNo;
                request.detailsInput = new WebReferences.DetailsInput();
                request.detailsInput.accountNo = properties.Internal.CustomerCd;
                request.detailsInput.pwd = properties.External.Pwd;

                // This first switch fills the month and day range. The second switch below fills
                // the trade-number range, and service codes 3700-3900 pass through both.
                switch (properties.External.ServiceCd)
                {
                    case "2700":
                    case "2800":
                    case "2900":
                    case "3700":
                    case "3800":
                    case "3900":
                        // Term types P and Q pass month and day as separate parameters at indexes
                        // 1 and 2. Each goes through GetLeftPaddedString with length 2 and pad
                        // char '0'.
                        if ("P".Equals(properties.External.TermType) || "Q".Equals(properties.External.TermType))
                        {
                            request.detailsInput.month = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_MONTH], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                            request.detailsInput.day = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_DAY], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                        }
                        else  if ("K".Equals(properties.External.TermType))
                        {
                            // Term type K passes one combined string at index 1: characters 0-1
                            // are the month and 2-3 are the day, so "0315" gives month "03" and
                            // day "15". A value shorter than four characters throws, and the
                            // exception is rethrown as fatal.
                            request.detailsInput.month = parameters[PARAM_IDX_MONTH_DAY_HT].Substring(START_IDX_MONTH_HT, MONTH_DAY_LENGTH);
                            request.detailsInput.day = parameters[PARAM_IDX_MONTH_DAY_HT].Substring(START_IDX_DAY_HT, MONTH_DAY_LENGTH);
                        }
                        break;
                    // Service 4700 reads a start month and day at indexes 1-2 and an end month and
                    // day at indexes 3-4, whatever the term type.
                    case "4700":
                        request.detailsInput.month = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_MONTH], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                        request.detailsInput.day = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_DAY], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                        request.detailsInput.toMonth = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_TO_MONTH], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                        request.detailsInput.toDay = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_TO_DAY], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                        break;
                    // Other service codes send no date fields, and term types other than P, Q or K
                    // leave them unset as well.
                    default: ;
                        break;
                }
               switch (properties.External.ServiceCd)
                {
                    case "3100":
                    case "3200":
                    case "3300":
                    case "3400":
                    case "3500":
                    case "3600":
                    case "4100":
                    case "4200":
                    case "4300":
                    case "5100":
                    case "5200":
                    case "5300":
                        // P and Q take the from and to trade numbers unchanged from indexes 1 and
                        // 2. K takes one string at index 1 and cuts it into two three-character
                        // parts: "001120" gives "001" and "120".
                        if ("P".Equals(properties.External.TermType) || "Q".Equals(properties.External.TermType))
                        {
                            request.detailsInput.fromTradeNo = parameters[PARAM_IDX_FROM_TRADE];
                            request.detailsInput.toTradeNo = parameters[PARAM_IDX_TO_TRADE];
                        }
                        else  if ("K".Equals(properties.External.TermType))
                        {
                            request.detailsInput.fromTradeNo = parameters[PARAM_IDX_TRADE_HT].Substring(START_IDX_FROM_TRADE_NO_HT, TRADE_NO_LENGTH);
                            request.detailsInput.toTradeNo = parameters[PARAM_IDX_TRADE_HT].Substring(START_IDX_TO_TRADE_NO_HT, TRADE_NO_LENGTH);
                        }
                        break;
                    // These services already used the first parameters for month and day, so the
                    // trade numbers sit after them: indexes 3 and 4 for P and Q, and the combined
                    // string at index 2 for K.
                    case "3700":
                    case "3800":
                    case "3900":
                        if ("P".Equals(properties.External.TermType) || "Q".Equals(properties.External.TermType))
                        {
                            request.detailsInput.fromTradeNo = parameters[PARAM_IDX_FROM_TRADE_SC_ACT_DATE];
                            request.detailsInput.toTradeNo = parameters[PARAM_IDX_TO_TRADE_SC_ACT_DATE];
                        }
                        else  if ("K".Equals(properties.External.TermType))
                        {
                            request.detailsInput.fromTradeNo = parameters[PARAM_IDX_TRADE_SC_ACT_DATE_HT].Substring(START_IDX_FROM_TRADE_NO_HT, TRADE_NO_LENGTH);
                            request.detailsInput.toTradeNo = parameters[PARAM_IDX_TRADE_SC_ACT_DATE_HT].Substring(START_IDX_TO_TRADE_NO_HT, TRADE_NO_LENGTH);
                        }
                        break;
                }
            }
            catch (Services.MappingServiceException ex)
            {
                // Every failure, whether a mapping lookup or a bad or short parameter, reaches
                // Exec as FatalApplicationException.
                throw new FatalApplicationException(ex);
            }
            catch (System.Exception ex)
            {
                throw new FatalApplicationException(ex);
            }

            return request;
        }

        /// <summary>
        /// 確認要求電文を作成する
        /// </summary>
        /// <param name="lastRequest"></param>
        /// <returns></returns>
        private WebReferences.DetailsRequest CreateCheckRequest(WebReferences.DetailsRequest lastRequest)
        {
            // The check request carries only the common and business header parts. No detailsInput
            // is sent, so account number and password appear only in the start request.
            WebReferences.DetailsRequest request = new WebReferences.DetailsRequest();
            request.com = new WebReferences.Com();
            // Telegram code 102120 identifies a check request. Since each check request copies
            // from the one before it, the header values of the start request pass down the whole
            // chain.
            request.com.telegramCd = "102120";
            request.com.bizID = lastRequest.com.bizID;
            request.com.mode = lastRequest.com.mode;
            request.com.softwareID = lastRequest.com.softwareID;
            request.com.contentCd = lastRequest.com.contentCd;
            request.bizCom1 = new WebReferences.BizCom1();
            request.bizCom1.bankCd = lastRequest.bizCom1.bankCd;
            request.bizCom1.termType = lastRequest.bizCom1.termType;
            request.bizCom1.areaNo = lastRequest.bizCom1.areaNo;

            return request;
        }

        /// <summary>
        /// 一時ファイルの保存
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="request"></param>
        /// <param name="response"></param>
        private void WriteTemporary(
            EBConnect.Common.Properties properties,
            WebReferences.DetailsRequest request,
            WebReferences.DetailsResponse response)
        {
            // The records are built from this response. The request is used only to tell whether
            // this is the first save of the exchange.
            FileIO.Data.Anser.DetailsFileData fileData = CreateFileData(properties, response);
            var fileInfo = new FileIO.Info.Anser.DetailsFileInfo();
            // The file type code and the output options below (delimiter, quoting, item names,
            // attributes, lengths) come unchanged from the caller's external properties.
            fileInfo.FileType = "01020002";
            fileInfo.FileData = fileData;
            fileInfo.Delimiter = properties.External.ItemDelimitter;
            fileInfo.DoubleQuotRequired = properties.External.DoubleQuotation;
            fileInfo.ItemNameRequired = properties.External.ItemTitle;
            fileInfo.ItemAttributeRequired = properties.External.ItemAttribute;
            fileInfo.ItemLengthRequired = properties.External.ItemLength;

            // Term type K switches the item edit pattern to Pattern1; other term types keep the
            // default of DetailsFileInfo.
            if ("K".Equals(properties.External.TermType))
            {
                fileInfo.ItemEditPattern = FileIO.ItemEditPattern.Pattern1;
            }
            // When the request just answered was not the start request, the save uses FileMode 1;
            // the first save after a start request keeps the default mode.
            if (!"102110".Equals(request.com.telegramCd))
            {
                fileInfo.FileMode = 1;
            }
            IOManagement.TemporaryManager.SaveToFile(fileInfo);
        }

        /// <summary>
        /// ファイルデータを作成する
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        private FileIO.Data.Anser.DetailsFileData CreateFileData(
            EBConnect.Common.Properties properties,
            WebReferences.DetailsResponse response)
        {
            // The cached header is replaced when the response carries one or when none is cached
            // yet. Otherwise the last header is reused, so later pages without a header still
            // carry the account fields.
            if (response.details.bizHeader1 != null || currentBizHeader == null)
            {
                currentBizHeader = new WebReferences.BizHeader1();
                if (response.details.bizHeader1 != null)
                {
                    // A header without a month or day takes that value from the common part of the
                    // response; each of the two fields falls back separately.
                    if (response.details.bizHeader1.month != null)  //月が取れなかった場合、ヘッダの月を使用
                    {
                        currentBizHeader.month = response.details.bizHeader1.month;
                    }
                    else
                    {
                        currentBizHeader.month = response.com.month;
                    }
                    if (response.details.bizHeader1.day != null)    //日が取れなかった場合、ヘッダの日を使用
                    {
                        currentBizHeader.day = response.details.bizHeader1.day;
                    }
                    else
                    {
                        currentBizHeader.day = response.com.day;
                    }
                    // Time, names and account fields are copied as received, nulls included; only
                    // month and day have a fallback.
                    currentBizHeader.hour = response.details.bizHeader1.hour;
                    currentBizHeader.minute = response.details.bizHeader1.minute;
                    currentBizHeader.customerName = response.details.bizHeader1.customerName;
                    currentBizHeader.bankName = response.details.bizHeader1.bankName;
                    currentBizHeader.branchName = response.details.bizHeader1.branchName;
                    currentBizHeader.accountTitle = response.details.bizHeader1.accountTitle;
                    currentBizHeader.accountType = response.details.bizHeader1.accountType;
                    currentBizHeader.accountNo = response.details.bizHeader1.accountNo;
                    currentBizHeader.accountSubNo = response.details.bizHeader1.accountSubNo;
                }
                else
                {
                    // With no header at all, only month and day are set from the common part, and
                    // every other header field of the records stays null.
                    currentBizHeader.month = response.com.month;
                    currentBizHeader.day = response.com.day;
                }
            }
            // The records use the cached header rather than the response's own, which keeps the
            // header values of earlier responses on rows from pages that lack one.
            FileIO.Data.Anser.DetailsRecord[] records = CreateDetailsRecords(properties, currentBizHeader, response);
            FileIO.Data.Anser.DetailsFileData fileData = new FileIO.Data.Anser.DetailsFileData(records);

            return fileData;
        }


        /// <summary>
        /// 明細リストを作成する
        /// </summary>
        /// <param name="properties"></param>
        /// <param name="bizHeader"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        private FileIO.Data.Anser.DetailsRecord[] CreateDetailsRecords(
            EBConnect.Common.Properties properties,
            WebReferences.BizHeader1 bizHeader,
            WebReferences.DetailsResponse response)
        {
            // Records are always ordered as data rows, then total rows, then the first, second and
            // third remarks; each group appears only when the response carries it.
            var records = new ArrayList();
            if (response.details.detailsData != null)
            {
                FileIO.Data.Anser.DetailsRecord[] dataRecords = CreateDetailsDataRecord(bizHeader, response);
                // Only data rows add to the received count, and total and remark rows do not. For
                // example, a count of 5 with 12 new rows becomes 17, and the sum is stored as a
                // short.
                properties.External.ReceivedRecord = (short)(properties.External.ReceivedRecord + dataRecords.Length);
                records.AddRange(dataRecords);
            }

            if (response.details.detailsTotal != null)
            {
                records.AddRange(
                    CreateDetailsTotalRecord(bizHeader, response.details.detailsTotal));
            }

            if (response.details.remark1 != null)
            {
                records.Add(
                    CreateRemarkDetailsRecord(bizHeader, response.details.remark1));
            }

            if (response.details.remark2 != null)
            {
                records.Add(
                    CreateRemarkDetailsRecord(bizHeader, response.details.remark2));
            }

            if (response.details.remark3 != null)
            {
                records.Add(
                    CreateRemarkDetailsRecord(bizHeader, response.details.remark3));
            }
            // An empty array is returned when the response has no data, totals or remarks.
            return (FileIO.Data.Anser.DetailsRecord[])records.ToArray(typeof(FileIO.Data.Anser.DetailsRecord));
        }

        /// <summary>
        /// 明細データ部リストを作成する
        /// </summary>
        /// <param name="bizHeader"></param>
        /// <param name="response"></param>
        /// <returns></returns>
        private FileIO.Data.Anser.DetailsRecord[] CreateDetailsDataRecord(WebReferences.BizHeader1 bizHeader, WebReferences.DetailsResponse response)
        {
            var records = new ArrayList();
            WebReferences.DetailsData[] details = response.details.detailsData;
            // Each array entry yields exactly one record, so the length added to ReceivedRecord
            // matches the number of entries sent.
            foreach (WebReferences.DetailsData detail in details)
            {
                WebReferences.DetailsData detailsData = null;
                // A null entry is replaced by an empty DetailsData, giving a row with null detail
                // fields instead of a skipped or failing one.
                if (detail != null)
                {
                    detailsData = detail;
                }
                else
                {
                    detailsData = new WebReferences.DetailsData();
                }

                string summary = detailsData.summary;

                // The honorific 様 is appended only for term type K: transfer rows need samaFlag
                // "0" and collection rows need samaFlag "2". For example, summary "ヤマダ" on a 振込
                // row with flag "0" becomes "ヤマダ様".
                if ("K".Equals(response.bizCom1.termType))
                {
                    if (TRADE_NAME_TOTAL_AMOUNT.Equals(detailsData.tradeName) ||
                        TRADE_NAME_TOTAL_AMOUNT_DEPOSIT.Equals(detailsData.tradeName))
                    {
                        // When summary is null, string concatenation in C# gives just "様".
                        if("0".Equals(detailsData.samaFlag))
                        {
                            summary += "様";
                        }
                    }
                    if (TRADE_NAME_POSTING.Equals(detailsData.tradeName) ||
                        TRADE_NAME_POSTING_DEPOSIT.Equals(detailsData.tradeName))
                    {
                        if ("2".Equals(detailsData.samaFlag))
                        {
                            summary += "様";
                        }
                    }
                }

                // A data row is kind "明細". The last two arguments, left null here, are the slots
                // that remark rows use for the remark and total rows use for the count.
                FileIO.Data.Anser.DetailsRecord record = new EBConnect.FileIO.Data.Anser.DetailsRecord("明細"
                    , bizHeader.month, bizHeader.day, bizHeader.hour, bizHeader.minute
                    , bizHeader.customerName, bizHeader.bankName, bizHeader.branchName, bizHeader.accountTitle, bizHeader.accountType, bizHeader.accountNo
                    , detailsData.resendFlag, detailsData.tradeName, detailsData.tradeNo, detailsData.condition, detailsData.handleMonth, detailsData.handleDay, detailsData.baseMonth, detailsData.baseDay
                    , detailsData.amount, detailsData.checkType, summary, detailsData.postingNum, detailsData.postingNo
                    , detailsData.consumerNo, detailsData.bankName, detailsData.branchName, detailsData.msg, null, null);

                records.Add(record);
            }
            return (FileIO.Data.Anser.DetailsRecord[])records.ToArray(typeof(FileIO.Data.Anser.DetailsRecord));
        }

        /// <summary>
        /// 合計項目レコードリストを作成する
        /// </summary>
        /// <param name="bizHeader"></param>
        /// <param name="detailsTotal"></param>
        /// <returns></returns>
        private FileIO.Data.Anser.DetailsRecord[] CreateDetailsTotalRecord(WebReferences.BizHeader1 bizHeader, WebReferences.DetailsTotal detailsTotal)
        {
            // One total row is built for each amount that is present, in a fixed order: deposit,
            // collection, withdrawal, debit, balance, transfer. A row is added when its amount is
            // set, even if its count is null.
            var records = new ArrayList();
            if (detailsTotal.depositTotalAmount != null)
            {
                FileIO.Data.Anser.DetailsRecord depositRecord = CreateTotalDetailsRecord(bizHeader, TRADE_NAME_DEPOSIT, detailsTotal.depositTotalAmount, detailsTotal.depositTotalNum);
                records.Add(depositRecord);
            }
            if (detailsTotal.postingTotalAmount != null)
            {
                FileIO.Data.Anser.DetailsRecord postingRecord = CreateTotalDetailsRecord(bizHeader, TRADE_NAME_POSTING, detailsTotal.postingTotalAmount, detailsTotal.postingTotalNum);
                records.Add(postingRecord);
            }
            if (detailsTotal.withdrawalTotalAmount != null)
            {
                FileIO.Data.Anser.DetailsRecord withdrawalRecord = CreateTotalDetailsRecord(bizHeader, TRADE_NAME_WITHDRAWAL, detailsTotal.withdrawalTotalAmount, detailsTotal.withdrawalTotalNum);
                records.Add(withdrawalRecord);
            }
            if (detailsTotal.directTotalAmount != null)
            {
                FileIO.Data.Anser.DetailsRecord directRecord = CreateTotalDetailsRecord(bizHeader, TRADE_NAME_DIRECT, detailsTotal.directTotalAmount, detailsTotal.directTotalNum);
                records.Add(directRecord);
            }
            // The balance row has no count and passes null in the count slot.
            if (detailsTotal.balance != null)
            {
                FileIO.Data.Anser.DetailsRecord balanceRecord = CreateTotalDetailsRecord(bizHeader, TRADE_NAME_BALANCE, detailsTotal.balance, null);
                records.Add(balanceRecord);
            }
            if (detailsTotal.transferTotalAmount != null)
            {
                FileIO.Data.Anser.DetailsRecord totalAmountRecord = CreateTotalDetailsRecord(bizHeader, TRADE_NAME_TOTAL_AMOUNT, detailsTotal.transferTotalAmount, detailsTotal.transferTotalNum);
                records.Add(totalAmountRecord);
            }
            return (FileIO.Data.Anser.DetailsRecord[])records.ToArray(typeof(FileIO.Data.Anser.DetailsRecord));
        }

        /// <summary>
        /// 合計項目レコードを作成する
        /// </summary>
        /// <param name="bizHeader"></param>
        /// <param name="tradeName"></param>
        /// <param name="amount"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        private FileIO.Data.Anser.DetailsRecord CreateTotalDetailsRecord(WebReferences.BizHeader1 bizHeader, string tradeName, string amount, string num)
        {
            // Kind "合計" rows carry the trade name, the amount and, in the last slot, the count;
            // all per-transaction fields are null.
            FileIO.Data.Anser.DetailsRecord record = new EBConnect.FileIO.Data.Anser.DetailsRecord("合計"
                         , bizHeader.month, bizHeader.day, bizHeader.hour, bizHeader.minute
                         , bizHeader.customerName, bizHeader.bankName, bizHeader.branchName, bizHeader.accountTitle, bizHeader.accountType, bizHeader.accountNo
                         , null, tradeName, null, null, null, null, null, null
                         , amount, null, null, null, null, null, null, null, null, null, num);

            return record;
        }

        /// <summary>
        /// 備考項目レコードを作成する
        /// </summary>
        /// <param name="bizHeader"></param>
        /// <param name="remark"></param>
        /// <returns></returns>
        private FileIO.Data.Anser.DetailsRecord CreateRemarkDetailsRecord(WebReferences.BizHeader1 bizHeader, string remark)
        {
            // Kind "備考" rows carry only the header fields and the remark text in the
            // second-to-last slot.
            FileIO.Data.Anser.DetailsRecord tradeRecord = new EBConnect.FileIO.Data.Anser.DetailsRecord("備考"
                     , bizHeader.month, bizHeader.day, bizHeader.hour, bizHeader.minute
                     , bizHeader.customerName, bizHeader.bankName, bizHeader.branchName, bizHeader.accountTitle, bizHeader.accountType, bizHeader.accountNo
                     , null, null, null, null, null, null, null, null
                     , null, null, null, null, null, null, null, null, null, remark, null);

            return tradeRecord;
        }
        #endregion
    }
}
