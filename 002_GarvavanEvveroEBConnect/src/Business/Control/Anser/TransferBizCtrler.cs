/*
 * Drives one transfer session with the center through EBServiceProxy. Its progress is kept in a
 * BusinessContext stored under the session id, so a later Exec call can resume it. Exec loops on
 * the last response telegram code. Other codes send a start request (103110) built from the
 * service code and positional parameters. A 103210 confirmation is either saved as a checkpoint
 * plus a temporary 01021003 file and returned as Waiting, or answered with an execute request
 * (103120) when resuming. A 103220 result is written as a 01020003 file and followed by a check
 * request (103130); the 1002xx codes end the loop with a normal or error result.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.WebReferences;

namespace Garvavan.Evvero.EBConnect.Business.Control.Anser {
    // **********************************************
    // * サービス名：
    // * 　振込
    // * サービス概要：
    // * 　無支店同名指定口座振込を実施します。
    // ************************************************
    internal class TransferBizCtrler : IBizCtrler {
        /// <summary>
        /// Positions in Parameters for the transfer password: 2 for most services, 3 for P/Q
        /// cancellation (7900), 2 for K cancellation, and 6 for 8600. CreateExecuteRequest reuses
        /// indices 2 and 3 for the confirmation and approval passwords. None of the constants in
        /// this class is 0, so the first parameter is never read here.
        /// </summary>
        private const int PARAM_IDX_TRAN_PWD = 2;
        private const int PARAM_IDX_TRAN_PWD_CANCEL = 3;
        private const int PARAM_IDX_TRAN_PWD_CANCEL_HT = 2;
        private const int PARAM_IDX_TRAN_PWD_EVERY_TIME = 6;

        /// <summary>
        /// Acceptance number for cancellation: P/Q terminals send parameters 1 and 2 joined
        /// together, while K terminals send parameter 1 whole.
        /// </summary>
        private const int PARAM_IDX_ACCEPT_NO_DATE_CANCEL = 1;
        private const int PARAM_IDX_ACCEPT_NO_FROM_CANCEL = 2;
        private const int PARAM_IDX_ACCEPT_NO_CANCEL_HT = 1;

        /// <summary>
        /// Destination number for 7100, 7400, 7500, 7600, 7700 and 7800.
        /// </summary>
        private const int PARAM_IDX_TO_NO = 1;

        /// <summary>
        /// Only 8600 names the destination field by field (bank, branch, account type, account
        /// number, name at 1 to 5). This shifts its password, amount, date and message indices past
        /// them.
        /// </summary>
        private const int PARAM_IDX_TO_BANK_CODE_EVERYTIME = 1;
        private const int PARAM_IDX_TO_BRANCH_CODE_EVERYTIME = 2;
        private const int PARAM_IDX_TO_ACCOUNT_TYPE_EVERYTIME = 3;
        private const int PARAM_IDX_TO_ACCOUNT_NO_EVERYTIME = 4;
        private const int PARAM_IDX_TO_NAME_EVERYTIME = 5;

        /// <summary>
        /// Index 3 is read for the amount by 7100, 7500, 7600 and 7800, and 8600 reads it from 7.
        /// 7400 and 7700 take it from PARAM_IDX_PARAMETER_05 (4) instead.
        /// </summary>
        private const int PARAM_IDX_AMOUNT = 3;
        private const int PARAM_IDX_AMOUNT_EVERYTIME = 7;

        /// <summary>
        /// Date for 7600: P/Q terminals pass month and day separately at 4 and 5, and K terminals
        /// pass one four-character month-day value at 4.
        /// </summary>
        private const int PARAM_IDX_MONTH_DATE = 4;
        private const int PARAM_IDX_DAY_DATE = 5;
        private const int PARAM_IDX_MONTH_DAY_DATE_HT = 4;

        /// <summary>
        /// The same split for 8600: month 8 and day 9 on P/Q, and a combined month-day at 8 on K.
        /// </summary>
        private const int PARAM_IDX_MONTH_EVERYTIME = 8;
        private const int PARAM_IDX_DAY_EVERYTIME = 9;
        private const int PARAM_IDX_MONTH_DAY_EVERYTIME_HT = 8;

        /// <summary>
        /// The message index follows the fields before it: 4 for 7100, 6 (P/Q) or 5 (K) for 7600,
        /// and 10 (P/Q) or 9 (K) for 8600.
        /// </summary>
        private const int PARAM_IDX_MSG_NODATE = 4;
        private const int PARAM_IDX_MSG_DATE = 6;
        private const int PARAM_IDX_MSG_DATE_HT = 5;
        private const int PARAM_IDX_MSG_EVERYTIME = 10;
        private const int PARAM_IDX_MSG_EVERYTIME_HT = 9;

        /// <summary>
        /// Generic positions used by the 7400, 7500, 7700 and 7800 body builders and by
        /// CreateExecuteRequest. Each value is one less than the number in its name, so
        /// PARAMETER_05 reads index 4. They overlap the named constants above: PARAMETER_04 and
        /// PARAM_IDX_AMOUNT are both 3.
        /// </summary>
        private const int PARAM_IDX_PARAMETER_02 = 1;
        private const int PARAM_IDX_PARAMETER_03 = 2;
        private const int PARAM_IDX_PARAMETER_04 = 3;
        private const int PARAM_IDX_PARAMETER_05 = 4;
        private const int PARAM_IDX_PARAMETER_06 = 5;
        private const int PARAM_IDX_PARAMETER_07 = 6;
        private const int PARAM_IDX_PARAMETER_08 = 7;

        /// <summary>
        /// Every amount goes through GetLeftPaddedString with length 11 and the character '0'
        /// before it is placed in the telegram.
        /// </summary>
        private const char PADDING_CAHR_ZERO = '0';
        private const int AMOUNT_LENGTH = 11;

        /// <summary>
        /// K terminals supply month and day as one value checked for exactly four characters (4 is
        /// passed as both bounds). The month is characters 0-1 and the day is characters 2-3, so
        /// "0315" gives month "03" and day "15".
        /// </summary>
        private const int REQUIRE_LENGTH_MONTH_DAY_HT = 4;
        private const int MONTH_DAY_LENGTH = 2;
        private const int START_IDX_MONTH_HT = 0;
        private const int START_IDX_DAY_HT = 2;

        /// <summary>
        /// Runs or resumes the exchange for the session named in the request's internal properties.
        /// Returns the AnserBizResult set by whichever response case ended the loop. The request
        /// must be an AnserBizRequest; any other type fails the cast and surfaces as
        /// FatalApplicationException. bizResult is returned null only if the loop body never runs.
        /// </summary>
        public IBizResult Exec(IBizRequest bizRequest) {
            AnserBizResult bizResult = null;
            TransferRequest request = null;
            TransferResponse response = null;
            string anserInfo = null;
            // The reason code starts as three spaces. It is replaced from the response only in the
            // 100290 case, before the final check request has been sent.
            string reasonCd = "   ";
            BusinessContext context = null;

            try {
                try {
                    AnserBizRequest requestContent = (AnserBizRequest)bizRequest;
                    Properties properties = requestContent.Properties;
                    Parameters parameters = requestContent.Parameters;
                    // A context saved by an earlier call carries the last request, response and
                    // output file. That is what lets a Waiting result be resumed by a later call
                    // with ResumeAfterConfirm.
                    context = properties.Internal.CenterBusinessContext[properties.Internal.SessionId];
                    if (context != null) {
                        context.InitializeSyncStatus();
                        // The restored response code picks the switch case below. The restored
                        // request serves as the header template for the execute and check
                        // telegrams.
                        request = (TransferRequest)context.LastRequestTelegram;
                        response = (TransferResponse)context.LastResponseTelegram;
                        if (response != null) {
                            context.LastResTeleCode = response.com.telegramCd;
                        }
                    } else {
                        context = new BusinessContext(properties.Internal.SessionId);
                    }

                    BizRequestCommand requestCommand = requestContent.RequestCommand;
                    // An unset command is treated as StopWhenConfirm. By default, a 103210
                    // confirmation is therefore saved and returned as Waiting rather than
                    // executed.
                    if (requestCommand == default(BizRequestCommand)) {
                        requestCommand = BizRequestCommand.StopWhenConfirm;
                    }

                    EBServiceProxy proxy = new EBServiceProxy(context.SessionId);
                    // Each pass either builds the next request or records a final result. When a
                    // case leaves IsContinuable set, the request is sent below and the new
                    // response code drives the next pass.
                    while (context.IsContinuable) {
                        switch (context.LastResTeleCode) {
                            // 103210 is the confirmation response. With ResumeAfterConfirm, the
                            // execute request is built and sent. Otherwise the confirmation is
                            // stored and returned, and the loop stops.
                            case "103210":
                                if (requestCommand == BizRequestCommand.ResumeAfterConfirm) {
                                    // Both the restored request (for headers) and the restored
                                    // response (for approvalPwdFlag and the 2D code) must be
                                    // present here.
                                    request = CreateExecuteRequest(request, response, parameters, properties.External.ServiceCd);
                                    break;
                                }

                                // A checkpoint holding the acceptance number is registered before
                                // the confirmation is returned; only the 100200 case releases it.
                                CreateCheckPointData(properties, response);
                                FundTransferFileData fileData = CreateInterfaceFileData(properties, response);
                                // The confirmation file is kept on disk as type 01021003 and also
                                // in the context. The 100291 and 100292 cases rewrite it later
                                // from LastOutputFileData, without a new confirmation response.
                                WriteTemporary(properties, "01021003", fileData);
                                context.IsTemporarySaved = true;
                                // Copies the context's session id back into the properties, which
                                // is the key the next call uses to look the context up.
                                properties.Internal.SessionId = context.SessionId;
                                context.LastOutputFileData = fileData;
                                properties.External.AccountChange = response.com.comInfo;
                                // The destination change and guidance come from the confirmation
                                // section, while the account change comes from the common info.
                                properties.External.ToAccountChange = response.transferConfirm.toAccountChange;
                                properties.External.Guidance2 = response.transferConfirm.guidance;
                                // Only service 8600 gets the 2D code, decoded from Base64 into
                                // bytes. A malformed string throws FormatException, which then
                                // goes through the exception handling below.
                                if ("8600".Equals(properties.External.ServiceCd) &&
                                    !string.IsNullOrEmpty(response.transferConfirm.trAuth2dCode)) {
                                    properties.External.TrAuth2dCode = Convert.FromBase64String(response.transferConfirm.trAuth2dCode);
                                }

                                // The Waiting result has no common info, and anserInfo is still
                                // null because no 103220 has been handled in this call.
                                bizResult = new AnserBizResult(response.com.resultCd, null, anserInfo,
                                    reasonCd, response.com.telegramCd, context.IsTemporarySaved, "Waiting");
                                // Saving the response lets the resuming call re-enter this same
                                // case, since LastResTeleCode is taken from it on entry.
                                context.LastResponseTelegram = response;
                                context.IsContinuable = false;
                                break;
                            // 103220 is the execution result. The result file is written as type
                            // 01020003 and a check request follows. IsFinalRequest marks that the
                            // next response answers that check, which matters in the 100290 case.
                            case "103220":
                                FundTransferFileData resultFileData = CreateResultFileData(response);
                                WriteTemporary(properties, "01020003", resultFileData);
                                context.IsTemporarySaved = true;
                                // The anserInfo captured here is carried into the result of the
                                // response that answers the check.
                                anserInfo = response.bizCom1.anserInfo;
                                properties.External.Guidance1 = response.transfer.guidance1;
                                properties.External.Guidance2 = response.transfer.guidance2;

                                // The check request copies its headers from the execute request
                                // just sent.
                                request = CreateCheckRequest(request);
                                context.IsFinalRequest = true;
                                break;
                            // 100200 ends normally. Releasing the checkpoint is best effort: any
                            // exception from ReleaseCheckPoint is swallowed, so the NormalEnd
                            // result is still returned.
                            case "100200":
                                context.IsFinalResponse = true;
                                try {
                                    CheckPointAnserManager.ReleaseCheckPoint(properties.External.BankCd,
                                        properties.Internal.NoType, properties.Internal.CustomerCd);
                                }
                                catch {
                                }

                                bizResult = new AnserBizResult(response.com.resultCd, response.com.comInfo, anserInfo,
                                    reasonCd, response.com.telegramCd, context.IsTemporarySaved, "NormalEnd");
                                context.IsContinuable = false;
                                break;
                            // 100291 is a continuable error. After a start request (103110), the
                            // response is kept if the proxy is still connected. If it is not
                            // connected, a new start request is built and sent, and the loop goes
                            // on.
                            case "100291":
                                if ("103110".Equals(request.com.telegramCd)) {
                                    if (proxy.IsConnected) {
                                        context.LastResponseTelegram = response;
                                    } else {
                                        request = CreateStartRequest(properties, parameters);
                                        break;
                                    }
                                } else {
                                    // After an execute request (103120), the confirmation file is
                                    // rewritten without the transaction authentication number
                                    // input. Responses to any other request, such as the 103130
                                    // check, leave the saved file as it is.
                                    if ("103120".Equals(request.com.telegramCd)) {
                                        FundTransferFileData lastFileData = (FundTransferFileData)context.LastOutputFileData;
                                        FundTransferFileData interfaceFileData = ReCreateInterfaceFileData(lastFileData);
                                        WriteTemporary(properties, "01021003", interfaceFileData);
                                        context.IsTemporarySaved = true;
                                    }
                                }

                                properties.Internal.SessionId = context.SessionId;
                                bizResult = new AnserBizResult(response.com.resultCd, response.com.comInfo, anserInfo,
                                    reasonCd, response.com.telegramCd, context.IsTemporarySaved, "ErrorContinuable");
                                context.IsContinuable = false;
                                break;
                            // "100292" rewrites the saved confirmation file unchanged. The 2D code
                            // is decoded last, after IsContinuable is cleared, and only when the
                            // response carries one; otherwise TrAuth2dCode is left untouched.
                            case "100292":
                                FundTransferFileData savedFileData = (FundTransferFileData)context.LastOutputFileData;
                                WriteTemporary(properties, "01021003", savedFileData);
                                context.IsTemporarySaved = true;
                                properties.Internal.SessionId = context.SessionId;
                                bizResult = new AnserBizResult(response.com.resultCd, response.com.comInfo, anserInfo,
                                    reasonCd, response.com.telegramCd, context.IsTemporarySaved, "ErrorContinuable");
                                context.IsContinuable = false;
                                if (response.transferConfirm != null &&
                                    !string.IsNullOrEmpty(response.transferConfirm.trAuth2dCode)) {
                                    properties.External.TrAuth2dCode = Convert.FromBase64String(response.transferConfirm.trAuth2dCode);
                                }
                                break;
                            // 100290 is a non-continuable error. Once IsFinalRequest is set, the
                            // result reports 00000000 with null common info and keeps the
                            // anserInfo from 103220 and the initial reasonCd. Before that point,
                            // the response's result code, common info, anserInfo and reason code
                            // are passed through.
                            case "100290":
                                context.IsFinalResponse = true;
                                string resultCd = "00000000";
                                string comnInfo = null;
                                if (!context.IsFinalRequest) {
                                    resultCd = response.com.resultCd;
                                    comnInfo = response.com.comInfo;
                                    anserInfo = response.bizCom1.anserInfo;
                                    reasonCd = response.bizCom1.reasonCd;
                                }
                                bizResult = new AnserBizResult(resultCd, comnInfo, anserInfo,
                                    reasonCd, response.com.telegramCd, context.IsTemporarySaved, "ErrorUncontinuable");
                                context.IsContinuable = false;
                                break;
                            // Any other code starts with a fresh start request; a null code also
                            // lands here, because a string switch sends null to default.
                            default:
                                request = CreateStartRequest(properties, parameters);
                                break;
                        }

                        // Only cases that built a request leave IsContinuable set. The finally
                        // block passes the proxy's connection state and session id, plus the
                        // request, to SetRequestStatus, and re-registers the context via
                        // AddToList. This happens even when GetResponse throws, so a later call
                        // finds the context as it stood.
                        if (context.IsContinuable) {
                            try {
                                response = (TransferResponse)proxy.GetResponse(request);
                                context.LastResTeleCode = response.com.telegramCd;
                            } finally {
                                context.SetRequestStatus(proxy.IsConnected, proxy.SessionId, request);
                                BusinessContext.AddToList(properties.Internal.CenterBusinessContext, context.SessionId, context);
                            }
                        }
                    }
                } catch (Exception e) {
                    // An exception the context reports as ignorable becomes a NormalEnd result
                    // with code 00000000 and the last recorded telegram code. Any other exception
                    // is passed to SetProperties with the context and rethrown.
                    if (context != null && context.IsExceptionIgnored(e)) {
                        bizResult = new AnserBizResult("00000000",
                            null, anserInfo, reasonCd, context.LastResTeleCode,
                            context.IsTemporarySaved, "NormalEnd");
                    } else {
                        BusinessContext.SetProperties(context, e);
                        throw;
                    }
                }
            } catch (IllegalResponseException ier) {
                throw ier;
            } catch (InternalFileAccessException ifae) {
                throw ifae;
            } catch (ConnectionException ce) {
                throw ce;
            } catch (EBServiceProxyException ebspe) {
                throw ebspe;
            } catch (FatalApplicationException fae) {
                throw fae;
            } catch (CheckPointEntryException cpee) {
                throw cpee;
            } catch (Exception e) {
                // Exception types not listed above, such as a failed cast of the request or the
                // response, are wrapped in FatalApplicationException. The wrapper is passed to
                // SetProperties before it is thrown.
                FatalApplicationException fae = new FatalApplicationException(e);
                BusinessContext.SetProperties(context, fae);
                throw fae;
            }

            return bizResult;
        }

        /// <summary>
        /// Builds the 103110 start telegram. The common and bank sections come from the properties
        /// and the source account from the customer code. The transfer body is chosen by service
        /// code from positional parameters. Any exception, including a failed bizID mapping lookup
        /// or a Substring on a short value, comes out as FatalApplicationException.
        /// </summary>
        private TransferRequest CreateStartRequest(Properties properties, Parameters parameters) {
            TransferRequest request = new TransferRequest();

            try {
                // 明細１節(com)
                request.com = new Com();
                request.com.telegramCd = "103110";
                request.com.bizID = MappingService.GetProperty(MappingCategory.BizId, properties.External.ServiceCd);
                request.com.mode = properties.External.Mode;
                request.com.softwareID = properties.External.ClientVersion;
                request.com.contentCd = properties.External.ContentCd;

                // 明細２節(bizCom1)
                request.bizCom1 = new BizCom1();
                request.bizCom1.bankCd = properties.External.BankCd;
                request.bizCom1.termType = properties.External.TermType;
                request.bizCom1.areaNo = properties.Internal.AccessPointNo;

                // 明細３節(transferInput)
                request.transferInput = new TransferInput();
                request.transferInput.accountNo = properties.Internal.CustomerCd;

                switch (properties.External.ServiceCd) {
                    // 7100 has no date: password 2, destination 1, amount 3, message 4.
                    case "7100": {
                        request.transferInput.pwd = parameters[PARAM_IDX_TRAN_PWD];
                        request.transferInput.toNo = parameters[PARAM_IDX_TO_NO];
                        request.transferInput.amount = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_AMOUNT], AMOUNT_LENGTH, PADDING_CAHR_ZERO);
                        request.transferInput.msg = parameters[PARAM_IDX_MSG_NODATE];
                        break;
                    }
                    case "7400": {
                        SetRequestBodyDeposit(request, properties, parameters);
                        break;
                    }
                    case "7500": {
                        SetRequestBodyPayment(request, properties, parameters);
                        break;
                    }
                    case "7600": {
                        request.transferInput.pwd = parameters[PARAM_IDX_TRAN_PWD];
                        request.transferInput.toNo = parameters[PARAM_IDX_TO_NO];
                        request.transferInput.amount = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_AMOUNT], AMOUNT_LENGTH, PADDING_CAHR_ZERO);

                        // P and Q terminals pass month and day separately, each padded to length 2
                        // with '0', while K terminals pass one combined value. Any other terminal
                        // type leaves month, day and message unset.
                        if ("P".Equals(properties.External.TermType)
                            || "Q".Equals(properties.External.TermType)) {
                            // 送信電文の明細３節（請求日時）編集
                            string month = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_MONTH_DATE], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                            string day = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_DAY_DATE], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                            request.transferInput.month = month;
                            request.transferInput.day = day;

                            // メッセージ
                            request.transferInput.msg = parameters[PARAM_IDX_MSG_DATE];
                        } else if ("K".Equals(properties.External.TermType)) {
                            // If the combined value fails the four-character check, month and day
                            // stay unset, but the message is still copied.
                            bool isValid = DataUtilities.IsValidDataLength(parameters[PARAM_IDX_MONTH_DAY_DATE_HT],
                                REQUIRE_LENGTH_MONTH_DAY_HT, REQUIRE_LENGTH_MONTH_DAY_HT);
                            // 送信電文の明細３節（請求日時）編集
                            if (isValid) {
                                request.transferInput.month = parameters[PARAM_IDX_MONTH_DAY_DATE_HT].Substring(START_IDX_MONTH_HT, MONTH_DAY_LENGTH);
                                request.transferInput.day = parameters[PARAM_IDX_MONTH_DAY_DATE_HT].Substring(START_IDX_DAY_HT, MONTH_DAY_LENGTH);
                            }
                            // メッセージ
                            request.transferInput.msg = parameters[PARAM_IDX_MSG_DATE_HT];
                        }
                        break;
                    }
                    case "7700": {
                        SetRequestBodyDepositDate(request, properties, parameters);
                        break;
                    }
                    case "7800": {
                        SetRequestBodyPaymentDate(request, properties, parameters);
                        break;
                    }
                    // 7900 sends a password and an acceptance number. On P/Q the number is
                    // parameters 1 and 2 joined, so "25" and "01" give "2501". On K it is
                    // parameter 1 as is. Other terminal types leave both fields unset.
                    case "7900": {
                        if ("P".Equals(properties.External.TermType)
                            || "Q".Equals(properties.External.TermType)) {
                            request.transferInput.pwd = parameters[PARAM_IDX_TRAN_PWD_CANCEL];
                            request.transferInput.acceptNo = parameters[PARAM_IDX_ACCEPT_NO_DATE_CANCEL] + parameters[PARAM_IDX_ACCEPT_NO_FROM_CANCEL]; 
                        } else if ("K".Equals(properties.External.TermType)) {
                            request.transferInput.pwd = parameters[PARAM_IDX_TRAN_PWD_CANCEL_HT];
                            request.transferInput.acceptNo = parameters[PARAM_IDX_ACCEPT_NO_CANCEL_HT]; 
                        }
                        break;
                    }
                    // 8600 fills the full destination and the amount the same way for every
                    // terminal type; only the date and message depend on the terminal.
                    case "8600": {
                        // 指定日を設定する場合
                        request.transferInput.pwd = parameters[PARAM_IDX_TRAN_PWD_EVERY_TIME];
                        request.transferInput.toBankCd = parameters[PARAM_IDX_TO_BANK_CODE_EVERYTIME];
                        request.transferInput.toBranch = parameters[PARAM_IDX_TO_BRANCH_CODE_EVERYTIME];
                        request.transferInput.toAccountType = parameters[PARAM_IDX_TO_ACCOUNT_TYPE_EVERYTIME];
                        request.transferInput.toAccountNo = parameters[PARAM_IDX_TO_ACCOUNT_NO_EVERYTIME];
                        request.transferInput.toName = parameters[PARAM_IDX_TO_NAME_EVERYTIME];
                        string amount = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_AMOUNT_EVERYTIME], AMOUNT_LENGTH, PADDING_CAHR_ZERO);
                        request.transferInput.amount = amount;

                        if ("P".Equals(properties.External.TermType)
                            || "Q".Equals(properties.External.TermType)) {
                            string month = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_MONTH_EVERYTIME], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                            string day = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_DAY_EVERYTIME], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                            request.transferInput.month = month;
                            request.transferInput.day = day;
                            request.transferInput.msg = parameters[PARAM_IDX_MSG_EVERYTIME];
                        } else if ("K".Equals(properties.External.TermType)) {
                            // These K lines have no length check, so a value shorter than four
                            // characters makes Substring throw, which the catch turns into
                            // FatalApplicationException.
                            request.transferInput.month = parameters[PARAM_IDX_MONTH_DAY_EVERYTIME_HT].Substring(START_IDX_MONTH_HT, MONTH_DAY_LENGTH);
                            request.transferInput.day = parameters[PARAM_IDX_MONTH_DAY_EVERYTIME_HT].Substring(START_IDX_DAY_HT, MONTH_DAY_LENGTH);
                            request.transferInput.msg = parameters[PARAM_IDX_MSG_EVERYTIME_HT];
                        }

                        // The transaction status is sent as the text from its ToString().
                        request.transferInput.transactionStatus = properties.External.AnserTransactionStatus.ToString();

                        break;
                    }
                    // A service code without a case sends the telegram with only the account
                    // number set in transferInput.
                    default:
                        break;
                }
            } catch (MappingServiceException mse) {
                throw new FatalApplicationException(mse);
            } catch (Exception e) {
                throw new FatalApplicationException(e);
            }

            return request;
        }

        /// <summary>
        /// 7400 body: password 2, destination 1, depositNum 3, amount 4 (padded to 11), message 5.
        /// Compared with 7500, it fills depositNum rather than depositNo and reads the amount one
        /// position later.
        /// </summary>
        private void SetRequestBodyDeposit(TransferRequest request, Properties properties, Parameters parameters) {
            request.transferInput.pwd = parameters[PARAM_IDX_TRAN_PWD];
            request.transferInput.toNo = parameters[PARAM_IDX_TO_NO];
            request.transferInput.depositNum = parameters[PARAM_IDX_PARAMETER_04];
            request.transferInput.amount = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_PARAMETER_05], AMOUNT_LENGTH, PADDING_CAHR_ZERO);
            request.transferInput.msg = parameters[PARAM_IDX_PARAMETER_06];
        }

        /// <summary>
        /// 7500 body: password 2, destination 1, amount 3 (padded to 11), depositNo 4, message 5.
        /// </summary>
        private void SetRequestBodyPayment(TransferRequest request, Properties properties, Parameters parameters) {
            // 送信電文の明細３節（請求金額情報）編集
            request.transferInput.pwd = parameters[PARAM_IDX_TRAN_PWD];
            request.transferInput.toNo = parameters[PARAM_IDX_TO_NO];
            request.transferInput.amount = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_AMOUNT], AMOUNT_LENGTH, PADDING_CAHR_ZERO);
            request.transferInput.depositNo = parameters[PARAM_IDX_PARAMETER_05];
            // メッセージ
            request.transferInput.msg = parameters[PARAM_IDX_PARAMETER_06];
        }

        /// <summary>
        /// 7700 body: the 7400 fields plus a date. P/Q read month 5, day 6 and message 7. K reads a
        /// four-character month-day at 5 and message 6, and skips month and day if the length check
        /// fails.
        /// </summary>
        private void SetRequestBodyDepositDate(TransferRequest request, Properties properties, Parameters parameters) {
            // 送信電文の明細３節（請求金額情報）編集
            request.transferInput.pwd = parameters[PARAM_IDX_TRAN_PWD];
            request.transferInput.toNo = parameters[PARAM_IDX_TO_NO];
            request.transferInput.depositNum = parameters[PARAM_IDX_PARAMETER_04];
            request.transferInput.amount = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_PARAMETER_05], AMOUNT_LENGTH, PADDING_CAHR_ZERO);

            if ("P".Equals(properties.External.TermType)
                || "Q".Equals(properties.External.TermType)) {
                // 送信電文の明細３節（請求日時）編集
                string month = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_PARAMETER_06], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                string day = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_PARAMETER_07], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                request.transferInput.month = month;
                request.transferInput.day = day;

                // メッセージ
                request.transferInput.msg = parameters[PARAM_IDX_PARAMETER_08];
            } else if ("K".Equals(properties.External.TermType)) {
                bool isValid = DataUtilities.IsValidDataLength(parameters[PARAM_IDX_PARAMETER_06], 
                    REQUIRE_LENGTH_MONTH_DAY_HT, REQUIRE_LENGTH_MONTH_DAY_HT); 
                // 送信電文の明細３節（請求日時）編集
                if (isValid) {
                    request.transferInput.month = parameters[PARAM_IDX_PARAMETER_06].Substring(START_IDX_MONTH_HT, MONTH_DAY_LENGTH);
                    request.transferInput.day = parameters[PARAM_IDX_PARAMETER_06].Substring(START_IDX_DAY_HT, MONTH_DAY_LENGTH);
                }
                // メッセージ
                request.transferInput.msg = parameters[PARAM_IDX_PARAMETER_07];
            }
        }

        /// <summary>
        /// 7800 body: password, destination, amount and depositNo at the same positions as 7500,
        /// then a date laid out exactly as in SetRequestBodyDepositDate.
        /// </summary>
        private void SetRequestBodyPaymentDate(TransferRequest request, Properties properties, Parameters parameters) {
            // 送信電文の明細３節（請求金額情報）編集
            request.transferInput.pwd = parameters[PARAM_IDX_TRAN_PWD];
            request.transferInput.toNo = parameters[PARAM_IDX_TO_NO];
            request.transferInput.amount = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_AMOUNT], AMOUNT_LENGTH, PADDING_CAHR_ZERO);
            request.transferInput.depositNo = parameters[PARAM_IDX_PARAMETER_05];

            if ("P".Equals(properties.External.TermType)
                || "Q".Equals(properties.External.TermType)) {
                // 送信電文の明細３節（請求日時）編集
                string month = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_PARAMETER_06], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                string day = DataUtilities.GetLeftPaddedString(parameters[PARAM_IDX_PARAMETER_07], MONTH_DAY_LENGTH, PADDING_CAHR_ZERO);
                request.transferInput.month = month;
                request.transferInput.day = day;

                // メッセージ
                request.transferInput.msg = parameters[PARAM_IDX_PARAMETER_08];
            } else if ("K".Equals(properties.External.TermType)) {
                bool isValid = DataUtilities.IsValidDataLength(parameters[PARAM_IDX_PARAMETER_06], 
                    REQUIRE_LENGTH_MONTH_DAY_HT, REQUIRE_LENGTH_MONTH_DAY_HT); 
                // 送信電文の明細３節（請求日時）編集
                if (isValid) {
                    request.transferInput.month = parameters[PARAM_IDX_PARAMETER_06].Substring(START_IDX_MONTH_HT, MONTH_DAY_LENGTH);
                    request.transferInput.day = parameters[PARAM_IDX_PARAMETER_06].Substring(START_IDX_DAY_HT, MONTH_DAY_LENGTH);
                }
                // メッセージ
                request.transferInput.msg = parameters[PARAM_IDX_PARAMETER_07];
            }
        }

        /// <summary>
        /// Builds the 103120 execute telegram that answers a 103210 confirmation, copying the
        /// common and bank headers from the previous request. Parameter 1 decides the intention:
        /// "1" confirms with intention code 0 and the required passwords, and "2" declines with
        /// intention code 6. Any other value leaves the intention code unset.
        /// </summary>
        private TransferRequest CreateExecuteRequest(TransferRequest lastRequest, TransferResponse lastResponse, Parameters parameters, string serviceCd) {
            TransferRequest request = new TransferRequest();

            // 明細１節(com)
            request.com = new Com();
            request.com.telegramCd = "103120";
            request.com.bizID = lastRequest.com.bizID;
            request.com.mode = lastRequest.com.mode;
            request.com.softwareID = lastRequest.com.softwareID;
            request.com.contentCd = lastRequest.com.contentCd;

            // 明細２節(bizCom1)
            request.bizCom1 = new BizCom1();
            request.bizCom1.bankCd = lastRequest.bizCom1.bankCd;
            request.bizCom1.termType = lastRequest.bizCom1.termType;
            request.bizCom1.areaNo = lastRequest.bizCom1.areaNo;

            // 明細３節(transferInput)
            request.transferConfirmInput = new TransferConfirmInput();
            string isRemitted = parameters[PARAM_IDX_PARAMETER_02];
            if ("1".Equals(isRemitted)) {
                // 送信するのボタン押下時（振込を確定する）
                if ("8600".Equals(serviceCd)) {
                    // Only 8600 sends a separate confirmation password, taken from parameter 2.
                    request.transferConfirmInput.confirmPwd = parameters[PARAM_IDX_TRAN_PWD];
                }

                // When the confirmation set approvalPwdFlag to "1", 8600 reads the approval
                // password from parameter 3, because 2 already holds its confirmation password.
                // Other services read it from 2.
                if ("1".Equals(lastResponse.transferConfirm.approvalPwdFlag)) {
                    if ("8600".Equals(serviceCd)) {
                        request.transferConfirmInput.approvalPwd = parameters[PARAM_IDX_TRAN_PWD_CANCEL];
                    } else {
                        request.transferConfirmInput.approvalPwd = parameters[PARAM_IDX_TRAN_PWD];
                    }
                }
                request.transferConfirmInput.intentionCd = "0";

                // The transaction authentication number (parameter 4) is sent only for 8600, and
                // only when the confirmation carried a 2D code. This is the same condition under
                // which Exec decoded that code.
                if ("8600".Equals(serviceCd)
                    && !string.IsNullOrEmpty(lastResponse.transferConfirm.trAuth2dCode)) {
                    request.transferConfirmInput.trAuthNumber = parameters[PARAM_IDX_PARAMETER_05];
                }
            } else if ("2".Equals(isRemitted)) {
                // 戻る時（振込を確定しない）
                request.transferConfirmInput.intentionCd = "6";
            }

            return request;
        }

        /// <summary>
        /// Builds the bodiless 103130 check telegram sent after the 103220 result, reusing the
        /// previous request's common and bank headers.
        /// </summary>
        private TransferRequest CreateCheckRequest(TransferRequest lastRequest) {
            TransferRequest request = new TransferRequest();

            // 明細１節(com)
            request.com = new Com();
            request.com.telegramCd = "103130";
            request.com.bizID = lastRequest.com.bizID;
            request.com.mode = lastRequest.com.mode;
            request.com.softwareID = lastRequest.com.softwareID;
            request.com.contentCd = lastRequest.com.contentCd;

            // 明細２節(bizCom1)
            request.bizCom1 = new BizCom1();
            request.bizCom1.bankCd = lastRequest.bizCom1.bankCd;
            request.bizCom1.termType = lastRequest.bizCom1.termType;
            request.bizCom1.areaNo = lastRequest.bizCom1.areaNo;

            return request;
        }

        /// <summary>
        /// Registers a checkpoint for the confirmed transfer, using the acceptance number from the
        /// 103210 response. The second service code slot is "7300" when the bank's service file for
        /// this content code lists service 7300, and null otherwise.
        /// </summary>
        private void CreateCheckPointData(Properties properties, TransferResponse response) {
            string serviceCd = null;
            ServiceFileData serviceFileData = BankInfoManager.GetServiceFileData(
                properties.External.BankCd, properties.External.ContentCd);
            foreach (ServiceRecord serviceRecord in serviceFileData.Record) {
                if ("7300".Equals(serviceRecord.ServiceCd)) {
                    serviceCd = "7300";
                    break;
                }
            }

            CheckPointAnserRecord record = new CheckPointAnserRecord(properties.External.BankCd,
                    properties.External.NoType.ToString(), properties.External.BranchCd,
                    properties.External.AccountNo, properties.External.CustomerNo, properties.External.BankName,
                    properties.External.ServiceCd, response.transferConfirm.transferData.acceptNo, serviceCd, null, null,
                    properties.External.MultiTransferNoType,
                    properties.External.ConsignorNo, properties.External.TransferClientCd, null, null,
                    properties.External.ContentCd, properties.External.TermType, properties.External.AccessPointNo, null);
            CheckPointAnserFileData checkPointFileData = new CheckPointAnserFileData(new CheckPointAnserRecord[] { record });
            // If EntryCheckPoint throws CheckPointEntryException, Exec rethrows it unchanged
            // rather than wrapping it.
            CheckPointAnserManager.EntryCheckPoint(checkPointFileData);
        }

        /// <summary>
        /// Builds the 01021003 confirmation file. It holds one detail record from the 103210
        /// transfer data and one input control record listing the items the next step must supply.
        /// </summary>
        private FundTransferFileData CreateInterfaceFileData(Properties properties, TransferResponse response) {
            // The five tax and interest slots start empty, and each titled response entry is
            // stored under its title. A title matching a slot fills it, and a later entry with the
            // same title overwrites an earlier one. A title outside the five adds a key that is
            // never read, so its value is dropped.
            NameValueCollection taxInterestArray = new NameValueCollection();
            taxInterestArray["税金"] = null;
            taxInterestArray["利息"] = null;
            taxInterestArray["税引後利息"] = null;
            taxInterestArray["国税"] = null;
            taxInterestArray["地方税"] = null;
            // 税金・利息情報１を税金・利息情報へ設定する
            TransferData transferData = response.transferConfirm.transferData;
            if (transferData.taxInterestTitle1 != null) {
                taxInterestArray[transferData.taxInterestTitle1] = transferData.taxInterest1;
            }
            // 税金・利息情報２を税金・利息情報へ設定する
            if (transferData.taxInterestTitle2 != null) {
                taxInterestArray[transferData.taxInterestTitle2] = transferData.taxInterest2;
            }
            // 税金・利息情報３を税金・利息情報へ設定する
            if (transferData.taxInterestTitle3 != null) {
                taxInterestArray[transferData.taxInterestTitle3] = transferData.taxInterest3;
            }

            // acceptNo is split by position into 2, 2 and 3 characters, so "2501123" gives "25",
            // "01" and "123". Characters after the seventh are ignored, and a shorter value makes
            // Substring throw.
            string acceptNoDate = transferData.acceptNo.Substring(0, 2);
            string acceptNoFrom = transferData.acceptNo.Substring(2, 2);
            string acceptNoCount = transferData.acceptNo.Substring(4, 3);
            string toName = transferData.toName;
            // On K terminals, 様 is appended to the destination name when toSamaFlag is "0".
            if ("K".Equals(response.bizCom1.termType)
                && "0".Equals(transferData.toSamaFlag)) {
                toName = toName + "様";
            }
            // Only month and day from the common section are set as the record date. Hour, minute,
            // customer, own-account, status and condition are null at this stage.
            FundTransferRecord transferRecord = new FundTransferRecord("明細",
                response.com.month, response.com.day, null, null, null, null, null, null, null, null,
                transferData.transferType, acceptNoDate, acceptNoFrom, acceptNoCount, null, null,
                transferData.acceptType, transferData.appointMonth, transferData.appointDay, toName,
                transferData.toBankName, transferData.toBranchName, transferData.toAccountType, transferData.toAccountNo,
                transferData.depositNo, transferData.depositNum, transferData.amountType, transferData.amount,
                transferData.feeTitle, transferData.fee,
                taxInterestArray["税金"],
                taxInterestArray["利息"],
                taxInterestArray["税引後利息"],
                taxInterestArray["国税"],
                taxInterestArray["地方税"],
                transferData.msg, null);
            // For bizID A8601 the confirmation password item is always listed. The approval
            // password item is added when approvalPwdFlag is "1", and the transaction
            // authentication number item when a 2D code is present. Other bizIDs list only the
            // approval password when flagged, so their list may be empty.
            string[] itemDataArray = new string[0];
            if ("A8601".Equals(response.com.bizID)) {
                if (string.IsNullOrEmpty(response.transferConfirm.trAuth2dCode)) {
                    if ("1".Equals(response.transferConfirm.approvalPwdFlag)) {
                        itemDataArray = new string[] { "確認暗証番号,C,*,01,05", "承認暗証番号,C,*,01,05" };
                    } else {
                        itemDataArray = new string[] { "確認暗証番号,C,*,01,05" };
                    }
                } else {
                    if ("1".Equals(response.transferConfirm.approvalPwdFlag)) {
                        itemDataArray = new string[] { "確認暗証番号,C,*,01,05", "承認暗証番号,C,*,01,05", "トランザクション認証番号,N,*,08,08" };
                    } else {
                        itemDataArray = new string[] { "確認暗証番号,C,*,01,05", "トランザクション認証番号,N,*,08,08" };
                    }
                }
            } else {
                if ("1".Equals(response.transferConfirm.approvalPwdFlag)) {
                    itemDataArray = new string[] { "承認暗証番号,C,*,01,05" };
                }
            }

            FundTransferRecord[] recordArray = new FundTransferRecord[] { transferRecord };
            // The control record uses the same fixed second value as the one
            // ReCreateInterfaceFileData writes.
            InputControlRecord controlRecord = new InputControlRecord(
                "制御",
                "1100000000000000",
                itemDataArray);
            FundTransferFileData interfaceFileData = new FundTransferFileData(
                recordArray, controlRecord);
            return interfaceFileData;
        }

        /// <summary>
        /// Rebuilds the confirmation file after a 100291 on the execute request. The detail record
        /// is reused as is, and the control record keeps every input item except the transaction
        /// authentication number entry, matched by exact string. Order is preserved, and with
        /// nothing to remove the items are copied unchanged.
        /// </summary>
        private FundTransferFileData ReCreateInterfaceFileData(FundTransferFileData lastOutputFileData) {
            InputControlRecord inputControlRecord = lastOutputFileData.InputControlRecord;
            string[] inputItemData = inputControlRecord.InputItemData;
            List<string> list = new List<string>();
            foreach (string itemData in inputItemData) {
                if (!"トランザクション認証番号,N,*,08,08".Equals(itemData)) {
                    list.Add(itemData);
                }
            }
            InputControlRecord controlRecord = new InputControlRecord(
                "制御", 
                "1100000000000000", 
                list.ToArray());
            FundTransferFileData interfaceFileData = new FundTransferFileData(
                lastOutputFileData.FundTransferRecord, controlRecord);
            return interfaceFileData;
        }

        /// <summary>
        /// Builds the 01020003 result file from the 103220 response. Tax, acceptance number and
        /// name are handled as in CreateInterfaceFileData. Sending time, customer and own-account
        /// fields come from bizHeader1, and status and condition are filled as well.
        /// </summary>
        private FundTransferFileData CreateResultFileData(TransferResponse response) {
            BizHeader1 bizHeader1 = response.transfer.bizHeader1;

            NameValueCollection taxInterestArray = new NameValueCollection();
            taxInterestArray["税金"] = null;
            taxInterestArray["利息"] = null;
            taxInterestArray["税引後利息"] = null;
            taxInterestArray["国税"] = null;
            taxInterestArray["地方税"] = null;
            // 税金・利息情報１を税金・利息情報へ設定する
            TransferData transferData = response.transfer.transferData;
            if (transferData.taxInterestTitle1 != null) {
                taxInterestArray[transferData.taxInterestTitle1] = transferData.taxInterest1;
            }
            // 税金・利息情報２を税金・利息情報へ設定する
            if (transferData.taxInterestTitle2 != null) {
                taxInterestArray[transferData.taxInterestTitle2] = transferData.taxInterest2;
            }
            // 税金・利息情報３を税金・利息情報へ設定する
            if (transferData.taxInterestTitle3 != null) {
                taxInterestArray[transferData.taxInterestTitle3] = transferData.taxInterest3;
            }

            string acceptNoDate = transferData.acceptNo.Substring(0, 2);
            string acceptNoFrom = transferData.acceptNo.Substring(2, 2);
            string acceptNoCount = transferData.acceptNo.Substring(4, 3);
            string toName = transferData.toName;
            if ("K".Equals(response.bizCom1.termType)
                && "0".Equals(transferData.toSamaFlag)) {
                toName = toName + "様";
            }
            FundTransferRecord transferRecord = new FundTransferRecord("明細",
                bizHeader1.month, bizHeader1.day, bizHeader1.hour, bizHeader1.minute, bizHeader1.customerName,
                bizHeader1.bankName, bizHeader1.branchName, bizHeader1.accountTitle, bizHeader1.accountType,
                bizHeader1.accountNo, transferData.transferType, acceptNoDate, acceptNoFrom, acceptNoCount,
                transferData.status, transferData.condition, transferData.acceptType, transferData.appointMonth,
                transferData.appointDay, toName, transferData.toBankName, transferData.toBranchName,
                transferData.toAccountType, transferData.toAccountNo, transferData.depositNo, transferData.depositNum,
                transferData.amountType, transferData.amount, transferData.feeTitle, transferData.fee,
                taxInterestArray["税金"],
                taxInterestArray["利息"],
                taxInterestArray["税引後利息"],
                taxInterestArray["国税"],
                taxInterestArray["地方税"],
                transferData.msg, null);

            FundTransferRecord[] recordArray = new FundTransferRecord[] { transferRecord };
            // The result file is written without an input control record.
            FundTransferFileData interfaceFileData = new FundTransferFileData(recordArray, null);
            return interfaceFileData;
        }

        /// <summary>
        /// Writes a file through TemporaryManager with the caller's formatting options: delimiter,
        /// quoting, item names, attributes and lengths.
        /// </summary>
        private void WriteTemporary(Properties properties, string fileType, FundTransferFileData fileData) {
            FundTransferFileInfo fileInfo = new FundTransferFileInfo();
            fileInfo.FileType = fileType;
            fileInfo.FileData = fileData;
            fileInfo.Delimiter = properties.External.ItemDelimitter;
            fileInfo.DoubleQuotRequired = properties.External.DoubleQuotation;
            fileInfo.ItemNameRequired = properties.External.ItemTitle;
            fileInfo.ItemAttributeRequired = properties.External.ItemAttribute;
            fileInfo.ItemLengthRequired = properties.External.ItemLength;

            // On K terminals the edit pattern is Pattern1 for the 01021003 confirmation file and
            // Pattern2 for any other type, which in this class means 01020003. Other terminal
            // types leave ItemEditPattern at its default.
            if ("K".Equals(properties.External.TermType)) {
                if ("01021003".Equals(fileType)) {
                    fileInfo.ItemEditPattern = ItemEditPattern.Pattern1;
                } else {
                    fileInfo.ItemEditPattern = ItemEditPattern.Pattern2;
                }
            }

            TemporaryManager.SaveToFile(fileInfo);
        }
    }
}
