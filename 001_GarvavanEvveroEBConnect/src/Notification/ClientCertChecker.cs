/*
 * Checks each client certificate binding for a missing or expired certificate or an expiry that is
 * drawing near, and shows warning or caution dialogs on their own threads. CheckExpiryDate marks
 * the checker as notifying and runs ValidateExpiryDate asynchronously. For every binding, a
 * one-based message timing is recorded in nextCautionDaysIndexes, keyed by its position in the
 * binding array. Bindings with no dialog get their value at once; bindings with a dialog get it
 * when that dialog is disposed. Once every position holds a value, OnExpiryDateCheckCompleted
 * invokes the callback a single time with the values in array order. CancelNotify closes open
 * dialogs and waits for that completion.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.Notification
{
    /// <summary>
    /// クライアント証明書の有効期限チェッククラス。
    /// </summary>
    internal class ClientCertChecker : INotifier
    {
        /// <summary>
        /// Timing value meaning "compare against cautionDays[0]". Unchecked certificates are reset
        /// to it, and bindings with no serial number always get it.
        /// </summary>
        private const int MSG_TIMING_DEFAULT = 1;
        /// <summary>
        /// Used both as a short pause before cancellation closes dialogs and as the polling
        /// interval while waiting for the check to leave the Notifying state.
        /// </summary>
        private const int CANCEL_WAITING_TIME = 10; // 10ms

        /// <summary>
        /// Has the same signature as ValidateExpiryDate so that BeginInvoke can run the validation
        /// on a thread-pool thread and hand the result to ValidateExpiryDateCallback.
        /// </summary>
        private delegate void ValidateExpiryDateDlg(short[] cautionDays, BindClientCertData[] certDataList);

        /// <summary>
        /// Static, so starting and cancelling a check are serialized across every ClientCertChecker
        /// instance, not just this one.
        /// </summary>
        private static object lockObj = new object();
        /// <summary>
        /// Set by ValidateExpiryDate and read later from the dialog threads. Its length is the
        /// number of results that must be collected before completion is reported.
        /// </summary>
        private BindClientCertData[] certDataList;
        private ExpiryDateCheckCallbackDlg expiryDateCheckCallback;
        /// <summary>
        /// Ensures the completion callback runs at most once per check. The normal completion path
        /// and the failure path in ValidateExpiryDateCallback both test it.
        /// </summary>
        private bool isCallbackInvoked;
        /// <summary>
        /// Key is the index into certDataList and value is the one-based message timing for that
        /// binding. Because the dictionary is sorted, enumerating its values gives the results in
        /// binding order.
        /// </summary>
        private SortedDictionary<int, short> nextCautionDaysIndexes;
        /// <summary>
        /// Forms handed to ShowDialog, kept so that CancelCheckExpiryDate can find and close any
        /// that are still open.
        /// </summary>
        private List<Form> formList;
        private NotificationStatus status;
        private NotificationCancelStatus cancelStatus;

        public ClientCertChecker()
        {
            formList = new List<Form>();
        }

        /// <summary>
        /// 有効期限チェック完了時のコールバック。
        /// </summary>
        public ExpiryDateCheckCallbackDlg ExpiryDateCheckCallback
        {
            get { return expiryDateCheckCallback; }
            set { expiryDateCheckCallback = value; }
        }

        /// <summary>
        /// 有効期限チェック実行中かどうか。
        /// </summary>
        public bool IsNotifying
        {
            get
            {
                bool isNotifying = false;
                if (status == NotificationStatus.Notifying)
                {
                    isNotifying = true;
                }
                return isNotifying;
            }
        }

        /// <summary>
        /// 通知の中断状態。
        /// </summary>
        public NotificationCancelStatus NotificationCancelStatus { get { return cancelStatus; } }

        /// <summary>
        /// クライアント証明書の有効期限をチェックする。
        /// </summary>
        /// <param name="cautionDays">クライアント証明書の警告表示のしきい値（昇順）</param>
        /// <param name="certDataList">クライアント証明書紐づけ情報の配列</param>
        public void CheckExpiryDate(short[] cautionDays, BindClientCertData[] certDataList)
        {
            if (cautionDays == null || certDataList == null)
            {
                throw new ArgumentNullException();
            }

            // A check may start only if nothing has cancelled this checker and the previous run
            // ended with Finished or NormalEnd. Nothing in this class sets cancelStatus back to
            // NotCanceled, so once a cancel happens, every later call throws
            // NotificationCanceledException.
            lock (lockObj)
            {
                if (cancelStatus != NotificationCancelStatus.NotCanceled)
                {
                    throw new NotificationCanceledException();
                }
                if (status != NotificationStatus.Finished && status != NotificationStatus.NormalEnd)
                {
                    throw new NotifyingException();
                }
                status = NotificationStatus.Notifying;
            }
            // Reset after the state change so the callback of the new run is not blocked by the
            // flag left over from the previous run.
            isCallbackInvoked = false;

            ValidateExpiryDateDlg delgt = new ValidateExpiryDateDlg(ValidateExpiryDate);
            // Returns immediately. Results arrive later through ExpiryDateCheckCallback, and any
            // exception from the validation is caught in ValidateExpiryDateCallback.
            delgt.BeginInvoke(cautionDays, certDataList, new AsyncCallback(ValidateExpiryDateCallback), delgt);
        }

        /// <summary>
        /// 通知を中断する。
        /// </summary>
        public void CancelNotify()
        {
            lock (lockObj)
            {
                // Set before closing dialogs so that a dialog thread which has not yet called
                // ShowDialog skips showing its form, and so OnExpiryDateCheckCompleted reports
                // CancellerEnd.
                this.cancelStatus = NotificationCancelStatus.Canceling;
                CancelCheckExpiryDate();
            }
        }

        /// <summary>
        /// 有効期限のチェックを中断する。
        /// </summary>
        private void CancelCheckExpiryDate()
        {
            // Cancelling again after an earlier cancel has finished does nothing.
            if (cancelStatus != NotificationCancelStatus.Canceled)
            {
                Thread.Sleep(CANCEL_WAITING_TIME);

                Form[] forms;
                lock (formList)
                {
                    // Works on a copy so that dialog threads adding forms do not alter the list
                    // while it is being enumerated.
                    forms = formList.ToArray();
                }
                foreach (Form form in forms)
                {
                    if (form.Visible)
                    {
                        MethodInvoker methodInvoker = delegate()
                        {
                            form.Close();
                        };
                        // Each form belongs to the thread that shows it, so Close is marshalled to
                        // that thread. Closing leads to disposal, which records the binding's
                        // value and lets completion be reached.
                        form.Invoke(methodInvoker);
                    }
                }

                // Waits until OnExpiryDateCheckCompleted, or a failure, moves status away from
                // Notifying. This call blocks the calling thread, and it does so while
                // CancelNotify holds lockObj.
                while (status == NotificationStatus.Notifying)
                {
                    Thread.Sleep(CANCEL_WAITING_TIME);
                }

                cancelStatus = NotificationCancelStatus.Canceled;
            }
        }

        /// <summary>
        /// クライアント証明書の有効期限を検証する。
        /// </summary>
        /// <param name="cautionDays">クライアント証明書の警告表示のしきい値（昇順）</param>
        /// <param name="certDataList">クライアント証明書紐づけ情報の配列</param>
        private void ValidateExpiryDate(short[] cautionDays, BindClientCertData[] certDataList)
        {
            this.certDataList = certDataList;

            // A new dictionary for each run, so results from an earlier run never count toward
            // completion of this one.
            nextCautionDaysIndexes = new SortedDictionary<int, short>();

            Dictionary<string, BindClientCertData> bindClientCertDic =
                new Dictionary<string, BindClientCertData>();
            bool hasNoCertBinding = false;
            // Bindings are grouped by serial number so that only one dialog is shown per
            // certificate. When a serial appears twice, the entry with the higher
            // MessageOutputTiming wins, and on a tie the first entry is kept. For example, timings
            // 1 and 2 for the same serial keep the entry with 2.
            foreach (BindClientCertData certData in certDataList)
            {
                string serialNo = certData.SerialNo;
                if (serialNo == null || String.Empty.Equals(serialNo))
                {
                    hasNoCertBinding = true;
                }
                else if (!bindClientCertDic.ContainsKey(serialNo))
                {
                    bindClientCertDic.Add(serialNo, certData);
                }
                else if (bindClientCertDic[serialNo].MessageOutputTiming < certData.MessageOutputTiming)
                {
                    // 同一のクライアント証明書の情報が複数登録されている。
                    bindClientCertDic[serialNo] = certData;
                }
            }

            if (hasNoCertBinding)
            {
                // Two calls are needed because string.Equals does not treat null and the empty
                // string as equal. Bindings with no serial get timing 1 and no dialog.
                SetNextCautionDaysIndexes(null, MSG_TIMING_DEFAULT);
                SetNextCautionDaysIndexes(String.Empty, MSG_TIMING_DEFAULT);
            }

            // 端数処理（切り捨て）
            DateTime utcNow = DateTimeUtilities.CreateDateTime(DateTime.UtcNow, DateTimeFields.Millisecond, 0);

            foreach (BindClientCertData certData in bindClientCertDic.Values)
            {
                short timing = short.MinValue;

                // 警告
                bool isWarning = WarnClientCert(certData, utcNow);

                // 注意
                if (!isWarning)
                {
                    // Compares local calendar dates, so the time of day is ignored. For example,
                    // an expiry at local 2:00 and a current time of 23:00 on the day before give
                    // Days = 1.
                    DateTime expiryDate = certData.ServiceValidityPeriod.ToLocalTime();
                    DateTime now = utcNow.ToLocalTime();
                    TimeSpan expirySpan = expiryDate.Date - now.Date;
                    // Entries later in cautionDays are expected to hold smaller day counts,
                    // because cautionDays[0] acts as the widest gate. An empty cautionDays array
                    // throws here, and the exception reaches ValidateExpiryDateCallback.
                    if (expirySpan.Days <= cautionDays[0])
                    {
                        bool isCaution = CautionClientCert(certData, expirySpan.Days, cautionDays);
                        if (!isCaution)
                        {
                            // The expiry is not yet inside the threshold for the stored timing, so
                            // that timing is written back unchanged without showing a dialog.
                            timing = certData.MessageOutputTiming;
                        }
                    }
                    else
                    {
                        // The expiry is beyond the first threshold, so the timing is reset to 1.
                        timing = MSG_TIMING_DEFAULT;
                    }
                }

                // short.MinValue means a dialog was shown. That binding's value is written by the
                // dialog's Disposed handler instead of here.
                if (timing != short.MinValue)
                {
                    SetNextCautionDaysIndexes(certData.SerialNo, timing);
                }
            }

            OnExpiryDateCheckCompleted();
        }

        /// <summary>
        /// クライアント証明書の有効期限の検証完了時のコールバック。
        /// 検証中にエラーが発生したときは、検証結果画面の各ボタン押下処理が効かなくなるため、検証中にエラーが発生していないか確認する。
        /// 検証中にエラーが発生した場合はステータスに異常終了をセットしてnullを引数にしてコールバックを実行する。
        /// </summary>
        /// <param name="ar">非同期処理結果</param>
        private void ValidateExpiryDateCallback(IAsyncResult ar)
        {
            ValidateExpiryDateDlg delgt;
            try
            {
                delgt = (ValidateExpiryDateDlg)ar.AsyncState;
                // EndInvoke rethrows any exception thrown inside ValidateExpiryDate. On success
                // nothing more happens here, because completion is reported by
                // OnExpiryDateCheckCompleted.
                delgt.EndInvoke(ar);
            }
            catch (Exception e)
            {
                try
                {
                    LoggingService.ErrorLog(e);

                    // Status is set to AbnormalEnd before cancelling so that the polling loop in
                    // CancelCheckExpiryDate exits at once. That call also closes any open dialogs
                    // and sets cancelStatus to Canceled.
                    status = NotificationStatus.AbnormalEnd;
                    CancelCheckExpiryDate();

                    // コールバックの途中で画面が切り替わった場合にコールバックを実行しない
                    ExpiryDateCheckCallbackDlg delgtCallback = expiryDateCheckCallback;
                    if (delgtCallback != null)
                    {
                        lock (delgtCallback)
                        {
                            if (!isCallbackInvoked)
                            {
                                // On failure, the callback receives null instead of an array of
                                // timings.
                                expiryDateCheckCallback.Invoke(NotificationStatus.AbnormalEnd, null);
                                isCallbackInvoked = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    try
                    {
                        LoggingService.ErrorLog(ex);
                    }
                    catch
                    {
                        // ロギング中のエラーは握りつぶす。
                    }
                }
            }
        }

        /// <summary>
        /// クライアント証明書の警告メッセージを表示する。
        /// </summary>
        /// <param name="certData">クライアント証明書紐づけ情報</param>
        /// <param name="utcNow">UTCの現在時刻</param>
        /// <returns>クライアント証明書の有効期限が過ぎていて警告メッセージを表示する場合はtrue、それ以外はfalse</returns>
        private bool WarnClientCert(BindClientCertData certData, DateTime utcNow)
        {
            bool isWarning = false;

            DateTime displayExpiryDate = DateTime.MinValue;
            bool expiryDateVisibility = false;
            // A missing certificate object counts as a warning with no date to display. The dialog
            // then shows the no-certificate message and hides the date label.
            if (certData.X509Cert == null)
            {
                isWarning = true;
            }
            else if (certData.ServiceValidityPeriod < utcNow)
            {
                displayExpiryDate = certData.ServiceValidityPeriod;
                expiryDateVisibility = true;
                isWarning = true;
            }

            if (isWarning)
            {
                string[] contentNames = GetBindContentNames(certData.SerialNo);
                // When every binding shares this serial, the content names are dropped, so the
                // dialog lists no names.
                if (contentNames.Length == certDataList.Length)
                {
                    contentNames = null;
                }

                Forms.ClientCertExpiryDateWarning warningForm =
                    new Forms.ClientCertExpiryDateWarning(certData.SerialNo, contentNames, displayExpiryDate, expiryDateVisibility);
                ShowDialogWarning(warningForm);
            }

            return isWarning;
        }

        /// <summary>
        /// クライアント証明書の注意メッセージを表示する。
        /// </summary>
        /// <param name="certData">クライアント証明書紐づけ情報</param>
        /// <param name="expirySpanDays">有効期限までの残り日数</param>
        /// <param name="cautionDays">クライアント証明書の警告表示のしきい値（昇順）</param>
        /// <returns>クライアント証明書の有効期限が近いため、注意メッセージを表示する場合はtrue、それ以外はfalse</returns>
        private bool CautionClientCert(BindClientCertData certData, int expirySpanDays, short[] cautionDays)
        {
            bool isCaution = false;

            // MessageOutputTiming is one-based and must lie between 1 and cautionDays.Length.
            // Otherwise the array access throws, and the exception reaches
            // ValidateExpiryDateCallback.
            int msgTimingIndex = certData.MessageOutputTiming - 1;
            if (expirySpanDays <= cautionDays[msgTimingIndex])
            {
                int nextCautionDaysIndex = msgTimingIndex;
                // Finds the first later threshold that is below the remaining days. With
                // cautionDays {30, 14, 7}, timing 1 and 20 days left, the loop stops at index 1
                // (14 < 20). With 5 days left, no threshold is below 5, so the loop ends at the
                // last index, 2.
                for (int i = msgTimingIndex; i < cautionDays.Length - 1; i++)
                {
                    nextCautionDaysIndex = i + 1;
                    if (cautionDays[nextCautionDaysIndex] < expirySpanDays)
                    {
                        break;
                    }
                }
                bool cautionCheckVisibility = true;
                // When even the chosen threshold is not below the remaining days (7 >= 5 in the
                // example above), no later threshold exists to skip to, so the "do not show until"
                // checkbox is hidden.
                if (cautionDays[nextCautionDaysIndex] >= expirySpanDays)
                {
                    cautionCheckVisibility = false;
                }

                string[] contentNames = GetBindContentNames(certData.SerialNo);
                if (contentNames.Length == certDataList.Length)
                {
                    contentNames = null;
                }

                Forms.ClientCertExpiryDateCaution cautionForm =
                    new Forms.ClientCertExpiryDateCaution(certData.SerialNo, contentNames, certData.ServiceValidityPeriod,
                        nextCautionDaysIndex, cautionDays[nextCautionDaysIndex], cautionCheckVisibility);
                ShowDialogCaution(cautionForm);

                isCaution = true;
            }

            return isCaution;
        }

        /// <summary>
        /// 警告ダイアログを表示する。
        /// </summary>
        /// <param name="warningForm">警告メッセージを表示する画面</param>
        private void ShowDialogWarning(Forms.ClientCertExpiryDateWarning warningForm)
        {
            warningForm.Disposed += (sender, e) =>
            {
                // A warned binding's timing is reset to 1, so the check starts again from the
                // first threshold next time.
                SetNextCautionDaysIndexes(warningForm.SerialNo, 1);
            };
            ShowDialog(warningForm);
        }

        /// <summary>
        /// 注意ダイアログを表示する。
        /// </summary>
        /// <param name="cautionForm">注意メッセージを表示する画面</param>
        private void ShowDialogCaution(Forms.ClientCertExpiryDateCaution cautionForm)
        {
            cautionForm.Disposed += (sender, e) =>
            {
                // The dialog's index is zero-based, and the stored value is one-based. With index
                // 1 kept (the checkbox was ticked and OK was pressed), 2 is stored, so the next
                // check compares against cautionDays[1].
                SetNextCautionDaysIndexes(cautionForm.SerialNo, (short)(1 + cautionForm.NextCautionDaysIndex));
            };
            ShowDialog(cautionForm);
        }

        /// <summary>
        /// ダイアログを新しいスレッドで表示する。
        /// </summary>
        /// <param name="form">ダイアログ</param>
        private void ShowDialog(Form form)
        {
            ThreadStart threadStart = delegate()
            {
                try
                {
                    try
                    {
                        // Registered before showing so that a cancel arriving while the dialog is
                        // open can find and close it.
                        lock (formList)
                        {
                            formList.Add(form);
                        }

                        Application.ThreadException += OnThreadException;

                        // Disposing the form at the end of the using block raises Disposed, which
                        // records the binding's timing before the finally block checks for
                        // completion.
                        using (form)
                        {
                            // When a cancel is already under way, the form is not shown but is
                            // still disposed, so its timing is still recorded.
                            if (cancelStatus == NotificationCancelStatus.NotCanceled)
                            {
                                form.ShowDialog();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        LoggingService.ErrorLog(e);
                        status = NotificationStatus.AbnormalEnd;

                        if (!form.IsDisposed)
                        {
                            form.Dispose();
                        }
                    }
                    finally
                    {
                        // Each dialog thread checks for completion. Whichever thread records the
                        // last missing value triggers the callback.
                        OnExpiryDateCheckCompleted();
                    }
                }
                catch (Exception e)
                {
                    try
                    {
                        LoggingService.ErrorLog(e);
                    }
                    catch
                    {
                        // ロギング中のエラーは握りつぶす。
                    }
                }
            };
            // Each dialog runs on its own new thread, so several dialogs can be open at the same
            // time.
            Thread thread = new Thread(threadStart);
            thread.Start();
        }

        /// <summary>
        /// クライアント証明書シリアル番号に紐づいている内容名の配列を取得する。
        /// </summary>
        /// <param name="serialNo">クライアント証明書シリアル番号</param>
        /// <returns>クライアント証明書シリアル番号に紐づいている内容名の配列</returns>
        private string[] GetBindContentNames(string serialNo)
        {
            List<string> contentNameList = new List<string>();
            foreach (BindClientCertData certData in certDataList)
            {
                if (string.Equals(serialNo, certData.SerialNo))
                {
                    contentNameList.Add(certData.ContentName);
                }
            }
            string[] contentNames = contentNameList.ToArray();
            return contentNames;
        }

        /// <summary>
        /// クライアント証明書紐づけ情報に対応するクライアント証明書の警告が行われた回数の配列にデータを設定する。
        /// </summary>
        /// <param name="serialNo">クライアント証明書シリアル番号</param>
        /// <param name="nextCautionDaysIndex">クライアント証明書警告が行われた回数</param>
        private void SetNextCautionDaysIndexes(string serialNo, short nextCautionDaysIndex)
        {
            lock (nextCautionDaysIndexes)
            {
                for (int i = 0; i < certDataList.Length; i++)
                {
                    if (string.Equals(serialNo, certDataList[i].SerialNo))
                    {
                        // Writes the same value at every index whose binding has this serial,
                        // including bindings dropped as duplicates. This lets the count reach
                        // certDataList.Length.
                        nextCautionDaysIndexes[i] = nextCautionDaysIndex;
                    }
                }
            }
        }

        /// <summary>
        /// クライアント証明書の有効期限の検証が完了したのち、検証結果の通知状態に応じてコールバックを実行する。
        /// 通知ステータスにより、検証結果画面の各ボタン押下処理を実行していいかどうかを確認する。
        /// （例：検証中にエラーが発生した場合は実行しない。検証結果の中断を選択したら実行しない。）
        /// 最後の残回数データが書き終わったら検証完了とする。
        /// </summary>
        private void OnExpiryDateCheckCompleted()
        {
            // Does nothing until every binding index has a value. Earlier calls, whether from
            // ValidateExpiryDate or from dialog threads, return without effect.
            if (certDataList.Length == nextCautionDaysIndexes.Count)
            {
                try
                {
                    NotificationStatus notificationStatus = status;
                    // Precedence: a requested cancel gives CancellerEnd, a run still notifying
                    // gives NormalEnd, and otherwise the current status (for example AbnormalEnd
                    // set by a dialog thread) is passed on unchanged.
                    if (cancelStatus != NotificationCancelStatus.NotCanceled)
                    {
                        notificationStatus = NotificationStatus.CancellerEnd;
                    }
                    else if (status == NotificationStatus.Notifying)
                    {
                        notificationStatus = NotificationStatus.NormalEnd;
                    }

                    ExpiryDateCheckCallbackDlg delgt = expiryDateCheckCallback;
                    if (delgt != null)
                    {
                        lock (delgt)
                        {
                            if (!isCallbackInvoked)
                            {
                                short[] checkResults = new short[nextCautionDaysIndexes.Values.Count];
                                nextCautionDaysIndexes.Values.CopyTo(checkResults, 0);
                                expiryDateCheckCallback.Invoke(notificationStatus, checkResults);
                                isCallbackInvoked = true;
                            }
                        }
                    }

                    // Assigned only after the callback returns, so IsNotifying stays true during
                    // the callback, and CancelCheckExpiryDate keeps waiting until then.
                    status = notificationStatus;
                }
                catch (Exception e)
                {
                    // The exception is rethrown to the caller: either the dialog thread's outer
                    // catch, which logs it, or EndInvoke, which leads to
                    // ValidateExpiryDateCallback.
                    status = NotificationStatus.AbnormalEnd;
                    throw e;
                }
            }
        }

        /// <summary>
        /// WindowsFormsApplicationのスレッド内で起きた例外をログに出力する。
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="args">アプリケーション全体のスレッド例外に関する情報</param>
        private void OnThreadException(object sender, ThreadExceptionEventArgs args)
        {
            try
            {
                LoggingService.ErrorLog(args.Exception);
            }
            catch
            {
                // ロギング中のエラーは握りつぶす。
            }
        }
    }
}
