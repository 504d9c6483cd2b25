/*
 * Exception type whose ExceptionCd always returns "ThreadNotAborted", the same as EXCEPTION_CD; it
 * is built bare or wrapping an inner exception handed to the base class.
 */
namespace Garvavan.Evvero.EBConnect.ClientApi
{
    using System;
    internal class ThreadNotAbortedException : BaseApplicationException
    {
        public const string EXCEPTION_CD = "ThreadNotAborted";

        public ThreadNotAbortedException()
        {
        }

        public ThreadNotAbortedException(Exception innerException) : base(innerException)
        {
        }

        public override string ExceptionCd
        {
            get
            {
                return "ThreadNotAborted";
            }
        }
    }
}
