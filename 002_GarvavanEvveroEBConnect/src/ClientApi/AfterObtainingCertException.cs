/*
 * Exception type whose code, returned by ExceptionCd, is the fixed string "AfterObtainingCert",
 * matching EXCEPTION_CD; it is created either bare or wrapping an inner exception passed to the
 * base class.
 */
namespace Garvavan.Evvero.EBConnect.ClientApi
{
    using System;
    internal class AfterObtainingCertException : BaseApplicationException
    {
        public const string EXCEPTION_CD = "AfterObtainingCert";

        public AfterObtainingCertException()
        {
        }

        public AfterObtainingCertException(Exception innerException) : base(innerException)
        {
        }

        public override string ExceptionCd
        {
            get
            {
                return "AfterObtainingCert";
            }
        }
    }
}
