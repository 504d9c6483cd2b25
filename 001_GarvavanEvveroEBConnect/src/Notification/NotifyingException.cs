/*
 * Thrown by ClientCertChecker.CheckExpiryDate when the previous check has not ended with Finished
 * or NormalEnd.
 */
using System;
namespace Garvavan.Evvero.EBConnect.Notification
{
    /// <summary>
    /// 通知中に通知の実行が指示された時に送出される例外クラス
    /// </summary>
    internal class NotifyingException : BaseApplicationException
    {
        /// <summary>
        /// Code returned through ExceptionCd to identify this exception type.
        /// </summary>
        public const string EXCEPTION_CD = "Notifying";

        public NotifyingException() { }

        public NotifyingException(Exception innerException) : base(innerException) { }

        public override string ExceptionCd { get { return EXCEPTION_CD; } }
    }
}
