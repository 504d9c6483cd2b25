using System;

namespace Garvavan.Evvero.EBConnect.Common
{
    /**
     * <summary>
     * Attribute to be given to the common property
     * </summary>
     */
    [AttributeUsage(AttributeTargets.Method)]
    internal class SharedPropertyAttribute : Attribute
    {
        /// <summary>
        /// Marks a property accessor with its shared name, when it is shared, and whether it is the
        /// getter or the setter.
        /// </summary>
        private String name;
        private PropertySharedTimings timing;
        private AccessorType accessorType;


        /* ===========================================================================
         * Constructor /Destructor
         * Method:     <<Constructor>> SharedPropertyAttribute
         * Class:      SharedPropertyAttribute
         * Param:      String            name          Property name
         * Param:      PropertySharedTimings timing        Common timing
         * Param:      AccessorType      accessorType  Method type
         * Description:Constructor
         * ===========================================================================
         */
        public SharedPropertyAttribute(string name, PropertySharedTimings timing, AccessorType accessorType)
        {
            // The getter and setter of one property both use the same name, with different
            // AccessorType values.
            this.name = name;
            this.timing = timing;
            this.accessorType = accessorType;
        }

        /* ===========================================================================
         * Property
         * ===========================================================================
         */

        /**
         * <summary>
         * Name
         * </summary>
         */
        public string Name
        {
            get
            {
                return this.name;
            }
        }

        /**
         * <summary>
         * Common timing
         * </summary>
         */
        public PropertySharedTimings PropertySharedTiming
        {
            get
            {
                return this.timing;
            }
        }

        /**
         * <summary>
         * Method type
         * </summary>
         */
        public AccessorType AccessorType
        {
            get
            {
                return this.accessorType;
            }
        }
    }
}
