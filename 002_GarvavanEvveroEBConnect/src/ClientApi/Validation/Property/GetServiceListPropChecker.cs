using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.Validation.Property
{
    /// <summary>
    /// Checks the service-list request settings. The first failing check sets the result code, and
    /// later checks are skipped once isOk is false.
    /// </summary>
    internal class GetServiceListPropChecker : BasePropChecker
    {
        /**
         * <summary>
         * Constructor
         * </summary>
         */
        public GetServiceListPropChecker()
        {
            // Error code kept by the base checker for online failures. It is not used by Check in
            // this class.
            this.onlineErrCd = "14800003";
        }

        /**
         * <summary>
         * Check whether the values of the properties meet
         * the conditions/ Exact correlation check value
         * </summary>
         *
         * <param name="properties">
         * properties
         * </param>
         *
         * <returns>
         * <c>false</c>
         * If there is an error, return <c>true</c> if there is no error
         * </returns>
         */
        public bool Check(Properties properties, out string resultCd)
        {
            bool isOk = true;
            // Means success and is returned unchanged when every check passes.
            resultCd = "00000000";

            // The content code must pass at least one of the two utility checks. A code that fails
            // both is rejected with "13207002".
            if (!PropertyUtilities.IsValidAnserContentCd(properties.External.ContentCd)
                && !PropertyUtilities.IsValidZenginContentCd(properties.External.ContentCd))
            {
                isOk = false;
                resultCd = "13207002";
            }

            // This is reached only when the content code passed, so a bad content code is reported
            // before a missing bank code.
            if (isOk && properties.External.BankCd == null)
            {
                isOk = false;
                resultCd = "13201001";
            }

            if (isOk)
            {
                // Only content code "00010001" needs an access point number. Every other code must
                // leave it null. Both cases report the same code, "14800006".
                if ("00010001".Equals(properties.External.ContentCd))
                {
                    /* Online service list access required parameter is not specified check */
                    if (properties.Internal.AccessPointNo == null)
                    {
                        resultCd = "14800006";
                        isOk = false;
                    }
                }
                else
                {
                    /* Online service list access required parameter specified/not designated check */
                    if (properties.Internal.AccessPointNo != null)
                    {
                        resultCd = "14800006";
                        isOk = false;
                    }
                }
            }

            return isOk;
        }
    }
}
