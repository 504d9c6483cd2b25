/*
 * Shows message boxes, each on its own new thread and owned by a hidden topmost form, and can
 * cancel them all. Show refuses new requests once cancellation has begun; otherwise ShowMessage
 * starts a thread that creates the owner form, registers it in formList and calls MessageBox.Show
 * unless a cancel has started. CancelNotify holds the lock shared by every instance while it
 * disposes each registered owner form on its own thread and waits while notifyingCount is above
 * zero. It ends in the Canceled state, which this class never leaves.
 */
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.Notification
{
    /// <summary>
    /// メッセージダイアログを表示する機能を提供します。
    /// </summary>
    internal class MessageDialog : INotifier
    {
        /// <summary>
        /// メッセージ表示を指示するデリゲートです。
        /// </summary>
        private delegate void ShowMessageDlg(Form form);

        /// <summary>
        /// メッセージ表示のキャンセル待機時間です。
        /// </summary>
        private const int CANCEL_WAITING_TIME= 10;

        /// <summary>
        /// ロックオブジェクト
        /// </summary>
        static private object lockObj = new object();

        /// <summary>
        /// 表示中のフォーム
        /// </summary>
        private readonly List<Form> formList;

        /// <summary>
        /// 通知中数を取得または設定します。
        /// </summary>
        private int notifyingCount = 0;

        /// <summary>
        /// 通知のキャンセル状態を取得または設定します。
        /// </summary>
        private NotificationCancelStatus cancelStatus = NotificationCancelStatus.NotCanceled;

        /// <summary>
        /// 通知のキャンセル状態を取得します。
        /// </summary>
        public NotificationCancelStatus NotificationCancelStatus
        {
            // Moves only forward: from NotCanceled, then to Canceling and Canceled during
            // CancelNotify.
            get { return cancelStatus; }
        }

        /// <summary>
        /// クラスを初期化します。
        /// </summary>
        public MessageDialog()
        {
            formList = new List<Form>();
        }

        /// <summary>
        /// 通知のキャンセルを指示します。
        /// </summary>
        public void CancelNotify()
        {
            // The lock is static and so shared by all instances; Show and CreateOwnerForm wait on
            // it for as long as a cancel runs, sleeps included.
            lock (lockObj)
            {
                // Only the first call does any work; later calls find the state already past
                // NotCanceled and return.
                if (NotificationCancelStatus.NotCanceled == cancelStatus)
                {
                    // キャンセル中であることを示す状態へ移行
                    cancelStatus = NotificationCancelStatus.Canceling;


                    //	メッセージ表示を行うスレッドを個別に作成しているため、表示前のスレッドが
                    //	表示ダイアログを破棄しようとしても表示ダイアログが無く、
                    //	表示後のダイアログが残ってしまうため、破棄前に一定のスリープ
                    Thread.Sleep(CANCEL_WAITING_TIME);

                    // ダイアログを破棄
                    foreach (Form form in formList)
                    {
                        if (!form.Disposing && !form.IsDisposed)
                        {
                            // Form.Invoke runs Dispose on the thread that owns the form's window.
                            // If the form has no window handle yet, Invoke throws
                            // InvalidOperationException, which is ignored.
                            MethodInvoker disposeMethodInvoker = () => form.Dispose();
                            try
                            {
                                form.Invoke(disposeMethodInvoker);
                            }
                            catch (System.InvalidOperationException)
                            {
                            }
                        }
                    }

                    //	Invokeによるダイアログの破棄処理のみでは
                    //	ダイアログ生成前のスレッドの監視と確実に同期をとることができないため
                    //	通知数が0になるまで、スリープのみの無通知処理を繰り返し
                    while(0 < notifyingCount)
                    {
                        // ShowMessage raises notifyingCount only from before the thread is built
                        // until Start returns. So this loop waits out calls that are still
                        // starting a display thread, not dialogs already on screen.
                        Thread.Sleep(CANCEL_WAITING_TIME);
                    }

                    // キャンセル完了を示す状態へ移行
                    cancelStatus = NotificationCancelStatus.Canceled;
                }
            }
        }

        /// <summary>
        /// メッセージ通知を行います。
        /// </summary>
        /// <param name="message">表示メッセージ</param>
        /// <param name="title">表示タイトル</param>
        /// <param name="button">選択可能ボタン</param>
        /// <param name="icon">表示アイコン</param>
        /// <exception cref="NotificationCanceledException">キャンセル後の通知要求が行われた場合</exception>
        public void Show(string message, string title, MessageBoxButtons button, MessageBoxIcon icon)
        {
            lock (lockObj)
            {
                // Checked under the lock, so a request that arrives during or after a cancel is
                // refused with NotificationCanceledException.
                if (NotificationCancelStatus.NotCanceled != cancelStatus)
                {
                    throw new NotificationCanceledException();
                }
            }

            // Captures the arguments; the box is shown later on the display thread, owned by the
            // form that thread creates.
            ShowMessageDlg showMethod = (form) => MessageBox.Show(form, message, title, button, icon);
            ShowMessage(showMethod);
        }

        /// <summary>
        /// メッセージを表示するフォームを作成し
        /// 指定された処理を展開します。
        /// </summary>
        /// <param name="showMethod">表示処理</param>
        private void ShowMessage(ShowMessageDlg showMethod)
        {
            try
            {
                // Paired with the Decrement in finally, so the count drops back even if creating
                // or starting the thread throws.
                Interlocked.Increment(ref notifyingCount);

                //	MDI のオーナーウィンドウがTopMostの場合は
                //	MessageDialog のオーナーが親フォーム以外だと
                //	メッセージボックスが非アクティブのまま動かせなくなる。
                //	モーダルレスダイアログの表示を別スレッドで行うと解消されるため
                //	別スレッドで処理する。
                ThreadStart showMethodStart = () =>
                {
                    try
                    {
                        //	親を持たないモーダルレスダイアログを表示
                        using (Form form = CreateOwnerForm())
                        {
                            // Read after CreateOwnerForm, which waits on the lock during a cancel;
                            // a thread whose form is made during a cancel therefore sees Canceled
                            // here and shows nothing.
                            if (NotificationCancelStatus.NotCanceled == cancelStatus)
                            {
                                showMethod(form);
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Errors on the display thread are logged, and a failure in logging is
                        // swallowed so that nothing escapes the thread.
                        try
                        {
                            LoggingService.ErrorLog(ex);
                        }
                        catch
                        {
                        }
                    }
                };
                Thread thread = new Thread(showMethodStart);
                thread.Start();
            }
            finally
            {
                Interlocked.Decrement(ref notifyingCount);
            }
        }

        /// <summary>
        /// オーナーとなるフォームを作成します。
        /// </summary>
        /// <returns>オーナーとなるフォーム</returns>
        private Form CreateOwnerForm()
        {
            Form ownerForm = new Form();

            //	TopMost以前のスタイルへの変更のための
            //	CreateParamsのオーバーライドはSDIでは問題がないが
            //	MDIでは処理している内容により
            //	非TopMostでダイアログが若意きの位置関係のまま動かせなくなるため使用しない。
            //	control.FindForm()がMDIとSDI両方に対応しているため動作の問題はない。
            ownerForm.TopMost = true;

            lock (lockObj)
            {
                // Added under the lock so the list doesn't change while CancelNotify walks it.
                // Forms are not removed in this class, which is why the cancel checks for forms
                // already disposed.
                formList.Add(ownerForm);
            }

            return ownerForm;
        }

    }
}
