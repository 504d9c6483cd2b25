/*
 * Shows message boxes, each on its own new thread under a hidden topmost owner form, and lets a
 * cancel request close them and refuse further ones. Show checks the cancel status under the
 * static lockObj and hands a ShowMessageDlg to ShowMessage, which starts the thread; that thread
 * gets its owner from CreateOwnerForm, which records it in formList. CancelNotify moves the status
 * from NotCanceled through Canceling to Canceled, disposing the recorded forms on the way. Because
 * lockObj is static, all instances share one lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.Notification {
    /// <summary>
    /// MessageBox を表示するクラスです。
    /// </summary>
    internal class MessageDialog : INotifier {
        
        delegate void ShowMessageDlg(Form form);
        
        /// <summary>
        /// スレッドをキャンセルするまでのsleep時間。
        /// </summary>
        private const int CANCEL_WAITING_TIME = 10;
        
        /// <summary>
        /// 排他ロック用のObject
        /// </summary>
        private static object lockObj;
        
        /// <summary>
        /// 親フォームのリスト。
        /// </summary>
        private List<Form> formList;
        
        /// <summary>
        /// 通知中処理の数。
        /// </summary>
        private int notifyingCount;
        
        /// <summary>
        /// キャンセル状態。
        /// </summary>
        private NotificationCancelStatus cancelStatus;
        
        /// <summary>
        /// 静的初期化。
        /// </summary>
        static MessageDialog() {
            lockObj = new object();
        }
        
        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public MessageDialog() {
            this.formList = new List<Form>();
        }
        
        /// <summary>
        /// 通知キャンセルステータスを取得します。
        /// </summary>
        public NotificationCancelStatus NotificationCancelStatus {
            get { return this.cancelStatus; }
        }

        /// <summary>
        /// 通知をキャンセルします。
        /// </summary>
        public void CancelNotify() {
            // The whole cancel runs under the shared lock, so a notifier thread reaching
            // CreateOwnerForm meanwhile waits there and afterwards finds the status no longer
            // NotCanceled, skipping its box.
            lock (lockObj) {
                // Only the first call acts; calls while Canceling or after Canceled do nothing.
                if (this.cancelStatus == NotificationCancelStatus.NotCanceled) {
                    // Setting Canceling first makes Show throw NotificationCanceledException from
                    // here on.
                    this.cancelStatus = NotificationCancelStatus.Canceling;

                    Thread.Sleep(CANCEL_WAITING_TIME);

                    foreach (Form form in this.formList) {
                        if (!form.Disposing && !form.IsDisposed) {
                            try {
                                // Dispose has to run on the thread that created the form, hence
                                // Invoke; an InvalidOperationException, for example when the form
                                // has no window handle, is ignored and the next form is tried.
                                form.Invoke(new MethodInvoker(delegate() {
                                    form.Dispose();
                                }));
                            } catch (InvalidOperationException) {
                            }
                        }
                    }

                    // Polls in 10 ms steps until notifyingCount is zero; ShowMessage lowers the
                    // count in its finally block.
                    while (0 < this.notifyingCount) {
                        // 通知中処理の終了待ち。
                        Thread.Sleep(CANCEL_WAITING_TIME);
                    }

                    this.cancelStatus = NotificationCancelStatus.Canceled;
                }
            }
        }
        
        /// <summary>
        /// メッセージボックスを表示します。
        /// </summary>
        /// <param name="message">メッセージキャプション。</param>
        /// <param name="title">メッセージタイトル。</param>
        /// <param name="button">MessageBoxボタン。</param>
        /// <param name="icon">MessageBoxアイコン。</param>
        public void Show(string message, string title, MessageBoxButtons button, MessageBoxIcon icon) {
            
            lock (lockObj) {
                // Both Canceling and Canceled reject the call.
                if (this.cancelStatus != NotificationCancelStatus.NotCanceled) {
                    throw new NotificationCanceledException();
                }
            }
            
            // Captures the arguments so the box can be shown later on the notifier thread, with
            // the owner form passed in.
            ShowMessageDlg sMsgDlg = delegate(Form form) {
                MessageBox.Show(form, message, title, button, icon);
            };
            this.ShowMessage(sMsgDlg);
        }
        
        /// <summary>
        /// メッセージを通知します。
        /// </summary>
        /// <param name="showMethod">表示処理。</param>
        private void ShowMessage(ShowMessageDlg showMethod) {
            
            try {

                Interlocked.Increment(ref this.notifyingCount);

                ThreadStart notifyer = delegate() {
                    try {
                        // using disposes the owner when the box returns or showing fails; the form
                        // stays in formList, which is why CancelNotify checks Disposing and
                        // IsDisposed.
                        using (Form form = CreateOwnerForm()) {
                            // Rechecked on the new thread, since a cancel may have begun after
                            // Show passed its own check.
                            if (this.cancelStatus == NotificationCancelStatus.NotCanceled) {
                                showMethod(form);
                            }
                        }
                    }
                    catch (Exception ex) {
                        // A failure in the logger itself is swallowed too, so the thread never
                        // ends with an unhandled exception.
                        try {
                            LoggingService.ErrorLog(ex);
                        }
                        catch (Exception) {
                        }
                    }
                };
                Thread thread = new Thread(notifyer);
                thread.Start();
            }
            finally {
                Interlocked.Decrement(ref this.notifyingCount);
            }
        }
        
        /// <summary>
        /// MessageBoxの親フォームを作成します。
        /// </summary>
        /// <returns>作成した親フォーム。</returns>
        Form CreateOwnerForm() {
            Form form = new Form();
            form.TopMost = true;
            lock (lockObj) {
                // Added under the shared lock so CancelNotify never walks formList while it
                // changes.
                this.formList.Add(form);
            }
            return form;
        }
    }
}
