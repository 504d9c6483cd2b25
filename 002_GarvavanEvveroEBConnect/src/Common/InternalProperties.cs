/*
 * Holds per-call state that is not exposed to callers: session and customer identifiers, the TCB
 * and GRB block objects, the Zengin order and config file data, and a cancel flag. Each member is
 * a plain property over a private field, with no validation or locking. Only CenterBusinessContext
 * is created by the constructor, and it cannot be replaced. GetServiceListPropChecker reads
 * AccessPointNo from this class, not from ExternalProperties.AccessPointNo.
 */
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;

namespace Garvavan.Evvero.EBConnect.Common
{
    /**
     * <summary>
     * Class holding internal properties
     * </summary>
     */
    internal class InternalProperties
    {
        private bool cancelFlag;
        private string accessPointNo;
        private string sessionId;
        private string customerCd;
        /// <summary>
        /// NoType here is a string, while ExternalProperties.NoType is a short; the two are
        /// separate values and nothing in this class keeps them in step.
        /// </summary>
        private string noType;
        private TcbData tcbData;
        /// <summary>
        /// GrbData has its own lock object, but this holder does not take that lock when the
        /// reference is set or read.
        /// </summary>
        private GrbData grbData;
        private BusinessContextList centerBusinessContext;
        /// <summary>
        /// Stores the caller's array reference without copying, so later changes to that array show
        /// through CenterCd.
        /// </summary>
        private byte[] centerCd;
        private ZenginOrderFileData orderFileData;
        private ZenginConfigFileData configFileData;
        private string activationId;

        /* ===================================================================
         * Constructor
         * Method:     <<Constructor>> InternalProperties
         * Class:      InternalProperties
         * Description:Constructor
         * ===================================================================
         */
        public InternalProperties()
        {
            // Created here because the property has no setter, so it is never null and stays the
            // same list for this object's lifetime.
            this.centerBusinessContext = new BusinessContextList();
        }

        /* ===================================================================
         * Property
         * ===================================================================
         */

        /**
         * <summary>
         * Cancel flag
         * </summary>
         */
        public bool CancelFlag
        {
            get
            {
                return this.cancelFlag;
            }
            set
            {
                this.cancelFlag = value;
            }
        }


        /**
         * <summary>
         * Access Point Number
         * </summary>
         */
        public string AccessPointNo
        {
            get
            {
                // GetServiceListPropChecker requires this to be non-null when
                // ExternalProperties.ContentCd equals 00010001 and null for any other valid
                // content code, and reports 14800006 otherwise.
                return this.accessPointNo;
            }
            set
            {
                this.accessPointNo = value;
            }
        }

        /**
         * <summary>
         * Session ID
         * </summary>
         */
        public string SessionId
        {
            get
            {
                return this.sessionId;
            }
            set
            {
                this.sessionId = value;
            }
        }

        /**
         * <summary>
         * Customer code
         * </summary>
         */
        public string CustomerCd
        {
            get
            {
                return this.customerCd;
            }
            set
            {
                this.customerCd = value;
            }
        }

        /**
         * <summary>
         * Customers code acquisition flag
         * </summary>
         */
        public string NoType
        {
            get
            {
                return this.noType;
            }
            set
            {
                this.noType = value;
            }
        }

        /**
         * <summary>
         * Recei slip data
         * </summary>
         */
        public TcbData TcbData
        {
            get
            {
                return this.tcbData;
            }
            set
            {
                this.tcbData = value;
            }
        }

        /**
         * <summary>
         *  Result slip data
         * </summary>
         */
        public GrbData GrbData
        {
            get
            {
                return this.grbData;
            }
            // Setting replaces the whole GrbData object; an independent snapshot comes from
            // GrbData.GetCurrent, not from this setter.
            set
            {
                this.grbData = value;
            }
        }


        /**
         * <summary>
         * Server side business context
         * </summary>
         */
        public BusinessContextList CenterBusinessContext
        {
            get
            {
                return this.centerBusinessContext;
            }
        }


        /**
         * <summary>
         * Identity code
         * </summary>
         */
        public byte[] CenterCd
        {
            get
            {
                return this.centerCd;
            }
            set
            {
                this.centerCd = value;
            }
        }


        /**
         * <summary>
         * Input file retention information
         * </summary>
         */
        public ZenginOrderFileData OrderFileData
        {
            get
            {
                return this.orderFileData;
            }
            set
            {
                this.orderFileData = value;
            }
        }

        /**
         * <summary>
         * Settings File Storage Information
         * </summary>
         */
        public ZenginConfigFileData ConfigFileData
        {
            get
            {
                return this.configFileData;
            }
            set
            {
                this.configFileData = value;
            }
        }

        /// <summary>
        /// Starts as null like the other reference fields, because the constructor sets only
        /// centerBusinessContext.
        /// </summary>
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
