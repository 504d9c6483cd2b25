/*
 * Holds the values the library exposes to its callers, such as bank, account and service codes,
 * result codes and messages, and output-format flags. Many properties carry a
 * SharedPropertyAttribute on the getter and on the setter separately, naming the property with one
 * of the string constants below and giving a timing of Initial, Sync or SyncAsync. Properties
 * without the attribute, such as BankCd, ContentCd, AccessPointNo, ServerVersion and TermType, are
 * plain auto-properties. The three message setters pass their input through
 * DataUtilities.ReplaceNewLine and keep only the converted text. GetServiceListPropChecker reads
 * ContentCd and BankCd from this class.
 */
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.Common
{
    /**
     * <summary>
     * Class that holds the property exposed to the outside
     * </summary>
     */
    internal class ExternalProperties
    {
        /* =============================================================================
         * Property name
         * =============================================================================
         */

        private const string SPN_ONLINE = "Online";
        /// <summary>
        /// Each name is used by both the getter attribute and the setter attribute of one property,
        /// so a get accessor and its set accessor always carry the same name string.
        /// </summary>
        private const string SPN_RESULT_CD = "ResultCd";
        /// <summary>
        /// Shared name for ResultMessage, whose setter stores a converted form of the assigned text
        /// rather than the text itself.
        /// </summary>
        private const string SPN_RESULT_MESSAGE = "ResultMessage";
        /// <summary>
        /// Used only by ReceivedRecord, whose accessors are tagged with the Sync timing rather than
        /// SyncAsync.
        /// </summary>
        private const string SPN_RECEIVED_RECORD = "ReceivedRecord";
        /// <summary>
        /// This name and the next four belong to the output-format flags, and all five of those
        /// properties are tagged with the Initial timing.
        /// </summary>
        private const string SPN_ITEM_DELIMITTER = "ItemDelimitter";
        private const string SPN_DOUBLE_QUOTATION = "DoubleQuotation";
        private const string SPN_ITEM_TITLE = "ItemTitle";
        private const string SPN_ITEM_ATTRIBUTE = "ItemAttribute";
        private const string SPN_ITEM_LENGTH = "ItemLength";
        /// <summary>
        /// ClientVersion and Mode use these two names and are also tagged Initial, unlike
        /// ServerVersion and TermType, which carry no attribute at all.
        /// </summary>
        private const string SPN_CLIENT_VERSION = "ClientVersion";
        private const string SPN_MODE = "Mode";
        /// <summary>
        /// The names from here to PRMessage belong to properties tagged Sync: the ending message
        /// and reason, the transaction date, both guidance texts and both account-change texts.
        /// </summary>
        private const string SPN_ENDING_MESSAGE = "EndingMessage";
        private const string SPN_ENDING_REASON_CD = "EndingReasonCd";
        private const string SPN_TRANSACTION_DATE = "TransactionDate";
        private const string SPN_GUIDANCE1 = "Guidance1";
        private const string SPN_GUIDANCE2 = "Guidance2";
        private const string SPN_ACCOUNT_CHANGE = "AccountChange";
        private const string SPN_TO_ACCOUNT_CHANGE = "ToAccountChange";
        /// <summary>
        /// PRMessage is the third property whose setter normalizes new lines, alongside
        /// ResultMessage and EndingMessage.
        /// </summary>
        private const string SPN_PR_MESSAGE = "PRMessage";

        /**
         * <summary>
         * Added identification item (Parameter: Answer transaction status)
         * </summary>
         */
        private const string SPN_ANSER_TR_STATUS = "AnserTransactionStatus";

        /**
         * <summary>
         * Additional identification item (2 Dimensional code data for transaction authentication)
         * </summary>
         */
        private const string SPN_TR_AUTH_2D_CD = "TrAuth2dCode";

        /// <summary>
        /// Backing fields for the three message properties; they hold the text after
        /// DataUtilities.ReplaceNewLine has processed it, and only the matching setters write them.
        /// </summary>
        private string resultMessage;
        private string endingMessage;
        private string prMessage;


        /* =============================================================================
         * Property
         * =============================================================================
         */

        /**
         * <summary>
         * Date and time of creation
         * </summary>
         */
        public string Created { get; set; }

        /**
         * <summary>
         * Online flag
         * </summary>
         */
        public short Online
        {
            // The same attribute is placed on the get accessor and on the set accessor, told apart
            // only by AccessorType; this works because SharedPropertyAttribute is limited to
            // methods and accessors compile to methods.
            [SharedPropertyAttribute(SPN_ONLINE, PropertySharedTimings.SyncAsync, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_ONLINE, PropertySharedTimings.SyncAsync, AccessorType.Setter)]
            set;
        }

        /**
         * <summary>
         * Result code
         * </summary>
         */
        public string ResultCd
        {
            // ResultCd is one of four SyncAsync properties, together with Online, ResultMessage
            // and TrAuth2dCode; the rest of the tagged properties use Sync or Initial.
            [SharedPropertyAttribute(SPN_RESULT_CD, PropertySharedTimings.SyncAsync, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_RESULT_CD, PropertySharedTimings.SyncAsync, AccessorType.Setter)]
            set;
        }

        /**
         * <summary>
         * Result message
         * </summary>
         */
        public string ResultMessage
        {
            // Returns the stored, already converted text, so reading the property after a set does
            // not give back the original string if ReplaceNewLine changed it.
            [SharedPropertyAttribute(SPN_RESULT_MESSAGE, PropertySharedTimings.SyncAsync, AccessorType.Getter)]
            get
            {
                return this.resultMessage;
            }
            [SharedPropertyAttribute(SPN_RESULT_MESSAGE, PropertySharedTimings.SyncAsync, AccessorType.Setter)]
            set
            {
                // New-line handling happens on write, so every reader of ResultMessage sees the
                // same converted text without converting it again.
                string tmp = DataUtilities.ReplaceNewLine(value);
                this.resultMessage = tmp;
            }
        }

        /**
         * <summary>
         * Number of records
         * </summary>
         */
        public short ReceivedRecord
        {
            // The value is a short, so a record count above 32767 cannot be held in this property.
            [SharedPropertyAttribute(SPN_RECEIVED_RECORD, PropertySharedTimings.Sync, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_RECEIVED_RECORD, PropertySharedTimings.Sync, AccessorType.Setter)]
            set;
        }


        /**
         * <summary>
         * Server version
         * </summary>
         */
        public string ServerVersion { get; set; }

        /**
         * <summary>
         * Item delimiter
         * </summary>
         */
        public short ItemDelimitter
        {
            // Format flags are stored as short values, and this class accepts any short here
            // without a range check.
            [SharedPropertyAttribute(SPN_ITEM_DELIMITTER, PropertySharedTimings.Initial, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_ITEM_DELIMITTER, PropertySharedTimings.Initial, AccessorType.Setter)]
            set;
        }

        /**
         * <summary>
         * Quotation
         * </summary>
         */
        public short DoubleQuotation
        {
            [SharedPropertyAttribute(SPN_DOUBLE_QUOTATION, PropertySharedTimings.Initial, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_DOUBLE_QUOTATION, PropertySharedTimings.Initial, AccessorType.Setter)]
            set;
        }

        /**
         * <summary>
         * Item name line output required/not required
         * </summary>
         */
        public short ItemTitle
        {
            [SharedPropertyAttribute(SPN_ITEM_TITLE, PropertySharedTimings.Initial, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_ITEM_TITLE, PropertySharedTimings.Initial, AccessorType.Setter)]
            set;
        }

        /**
         * <summary>
         * Item attribute output required/not required
         * </summary>
         */
        public short ItemAttribute
        {
            [SharedPropertyAttribute(SPN_ITEM_ATTRIBUTE, PropertySharedTimings.Initial, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_ITEM_ATTRIBUTE, PropertySharedTimings.Initial, AccessorType.Setter)]
            set;
        }

        /**
         * <summary>
         * Item length output required/not required
         * </summary>
         */
        public short ItemLength
        {
            [SharedPropertyAttribute(SPN_ITEM_LENGTH, PropertySharedTimings.Initial, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_ITEM_LENGTH, PropertySharedTimings.Initial, AccessorType.Setter)]
            set;
        }

        /**
         * <summary>
         * Client version
         * </summary>
         */
        public string ClientVersion
        {
            // ClientVersion is a string tagged Initial, while ServerVersion above is an untagged
            // auto-property with no shared name.
            [SharedPropertyAttribute(SPN_CLIENT_VERSION, PropertySharedTimings.Initial, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_CLIENT_VERSION, PropertySharedTimings.Initial, AccessorType.Setter)]
            set;
        }


        /**
         * <summary>
         * Terminal type
         * </summary>
         */
        public string TermType { get; set; }

        /**
         * <summary>
         * Mode
         * </summary>
         */
        public string Mode
        {
            // Mode shares the Initial timing with the format flags and the client version.
            [SharedPropertyAttribute(SPN_MODE, PropertySharedTimings.Initial, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_MODE, PropertySharedTimings.Initial, AccessorType.Setter)]
            set;
        }

        /**
         * <summary>
         * Bank code
         * </summary>
         */
        public string BankCd { get; set; }

        /**
         * <summary>
         * Branch code
         * </summary>
         */
        public string BranchCd { get; set; }

        /**
         * <summary>
         * Account number
         * </summary>
         */
        public string AccountNo { get; set; }

        /**
         * <summary>
         * Customer number
         * </summary>
         */
        public string CustomerNo { get; set; }

        /**
         * <summary>
         * Password
         * </summary>
         */
        public string Pwd { get; set; }

        /**
         * <summary>
         * Service code
         * </summary>
         */
        public string ServiceCd { get; set; }

        /**
         * <summary>
         * Bank name
         * </summary>
         */
        public string BankName { get; set; }

        /**
         * <summary>
         * Service name
         * </summary>
         */
        public string BankServiceName { get; set; }

        /**
         * <summary>
         * Customers number acquisition flag
         * </summary>
         */
        public short NoType { get; set; }

        /**
         * <summary>
         * Closing message
         * </summary>
         */
        public string EndingMessage
        {
            // Tagged Sync like ReceivedRecord; the getter returns the field that only the setter
            // below writes.
            [SharedPropertyAttribute(SPN_ENDING_MESSAGE, PropertySharedTimings.Sync, AccessorType.Getter)]
            get
            {
                return this.endingMessage;
            }
            [SharedPropertyAttribute(SPN_ENDING_MESSAGE, PropertySharedTimings.Sync, AccessorType.Setter)]
            set
            {
                // Converted before storage, matching ResultMessage and PRMessage, so all three
                // message texts follow the same new-line rule.
                string tmp = DataUtilities.ReplaceNewLine(value);
                this.endingMessage = tmp;
            }
        }

        /**
         * <summary>
         * Completion reason code
         * </summary>
         */
        public string EndingReasonCd
        {
            // EndingReasonCd is stored exactly as given, with no conversion, unlike EndingMessage
            // just above.
            [SharedPropertyAttribute(SPN_ENDING_REASON_CD, PropertySharedTimings.Sync, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_ENDING_REASON_CD, PropertySharedTimings.Sync, AccessorType.Setter)]
            set;
        }

        /**
         * <summary>
         * File download status
         * </summary>
         */
        public short FileDLStatus { get; set; }

        /**
         * <summary>
         * Transaction date
         * </summary>
         */
        public string TransactionDate
        {
            // TransactionDate is a plain string; this class does no date parsing or format check
            // on it.
            [SharedPropertyAttribute(SPN_TRANSACTION_DATE, PropertySharedTimings.Sync, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_TRANSACTION_DATE, PropertySharedTimings.Sync, AccessorType.Setter)]
            set;
        }

        /**
         * <summary>
         * Data category code
         * </summary>
         */
        public string ContentCd { get; set; }

        /**
         * <summary>
         * Batch transfer slip number acquisition flag
         * </summary>
         */
        public short MultiTransferNoType { get; set; }

        /**
         * <summary>
         * Consignor number
         * </summary>
         */
        public string ConsignorNo { get; set; }

        /**
         * <summary>
         * Transfer client code
         * </summary>
         */
        public string TransferClientCd { get; set; }

        /**
         * <summary>
         * Guidance (1)
         * </summary>
         */
        public string Guidance1
        {
            // Guidance1 and Guidance2 have separate names so that each is tagged on its own, both
            // with the Sync timing.
            [SharedPropertyAttribute(SPN_GUIDANCE1, PropertySharedTimings.Sync, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_GUIDANCE1, PropertySharedTimings.Sync, AccessorType.Setter)]
            set;
        }

        /**
         * <summary>
         * Guidance (2)
         * </summary>
         */
        public string Guidance2
        {
            [SharedPropertyAttribute(SPN_GUIDANCE2, PropertySharedTimings.Sync, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_GUIDANCE2, PropertySharedTimings.Sync, AccessorType.Setter)]
            set;
        }

        /**
         * <summary>
         * Depositor message
         * </summary>
         */
        public string AccountChange
        {
            // AccountChange and ToAccountChange are stored unconverted; only the three message
            // properties pass through ReplaceNewLine.
            [SharedPropertyAttribute(SPN_ACCOUNT_CHANGE, PropertySharedTimings.Sync, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_ACCOUNT_CHANGE, PropertySharedTimings.Sync, AccessorType.Setter)]
            set;
        }

        /**
         * <summary>
         * From account message
         * </summary>
         */
        public string ToAccountChange
        {
            [SharedPropertyAttribute(SPN_TO_ACCOUNT_CHANGE, PropertySharedTimings.Sync, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_TO_ACCOUNT_CHANGE, PropertySharedTimings.Sync, AccessorType.Setter)]
            set;
        }

        /**
         * <summary>
         * Access point number
         * </summary>
         */
        public string AccessPointNo { get; set; }

        /**
         * <summary>
         * P & R information message
         * </summary>
         */
        public string PRMessage
        {
            // Returns prMessage as last converted by the setter below.
            [SharedPropertyAttribute(SPN_PR_MESSAGE, PropertySharedTimings.Sync, AccessorType.Getter)]
            get
            {
                return this.prMessage;
            }
            [SharedPropertyAttribute(SPN_PR_MESSAGE, PropertySharedTimings.Sync, AccessorType.Setter)]
            set
            {
                // The same conversion as the other two message setters is applied here before the
                // value is kept.
                string tmp = DataUtilities.ReplaceNewLine(value);
                this.prMessage = tmp;
            }
        }

        /**
         * <summary>
         * Identification item additional (answer transaction status)
         * </summary>
         */
        public short AnserTransactionStatus
        {
            // AnserTransactionStatus is tagged Initial, while the other added identification item,
            // TrAuth2dCode below, is tagged SyncAsync.
            [SharedPropertyAttribute(SPN_ANSER_TR_STATUS, PropertySharedTimings.Initial, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_ANSER_TR_STATUS, PropertySharedTimings.Initial, AccessorType.Setter)]
            set;
        }

        /**
         * <summary>
         * Identification item additional (2 dimensional code data for transaction authentication)
         * </summary>
         */
        public byte[] TrAuth2dCode
        {
            // The array reference is stored and returned as is, so a caller who changes the array
            // after setting or getting it also changes the value held here.
            [SharedPropertyAttribute(SPN_TR_AUTH_2D_CD, PropertySharedTimings.SyncAsync, AccessorType.Getter)]
            get;
            [SharedPropertyAttribute(SPN_TR_AUTH_2D_CD, PropertySharedTimings.SyncAsync, AccessorType.Setter)]
            set;
        }
    }
}
