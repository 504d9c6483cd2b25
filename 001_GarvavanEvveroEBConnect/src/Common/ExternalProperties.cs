/*
 * Holds a connection's settings, status values and result text as properties over private fields.
 * Apart from storing values, the only work done is by three message setters, which pass text
 * through DataUtilities.ReplaceNewLine. Twenty-one properties carry a SharedProperty attribute on
 * both accessors. Each attribute gives a key string from the SPN_ constants, a
 * PropertySharedTimings group (Initial, Sync or SyncAsync) and whether it marks the getter or the
 * setter. The other eighteen properties have no attribute. No member reads another, so properties
 * can be set in any order; unset strings and the byte array stay null, and unset shorts stay 0.
 */
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.Common
{
    internal class ExternalProperties
    {
        /// <summary>
        /// Each constant is the key passed to both accessors of one property's SharedProperty
        /// attribute, so editing a constant's text changes the key for the getter and the setter
        /// together. Spellings such as ItemDelimitter and AnserTransactionStatus are part of the
        /// key string as written.
        /// </summary>
        private const string SPN_ONLINE = "Online";
        private const string SPN_RESULT_CD = "ResultCd";
        private const string SPN_RESULT_MESSAGE = "ResultMessage";
        private const string SPN_RECEIVED_RECORD = "ReceivedRecord";
        private const string SPN_ITEM_DELIMITTER = "ItemDelimitter";
        private const string SPN_DOUBLE_QUOTATION = "DoubleQuotation";
        private const string SPN_ITEM_TITLE = "ItemTitle";
        private const string SPN_ITEM_ATTRIBUTE = "ItemAttribute";
        private const string SPN_ITEM_LENGTH = "ItemLength";
        private const string SPN_CLIENT_VERSION = "ClientVersion";
        private const string SPN_MODE = "Mode";
        private const string SPN_ENDING_MESSAGE = "EndingMessage";
        private const string SPN_ENDING_REASON_CD = "EndingReasonCd";
        private const string SPN_TRANSACTION_DATE = "TransactionDate";
        private const string SPN_GUIDANCE1 = "Guidance1";
        private const string SPN_GUIDANCE2 = "Guidance2";
        private const string SPN_ACCOUNT_CHANGE = "AccountChange";
        private const string SPN_TO_ACCOUNT_CHANGE = "ToAccountChange";
        private const string SPN_PR_MESSAGE = "PRMessage";
        private const string SPN_ANSER_TR_STATUS = "AnserTransactionStatus";
        private const string SPN_TR_AUTH_2D_CD = "TrAuth2dCode";

        /// <summary>
        /// Each field here is read and written only by its own property, so that property is the
        /// one place where a conversion or check on the value would take effect.
        /// </summary>
        private string created;

        /// <summary>
        /// Short fields start at 0 until set, so an unset flag or count cannot be told apart from
        /// an explicit 0.
        /// </summary>
        private short online;

        private string resultCd;

        private string resultMessage;

        private short receivedRecord;

        /// <summary>
        /// ServerVersion has no SharedProperty attribute, while ClientVersion is tagged with the
        /// Initial timing.
        /// </summary>
        private string serverVersion;

        private short itemDelimitter;

        private short doubleQuotation;

        private short itemTitle;

        private short itemAttribute;

        private short itemLength;

        private string clientVersion;

        private string termType;

        private string mode;

        private string bankCd;

        private string branchCd;

        private string accountNo;

        private string customerNo;

        /// <summary>
        /// Kept as a plain string like the other untagged fields; the Pwd property applies no
        /// conversion or masking.
        /// </summary>
        private string pwd;

        private string serviceCd;

        private string bankName;

        private string bankServiceName;

        private short noType;

        private string endingMessage;

        private string endingReasonCd;

        private short fileDLStatus;

        private string transactionDate;

        private string contentCd;

        private short multiTransferNoType;

        private string consignorNo;

        private string transferClientCd;

        private string guidance1;

        private string guidance2;

        private string accountChange;

        private string toAccountChange;

        private string accessPointNo;

        private string prMessage;

        private short anserTransactionStatus;

        /// <summary>
        /// Holds whatever array the TrAuth2dCode setter was given, by reference; no copy is made,
        /// so later changes to that array's contents are visible through the getter.
        /// </summary>
        private byte[] trAuth2dCode;

        /// <summary>
        /// Created, ServerVersion and TermType have no attribute, so they are not in any of the
        /// Initial, Sync or SyncAsync groups.
        /// </summary>
        public string Created
        {
            get
            {
                return created;
            }
            set
            {
                created = value;
            }
        }

        public short Online
        {
            // The getter and setter name the same key and the same timing, and differ only in
            // AccessorType. When changing one attribute, keep its partner on the other accessor in
            // step. Online, ResultCd, ResultMessage and TrAuth2dCode make up the SyncAsync group.
            [SharedProperty(SPN_ONLINE, PropertySharedTimings.SyncAsync, AccessorType.Getter)]
            get
            {
                return online;
            }
            [SharedProperty(SPN_ONLINE, PropertySharedTimings.SyncAsync, AccessorType.Setter)]
            set
            {
                online = value;
            }
        }

        public string ResultCd
        {
            [SharedProperty(SPN_RESULT_CD, PropertySharedTimings.SyncAsync, AccessorType.Getter)]
            get
            {
                return resultCd;
            }
            [SharedProperty(SPN_RESULT_CD, PropertySharedTimings.SyncAsync, AccessorType.Setter)]
            set
            {
                resultCd = value;
            }
        }

        public string ResultMessage
        {
            [SharedProperty(SPN_RESULT_MESSAGE, PropertySharedTimings.SyncAsync, AccessorType.Getter)]
            get
            {
                return resultMessage;
            }
            [SharedProperty(SPN_RESULT_MESSAGE, PropertySharedTimings.SyncAsync, AccessorType.Setter)]
            set
            {
                // The value stored is the result of DataUtilities.ReplaceNewLine, not the raw
                // input, so reading ResultMessage back may not return exactly what was assigned.
                // EndingMessage and PRMessage do the same, but Guidance1 and Guidance2 store their
                // text unchanged.
                resultMessage = DataUtilities.ReplaceNewLine(value);
            }
        }

        public short ReceivedRecord
        {
            // ReceivedRecord is tagged Sync, not SyncAsync like the result properties above. This
            // puts it in the same group as EndingMessage, EndingReasonCd, TransactionDate,
            // Guidance1, Guidance2, AccountChange, ToAccountChange and PRMessage.
            [SharedProperty(SPN_RECEIVED_RECORD, PropertySharedTimings.Sync, AccessorType.Getter)]
            get
            {
                return receivedRecord;
            }
            [SharedProperty(SPN_RECEIVED_RECORD, PropertySharedTimings.Sync, AccessorType.Setter)]
            set
            {
                receivedRecord = value;
            }
        }

        public string ServerVersion
        {
            get
            {
                return serverVersion;
            }
            set
            {
                serverVersion = value;
            }
        }

        public short ItemDelimitter
        {
            // ItemDelimitter, DoubleQuotation, ItemTitle, ItemAttribute, ItemLength,
            // ClientVersion, Mode and AnserTransactionStatus form the Initial group. The five item
            // settings are shorts, so 0 is their unset value.
            [SharedProperty(SPN_ITEM_DELIMITTER, PropertySharedTimings.Initial, AccessorType.Getter)]
            get
            {
                return itemDelimitter;
            }
            [SharedProperty(SPN_ITEM_DELIMITTER, PropertySharedTimings.Initial, AccessorType.Setter)]
            set
            {
                itemDelimitter = value;
            }
        }

        public short DoubleQuotation
        {
            [SharedProperty(SPN_DOUBLE_QUOTATION, PropertySharedTimings.Initial, AccessorType.Getter)]
            get
            {
                return doubleQuotation;
            }
            [SharedProperty(SPN_DOUBLE_QUOTATION, PropertySharedTimings.Initial, AccessorType.Setter)]
            set
            {
                doubleQuotation = value;
            }
        }

        public short ItemTitle
        {
            [SharedProperty(SPN_ITEM_TITLE, PropertySharedTimings.Initial, AccessorType.Getter)]
            get
            {
                return itemTitle;
            }
            [SharedProperty(SPN_ITEM_TITLE, PropertySharedTimings.Initial, AccessorType.Setter)]
            set
            {
                itemTitle = value;
            }
        }

        public short ItemAttribute
        {
            [SharedProperty(SPN_ITEM_ATTRIBUTE, PropertySharedTimings.Initial, AccessorType.Getter)]
            get
            {
                return itemAttribute;
            }
            [SharedProperty(SPN_ITEM_ATTRIBUTE, PropertySharedTimings.Initial, AccessorType.Setter)]
            set
            {
                itemAttribute = value;
            }
        }

        public short ItemLength
        {
            [SharedProperty(SPN_ITEM_LENGTH, PropertySharedTimings.Initial, AccessorType.Getter)]
            get
            {
                return itemLength;
            }
            [SharedProperty(SPN_ITEM_LENGTH, PropertySharedTimings.Initial, AccessorType.Setter)]
            set
            {
                itemLength = value;
            }
        }

        public string ClientVersion
        {
            [SharedProperty(SPN_CLIENT_VERSION, PropertySharedTimings.Initial, AccessorType.Getter)]
            get
            {
                return clientVersion;
            }
            [SharedProperty(SPN_CLIENT_VERSION, PropertySharedTimings.Initial, AccessorType.Setter)]
            set
            {
                clientVersion = value;
            }
        }

        /// <summary>
        /// TermType is untagged, although Mode, the next property, is in the Initial group.
        /// </summary>
        public string TermType
        {
            get
            {
                return termType;
            }
            set
            {
                termType = value;
            }
        }

        public string Mode
        {
            [SharedProperty(SPN_MODE, PropertySharedTimings.Initial, AccessorType.Getter)]
            get
            {
                return mode;
            }
            [SharedProperty(SPN_MODE, PropertySharedTimings.Initial, AccessorType.Setter)]
            set
            {
                mode = value;
            }
        }

        /// <summary>
        /// The bank, branch, account, customer, password, service and bank name properties from
        /// here down to NoType are plain storage with no attribute and no conversion. Any value
        /// assigned, including null or an empty string, is returned as given.
        /// </summary>
        public string BankCd
        {
            get
            {
                return bankCd;
            }
            set
            {
                bankCd = value;
            }
        }

        public string BranchCd
        {
            get
            {
                return branchCd;
            }
            set
            {
                branchCd = value;
            }
        }

        public string AccountNo
        {
            get
            {
                return accountNo;
            }
            set
            {
                accountNo = value;
            }
        }

        public string CustomerNo
        {
            get
            {
                return customerNo;
            }
            set
            {
                customerNo = value;
            }
        }

        public string Pwd
        {
            get
            {
                return pwd;
            }
            set
            {
                pwd = value;
            }
        }

        public string ServiceCd
        {
            get
            {
                return serviceCd;
            }
            set
            {
                serviceCd = value;
            }
        }

        public string BankName
        {
            get
            {
                return bankName;
            }
            set
            {
                bankName = value;
            }
        }

        public string BankServiceName
        {
            get
            {
                return bankServiceName;
            }
            set
            {
                bankServiceName = value;
            }
        }

        /// <summary>
        /// NoType, FileDLStatus and MultiTransferNoType are untagged shorts. Like the tagged
        /// shorts, they read 0 until assigned.
        /// </summary>
        public short NoType
        {
            get
            {
                return noType;
            }
            set
            {
                noType = value;
            }
        }

        public string EndingMessage
        {
            [SharedProperty(SPN_ENDING_MESSAGE, PropertySharedTimings.Sync, AccessorType.Getter)]
            get
            {
                return endingMessage;
            }
            [SharedProperty(SPN_ENDING_MESSAGE, PropertySharedTimings.Sync, AccessorType.Setter)]
            set
            {
                // Applies the same newline replacement as ResultMessage, although this property is
                // grouped under Sync rather than SyncAsync.
                endingMessage = DataUtilities.ReplaceNewLine(value);
            }
        }

        public string EndingReasonCd
        {
            [SharedProperty(SPN_ENDING_REASON_CD, PropertySharedTimings.Sync, AccessorType.Getter)]
            get
            {
                return endingReasonCd;
            }
            [SharedProperty(SPN_ENDING_REASON_CD, PropertySharedTimings.Sync, AccessorType.Setter)]
            set
            {
                endingReasonCd = value;
            }
        }

        /// <summary>
        /// FileDLStatus has no attribute, so its value sits outside the three timing groups, unlike
        /// EndingReasonCd and TransactionDate on either side of it.
        /// </summary>
        public short FileDLStatus
        {
            get
            {
                return fileDLStatus;
            }
            set
            {
                fileDLStatus = value;
            }
        }

        public string TransactionDate
        {
            [SharedProperty(SPN_TRANSACTION_DATE, PropertySharedTimings.Sync, AccessorType.Getter)]
            get
            {
                return transactionDate;
            }
            [SharedProperty(SPN_TRANSACTION_DATE, PropertySharedTimings.Sync, AccessorType.Setter)]
            set
            {
                // The date is kept as a string with no parsing or format check, so any text
                // assigned, well formed or not, is returned unchanged.
                transactionDate = value;
            }
        }

        public string ContentCd
        {
            get
            {
                return contentCd;
            }
            set
            {
                contentCd = value;
            }
        }

        public short MultiTransferNoType
        {
            get
            {
                return multiTransferNoType;
            }
            set
            {
                multiTransferNoType = value;
            }
        }

        /// <summary>
        /// ConsignorNo, TransferClientCd and ContentCd are untagged strings stored exactly as
        /// assigned.
        /// </summary>
        public string ConsignorNo
        {
            get
            {
                return consignorNo;
            }
            set
            {
                consignorNo = value;
            }
        }

        public string TransferClientCd
        {
            get
            {
                return transferClientCd;
            }
            set
            {
                transferClientCd = value;
            }
        }

        public string Guidance1
        {
            [SharedProperty(SPN_GUIDANCE1, PropertySharedTimings.Sync, AccessorType.Getter)]
            get
            {
                return guidance1;
            }
            [SharedProperty(SPN_GUIDANCE1, PropertySharedTimings.Sync, AccessorType.Setter)]
            set
            {
                // Unlike the three message setters, Guidance1 and Guidance2 keep any line breaks
                // in the assigned text.
                guidance1 = value;
            }
        }

        public string Guidance2
        {
            [SharedProperty(SPN_GUIDANCE2, PropertySharedTimings.Sync, AccessorType.Getter)]
            get
            {
                return guidance2;
            }
            [SharedProperty(SPN_GUIDANCE2, PropertySharedTimings.Sync, AccessorType.Setter)]
            set
            {
                guidance2 = value;
            }
        }

        public string AccountChange
        {
            [SharedProperty(SPN_ACCOUNT_CHANGE, PropertySharedTimings.Sync, AccessorType.Getter)]
            get
            {
                return accountChange;
            }
            [SharedProperty(SPN_ACCOUNT_CHANGE, PropertySharedTimings.Sync, AccessorType.Setter)]
            set
            {
                // AccountChange and ToAccountChange are strings in the Sync group and are stored
                // without conversion.
                accountChange = value;
            }
        }

        public string ToAccountChange
        {
            [SharedProperty(SPN_TO_ACCOUNT_CHANGE, PropertySharedTimings.Sync, AccessorType.Getter)]
            get
            {
                return toAccountChange;
            }
            [SharedProperty(SPN_TO_ACCOUNT_CHANGE, PropertySharedTimings.Sync, AccessorType.Setter)]
            set
            {
                toAccountChange = value;
            }
        }

        /// <summary>
        /// AccessPointNo is untagged and sits between two Sync properties, so position in the class
        /// says nothing about grouping.
        /// </summary>
        public string AccessPointNo
        {
            get
            {
                return accessPointNo;
            }
            set
            {
                accessPointNo = value;
            }
        }

        public string PRMessage
        {
            [SharedProperty(SPN_PR_MESSAGE, PropertySharedTimings.Sync, AccessorType.Getter)]
            get
            {
                return prMessage;
            }
            [SharedProperty(SPN_PR_MESSAGE, PropertySharedTimings.Sync, AccessorType.Setter)]
            set
            {
                // This is the third and last setter that rewrites its input through
                // DataUtilities.ReplaceNewLine before storing it.
                prMessage = DataUtilities.ReplaceNewLine(value);
            }
        }

        public short AnserTransactionStatus
        {
            // Although it is a status value, this property is tagged Initial like the item
            // settings, not Sync like ReceivedRecord and the ending fields.
            [SharedProperty(SPN_ANSER_TR_STATUS, PropertySharedTimings.Initial, AccessorType.Getter)]
            get
            {
                return anserTransactionStatus;
            }
            [SharedProperty(SPN_ANSER_TR_STATUS, PropertySharedTimings.Initial, AccessorType.Setter)]
            set
            {
                anserTransactionStatus = value;
            }
        }

        public byte[] TrAuth2dCode
        {
            // This is the only byte array property, and it shares the SyncAsync timing with
            // Online, ResultCd and ResultMessage. The getter and setter pass the same array
            // reference in and out.
            [SharedProperty(SPN_TR_AUTH_2D_CD, PropertySharedTimings.SyncAsync, AccessorType.Getter)]
            get
            {
                return trAuth2dCode;
            }
            [SharedProperty(SPN_TR_AUTH_2D_CD, PropertySharedTimings.SyncAsync, AccessorType.Setter)]
            set
            {
                // Assigning null clears the stored array; the getter then returns null, not an
                // empty array.
                trAuth2dCode = value;
            }
        }
    }
}
