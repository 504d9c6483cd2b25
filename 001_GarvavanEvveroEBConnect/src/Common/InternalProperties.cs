/*
 * Holds one activation identifier as a read/write string with no validation; it is null until
 * assigned.
 */
namespace Garvavan.Evvero.EBConnect.Common
{
    internal class InternalProperties
    {
        private string activationId;

        public string ActivationId
        {
            get
            {
                return activationId;
            }
            set
            {
                activationId = value;
            }
        }
    }
}
