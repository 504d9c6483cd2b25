/*
 * Carries the certificate center type that CreatePkcs10 reads to choose key length and hash
 * algorithm; it can be changed after construction.
 */
namespace Garvavan.Evvero.EBConnect.CertificateEnrollment
{
    internal class EnrollRequest
    {
        private CertCenterType centerType;

        public EnrollRequest(CertCenterType centerType)
        {
            this.centerType = centerType;
        }

        public CertCenterType CenterType
        {
            get { return centerType; }
            set { centerType = value; }
        }
    }
}
