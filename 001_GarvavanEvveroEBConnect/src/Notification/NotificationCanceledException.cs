/*
 * Thrown by ClientCertChecker.CheckExpiryDate once cancellation has been requested, refusing any
 * new check on that checker.
 */
using System;

namespace Garvavan.Evvero.EBConnect.Notification
{
    /// <summary>
    /// 通知中にキャンセルされたの時に送出される例外クラス
    /// </summary>
    internal class NotificationCanceledException : BaseApplicationException
    {
        /// <summary>
        /// Code returned through ExceptionCd to identify this exception type.
        /// </summary>
        public const string EXCEPTION_CD = "NotificationCanceled";

        public NotificationCanceledException() { }

        public NotificationCanceledException(Exception innerException) : base(innerException) { }

        public override string ExceptionCd { get { return EXCEPTION_CD; } }
    }
}
