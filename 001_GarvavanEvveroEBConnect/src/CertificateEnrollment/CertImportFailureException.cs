/*
 * Exception for a failed certificate import; both constructors defer to BaseApplicationException,
 * and ExceptionCd always returns the fixed code CertImportFailure for handlers to match.
 */
namespace Garvavan.Evvero.EBConnect.CertificateEnrollment
{
    internal class CertImportFailureException : BaseApplicationException
    {
        public const string EXCEPTION_CD = "CertImportFailure";

        public CertImportFailureException()
            : base()
        {
        }

        public CertImportFailureException(System.Exception innerException)
            : base(innerException)
        {
        }

        public override string ExceptionCd
        {
            get { return EXCEPTION_CD; }
        }
    }
}
