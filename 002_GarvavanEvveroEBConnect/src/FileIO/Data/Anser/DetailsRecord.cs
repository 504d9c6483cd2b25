/*
 * Holds one row of a statement details file: the header values passed on to BizHeaderRecord plus
 * nineteen detail strings kept here, all fixed at construction and read through get-only
 * properties. Three public constants name the row kinds, but the type stores whatever record type
 * it is given. Every value stays text, dates, amounts and counts included, so any arithmetic or
 * comparison needs parsing by the caller.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class DetailsRecord : BizHeaderRecord
    {
        /// <summary>
        /// Codes for detail, remark and total rows; nothing in this class compares the recordType
        /// argument with them.
        /// </summary>
        public const string RECORD_TYPE_LISTING = "明細";
        public const string RECORD_TYPE_REMARK = "備考";
        public const string RECORD_TYPE_TOTAL = "合計";

        /// <summary>
        /// Fields follow DetailsFileData's columns 11 to 29 in order, from resendFlag at 11 to num
        /// at 29.
        /// </summary>
        private string resendFlag;
        private string tradeName;
        private string tradeNo;
        /// <summary>
        /// condition is column 14, a four-character text field.
        /// </summary>
        private string condition;
        /// <summary>
        /// Handle date and base date each arrive as separate month and day strings of up to two
        /// characters with no year, so building a date needs a year supplied by the caller.
        /// </summary>
        private string handleMonth;
        private string handleDay;
        private string baseMonth;
        private string baseDay;
        /// <summary>
        /// amount is column 19, attribute M, width 14, and stays a string so its text is kept
        /// exactly as given.
        /// </summary>
        private string amount;
        private string checkType;
        private string summary;
        /// <summary>
        /// postingNum (column 22, N) and postingNo (column 23, C) differ by one letter; both are
        /// six characters wide.
        /// </summary>
        private string postingNum;
        private string postingNo;
        private string consumerNo;
        /// <summary>
        /// dBankName and dBranchName are columns 25 and 26, separate from the bankName and
        /// branchName passed to the base constructor.
        /// </summary>
        private string dBankName;
        private string dBranchName;
        private string msg;
        private string remark;
        /// <summary>
        /// num is column 29, attribute M, width 3.
        /// </summary>
        private string num;


        /// <summary>
        /// Thirty parameters: recordType and the ten header values go to the base constructor,
        /// followed by null as its last argument, and the remaining nineteen are stored here. All
        /// are strings, so an argument shifted by one position still compiles and lands in the
        /// wrong field.
        /// </summary>
        public DetailsRecord(string recordType,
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
                            string resendFlag,
                            string tradeName,
                            string tradeNo,
                            string condition,
                            string handleMonth,
                            string handleDay,
                            string baseMonth,
                            string baseDay,
                            string amount,
                            string checkType,
                            string summary,
                            string postingNum,
                            string postingNo,
                            string consumerNo,
                            string dBankName,
                            string dBranchName,
                            string msg,
                            string remark,
                            string num)
            : base(recordType, month, day, hour, minute, contactName, bankName, branchName, accountTitle, accountType, accountNo, null)
        {
            this.resendFlag = resendFlag;
            this.tradeName = tradeName;
            this.tradeNo = tradeNo;
            this.condition = condition;
            this.handleMonth = handleMonth;
            this.handleDay = handleDay;
            this.baseMonth = baseMonth;
            this.baseDay = baseDay;
            this.amount = amount;
            this.checkType = checkType;
            this.summary = summary;
            this.postingNum = postingNum;
            this.postingNo = postingNo;
            this.consumerNo = consumerNo;
            this.dBankName = dBankName;
            this.dBranchName = dBranchName;
            this.msg = msg;
            this.remark = remark;
            this.num = num;
        }

        public string ResendFlag
        {
            get
            {
                return resendFlag;
            }
        }

        public string TradeName
        {
            get
            {
                return tradeName;
            }
        }

        public string TradeNo
        {
            get
            {
                return tradeNo;
            }
        }

        public string Condition
        {
            get
            {
                return condition;
            }
        }

        /// <summary>
        /// HandleMonth, HandleDay, BaseMonth and BaseDay return the raw text of each part; no date
        /// is built or validated.
        /// </summary>
        public string HandleMonth
        {
            get
            {
                return handleMonth;
            } 
        }

        public string HandleDay
        {
            get
            {
                return handleDay;
            } 
        }

        public string BaseMonth
        {
            get
            {
                return baseMonth;
            } 
        }

        public string BaseDay
        {
            get
            {
                return baseDay;
            } 
        }

        /// <summary>
        /// Returns the text as given; callers parse it before adding or comparing amounts.
        /// </summary>
        public string Amount
        {
            get
            {
                return amount;
            }
        }

        public string CheckType
        {
            get
            {
                return checkType;
            }
        }

        public string Summary
        {
            get
            {
                return summary;
            }
        }

        public string PostingNum
        {
            get
            {
                return postingNum;
            }
        }

        public string PostingNo
        {
            get
            {
                return postingNo;
            }
        }

        public string ConsumerNo
        {
            get
            {
                return consumerNo;
            }
        }

        public string DBankName
        {
            get
            {
                return dBankName;
            }
        }

        public string DBranchName
        {
            get
            {
                return dBranchName;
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

        public string Num
        {
            get
            {
                return num;
            }
        }
    }
}
