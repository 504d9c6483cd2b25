/*
 * Holds one checkpoint row of twenty values, fixed at construction and read through get-only
 * properties. Unlike the bank record types, the record type is not a constructor argument:
 * RecordType returns the private constant, so every instance reports the same type.
 * CheckPointAnserFileData holds an array of these and supplies column names, attributes and
 * lengths that line up with the constructor's parameter order.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class CheckPointAnserRecord
    {
        /// <summary>
        /// Private and returned by RecordType for every instance, so the type cannot vary per row
        /// and callers cannot reach the constant except through that property.
        /// </summary>
        private const string RECORD_TYPE = "チェックポイント情報";

        /// <summary>
        /// Field order follows columns 1 to 20 of CheckPointAnserFileData's tables; adding or
        /// moving a field here means changing all three tables at the same index.
        /// </summary>
        private string bankCd;
        private string noType;
        private string branchCd;
        /// <summary>
        /// Column 4 in the table, 9 characters wide; its name covers the deposit type and account
        /// number together, so the value is not a bare account number.
        /// </summary>
        private string accountNo;
        private string customerNo;
        private string bankName;
        private string serviceCd;
        private string checkPointData;
        private string fundTransferServiceCd;
        /// <summary>
        /// monetaryTypeCd is column 10 with width 3, and monetaryTypeName column 11 with width 30.
        /// </summary>
        private string monetaryTypeCd;
        private string monetaryTypeName;
        /// <summary>
        /// The only non-string field; its column is attribute N with length 1, so a one-digit value
        /// fits the column although short allows far more, and nothing here enforces that range.
        /// </summary>
        private short multiTransferNoType;
        /// <summary>
        /// consignorNo and transferClientCd are attribute N and 12 wide in the column table, yet
        /// kept as strings, so leading zeros survive.
        /// </summary>
        private string consignorNo;
        private string transferClientCd;
        private string multiTransferResultServiceCd;
        /// <summary>
        /// requestNo is column 16, attribute N, width 10, also held as text.
        /// </summary>
        private string requestNo;
        private string contentCd;
        private string termType;
        private string accessPointNo;
        private string dataCode;

        /// <summary>
        /// Twenty parameters, all strings except the twelfth; positions match column indexes 1 to
        /// 20 of CheckPointAnserFileData, so the eighth argument, checkPointData, is the column of
        /// length 8.
        /// </summary>
        public CheckPointAnserRecord(string bankCd,
                                     string noType,
                                     string branchCd,
                                     string accountNo,
                                     string customerNo,
                                     string bankName,
                                     string serviceCd,
                                     string checkPointData,
                                     string fundTransferServiceCd,
                                     string monetaryTypeCd,
                                     string monetaryTypeName,
                                     short multiTransferNoType,
                                     string consignorNo,
                                     string transferClientCd,
                                     string multiTransferResultServiceCd,
                                     string requestNo,
                                     string contentCd,
                                     string termType,
                                     string accessPointNo,
                                     string dataCode)
        {
            this.bankCd = bankCd;
            this.noType = noType;
            this.branchCd = branchCd;
            this.accountNo = accountNo;
            this.customerNo = customerNo;
            this.bankName = bankName;
            this.serviceCd = serviceCd;
            this.checkPointData = checkPointData;
            this.fundTransferServiceCd = fundTransferServiceCd;
            this.monetaryTypeCd = monetaryTypeCd;
            this.monetaryTypeName = monetaryTypeName;
            this.multiTransferNoType = multiTransferNoType;
            this.consignorNo = consignorNo;
            this.transferClientCd = transferClientCd;
            this.multiTransferResultServiceCd = multiTransferResultServiceCd;
            this.requestNo = requestNo;
            this.contentCd = contentCd;
            this.termType = termType;
            this.accessPointNo = accessPointNo;
            this.dataCode = dataCode;

        }

        /// <summary>
        /// Ignores instance state and returns the fixed constant.
        /// </summary>
        public string RecordType
        {
            get
            {
                return RECORD_TYPE;
            }
        }

        public string BankCd
        {
            get
            {
                return bankCd;
            }
        }

        public string NoType
        {
            get
            {
                return noType;
            }
        }

        public string BranchCd
        {
            get
            {
                return branchCd;
            }
        }

        public string AccountNo
        {
            get
            {
                return accountNo;
            }
        }

        public string CustomerNo
        {
            get
            {
                return customerNo;
            }
        }

        public string BankName
        {
            get
            {
                return bankName;
            }
        }

        public string ServiceCd
        {
            get
            {
                return serviceCd;
            }
        }

        public string CheckPointData
        {
            get
            {
                return checkPointData;
            }
        }

        public string FundTransferServiceCd
        {
            get
            {
                return fundTransferServiceCd;
            }
        }

        public string MonetaryTypeCd
        {
            get
            {
                return monetaryTypeCd;
            }
        }

        public string MonetaryTypeName
        {
            get
            {
                return monetaryTypeName;
            }
        }

        /// <summary>
        /// Returns the short as stored; no range check was applied on the way in.
        /// </summary>
        public short MultiTransferNoType
        {
            get
            {
                return multiTransferNoType;
            }
        }

        public string ConsignorNo
        {
            get
            {
                return consignorNo;
            }
        }

        public string TransferClientCd
        {
            get
            {
                return transferClientCd;
            }
        }

        public string MultiTransferResultServiceCd
        {
            get
            {
                return multiTransferResultServiceCd;
            }
        }

        public string RequestNo
        {
            get
            {
                return requestNo;
            }
        }

        public string ContentCd
        {
            get
            {
                return contentCd;
            }
        }

        public string TermType
        {
            get
            {
                return termType;
            }
        }

        public string AccessPointNo
        {
            get
            {
                return accessPointNo;
            }
        }

        public string DataCode
        {
            get
            {
                return dataCode;
            }
        }
    }
}
