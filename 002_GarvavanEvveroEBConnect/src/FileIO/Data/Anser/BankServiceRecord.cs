/*
 * Holds one service entry of a bank, a record type and a business ID, as read-only strings;
 * BankInfoRecord keeps an array of these next to the bank's BankDetailRecord.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class BankServiceRecord
    {
        /// <summary>
        /// Shares its shape with BankInputItemHeaderRecord, which uses a different code; neither
        /// constructor checks the code it is given.
        /// </summary>
        public const string RECORD_TYPE = "MNU";

        private string recordType;
        private string bizID;

        public BankServiceRecord(string recordType, string bizID)
        {
            this.recordType = recordType;
            this.bizID = bizID;
        }

        public string RecordType
        {
            get
            {
                return recordType;
            }
        }

        public string BizID
        {
            get
            {
                return bizID;
            }
        }
    }
}
