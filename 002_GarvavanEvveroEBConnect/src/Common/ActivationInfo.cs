namespace Garvavan.Evvero.EBConnect.Common
{
    /**
     * <summary>
     * Manage activation information
     * </summary>
     */
    internal class ActivationInfo
    {
        /// <summary>
        /// The process name is also used as the name of the system-wide mutex.
        /// </summary>
        private string name;


        /* ===========================================================================
         * Constructor /Destructor
         * Method:     <<Constructor>> ActivationInfo
         * Class:      ActivationInfo
         * Param:      string         name         Name
         * Description:Constructor
         * ===========================================================================
         */
        public ActivationInfo(string name)
        {
            // The name is stored as given, and null is not checked here.
            this.name = name;
        }

        /* ===========================================================================
         * Property
         * ===========================================================================
         */

        /**
         * <summary>
         * Process name
         * </summary>
         */
        public string Name
        {
            get
            {
                return this.name;
            }
        }
    }
}
