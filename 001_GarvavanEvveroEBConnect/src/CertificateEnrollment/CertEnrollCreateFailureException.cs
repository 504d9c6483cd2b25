/*
 * Exception for a failed certificate request creation; both constructors defer to
 * BaseApplicationException, and ExceptionCd always returns the fixed code CertEnrollCreateFailure
 * for handlers to match.
 */
namespace Garvavan.Evvero.EBConnect.CertificateEnrollment
{
    internal class CertEnrollCreateFailureException : BaseApplicationException
    {
        public const string EXCEPTION_CD = "CertEnrollCreateFailure";

        public CertEnrollCreateFailureException()
            : base()
        {
        }

        public CertEnrollCreateFailureException(System.Exception innerException)
            : base(innerException)
        {
        }

        public override string ExceptionCd
        {
            get { return EXCEPTION_CD; }
        }
    }
}
