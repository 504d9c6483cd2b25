/*
 * Holds one row of a fund transfer result file: recordType and ten header values passed on to
 * BizHeaderRecord, plus twenty-seven transfer strings kept here and read through get-only
 * properties. Field order follows columns 11 to 37 of FundTransferFileData. Two constants name the
 * row kinds, but the constructor stores any record type. Dates, amounts, fees, taxes and counts
 * all stay text, so callers parse them before calculating or comparing.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class FundTransferRecord : BizHeaderRecord
    {
        /// <summary>
        /// Detail and remark codes, the same texts DetailsRecord uses, with no total code here;
        /// nothing in this class checks recordType against them.
        /// </summary>
        public const string RECORD_TYPE_LISTING = "明細";
        public const string RECORD_TYPE_REMARK = "備考";

        /// <summary>
        /// transferType is column 11, four characters wide.
        /// </summary>
        private string transferType;
        /// <summary>
        /// The acceptance number comes in three parts, month (column 12), day (column 13) and a
        /// three-character number (column 14), kept as separate strings; joining them is left to
        /// the caller.
        /// </summary>
        private string acceptNoMonth;
        private string acceptNoDay;
        private string acceptNo;
        /// <summary>
        /// status (column 15, width 4), condition (column 16, width 34) and acceptType (column 17,
        /// width 24) are three separate text fields.
        /// </summary>
        private string status;
        private string condition;
        private string acceptType;
        /// <summary>
        /// appointMonth and appointDay, columns 18 and 19 with attribute N, carry the transfer date
        /// without a year.
        /// </summary>
        private string appointMonth;
        private string appointDay;
        /// <summary>
        /// toName through toAccountNo are the payee columns 20 to 24; toAccountType is 10 wide and
        /// toAccountNo 12, the same widths as the header's accountType and accountNo.
        /// </summary>
        private string toName;
        private string toBankName;
        private string toBranchName;
        private string toAccountType;
        private string toAccountNo;
        /// <summary>
        /// depositNo (column 25, C, width 12) and depositNum (column 26, N, width 2) differ only in
        /// their suffix, like postingNo and postingNum in DetailsRecord.
        /// </summary>
        private string depositNo;
        private string depositNum;
        /// <summary>
        /// amountType, column 27, is 8-character text next to amount, column 28.
        /// </summary>
        private string amountType;
        /// <summary>
        /// Columns 28 and 30 to 35, marked M in the column table, all stay strings here.
        /// </summary>
        private string amount;
        /// <summary>
        /// feeTitle, column 29, is text placed between amount and fee.
        /// </summary>
        private string feeTitle;
        private string fee;
        private string tax;
        private string interest;
        /// <summary>
        /// interestWithoutTax is column 33; nothing here computes it from interest and tax, each is
        /// stored as passed.
        /// </summary>
        private string interestWithoutTax;
        private string nationalTax;
        private string localTax;
        /// <summary>
        /// msg (column 36, width 20) and remark (column 37, width 50) close the row.
        /// </summary>
        private string msg;
        private string remark;

        /// <summary>
        /// Thirty-eight string parameters: recordType and ten header values go to the base
        /// constructor, followed by null as its last argument, and the next twenty-seven are stored
        /// here in order. Because every parameter is a string, a value shifted by one position
        /// still compiles, so compare call sites with the column table when editing.
        /// </summary>
        public FundTransferRecord(string recordType,
                                  string month,
                                  string day,
                                  string hour,
                                  string minute,
                                  string contactName,
                                  string bankName,
                                  string branchName,
                                  string accountTitle,
                                  string accountType,
                                  string accountNo,
                                  string transferType,
                                  string acceptNoMonth,
                                  string acceptNoDay,
                                  string acceptNo,
                                  string status,
                                  string condition,
                                  string acceptType,
                                  string appointMonth,
                                  string appointDay,
                                  string toName,
                                  string toBankName,
                                  string toBranchName,
                                  string toAccountType,
                                  string toAccountNo,
                                  string depositNo,
                                  string depositNum,
                                  string amountType,
                                  string amount,
                                  string feeTitle,
                                  string fee,
                                  string tax,
                                  string interest,
                                  string interestWithoutTax,
                                  string nationalTax,
                                  string localTax,
                                  string msg,
                                  string remark)
            : base(recordType, month, day, hour, minute, contactName, bankName, branchName, accountTitle, accountType, accountNo, null)
        {
            this.transferType = transferType;
            this.acceptNoMonth = acceptNoMonth;
            this.acceptNoDay = acceptNoDay;
            this.acceptNo = acceptNo;
            this.status = status;
            this.condition = condition;
            this.acceptType = acceptType;
            this.appointMonth = appointMonth;
            this.appointDay = appointDay;
            this.toName = toName;
            this.toBankName = toBankName;
            this.toBranchName = toBranchName;
            this.toAccountType = toAccountType;
            this.toAccountNo = toAccountNo;
            this.depositNo = depositNo;
            this.depositNum = depositNum;
            this.amountType = amountType;
            this.amount = amount;
            this.feeTitle = feeTitle;
            this.fee = fee;
            this.tax = tax;
            this.interest = interest;
            this.interestWithoutTax = interestWithoutTax;
            this.nationalTax = nationalTax;
            this.localTax = localTax;
            this.msg = msg;
            this.remark = remark;
        }

        public string TransferType
        {
            get
            {
                return transferType;
            }
        }

        public string AcceptNoMonth
        {
            get
            {
                return acceptNoMonth;
            }
        }

        public string AcceptNoDay
        {
            get
            {
                return acceptNoDay;
            }
        }

        public string AcceptNo
        {
            get
            {
                return acceptNo;
            }
        }

        public string Status
        {
            get
            {
                return status;
            }
        }

        public string Condition
        {
            get
            {
                return condition;
            }
        }

        public string AcceptType
        {
            get
            {
                return acceptType;
            }
        }

        public string AppointMonth
        {
            get
            {
                return appointMonth;
            }
        }
       
        public string AppointDay
        {
            get
            {
                return appointDay;
            }
        }
     
        public string ToName
        {
            get
            {
                return toName;
            }
        }

        public string ToBankName
        {
            get
            {
                return toBankName;
            }
        }

        public string ToBranchName
        {
            get
            {
                return toBranchName;
            }
        }

        public string ToAccountType
        {
            get
            {
                return toAccountType;
            }
        }

        public string ToAccountNo
        {
            get
            {
                return toAccountNo;
            }
        }

        public string DepositNo
        {
            get
            {
                return depositNo;
            }
        }

        public string DepositNum
        {
            get
            {
                return depositNum;
            }
        }

        public string AmountType
        {
            get
            {
                return amountType;
            }
        }

        public string Amount
        {
            get
            {
                return amount;
            }
        }

        public string FeeTitle
        {
            get
            {
                return feeTitle;
            }
        }
        
        public string Fee
        {
            get
            {
                return fee;
            }
        }
        
        public string Tax
        {
            get
            {
                return tax;
            }
        }
        
        public string Interest
        {
            get
            {
                return interest;
            }
        }

        public string InterestWithoutTax
        {
            get
            {
                return interestWithoutTax;
            }
        }
        public string NationalTax
        {
            get
            {
                return nationalTax;
            }
        }
        public string LocalTax
        {
            get
            {
                return localTax;
            }
        }
        public string Msg
        {
            get
            {
                return msg;
            }
        }

        public string Remark
        {
            get
            {
                return remark;
            }
        }
    }
}
