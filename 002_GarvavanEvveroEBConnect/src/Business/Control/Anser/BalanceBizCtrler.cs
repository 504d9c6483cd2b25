/*
 * Runs an ANSER balance inquiry as a request/response loop against the EB service, driven by the
 * telegram code of the last response held in a BusinessContext. The context is looked up by
 * session id in the properties' CenterBusinessContext, or created, and is written back to that
 * list after every exchange, including a failed one. Each pass picks the next request from the
 * last code: the start request, or a check request after each data response, whose contents go to
 * the temporary file. A terminal code builds an AnserBizResult and ends the loop. Exceptions are
 * treated as a normal end, rethrown, or wrapped in FatalApplicationException.
 */
using System;
using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.WebReferences;

namespace Garvavan.Evvero.EBConnect.Business.Control.Anser
{

    /// <summary>
    /// 機能：　残高照会の業務ロジック制御クラス。
    /// </summary>
    internal class BalanceBizCtrler : IBizCtrler
    {

        /// <summary>
        /// 機能：　残高照会の業務ロジック制御処理。
        /// </summary>
        /// <param name="bizRequest">取引情報</param>
        /// <returns>取引結果</returns>
        public IBizResult Exec(IBizRequest bizRequest)
        {
            AnserBizResult bizResult = null;
            BalanceRequest request = null;
            BalanceResponse response = null;
            string anserInfo = null;
            // Blank default reason code. Only an abnormal-end response received before the final
            // request replaces it.
            string reasonCd = "   ";
            BusinessContext context = null;
            try
            {
                try
                {
                    // 入力パラメータ・プロパティ取得
                    AnserBizRequest anserBizRequest = (AnserBizRequest)bizRequest;
                    Garvavan.Evvero.EBConnect.Common.Properties properties = anserBizRequest.Properties;
                    Parameters parameters = anserBizRequest.Parameters;

                    // Reusing a stored context carries its last telegram code, flags and session
                    // into this call. Without one, a new context is created for the session id.
                    context = properties.Internal.CenterBusinessContext[properties.Internal.SessionId];

                    if (context != null)
                    {
                        context.InitializeSyncStatus();
                    }
                    else
                    {
                        context = new BusinessContext(properties.Internal.SessionId);
                    }

                    // EB通信制御インスタンスの宣言
                    EBServiceProxy proxy = new EBServiceProxy(context.SessionId);

                    // Each pass first decides from LastResTeleCode what to do, then sends one
                    // request. Terminal cases set IsContinuable to false, so the check after the
                    // switch leaves the loop before anything is sent.
                    while (context.IsContinuable)
                    {
                        switch (context.LastResTeleCode)
                        {
                            // 継続電文の場合
                            case "101211":
                                // 一時保存を行う
                                WriteTemporary(properties, request, response);
                                context.IsTemporarySaved = true;
                                // 中止要求がある場合はユーザ中止として処理を終了する
                                if (properties.Internal.CancelFlag == true)
                                {
                                    // On user cancel, the session id is written back to the
                                    // properties and the result gets result code 10000002 with
                                    // status UserCancel. The loop then ends without sending a
                                    // check request.
                                    properties.Internal.SessionId = context.SessionId;
                                    bizResult = new AnserBizResult("10000002", null,
                                        anserInfo, reasonCd, response.com.telegramCd,
                                        context.IsTemporarySaved, "UserCancel");
                                    context.IsContinuable = false;
                                    // This break leaves only the switch; the IsContinuable test
                                    // after the switch ends the loop.
                                    break;
                                }
                                // 確認要求を行うリクエストを作成
                                request = this.CreateCheckRequest(request);
                                break;
                            // 最終データ電文の場合
                            case "101210":
                                // 一時保存が行われたら、判定用のフラグを立てる
                                WriteTemporary(properties, request, response);
                                context.IsTemporarySaved = true;
                                // anserInfo is taken from the last-data response and reported in
                                // every later result of this call, unless an abnormal end before
                                // the final request replaces it.
                                anserInfo = response.bizCom1.anserInfo;
                                // 確認要求を行うリクエストを作成
                                request = this.CreateCheckRequest(request);
                                // Marks that the check request now being built follows the last
                                // data. An abnormal end that answers it is then reported with
                                // result code 00000000 and no message instead of the response's
                                // values.
                                context.IsFinalRequest = true;
                                break;
                            // 正常終了の場合
                            case "100200":
                                context.IsFinalResponse = true;
                                // 処理の終了
                                bizResult = new AnserBizResult(response.com.resultCd, response.com.comInfo,
                                    anserInfo, reasonCd, response.com.telegramCd,
                                    context.IsTemporarySaved, "NormalEnd");
                                context.IsContinuable = false;
                                break;
                            // 続行可能なエラー応答の場合
                            case "100291":
                                // A continuable error, like a user cancel, copies the session id
                                // into the properties and stops without setting IsFinalResponse.
                                properties.Internal.SessionId = context.SessionId;
                                bizResult = new AnserBizResult(response.com.resultCd, response.com.comInfo,
                                    anserInfo, reasonCd, response.com.telegramCd,
                                    context.IsTemporarySaved, "ErrorContinuable");
                                context.IsContinuable = false;
                                break;
                            // 異常終了した場合
                            case "100290":
                                context.IsFinalResponse = true;
                                // 処理の終了
                                string resultCd = "00000000";
                                string comInfo = null;
                                // Example: 100290 after 101210 keeps 00000000, a null message, the
                                // last-data anserInfo and the blank reason. A 100290 before any
                                // last data takes all four values from the response.
                                if (!context.IsFinalRequest)
                                {
                                    resultCd = response.com.resultCd;
                                    comInfo = response.com.comInfo;
                                    anserInfo = response.bizCom1.anserInfo;
                                    reasonCd = response.bizCom1.reasonCd;
                                }
                                bizResult = new AnserBizResult(resultCd, comInfo,
                                    anserInfo, reasonCd, response.com.telegramCd,
                                    context.IsTemporarySaved, "ErrorUncontinuable");
                                context.IsContinuable = false;
                                break;
                            // 最初の通信、またはそれ以外の電文の場合
                            default:
                                // Any code not listed above sends the start request built from the
                                // properties.
                                request = this.CreateStartRequest(properties); // 処理開始
                                break;
                        }

                        if (context.IsContinuable == false)
                        {
                            break;
                        }

                        // The finally block records the request status and stores the context in
                        // CenterBusinessContext even when GetResponse throws, so the list always
                        // holds the state of the last attempt.
                        try
                        {
                            // サーバに要求
                            response = (BalanceResponse)proxy.GetResponse(request);
                            // The response's telegram code becomes the switch value for the next
                            // pass.
                            context.LastResTeleCode = response.com.telegramCd;
                            context.LastResponseTelegram = response;
                        }
                        finally
                        {
                            context.SetRequestStatus(proxy.IsConnected, proxy.SessionId,
                                request);
                            BusinessContext.AddToList(properties.Internal.CenterBusinessContext,
                                context.SessionId, context);
                        }
                    }
                }
                catch (Exception e)
                {
                    // 無視可能な例外の場合は正常終了として扱う
                    if (context != null && context.IsExceptionIgnored(e))
                    {
                        // An exception that the context marks as ignorable ends the call as a
                        // normal end, with result code 00000000 and the context's last telegram
                        // code.
                        bizResult = new AnserBizResult("00000000", null,
                            anserInfo, reasonCd, context.LastResTeleCode,
                            context.IsTemporarySaved, "NormalEnd");
                    }
                    else
                    {
                        // Other exceptions are recorded on the context and rethrown. Known types
                        // pass through the outer handlers unchanged; anything else is wrapped
                        // below.
                        BusinessContext.SetProperties(context, e);
                        throw e;
                    }
                }
            } 
            // 不正応答の場合
            catch (IllegalResponseException e)
            {
                throw e;
            }
            // 内部ファイルアクセスに失敗の場合
            catch (InternalFileAccessException e)
            {
                throw e;
            }
            // 通信モジュールに失敗の場合
            catch (ConnectionException e)
            {
                throw e;
            }
            // EB通信の制御エラーの場合
            catch (EBServiceProxyException e)
            {
                throw e;
            }
            // 致命的な例外発生の場合
            catch (FatalApplicationException e)
            {
                throw e;
            }
            // 予想しない例外発生の場合
            catch (Exception e)
            {
                // Any exception of an unlisted type, including one rethrown from the inner
                // handler, is wrapped and recorded on the context again before being thrown.
                FatalApplicationException ex = 
                    new FatalApplicationException(e);
                BusinessContext.SetProperties(context, ex);
                throw ex;
            }
            return bizResult;
        }

        /// <summary>
        /// 機能：　開始要求情報（電文「101110」）を作成する処理。
        /// </summary>
        /// <param name="properties">プロパティ</param>
        /// <returns>残高照会の開始要求の電文</returns>
        private BalanceRequest CreateStartRequest(Garvavan.Evvero.EBConnect.Common.Properties properties)
        {

            // Builds the first telegram, 101110, from the properties: header fields, bank and
            // terminal data, and the account number and password. The business id is mapped from
            // the service code, and any failure, including a mapping error, becomes
            // FatalApplicationException.
            BalanceRequest request = new BalanceRequest();

            try
            {

                request.com = new Com();
                request.com.telegramCd = "101110";

                request.com.bizID = MappingService.GetProperty(MappingCategory.BizId,
                    properties.External.ServiceCd);

                request.com.mode = properties.External.Mode;
                request.com.softwareID = properties.External.ClientVersion;
                request.com.contentCd = properties.External.ContentCd;

                request.bizCom1 = new BizCom1();
                request.bizCom1.bankCd = properties.External.BankCd;
                request.bizCom1.termType = properties.External.TermType;
                request.bizCom1.areaNo = properties.Internal.AccessPointNo;

                request.balanceInput = new BalanceInput();
                request.balanceInput.accountNo = properties.Internal.CustomerCd;
                request.balanceInput.pwd = properties.External.Pwd;
            }
            catch (MappingServiceException e)
            {
                throw new FatalApplicationException(e);
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
            return request;
        }

        /// <summary>
        /// 機能：　確認要求情報（電文「101120」）を作成する処理。
        /// </summary>
        /// <param name="lastRequest">最終要求情報</param>
        /// <returns>残高照会の確認要求の電文</returns>
        private BalanceRequest CreateCheckRequest(BalanceRequest lastRequest)
        {
            // Copies only the header and bank fields of the previous request under code 101120 and
            // carries no balance input. Because each check request copies the one before, all its
            // values trace back to the start request. lastRequest must not be null.
            BalanceRequest request = new BalanceRequest();
            request.com = new Com();
            request.com.telegramCd = "101120";
            request.com.bizID = lastRequest.com.bizID;
            request.com.mode = lastRequest.com.mode;
            request.com.softwareID = lastRequest.com.softwareID;
            request.com.contentCd = lastRequest.com.contentCd;

            request.bizCom1 = new BizCom1();
            request.bizCom1.bankCd = lastRequest.bizCom1.bankCd;
            request.bizCom1.termType = lastRequest.bizCom1.termType;
            request.bizCom1.areaNo = lastRequest.bizCom1.areaNo;
            return request;
        }

        /// <summary>
        /// 機能：　一時ファイルの保存処理。
        /// </summary>
        /// <param name="properties">プロパティ</param>
        /// <param name="request">要求</param>
        /// <param name="response">応答</param>
        private void WriteTemporary(Garvavan.Evvero.EBConnect.Common.Properties properties, 
            BalanceRequest request, BalanceResponse response)
        {
            // Each call adds the number of records written to ReceivedRecord before saving.
            // CreateRecords always produces one record, so the count grows by one per call.
            BalanceFileData fileData = this.CreateFileData(properties, response);

            // ファイル情報の作成
            BalanceFileInfo info = new BalanceFileInfo();
            info.FileType = "01020001";
            info.FileData = fileData;
            info.Delimiter = properties.External.ItemDelimitter;
            info.DoubleQuotRequired = properties.External.DoubleQuotation;
            info.ItemNameRequired = properties.External.ItemTitle;
            info.ItemAttributeRequired = properties.External.ItemAttribute;
            info.ItemLengthRequired = properties.External.ItemLength;
            if ("K".Equals(properties.External.TermType))
            {
                // Only terminal type K selects Pattern1; other types leave the edit pattern at its
                // default.
                info.ItemEditPattern = ItemEditPattern.Pattern1;
            }

            // 取引中の場合
            if (!"101110".Equals(request.com.telegramCd))
            {
                // The first data response answers the start request 101110 and is saved with the
                // default file mode. Every later response answers a check request and sets mode 1.
                info.FileMode = 1;
            }

            // ファイル保存
            TemporaryManager.SaveToFile(info);
        }

        /// <summary>
        /// 機能：　ファイルデータを作成する処理。
        /// </summary>
        /// <param name="properties">プロパティ</param>
        /// <param name="response">応答</param>
        private BalanceFileData CreateFileData(Garvavan.Evvero.EBConnect.Common.Properties properties, 
            BalanceResponse response)
        {

            // レコード作成
            BalanceRecord[] record = this.CreateRecords(response);

            // 受取済件数を加算
            properties.External.ReceivedRecord += (short)record.Length;

            // データ作成
            BalanceFileData fileData = new BalanceFileData(record);
            return fileData;
        }

        /// <summary>
        /// 機能：　レコード情報を作成する処理。
        /// </summary>
        /// <param name="response">返信データ</param>
        private BalanceRecord[] CreateRecords(BalanceResponse response)
        {
            // Missing nowBalanceData, preBalanceData and preMonthBalanceData sections are replaced
            // by new empty objects, so the field reads below do not throw. The bizHeader1 and base
            // fields of response.balance are read directly.
            NowBalanceData nowBalanceData = null;
            if (response.balance.nowBalanceData != null)
            {
                nowBalanceData = response.balance.nowBalanceData;
            }
            else
            {
                nowBalanceData = new NowBalanceData();
            }

            PreBalanceData preBalanceData = null;
            if (response.balance.preBalanceData != null)
            {
                preBalanceData = response.balance.preBalanceData;
            }
            else
            {
                preBalanceData = new PreBalanceData();
            }

            PreMonthBalanceData preMonthBalanceData = null;
            if (response.balance.preMonthBalanceData != null)
            {
                preMonthBalanceData = response.balance.preMonthBalanceData;
            }
            else
            {
                preMonthBalanceData = new PreMonthBalanceData();
            }

            BalanceRecord record = new BalanceRecord
                ( "明細"
                , response.balance.bizHeader1.month
                , response.balance.bizHeader1.day
                , response.balance.bizHeader1.hour
                , response.balance.bizHeader1.minute
                , response.balance.bizHeader1.customerName
                , response.balance.bizHeader1.bankName
                , response.balance.bizHeader1.branchName
                , response.balance.bizHeader1.accountTitle
                , response.balance.bizHeader1.accountType
                , response.balance.bizHeader1.accountNo
                , response.balance.bizHeader1.accountSubNo
                , nowBalanceData.month
                , nowBalanceData.day
                , nowBalanceData.type
                , nowBalanceData.balance
                , nowBalanceData.solvency
                , nowBalanceData.check
                , nowBalanceData.otherCheck
                , preBalanceData.month
                , preBalanceData.day
                , preBalanceData.type
                , preBalanceData.balance
                , preMonthBalanceData.month
                , preMonthBalanceData.type
                , preMonthBalanceData.balance
                , response.balance.baseMonth
                , response.balance.baseDay
                , response.balance.baseHour
                , response.balance.baseMinute
                , response.balance.otherCheck
                , response.balance.finishing
                , response.balance.fund
                );

            // Each response yields exactly one record, labelled with the fixed type text passed
            // first to the constructor.
            BalanceRecord[] records = { record };
            return records;
        }

    }
}
