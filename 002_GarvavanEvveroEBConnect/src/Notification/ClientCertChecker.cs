/*
 * Checks the expiry of bound client certificates on a background thread and shows a warning or
 * caution dialog for each certificate that needs one, each dialog on its own thread.
 * CheckExpiryDate moves status to Notifying under a lock and starts ValidateExpiryDate through
 * BeginInvoke. That method merges entries that share a serial number, decides for each certificate
 * whether to warn, caution or do nothing, and records a next 1-based caution stage for every input
 * position, either directly or from a dialog's Disposed handler. OnExpiryDateCheckCompleted runs
 * after the scan and after each dialog, and fires the callback once when every position has a
 * stage. CancelNotify closes open dialogs and waits for the run to end.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Notification.Forms;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.Notification {

    /// <summary>
    /// クライアント証明書有効期限チェッククラス
    /// </summary>
    /// 
    internal class ClientCertChecker : INotifier {

        /// <summary>
        /// Matches ValidateExpiryDate so it can run through BeginInvoke; the delegate instance is
        /// passed as the async state so ValidateExpiryDateCallback can call EndInvoke on it.
        /// </summary>
        delegate void ValidateExpiryDateDlg(short[] cautionDays, BindClientCertData[] certDataList);


        /// <summary>
        /// First caution stage, 1-based. It is stored after a warning closes, for entries without a
        /// serial number, and for certificates still outside the first caution period.
        /// </summary>
        private const int MSG_TIMING_DEFAULT = 1;


        /// <summary>
        /// Milliseconds slept before closing dialogs and between status polls while cancelling.
        /// </summary>
        private const int CANCEL_WAITING_TIME = 10;


        /// <summary>
        /// Static, so every ClientCertChecker instance shares this lock for its status and cancel
        /// transitions.
        /// </summary>
        private static object lockObj = new object();

        /// <summary>
        /// Full input array of the current run, duplicates and empty serials included; positions in
        /// it are the keys of nextCautionDaysIndexes.
        /// </summary>
        private BindClientCertData[] certDataList;

        private ExpiryDateCheckCallbackDlg expiryDateCheckCallback = null;

        /// <summary>
        /// 通知終了通知フラグ
        /// </summary>
        private bool isCallbackInvoked = false;

        /// <summary>
        /// Keys are certDataList positions and values are next stages. Because it is sorted, the
        /// values come out in input order, and the run counts as complete when it holds one entry
        /// per input element.
        /// </summary>
        private SortedDictionary<int, short> nextCautionDaysIndexes;

        /// <summary>
        /// Lets cancellation find and close visible dialogs; access is guarded by locking the list
        /// itself.
        /// </summary>
        private List<System.Windows.Forms.Form> formList = new List<System.Windows.Forms.Form>();

        private NotificationStatus status = NotificationStatus.Ready;

        /// <summary>
        /// Moves from NotCanceled to Canceled, through Canceling when CancelNotify starts it;
        /// nothing in this class sets it back.
        /// </summary>
        private NotificationCancelStatus cancelStatus = NotificationCancelStatus.NotCanceled;


        /// <summary>
        /// なにもしないコンストラクタ
        /// </summary>
        public ClientCertChecker() {
        }


        /// <summary>
        /// クライアント証明書期限チェック終了通知を受取るデリゲートを取得または設定する。
        /// </summary>
        public ExpiryDateCheckCallbackDlg ExpiryDateCheckCallback {
            get {
                return expiryDateCheckCallback;
            }
            set {
                expiryDateCheckCallback = value;
            }
        }


        /// <summary>
        /// 通知中かどうか
        /// </summary>
        public bool IsNotifying {
            get {
                bool ret = false;
                if (NotificationStatus.Notifying == status) {
                    ret = true;
                }
                return ret;
            }
        }


        /// <summary>
        /// 通知キャンセルステータス
        /// </summary>
        public NotificationCancelStatus NotificationCancelStatus {
            get {
                return this.cancelStatus;
            }
        }


        /// <summary>
        /// クライアント証明書期限チェック
        /// </summary>
        /// <param name="cautionDays">注意メッセージ出力期間の開始する日数のリスト</param>
        /// <param name="certDataList">検証結果リスト</param>
        public void CheckExpiryDate(short[] cautionDays, BindClientCertData[] certDataList) {
            // Only null is rejected. An empty certDataList completes at once with NormalEnd and an
            // empty result, because zero stages already equal the input length.
            if (null == cautionDays || null == certDataList) {
                throw new ArgumentNullException();
            }

            lock (lockObj) {
                // Once cancellation starts, the status never goes back to NotCanceled, so the checker
                // cannot be reused after CancelNotify.
                if (NotificationCancelStatus.NotCanceled != cancelStatus) {
                    throw new NotificationCanceledException();
                }

                // A new run may start only from Ready or after a normal end; an abnormal or
                // cancelled end blocks any further run.
                if (NotificationStatus.Ready != status && NotificationStatus.NormalEnd != status) {
                    throw new NotifyingException();
                }

                status = NotificationStatus.Notifying;
            }

            // Reset before the background work starts so this run's completion can invoke the
            // callback.
            isCallbackInvoked = false;

            ValidateExpiryDateDlg dlg = new ValidateExpiryDateDlg(ValidateExpiryDate);
            // Returns at once; results arrive only through ExpiryDateCheckCallback.
            dlg.BeginInvoke(cautionDays, certDataList, new AsyncCallback(ValidateExpiryDateCallback), dlg);
        }


        /// <summary>
        /// クライアント証明書期限監視の通知をキャンセルする
        /// </summary>
        public void CancelNotify() {
            // The lock is held for the whole wait in CancelCheckExpiryDate, so a CheckExpiryDate
            // call made meanwhile blocks and then fails with NotificationCanceledException.
            lock (lockObj) {
                this.cancelStatus = NotificationCancelStatus.Canceling;
                CancelCheckExpiryDate();
            }
        }


        private void CancelCheckExpiryDate() {
            if (NotificationCancelStatus.Canceled != this.cancelStatus) {
                Thread.Sleep(CANCEL_WAITING_TIME);
                System.Windows.Forms.Form[] forms;
                // Copied under the lock so closing forms does not hold the list while dialog
                // threads add to it.
                lock (formList) {
                    forms = formList.ToArray();
                }
                foreach (System.Windows.Forms.Form form in forms) {
                    if (form.Visible) {
                        System.Windows.Forms.MethodInvoker invoker = new System.Windows.Forms.MethodInvoker(delegate() { form.Close(); });
                        // Invoke runs Close on the thread that owns the form, the dialog thread
                        // started in ShowDialog.
                        form.Invoke(invoker);
                    }
                }

                // A closed dialog is disposed in ShowDialog, records its stage and lets
                // OnExpiryDateCheckCompleted move status off Notifying; this loop waits for that.
                while (NotificationStatus.Notifying == status) {
                    Thread.Sleep(CANCEL_WAITING_TIME);
                }
                this.cancelStatus = NotificationCancelStatus.Canceled;
            }
        }


        private void ValidateExpiryDate(short[] cautionDays, BindClientCertData[] certDataList) {
            this.certDataList = certDataList;
            nextCautionDaysIndexes = new SortedDictionary<int, short>();


            // 重複するシリアル番号を省く
            Dictionary<String, BindClientCertData> alignedCertDataList = new Dictionary<String, BindClientCertData>();
            bool hasNulled = false;
            foreach (BindClientCertData certData in certDataList) {
                String serialNo = certData.SerialNo;
                if (null == serialNo || String.Empty.Equals(serialNo)) {
                    hasNulled = true;
                    continue;
                }

                // The first entry for a serial is kept unless a later one has a larger
                // MessageOutputTiming, so one dialog covers all contents bound to that
                // certificate.
                if (!alignedCertDataList.ContainsKey(serialNo)) {
                    alignedCertDataList.Add(serialNo, certData);
                } else {
                    if (alignedCertDataList[serialNo].MessageOutputTiming < certData.MessageOutputTiming) {
                        // 後から登録されたメッセージ出力タイミングが大きい場合に置換する
                        alignedCertDataList[serialNo] = certData;
                    }
                }
            }

            if (hasNulled) {
                // Two calls are needed because string.Equals does not treat null and the empty
                // string as equal, and both kinds were skipped above.
                SetNextCautionDaysIndexes(null, MSG_TIMING_DEFAULT);
                SetNextCautionDaysIndexes(string.Empty, MSG_TIMING_DEFAULT);
            }


            DateTime utcNow = DateTimeUtilities.CreateDateTime(DateTime.UtcNow, DateTimeFields.Millisecond, 0);

            foreach (BindClientCertData certData in alignedCertDataList.Values) {
                // short.MinValue means no stage is stored here, because a dialog is shown and its
                // Disposed handler stores the stage on close.
                short nextCautionDaysIndex = short.MinValue;

                bool hasWarned = WarnClientCert(certData, utcNow);
                if (!hasWarned) {
                    DateTime localExpiryDate = certData.ServiceValidityPeriod.ToLocalTime();
                    DateTime localUtcNow = utcNow.ToLocalTime();
                    // Whole calendar days between local dates, ignoring time of day: expiry at
                    // 01:00 tomorrow seen at 23:00 today gives 1.
                    TimeSpan timeSpan = localExpiryDate.Date - localUtcNow.Date;
                    // cautionDays needs at least one element here. Example with {30,14,7}: 20 days
                    // left at MessageOutputTiming 2 compares 20 with 14, shows nothing and keeps
                    // stage 2; 40 days left resets to stage 1.
                    if (timeSpan.Days <= cautionDays[0]) {
                        bool hasCautioned = CautionClientCert(certData, timeSpan.Days, cautionDays);
                        if (!hasCautioned) {
                            nextCautionDaysIndex = certData.MessageOutputTiming;
                        }
                    } else {
                        nextCautionDaysIndex = MSG_TIMING_DEFAULT;
                    }
                }

                // 次回の注意有効期限通知日数リストインデックスを格納する
                if (nextCautionDaysIndex != short.MinValue) {
                    SetNextCautionDaysIndexes(certData.SerialNo, nextCautionDaysIndex);
                }
            }

            // Fires the callback only if every position already has a stage; while a dialog is
            // still open, the last one to close completes the run instead.
            OnExpiryDateCheckCompleted();
        }


        private void ValidateExpiryDateCallback(IAsyncResult ar) {
            ValidateExpiryDateDlg dlg;
            try {
                dlg = (ValidateExpiryDateDlg)ar.AsyncState;
                // EndInvoke rethrows any exception from ValidateExpiryDate on this callback
                // thread.
                dlg.EndInvoke(ar);
            } catch (Exception ex) {
                try {
                    LoggingService.ErrorLog(ex);
                    // Set before CancelCheckExpiryDate so its wait loop ends at once after closing
                    // open dialogs; cancelStatus then becomes Canceled and later CheckExpiryDate
                    // calls fail.
                    status = NotificationStatus.AbnormalEnd;
                    CancelCheckExpiryDate();

                    if (null != expiryDateCheckCallback) {
                        // Shares the once-only guard with OnExpiryDateCheckCompleted, so only one
                        // of them reports the run; this path passes a null array.
                        lock (expiryDateCheckCallback) {
                            if (!isCallbackInvoked) {
                                expiryDateCheckCallback.Invoke(NotificationStatus.AbnormalEnd, null);
                                isCallbackInvoked = true;
                            }
                        }
                    }
                } catch (Exception innerEx) {
                    try {
                        LoggingService.ErrorLog(innerEx);
                    } catch (Exception) {
                    }
                }
            }
        }


        private bool WarnClientCert(BindClientCertData certData, DateTime utcNow) {
            bool isClientCertWarning = false;
            DateTime expiryDate = DateTime.MinValue;
            // For a missing certificate expiryDate stays DateTime.MinValue and hasExpired false;
            // only an expired certificate passes its real expiry to the form.
            bool hasExpired = false;

            // クライアント証明書未登録時は警告
            if (null == certData.X509Cert) {
                isClientCertWarning = true;
            }
            // クライアント証明書有効期限切れ時は警告
            else if (certData.ServiceValidityPeriod < utcNow) {
                expiryDate = certData.ServiceValidityPeriod;
                hasExpired = true;
                isClientCertWarning = true;
            }

            if (isClientCertWarning) {
                // Collects the content names of every input entry with this serial, duplicates
                // included.
                string[] contentNames = GetBindContentNames(certData.SerialNo);

                // 全件数と一致する場合
                if (contentNames.Length == certDataList.Length) {
                    // 全件対象
                    contentNames = null;
                }

                ClientCertExpiryDateWarning warningForm = new ClientCertExpiryDateWarning(certData.SerialNo, contentNames, expiryDate, hasExpired);
                this.ShowDialogWarning(warningForm);
            }

            // True makes ValidateExpiryDate skip the caution check and leave the stage to the
            // dialog.
            return isClientCertWarning;
        }


        private bool CautionClientCert(BindClientCertData certData, int expirySpanDays, short[] cautionDays) {
            bool isExpiryDateCaution = false;

            // MessageOutputTiming is 1-based, so it has to lie between 1 and cautionDays.Length to
            // index the array.
            int nextCautionDaysIndex = certData.MessageOutputTiming - 1;
            // Example with {30,14,7}: 10 days left at stage 2 qualifies because 10 ≤ 14, and the
            // loop then stops at index 2 since 7 < 10.
            if (expirySpanDays <= cautionDays[nextCautionDaysIndex]) {
                int cautionDaysIndex = nextCautionDaysIndex;
                // Finds the first later stage whose day count is below the remaining days, e.g.
                // days {30,14,7} with 10 days left from stage 1 stops at index 2 (7).
                for (int buf = nextCautionDaysIndex; buf < cautionDays.Length - 1; ++buf) {
                    cautionDaysIndex = buf + 1;
                    if (cautionDays[cautionDaysIndex] < expirySpanDays) {
                        break;
                    }
                }

                // Example with {30,14,7}: 5 days left from stage 1 runs the loop to index 2
                // without a break, and 5 ≤ 7 hides the checkbox.
                bool cautionCheckVisibility = true;
                // No later stage is below the remaining days, so there is nothing to defer to and
                // the checkbox is hidden.
                if (expirySpanDays <= cautionDays[cautionDaysIndex]) {
                    cautionCheckVisibility = false;
                }

                string[] contentNames = GetBindContentNames(certData.SerialNo);

                // 全件数と一致する場合
                if (contentNames.Length == certDataList.Length) {
                    // 全件対象
                    contentNames = null;
                }

                // Passes the zero-based index chosen and its day count.
                ClientCertExpiryDateCaution cautionForm = new ClientCertExpiryDateCaution(certData.SerialNo, contentNames, certData.ServiceValidityPeriod, cautionDaysIndex, cautionDays[cautionDaysIndex], cautionCheckVisibility);
                this.ShowDialogCaution(cautionForm);

                isExpiryDateCaution = true;
            }

            return isExpiryDateCaution;
        }


        private void ShowDialogWarning(ClientCertExpiryDateWarning warningForm) {
            warningForm.Disposed += new EventHandler(delegate(object sender, EventArgs e) {
                // After a warning closes, every input entry with this serial goes back to stage 1.
                SetNextCautionDaysIndexes(((ClientCertExpiryDateWarning)sender).SerialNo, MSG_TIMING_DEFAULT);
            });
            this.ShowDialog(warningForm);
        }


        private void ShowDialogCaution(ClientCertExpiryDateCaution cautionForm) {
            cautionForm.Disposed += new EventHandler(delegate(object sender, EventArgs e) {
                // Adds MSG_TIMING_DEFAULT to the NextCautionDaysIndex the form reports, the same
                // offset CautionClientCert subtracts from MessageOutputTiming.
                SetNextCautionDaysIndexes(((ClientCertExpiryDateCaution)sender).SerialNo, (short)(MSG_TIMING_DEFAULT + ((ClientCertExpiryDateCaution)sender).NextCautionDaysIndex));
            });
            this.ShowDialog(cautionForm);
        }


        private void ShowDialog(System.Windows.Forms.Form form) {
            // Each dialog gets a new thread on which ShowDialog runs a modal message loop, so
            // several dialogs can be open at once and none blocks the checking thread.
            ThreadStart threadStart = new ThreadStart(delegate() {
                try {
                    try {
                        // formListに追加
                        lock (formList) {
                            // Registered before showing so CancelCheckExpiryDate can close it.
                            formList.Add(form);
                        }

                        System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(OnThreadException);
                        // Leaving the using block disposes the form, which runs its Disposed
                        // handler and stores the stage before the finally checks for completion; a
                        // form skipped because of cancellation is disposed the same way.
                        using (form) {

                            if (NotificationCancelStatus.NotCanceled == this.cancelStatus) {
                                form.ShowDialog();
                            }
                        }
                    } catch (Exception ex) {
                        LoggingService.ErrorLog(ex);
                        status = NotificationStatus.AbnormalEnd;
                        if (!form.IsDisposed) {
                            form.Dispose();
                        }
                    } finally {
                        // Runs after every dialog, so the last dialog to close finds all stages
                        // present.
                        OnExpiryDateCheckCompleted();
                    }
                } catch (Exception outerEx) {
                    // Catches what OnExpiryDateCheckCompleted rethrows after setting AbnormalEnd,
                    // so nothing escapes the dialog thread.
                    try {
                        LoggingService.ErrorLog(outerEx);
                    } catch (Exception) {
                    }
                }
            });

            Thread thread = new Thread(threadStart);
            thread.Start();
        }


        private string[] GetBindContentNames(string serialNo) {
            List<string> contentNameList = new List<string>();

            foreach (BindClientCertData certData in certDataList) {
                if (string.Equals(serialNo, certData.SerialNo)) {
                    contentNameList.Add(certData.ContentName);
                }
            }

            string[] contentNames = contentNameList.ToArray();

            return contentNames;
        }


        private void SetNextCautionDaysIndexes(string serialNo, short nextCautionDaysIndex) {
            // Locked because dialog threads and the checking thread write concurrently. Every
            // position with this serial gets the same stage, e.g. serial S at positions 0 and 2
            // sets keys 0 and 2.
            lock (nextCautionDaysIndexes) {
                for (int i = 0; i < certDataList.Length; ++i) {
                    if (string.Equals(serialNo, certDataList[i].SerialNo)) {
                        nextCautionDaysIndexes[i] = nextCautionDaysIndex;
                    }
                }
            }
        }

        private void OnExpiryDateCheckCompleted() {
            // Calls do nothing until every input position has a stage.
            if (certDataList.Length == nextCautionDaysIndexes.Count) {
                try {
                    // 通知結果と通知キャンセル状態が異なる場合は置換する
                    NotificationStatus result = status;
                    // Any cancel state reports CancellerEnd. A run still Notifying ends as
                    // NormalEnd. Otherwise the existing status, such as AbnormalEnd from a failed
                    // dialog, is kept.
                    if (NotificationCancelStatus.NotCanceled != cancelStatus) {
                        result = NotificationStatus.CancellerEnd;
                    } else if (NotificationStatus.Notifying == status) {
                        result = NotificationStatus.NormalEnd;
                    }

                    if (null != expiryDateCheckCallback) {
                        // Locking the delegate and checking isCallbackInvoked lets only the first
                        // completing thread call it.
                        lock (expiryDateCheckCallback) {
                            if (!isCallbackInvoked) {
                                short[] nextCautionDaysIndexArray = new short[nextCautionDaysIndexes.Values.Count];
                                nextCautionDaysIndexes.Values.CopyTo(nextCautionDaysIndexArray, 0);
                                expiryDateCheckCallback.Invoke(result, nextCautionDaysIndexArray);
                                isCallbackInvoked = true;
                            }
                        }
                    }

                    // Leaving Notifying ends the wait loop in CancelCheckExpiryDate and, after
                    // NormalEnd, allows another CheckExpiryDate.
                    status = result;
                } catch (Exception ex) {
                    // A failing callback marks the run AbnormalEnd, and the exception goes back to
                    // whichever thread called this method.
                    status = NotificationStatus.AbnormalEnd;
                    throw ex;
                }
            }
        }


        // ハンドルされない例外用ハンドラ
        private void OnThreadException(object sender, ThreadExceptionEventArgs args) {
            try {
                LoggingService.ErrorLog(args.Exception);
            } catch (Exception) {
            }
        }
    }

}
