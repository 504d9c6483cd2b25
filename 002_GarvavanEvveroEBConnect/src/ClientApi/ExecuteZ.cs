/*
 * Runs a Zengin-format file transfer business for a caller that passes a TCB byte block, and
 * writes the outcome back into that block. ExecService validates the block and its function ID. It
 * then either starts a new run or copies status from the TCB stored in properties. A new run loads
 * CONFIG.BIZ, checks client version, entry permission and online state, then calls
 * PrepareExecAsync. ExecServiceAsync loads ORDER.BIZ, runs the DL02 download step, stages the data
 * file for Request businesses and executes the business selected by service code. Results pass
 * through SetResult into the TCB, termination writes STATUS.BIZ, and HandleException may save a
 * holding file that blocks later new runs.
 */
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Control.Download;
using Garvavan.Evvero.EBConnect.Business.Control.Zengin;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Zengin;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
    /// <summary>
    /// 一般ユーザーがANSER X.9準拠のフォーマットに基づく全銀形式のファイルを送受信する電文を実行する際にコールする
    /// </summary>
    internal class ExecuteZ : BaseClientApi
    {
        #region "外部パラメータの情報"
        /// <summary>
        /// Position in methodParameters of the byte array that ExecService turns into the TCB.
        /// </summary>
        public const int PARAM_IDX_TCB_BLOCK = 0;
        #endregion

        private const int SUB_THREAD_WAIT_TIME = 15000;
        private const int SUB_THREAD_WAIT_COUNT = 20;

        /// <summary>
        /// Joined between a directory and the fixed names CONFIG.BIZ, ORDER.BIZ and STATUS.BIZ.
        /// </summary>
        private static readonly char DIR_SEPARATOR = Path.DirectorySeparatorChar;

        /// <summary>
        /// Passed with the bank code and content code when ExecServiceAsync looks up service time
        /// data.
        /// </summary>
        private const String MEDIA_TYPE_ZENGIN = "20";
        /// <summary>
        /// Matches eight-character codes made of a 1 followed by seven digits, such as 14000002.
        /// SetResult treats these codes and 00000000 as client result codes, and every other code
        /// as a center code.
        /// </summary>
        private const String PATTERN_CLIENT_CODE = "^[1]\\d{7}$";
        /// <summary>
        /// Timestamp down to milliseconds that gives a 17-digit extension for the staged copy of
        /// the data file.
        /// </summary>
        private const String FILE_EXTENSION_FORMAT = "yyyyMMddHHmmssfff";
        /// <summary>
        /// Appended directly to the data file name, with no separator, when the temporary result is
        /// saved for service Z610.
        /// </summary>
        private const String RSLT_MULTI_TRANSFER_XML_NAME = "pain002";

        private ExecuteZPropChecker propChecker;
        private ExecuteZParamChecker paramChecker;
        /// <summary>
        /// Built from the caller's byte block. SetResult, the termination methods and both
        /// exception handlers write their results into it.
        /// </summary>
        private TcbData tcb;
        /// <summary>
        /// Assigned in ExecService before OutputResultFile is registered, so STATUS.BIZ can be
        /// placed under its output directory.
        /// </summary>
        private ZenginConfigFileData configFileData;
        private ZenginOrderFileData orderFileData;
        /// <summary>
        /// Filled by CheckOrderFileParams. Request means a data file is staged, and HandleException
        /// uses this to decide whether that staged file must be kept.
        /// </summary>
        private ZenginBizType businessType;
        private Object lockObject;
        /// <summary>
        /// Taken from the business result in ExecServiceAsync or set by HandleException. In
        /// HandleException it leads to saving the holding file and moving the next online state to
        /// ONLINE_9.
        /// </summary>
        private Boolean isReservation;
        /// <summary>
        /// Set when the business returns Waiting. DoAsyncTermination then leaves the center
        /// business context in place instead of clearing it.
        /// </summary>
        private Boolean isWaitingConfirmZ;

        public ExecuteZ(Properties properties) : base(properties)
        {
            propChecker = new ExecuteZPropChecker();
            paramChecker = new ExecuteZParamChecker(null);
            methodPermission = new MethodPermission(ClientApiMethod.ExecuteZ);
            // Collects the next online state (Next) that ExecService, ExecServiceAsync and
            // HandleException each set on their paths.
            onlineInfo = new OnlineInfo();
            lockObject = new Object();
        }

        /// <summary>
        /// 全銀パラメータファイル又はダミーファイルからパラメータ値を取得する（TCBなし）場合 または TCBにExecが設定されている場合
        /// </summary>
        protected override Object ExecService(params Object[] methodParameters)
        {
            // execOption is returned to the caller: 3 when the parameters or function ID are
            // rejected, 0 for F5, 2 for F6, 3 for any other accepted ID, and 1 on ProcessingSelf.
            // execFlag 0 starts a new run, while 1 only reports status.
            int execOption = 3;
            int execFlag = 1;
            String functionIDErrorResultCd;
            try
            {
                if (!paramChecker.IsValidParameter(methodParameters))
                {
                    return execOption;
                }
                // Cast only after IsValidParameter has accepted the array. The preset result
                // values give the block a status before any of the checks below run.
                tcb = new TcbData((Byte[])methodParameters[PARAM_IDX_TCB_BLOCK]);
                tcb.SetResultValues("3", "50", "00", "00000000", "00000", "00");

                // Worked case: F5 yields execFlag 0 and execOption 0, F6 yields 1 and 2, and
                // another accepted ID keeps 1 and 3. The permission result below can still change
                // these to 1 and 1.
                if (paramChecker.IsValidFunctionId(tcb.FunctionID, out functionIDErrorResultCd))
                {
                    if ("F5".Equals(tcb.FunctionID))
                    {
                        execFlag = 0;
                        execOption = 0;
                    }
                    else if ("F6".Equals(tcb.FunctionID))
                    {
                        execFlag = 1;
                        execOption = 2;
                    }

                    // Checked after the function ID is classified, so a ProcessingOther or Illegal
                    // result returns the option already chosen, for example 0 for F5, along with
                    // 14000002.
                    MethodPermissionResults result = MethodPermission.IsProcessingMethod(ClientApiMethod.ExecuteZ);
                    if (result == MethodPermissionResults.ProcessingOther || result == MethodPermissionResults.Illegal)
                    {
                        SetResult(tcb, "14000002", null);
                        return execOption;
                    }
                    else if (result == MethodPermissionResults.ProcessingSelf)
                    {
                        // On ProcessingSelf only the status-copy path runs, whatever the function
                        // ID, and the caller gets 1.
                        execFlag = 1;
                        execOption = 1;
                    }
                }
                else
                {
                    SetResult(tcb, functionIDErrorResultCd, null);
                    execOption = 3;
                    return execOption;
                }

                switch (execFlag)
                {
                    case 0:
                        String execZTBErrorResultCd;
                        // The TCB contents are checked only for a new run; the status path uses
                        // the block as given.
                        if (!paramChecker.CheckTcbData(tcb, out execZTBErrorResultCd))
                        {
                            SetResult(tcb, execZTBErrorResultCd, null);
                            return execOption;
                        }

                        ZenginConfigFileInfo configInfo = new ZenginConfigFileInfo();
                        configInfo.FileType = "01030001";
                        configInfo.FilePath = tcb.InputFileSearchPath + DIR_SEPARATOR + "CONFIG.BIZ";
                        ZenginConfigFileData ConfigData = (ZenginConfigFileData)ExternalIOManager.LoadFromFile(configInfo);

                        String configErrorCd;
                        if (!paramChecker.CheckConfigOutputFilePath(ConfigData, out configErrorCd))
                        {
                            SetResult(tcb, configErrorCd, null);
                            return execOption;
                        }

                        // Kept only after the output path check passes, because OutputResultFile
                        // and DoAsyncTermination build the STATUS.BIZ path from it.
                        configFileData = ConfigData;

                        // Any early return from here on leaves OutputResultFile as the sync
                        // termination delegate. Reaching the end of the method replaces it with
                        // SetTcbEndStatusAction.
                        syncTermination = OutputResultFile;

                        String checkResult;
                        if (!propChecker.IsClientVersionNotNull(properties.External.ClientVersion, out checkResult))
                        {
                            SetResult(tcb, checkResult, null);
                            return execOption;
                        }

                        if (methodPermission.EntryPermission() != MethodPermissionResults.Accept)
                        {
                            SetResult(tcb, "14000002", null);
                            return execOption;
                        }

                        // DoSyncTermination is chained only after EntryPermission accepts, so
                        // failures before this point leave it off the delegate.
                        syncTermination += DoSyncTermination;

                        if (!propChecker.IsValidOnline(
                            properties.External.Online,
                            OnlineFlags.Online1 | OnlineFlags.Online8,
                            out checkResult))
                        {
                            SetResult(tcb, checkResult, null);
                            return execOption;
                        }

                        // The live state becomes ONLINE_2 while Next holds ONLINE_1. The catch
                        // block restores Next to ONLINE_1 when onlineInfo reports an update.
                        onlineInfo.Next = Properties.ONLINE_1;
                        properties.External.Online = (Int16)Properties.ONLINE_2;

                        // Clears output properties left by an earlier call so the caller never
                        // reads values from a previous run.
                        properties.External.ResultCd = "00000000";
                        properties.External.ResultMessage = null;
                        properties.External.ReceivedRecord = 0;
                        properties.External.EndingMessage = null;
                        properties.External.EndingReasonCd = "   ";
                        properties.External.Guidance1 = null;
                        properties.External.Guidance2 = null;
                        properties.External.AccountChange = null;
                        properties.External.ToAccountChange = null;
                        properties.External.TransactionDate = null;
                        properties.External.PRMessage = null;
                        properties.External.TrAuth2dCode = null;

                        // A holding file saved by HandleException after a reservation refuses
                        // every new run with 16000007 and sets the next state to ONLINE_9.
                        if (TemporaryManager.ExistsHoldingFile())
                        {
                            onlineInfo.Next = Properties.ONLINE_9;
                            SetResult(tcb, "16000007", null);
                            return execOption;
                        }

                        // Resets action, condition and error for the asynchronous part, passing
                        // null for the two count fields.
                        tcb.SetResultValues("3", "50", "00", null, null, "00");

                        // Stored so that a later status call can copy this run's status through
                        // GetCurrent. The business context is cleared so the new run starts
                        // without sessions from before.
                        properties.Internal.TcbData = this.tcb;
                        properties.Internal.CenterBusinessContext.Clear();

                        // Called only after every check and state reset above has passed.
                        PrepareExecAsync();

                        break;

                    case 1:
                        // The status path also accepts ONLINE_2, the state a new run sets while it
                        // is in progress.
                        if (!propChecker.IsClientVersionNotNull(properties.External.ClientVersion, out checkResult))
                        {
                            SetResult(tcb, checkResult, null);
                            return execOption;
                        }

                        if (!propChecker.IsValidOnline(
                            properties.External.Online,
                            OnlineFlags.Online1 | OnlineFlags.Online2 | OnlineFlags.Online8,
                            out checkResult))
                        {
                            SetResult(tcb, checkResult, null);
                            return execOption;
                        }

                        // Copies the stored run's action, condition, error, record count and
                        // exception code into the caller's block. With no stored TCB, the block
                        // reports action 0, condition 54 and error 00.
                        if (properties.Internal.TcbData != null)
                        {
                            TcbData current = properties.Internal.TcbData.GetCurrent();
                            tcb.SetResultValues(
                                current.StatusAction,
                                current.StatusCondition,
                                current.StatusError,
                                current.RecordCount,
                                null,
                                current.ExceptionResultCd);
                        }
                        else
                        {
                            tcb.SetResultValues("0", "54", "00", null, null, "00");
                        }

                        break;
                }

                // Replaces any earlier sync termination delegate, including OutputResultFile and
                // DoSyncTermination, on every path that reaches this line.
                syncTermination = SetTcbEndStatusAction;

                return execOption;
            }
            catch (Exception exception)
            {
                if (onlineInfo.IsUpdated)
                {
                    // 通信状態がオフライン以外に更新されている場合に通信状態変更復元情報があればオフラインへ復元
                    onlineInfo.Next = Properties.ONLINE_1;
                }
                ExceptionHandler.Exec(tcb, exception, ClientApiMethod.ExecuteZ);
                return execOption;
            }
        }

        /// <summary>
        /// 一般振込の振込等の実行（Exec)を行う
        /// 照会等のデータ受信を行うビジネス電文の場合はファイル受領（MM18)まで行う
        /// </summary>
        protected override void ExecServiceAsync()
        {
            try
            {
                String checkResult;
                // Checks the configuration that ExecService loaded and kept; a failure ends the
                // run before ORDER.BIZ is read.
                if (!paramChecker.CheckConfigFileParams(configFileData, out checkResult))
                {
                    SetResult(tcb, checkResult, null);
                    return;
                }

                ZenginOrderFileInfo orderInfo = new ZenginOrderFileInfo();
                orderInfo.FileType = "01030002";
                orderInfo.FilePath = tcb.InputFileSearchPath + DIR_SEPARATOR + "ORDER.BIZ";
                // ORDER.BIZ is read from the same search directory as CONFIG.BIZ.
                ZenginOrderFileData OrderData = (ZenginOrderFileData)ExternalIOManager.LoadFromFile(orderInfo);

                String orderFileParamError;
                String recordCount;
                // Also returns businessType and recordCount, which drive staging of the data file
                // and the business request below.
                if (!paramChecker.CheckOrderFileParams(OrderData, tcb, configFileData, out orderFileParamError, out businessType, out recordCount))
                {
                    SetResult(tcb, orderFileParamError, null);
                    return;
                }

                orderFileData = OrderData;

                if (!propChecker.IsValidZenginContentCd(properties.External.ContentCd, out checkResult))
                {
                    SetResult(tcb, checkResult, null);
                    return;
                }

                // Looked up by the bank code from ORDER.BIZ and the TCB center code. An existing
                // record stops the run with 16000006 and next state ONLINE_8.
                CheckPointZenginFileData checkPointData = CheckPointZenginManager.GetCheckPoint(orderFileData.BankCd, tcb.CenterCd);

                if (checkPointData.Record != null)
                {
                    SetResult(tcb, "16000006", null);
                    onlineInfo.Next = Properties.ONLINE_8;
                    return;
                }

                // A business left open by an earlier request is cancelled on the current session,
                // and the context is cleared before the download step.
                if (propChecker.IsValidLastReqTeleCd(properties))
                {
                    DoCancelBiz(properties, properties.Internal.SessionId, "1", "TacitUserCancel");
                    properties.Internal.CenterBusinessContext.Clear();
                }

                DownloadBizRequest request = new DownloadBizRequest(properties);
                // DL02 runs before the main business. A DownloadNotRequired status has its session
                // cancelled. Any result code other than 00000000 then ends the run with that code
                // and message.
                DownloadBizResult dlResult = (DownloadBizResult)BusinessController.Exec("DL02", request);

                if ("DownloadNotRequired".Equals(dlResult.StatusCd))
                {
                    DoCancelBiz(properties, dlResult.SessionId, "1", dlResult.StatusCd);
                }

                if (!"00000000".Equals(dlResult.ResultCd))
                {
                    DownloadBizResult errResult = dlResult;
                    SetResult(tcb, errResult.ResultCd, errResult.ResultMsg);
                    return;
                }

                AvailableBankFileData bankInfo =
                    AvailableBankInfoManager.GetServiceTimeData(
                        orderFileData.BankCd,
                        properties.External.ContentCd,
                        MEDIA_TYPE_ZENGIN);
                // A null record means no service time entry exists for this bank, content code and
                // media type, which is reported as 16000004.
                if (bankInfo.BankInfoRecord == null)
                {
                    SetResult(tcb, "16000004", null);
                    return;
                }

                ZenginAttachmentFileData dataFile = null;
                // Only Request businesses stage a data file; every other type passes a null
                // dataFile into FileTranBizRequest.
                if (businessType == ZenginBizType.Request)
                {
                    ZenginAttachmentFileInfo attachmentInfo = new ZenginAttachmentFileInfo();
                    // Services Z610 and Z611 read their data file as type 02030003; every other
                    // service reads it as 02030002.
                    if ("Z610".Equals(orderFileData.ServiceCd)
                        || "Z611".Equals(orderFileData.ServiceCd))
                    {
                        attachmentInfo.FileType = "02030003";
                    }
                    else
                    {
                        attachmentInfo.FileType = "02030002";
                    }
                    attachmentInfo.FilePath = orderFileData.DataFileName;
                    attachmentInfo.RecordID = orderFileData.RecId;
                    attachmentInfo.SentRecordSeparator = orderFileData.SendRecordSeparater;
                    attachmentInfo.SentRecordEof = orderFileData.SendFileEof;
                    attachmentInfo.RecordCount = recordCount;
                    attachmentInfo.BlockData = tcb;
                    dataFile = (ZenginAttachmentFileData)ExternalIOManager.LoadFromFile(attachmentInfo);

                    attachmentInfo.FileData = dataFile;
                    // The loaded data is saved to a temporary copy under a timestamp extension and
                    // read back, so the business is given the staged copy.
                    String extension = DateTime.Now.ToString(FILE_EXTENSION_FORMAT);

                    TemporaryManager.SaveToFile(attachmentInfo, extension);
                    dataFile = (ZenginAttachmentFileData)TemporaryManager.GetFileData(attachmentInfo, extension);
                    // Prepended ahead of the existing async termination handlers. HandleException
                    // removes it again when a reservation needs the staged file kept.
                    asyncTermination = new MethodTerminationDlg(DeleteSendingFile) + asyncTermination;
                }

                FileTranBizRequest bizRequest =
                    new FileTranBizRequest(
                        properties,
                        configFileData,
                        orderFileData,
                        tcb,
                        dataFile,
                        recordCount);

                // The service code from ORDER.BIZ selects the business that BusinessController
                // runs.
                ZenginBizResult bizResult = (ZenginBizResult)BusinessController.Exec(orderFileData.ServiceCd, bizRequest);

                // AbnormalEnd cancels the session. Waiting marks the run as awaiting confirmation,
                // which keeps the business context at termination and sets next state ONLINE_4.
                if ("AbnormalEnd".Equals(bizResult.StatusCd))
                {
                    DoCancelBiz(properties, bizResult.SessionId, "1", bizResult.StatusCd);
                }
                else if ("Waiting".Equals(bizResult.StatusCd))
                {
                    isWaitingConfirmZ = true;
                    onlineInfo.Next = Properties.ONLINE_4;
                }

                isReservation = bizResult.IsTemporarySaved;
                String resultCd = bizResult.ResultCd;
                String resultMessage = bizResult.ResultMsg;

                // When the business saved temporary data, the result is written under the data
                // file name and the flag is cleared again.
                if (isReservation)
                {
                    TemporaryFileInfo tempFileInfo = new TemporaryFileInfo();
                    tempFileInfo.FileType = "02010006";
                    tempFileInfo.FilePath = orderFileData.DataFileName;
                    // For example, a data file named result is saved as resultpain002 for Z610.
                    if ("Z610".Equals(orderFileData.ServiceCd))
                    { 
                        tempFileInfo.FilePath += RSLT_MULTI_TRANSFER_XML_NAME;
                    }
                    ExternalIOManager.SaveToFile(tempFileInfo);
                    isReservation = false;

                    // After a temporary save, a TCB record count of 99999999 turns the result into
                    // 10000013 with no message, whatever the business returned.
                    if ("99999999".Equals(tcb.RecordCount))
                    {
                        resultCd = "10000013";
                        resultMessage = null;
                    }

                }

                // On success, a TCB result code of a0000001 set during the business is kept
                // together with its message. Any other success clears the message.
                if ("00000000".Equals(resultCd))
                {
                    if ("a0000001".Equals(tcb.ResultCd))
                    {
                        resultCd = tcb.ResultCd;
                        resultMessage = tcb.ResultMessage;
                    }
                    else
                    {
                        resultMessage = null;
                    }
                }
                SetResult(tcb, resultCd, resultMessage);
            }
            catch (Exception exception)
            {
                // HandleException decides cancellation, the holding file and the next online
                // state.
                HandleException(exception);
            }
        }

        /// <summary>
        /// Splits an eight-character result code into TCB status fields, then stores the code and
        /// message under the TCB lock.
        /// </summary>
        private void SetResult(TcbData tcb, String resultCd, String resultMsg)
        {
            String statusCondition = null;
            String statusError = null;
            String exceptionResultCd = null;

            // Worked cases: 00000000 and 16000004 go to ConvertClientResultCd, which leaves
            // statusCondition null. a0000001 fails the pattern and goes to ConvertCenterResultCd,
            // which also produces a status condition.
            if ("00000000".Equals(resultCd)
                || Regex.IsMatch(resultCd, PATTERN_CLIENT_CODE))
            {
                BlockDataUtilities.ConvertClientResultCd(resultCd, ref statusError, ref exceptionResultCd);
            }
            else
            {
                BlockDataUtilities.ConvertCenterResultCd(resultCd, ref statusCondition, ref statusError, ref exceptionResultCd);
            }
            try
            {
                // Holding the lock keeps the status fields, code and message together as one
                // update. Action and both counts are passed as null.
                tcb.Lock();

                tcb.SetResultValuesWithoutLock(null, statusCondition, statusError, null, null, exceptionResultCd);
                tcb.ResultCd = resultCd;
                tcb.ResultMessage = resultMsg;
            }
            finally
            {
                tcb.Unlock();
            }
        }

        /// <summary>
        /// Writes the TCB status, counts, codes and message to STATUS.BIZ in the configured output
        /// directory. A failure goes to ExceptionHandler rather than being thrown.
        /// </summary>
        private void OutputResultFile()
        {
            try
            {
                ZenginStatusFileData outZenginStatusFileData = new ZenginStatusFileData(
                    tcb.StatusAction,
                    tcb.StatusCondition,
                    tcb.StatusError,
                    tcb.RecordCount,
                    tcb.TextCount,
                    tcb.ExceptionResultCd,
                    tcb.ResultCd,
                    tcb.ResultMessage);

                ZenginStatusFileInfo outFileInfo = new ZenginStatusFileInfo();
                outFileInfo.FileType = "01030003";
                outFileInfo.FilePath = configFileData.OutputFilePath + DIR_SEPARATOR + "STATUS.BIZ";
                outFileInfo.FileData = outZenginStatusFileData;

                ExternalIOManager.SaveToFile(outFileInfo);
            }
            catch (Exception exception)
            {
                ExceptionHandler.Exec(tcb, exception, ClientApiMethod.ExecuteZ);
            }
        }

        /// <summary>
        /// Sets status action 0 on the TCB, and does nothing when no TCB was built.
        /// </summary>
        private void SetTcbEndStatusAction()
        {
            if (tcb != null)
            {
                tcb.SetResultValues("0", null, null, null, null, null);
            }
        }

        /// <summary>
        /// Deletes the temporary sending file. Any exception is swallowed so the remaining
        /// termination handlers still run.
        /// </summary>
        private void DeleteSendingFile()
        {
            try
            {
                TemporaryManager.DeleteFile();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Marks the action as 0 before STATUS.BIZ is written, so the file carries the ended
        /// action.
        /// </summary>
        protected override void DoAsyncTermination()
        {
            SetTcbEndStatusAction();
            OutputResultFile();

            // The context is kept while the business waits for confirmation and cleared otherwise.
            if (!this.isWaitingConfirmZ)
            {
                properties.Internal.CenterBusinessContext.Clear();
            }

            // 基底クラスの処理を呼び出す
            base.DoAsyncTermination();
        }

        /// <summary>
        /// Next online state falls back to ONLINE_1 first; a reservation below changes it to
        /// ONLINE_9.
        /// </summary>
        private void HandleException(Exception exception)
        {
            onlineInfo.Next = Properties.ONLINE_1;
            ApplicationExceptionList ex = new ApplicationExceptionList(exception);

            try
            {
                Exception e = exception;

                // Walks the cause chain, following CauseException for application exceptions and
                // InnerException otherwise. The first ThreadAbortException is reset so the thread
                // keeps running, and the list's current entry is replaced by a
                // ThreadAbortedException that wraps the original.
                while (e != null)
                {
                    if (e is ThreadAbortException)
                    {
                        Thread.ResetAbort();
                        ex.Remove(ex.Current);
                        ex.Add(new ThreadAbortedException(exception));
                        break;
                    }

                    if (e is BaseApplicationException)
                    {
                        e = ((BaseApplicationException)e).CauseException;
                    }
                    else
                    {
                        e = e.InnerException;
                    }
                }

                // Business context looked up by the session ID of the list's current exception.
                BusinessContext context = properties.Internal.CenterBusinessContext[ex.Current.SessionId];

                // A reservation applies when the business had saved temporary data or the
                // exception code is ExternalFileSave.
                if ((context != null && context.IsTemporarySaved)
                    || "ExternalFileSave".Equals(ex.Current.ExceptionCd))
                {
                    isReservation = true;
                }

                // Cancellation runs before any holding file is saved, and it receives the
                // exception list by reference.
                DoCancelBizOnException(properties, ex.Current.SessionId, ref ex);

                if (isReservation)
                {
                    try
                    {
                        // Removing DeleteSendingFile keeps the staged data file; only Request runs
                        // registered that handler.
                        if (businessType == ZenginBizType.Request)
                        {
                            asyncTermination -= DeleteSendingFile;
                        }
                        // The holding file makes later new runs in ExecService fail with 16000007.
                        TemporaryManager.SaveToHoldingFile();
                    }
                    catch (Exception temporaryException)
                    {
                        // A holding file failure is added to the list instead of being thrown, and
                        // ONLINE_9 is still set.
                        ex.Add(temporaryException);
                    }

                    onlineInfo.Next = Properties.ONLINE_9;
                }
            }
            catch (Exception exceptionUnaccounted)
            {
                ex.Add(exceptionUnaccounted);
            }
            finally
            {
                // Runs in finally, so the TCB receives the collected exceptions even when this
                // handling itself throws.
                ExceptionHandler.Exec(tcb, ex, ClientApiMethod.ExecuteZ);
            }
        }

        /// <summary>
        /// Logs the exception. Under the TCB lock it then sets action 0, the error form of the
        /// status condition, error 19, exception code 99 and result 14000999 with no message.
        /// </summary>
        protected override void HandleOtherException(Exception ex)
        {
            LoggingService.ErrorLog(ex);

            if (tcb != null)
            {
                try
                {
                    tcb.Lock();
                    String statusCondition = BlockDataUtilities.ConvertToErrorStatusCondition(tcb.StatusCondition);
                    tcb.SetResultValuesWithoutLock("0", statusCondition, "19", null, null, "99");
                    tcb.ResultCd = "14000999";
                    tcb.ResultMessage = null;
                }
                finally
                {
                    tcb.Unlock();
                }
            }
        }
    }
}
