/*
 * Keeps one process-wide list of INotifier objects behind a static lock and lets any caller cancel
 * all of them at once. The single instance is built in the static constructor, so the static
 * methods always find it; AddNotifier and RemoveNotifier ignore null, and CancelNotify walks the
 * list under the same lock.
 */
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.Notification {
    /// <summary>
    /// 通知処理を管理するクラスです。
    /// </summary>
    internal class NotificationManager {
        
        /// <summary>
        /// 排他ロック用オブジェクト
        /// </summary>
        private static object lockObj;
        
        /// <summary>
        /// インスタンス。
        /// </summary>
        private static NotificationManager manager;

        /// <summary>
        /// インスタンス静的初期化。
        /// </summary>
        static NotificationManager() {
            lockObj = new object();
            manager = new NotificationManager();
        }
        
        /// <summary>
        /// 通知者のリスト。
        /// </summary>
        private List<INotifier> notifiers;

        /// <summary>
        /// インスタンスを生成します。
        /// </summary>
        private NotificationManager() {
            this.notifiers = new List<INotifier>();
        }
        
        /// <summary>
        /// 通知者を追加します。
        /// </summary>
        /// <param name="notifier">追加する通知者。</param>
        public static void AddNotifier(INotifier notifier) {
            if (notifier != null) {
                lock (lockObj) {
                    // The list accepts duplicates; each RemoveNotifier call takes out one
                    // occurrence.
                    NotificationManager.manager.notifiers.Add(notifier);
                }
            }
        }
        
        /// <summary>
        /// 通知者を削除します。
        /// </summary>
        /// <param name="notifier">削除する通知者。</param>
        public static void RemoveNotifier(INotifier notifier) {
            if (notifier != null) {
                lock (lockObj) {
                    NotificationManager.manager.notifiers.Remove(notifier);
                }
            }
        }
        
        /// <summary>
        /// 通知の取消依頼を行います。
        /// </summary>
        public static void CancelNotify() {
            lock (lockObj) {
                if (0 < NotificationManager.manager.notifiers.Count) {
                    // The lock is held across every notifier's CancelNotify, so adds and removes
                    // wait until all cancels return; an entry whose status has already left
                    // NotCanceled is not asked again.
                    foreach (INotifier notifier in NotificationManager.manager.notifiers) {
                        if (notifier.NotificationCancelStatus == NotificationCancelStatus.NotCanceled) {
                            notifier.CancelNotify();
                        }
                    }
                }
            }
        }
    }
}
