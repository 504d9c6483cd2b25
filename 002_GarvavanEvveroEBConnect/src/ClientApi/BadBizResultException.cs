/*
 * Exception type that reports the fixed code "BadBizResult" through ExceptionCd, the same value as
 * EXCEPTION_CD, and can optionally carry an inner exception handed to the base class.
 */
namespace Garvavan.Evvero.EBConnect.ClientApi
{
    using System;
    internal class BadBizResultException : BaseApplicationException
    {
        public const string EXCEPTION_CD = "BadBizResult";

        public BadBizResultException()
        {
        }

        public BadBizResultException(Exception innerException) : base(innerException)
        {
        }

        public override string ExceptionCd
        {
            get
            {
                return "BadBizResult";
            }
        }
    }
}
