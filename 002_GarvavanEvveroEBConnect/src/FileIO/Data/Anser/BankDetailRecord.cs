/*
 * Holds one bank detail row as twenty values fixed at construction and read back through get-only
 * properties of the same names. Nothing is parsed, validated or converted here: each constructor
 * argument, null included, is stored as given and returned unchanged. BankInfoRecord pairs one of
 * these with the same bank's BankServiceRecord entries, and BankInfoFileData pairs that
 * BankInfoRecord with its input item groups.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    /// <summary>
    /// Every field is private, assigned only in the constructor and exposed through a getter with
    /// no setter, so an instance cannot change after it is built and can be shared between readers
    /// without copying.
    /// </summary>
    class BankDetailRecord
    {
        /// <summary>
        /// Code for this row kind. The constructor does not compare its recordType argument with
        /// this value, so RecordType reports whatever the caller passed, and any filtering by row
        /// kind has to compare against this constant itself.
        /// </summary>
        public const string RECORD_TYPE = "BNK";

        private string recordType;
        private string bankCd;
        private string bankName;
        private string mediaType;
        private string userType;
        /// <summary>
        /// tradeNoLength and acceptNoLength are the only numeric fields; as short they range from
        /// -32768 to 32767, and nothing here rejects negative values.
        /// </summary>
        private short tradeNoLength;
        private string tradeNoAlphabetUse;
        private short acceptNoLength;
        /// <summary>
        /// Kept as a string, unlike the two short length fields, so ToNoLength hands back text that
        /// a caller needing a number must parse and be ready to see fail.
        /// </summary>
        private string toNoLength;
        /// <summary>
        /// edisc71 through edisc86 are seven separate string values whose numbers are not
        /// consecutive; each is stored and returned exactly as passed.
        /// </summary>
        private string edisc71;
        private string edisc74;
        private string edisc75;
        private string edisc76;
        private string edisc77;
        private string edisc78;
        private string edisc86;
        private string serviceName;
        private string userTypeMultiTransfer;
        private string multiTransferHoldUse;
        private string multiTransferDataCodeUse;

        /// <summary>
        /// Takes all twenty values in field order, and the only two short arguments sit at
        /// positions 6 and 8; an argument shifted by one place among the strings still compiles and
        /// silently lands in the neighbouring field, so check call sites against this order when
        /// editing.
        /// </summary>
        public BankDetailRecord(string recordType, string bankCd, string bankName, string mediaType, string userType, short tradeNoLength, string tradeNoAlphabetUse, short acceptNoLength, string toNoLength, string edisc71, string edisc74, string edisc75, string edisc76, string edisc77, string edisc78, string edisc86, string serviceName, string userTypeMultiTransfer, string multiTransferHoldUse, string multiTransferDataCodeUse)
        {
            this.recordType = recordType;
            this.bankCd = bankCd;
            this.bankName = bankName;
            this.mediaType = mediaType;
            this.userType = userType;
            this.tradeNoLength = tradeNoLength;
            this.tradeNoAlphabetUse = tradeNoAlphabetUse;
            this.acceptNoLength = acceptNoLength;
            this.toNoLength = toNoLength;
            this.edisc71 = edisc71;
            this.edisc74 = edisc74;
            this.edisc75 = edisc75;
            this.edisc76 = edisc76;
            this.edisc77 = edisc77;
            this.edisc78 = edisc78;
            this.edisc86 = edisc86;
            this.serviceName = serviceName;
            this.userTypeMultiTransfer = userTypeMultiTransfer;
            this.multiTransferHoldUse = multiTransferHoldUse;
            this.multiTransferDataCodeUse = multiTransferDataCodeUse;
        }

        public string RecordType
        {
            get
            {
                return recordType;
            }
        }

        public string BankCd
        {
            get
            {
                return bankCd;
            }
        }

        public string BankName
        {
            get
            {
                return bankName;
            }
        }

        public string MediaType
        {
            get
            {
                return mediaType;
            }
        }

        public string UserType
        {
            get
            {
                return userType;
            }
        }

        public short TradeNoLength
        {
            get
            {
                return tradeNoLength;
            }
        }

        public string TradeNoAlphabetUse
        {
            get
            {
                return tradeNoAlphabetUse;
            }
        }

        public short AcceptNoLength
        {
            get
            {
                return acceptNoLength;
            }
        }

        public string ToNoLength
        {
            get
            {
                return toNoLength;
            }
        }

        public string Edisc71
        {
            get
            {
                return edisc71;
            }
        }

        public string Edisc74
        {
            get
            {
                return edisc74;
            }
        }

        public string Edisc75
        {
            get
            {
                return edisc75;
            }
        }

        public string Edisc76
        {
            get
            {
                return edisc76;
            }
        }

        public string Edisc77
        {
            get
            {
                return edisc77;
            }
        }

        public string Edisc78
        {
            get
            {
                return edisc78;
            }
        }

        public string Edisc86
        {
            get
            {
                return edisc86;
            }
        }

        public string ServiceName
        {
            get
            {
                return serviceName;
            }
        }

        public string UserTypeMultiTransfer
        {
            get
            {
                return userTypeMultiTransfer;
            }
        }

        public string MultiTransferHoldUse
        {
            get
            {
                return multiTransferHoldUse;
            }
        }

        public string MultiTransferDataCodeUse
        {
            get
            {
                return multiTransferDataCodeUse;
            }
        }
    }
}
