using System;


namespace Garvavan.Evvero.EBConnect.Notification {

    /// <summary>
    /// 通知キャンセルによる例外
    /// </summary>
    internal class NotificationCanceledException : BaseApplicationException {
        /// <summary>
        /// Thrown when a check is requested after cancellation has begun.
        /// </summary>
        public const string EXCEPTION_CD = "NotificationCanceled";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NotificationCanceledException() : base() {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">発生元となった例外クラス</param>
        public NotificationCanceledException(Exception innerException) : base(innerException) {
        }

        /// <summary>
        /// 例外コード
        /// </summary>
        /// <remarks>通知キャンセルが既に実行中</remarks>
        public override string ExceptionCd {
            get {
                return EXCEPTION_CD;
            }
        }
    }

    /// <summary>
    /// 通知中による例外
    /// </summary>
    internal class NotifyingException : BaseApplicationException {
        /// <summary>
        /// Thrown when a check is requested while a run is in progress.
        /// </summary>
        public const string EXCEPTION_CD = "Notifying";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NotifyingException() : base() {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">発生元となった例外クラス</param>
        public NotifyingException(Exception innerException) : base(innerException) {
        }

        /// <summary>
        /// 例外コード
        /// </summary>
        /// <remarks>通知が既に実行中</remarks>
        public override string ExceptionCd {
            get {
                return EXCEPTION_CD;
            }
        }
    }

}
