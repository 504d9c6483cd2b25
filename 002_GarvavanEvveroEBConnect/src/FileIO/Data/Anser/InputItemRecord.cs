/*
 * Holds one input item row: a record type and seven values, two of them short, all fixed at
 * construction and exposed through get-only properties. Columns 1 to 7 of InputItemFileData follow
 * its parameter order after recordType. Nothing is converted, trimmed or validated: what the
 * caller passes is what the getters return.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class InputItemRecord
    {
        /// <summary>
        /// The constructor takes recordType separately and does not compare it with this constant,
        /// so RecordType may differ from it.
        /// </summary>
        public const string RECORD_TYPE = "入力項目情報";

        private string recordType;
        private string itemName;
        /// <summary>
        /// itemType is column 2, attribute N, width 1, yet kept as a string, so the one-digit code
        /// stays text.
        /// </summary>
        private string itemType;
        private string itemAttribute;
        /// <summary>
        /// minLength and maxLength come from 2-wide numeric columns, so values 0 to 99 fit; nothing
        /// here checks that minLength does not exceed maxLength.
        /// </summary>
        private short minLength;
        private short maxLength;
        /// <summary>
        /// listId is column 6, 2 characters wide; protection is column 7, 1 character.
        /// </summary>
        private string listId;
        private string protection;

        /// <summary>
        /// listId and protection are accepted as parameters and stored as the ListId and Protection
        /// values.
        /// </summary>
        public InputItemRecord(string recordType, 
                               string itemName, 
                               string itemType, 
                               string itemAttribute, 
                               short minLength, 
                               short maxLength, 
                               string listId, 
                               string protection)
        {
            this.recordType = recordType;
            this.itemName = itemName;
            this.itemType = itemType;
            this.itemAttribute = itemAttribute;
            this.minLength = minLength;
            this.maxLength = maxLength;
            this.listId = listId;
            this.protection = protection;
        }

        public string RecordType
        {
            get
            {
                return recordType;
            }
        }

        public string ItemName
        {
            get
            {
                return itemName;
            }
        }

        public string ItemType
        {
            get
            {
                return itemType;
            }
        }

        public string ItemAttribute
        {
            get
            {
                return itemAttribute;
            }
        }

        public short MinLength
        {
            get
            {
                return minLength;
            }
        }

        public short MaxLength
        {
            get
            {
                return maxLength;
            }
        }

        public string ListId
        {
            get
            {
                return listId;
            }
        }

        public string Protection
        {
            get
            {
                return protection;
            }
        }
    }
}
