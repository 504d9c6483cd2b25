/*
 * Holds the header row of one input item group, a record type and a business ID, both stored as
 * passed and read back through get-only properties.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class BankInputItemHeaderRecord
    {
        /// <summary>
        /// Same shape as BankServiceRecord, so only this constant tells the two row kinds apart;
        /// the constructor does not enforce it.
        /// </summary>
        public const string RECORD_TYPE = "SVC";

        private string recordType;
        private string bizID;

        public BankInputItemHeaderRecord(string recordType, string bizID)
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
