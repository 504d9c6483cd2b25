/*
 * Exception type whose ExceptionCd always returns "CertKeyGenerate", equal to EXCEPTION_CD; one
 * constructor takes no cause, the other forwards an inner exception to the base class.
 */
namespace Garvavan.Evvero.EBConnect.ClientApi
{
    using System;
    internal class CertKeyGenerateException : BaseApplicationException
    {
        public const string EXCEPTION_CD = "CertKeyGenerate";

        public CertKeyGenerateException()
        {
        }

        public CertKeyGenerateException(Exception innerException) : base(innerException)
        {
        }

        public override string ExceptionCd
        {
            get
            {
                return "CertKeyGenerate";
            }
        }
    }
}
