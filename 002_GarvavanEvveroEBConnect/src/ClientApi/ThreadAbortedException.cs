/*
 * Exception type reporting the fixed code "ThreadAborted" through ExceptionCd, matching
 * EXCEPTION_CD; one constructor takes no cause and the other forwards an inner exception to the
 * base.
 */
namespace Garvavan.Evvero.EBConnect.ClientApi
{
    using System;
    internal class ThreadAbortedException : BaseApplicationException
    {
        public const string EXCEPTION_CD = "ThreadAborted";

        public ThreadAbortedException()
        {
        }

        public ThreadAbortedException(Exception innerException) : base(innerException)
        {
        }

        public override string ExceptionCd
        {
            get
            {
                return "ThreadAborted";
            }
        }
    }
}
