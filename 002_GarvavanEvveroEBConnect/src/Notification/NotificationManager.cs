/*
 * Keeps one process-wide list of notifiers behind static methods and passes a cancel request to
 * each notifier that has not been canceled yet. All list access goes through one static lock.
 * CancelNotify keeps holding that lock while each notifier's own cancel runs, so add and remove
 * calls wait until every cancel has returned.
 */
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.Notification
{
    /// <summary>
    /// 画面表示を管理するクラスを表します。
    /// </summary>
    internal class NotificationManager
    {
        /// <summary>
        /// ロックオブジェクト。
        /// </summary>
        static private object lockObj = new object();

        /// <summary>
        /// シングルトン。
        /// </summary>
        static private NotificationManager manager = new NotificationManager();

        /// <summary>
        /// 通知対象の保持。
        /// </summary>
        private List<INotifier> notifiers;


        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        private NotificationManager()
        {
            notifiers = new List<INotifier>();
        }

        /// <summary>
        /// 通知対象の追加を行います。
        /// </summary>
        /// <param name="notifier">追加する通知対象</param>
        public static void AddNotifier(INotifier notifier)
        {
            // A null notifier is ignored without taking the lock.
            if (null != notifier)
            {
                lock (lockObj)
                {
                    // The list allows duplicates, so a notifier added twice has to be removed
                    // twice, because Remove takes out one occurrence at a time.
                    manager.notifiers.Add(notifier);
                }
            }
        }

        /// <summary>
        /// 通知対象の削除を行います。
        /// </summary>
        /// <param name="notifier">削除する通知対象</param>
        public static void RemoveNotifier(INotifier notifier)
        {
            if (null != notifier)
            {
                lock (lockObj)
                {
                    manager.notifiers.Remove(notifier);
                }
            }
        }

        /// <summary>
        /// 通知キャンセル指示を行います。
        /// </summary>
        public static void CancelNotify()
        {
            lock (lockObj)
            {
                if (0 < manager.notifiers.Count)
                {
                    foreach (INotifier notifier in manager.notifiers)
                    {
                        // 通知中ならキャンセル
                        if (NotificationCancelStatus.NotCanceled == notifier.NotificationCancelStatus)
                        {
                            // Notifiers already canceling or canceled are skipped; for
                            // MessageDialog a repeated cancel would do nothing anyway.
                            notifier.CancelNotify();
                        }
                    }
                }
            }
        }
    }
}
