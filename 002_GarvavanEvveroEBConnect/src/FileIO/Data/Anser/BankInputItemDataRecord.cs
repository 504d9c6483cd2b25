/*
 * Holds one input item definition row, which BankInputItemRecord collects under a
 * BankInputItemHeaderRecord. It keeps a record type, a name, an attribute, minimum and maximum
 * lengths as short and two further strings, all fixed at construction and exposed read-only.
 */
using System;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class BankInputItemDataRecord
    {
        /// <summary>
        /// Code for this row kind; the constructor stores its own recordType argument without
        /// comparing it with this value.
        /// </summary>
        public const string RECORD_TYPE = "INP";

        private string recordType;
        private string name;
        private string attribute;
        /// <summary>
        /// minLength and maxLength are not checked against each other, so an instance with
        /// minLength above maxLength, or with negative values, can be built; code that uses them as
        /// bounds has to check first.
        /// </summary>
        private short minLength;
        private short maxLength;
        private string pwdMaskWord;
        private string editMethod;

        /// <summary>
        /// Parameter order is recordType, name, attribute, minLength, maxLength, pwdMaskWord,
        /// editMethod; the last two are both strings, so swapping them at a call site compiles
        /// without warning.
        /// </summary>
        public BankInputItemDataRecord(string recordType,
                                   string name, 
                                   string attribute, 
                                   short minLength, 
                                   short maxLength, 
                                   string pwdMaskWord,
                                   string editMethod)
        {
            this.recordType = recordType;
            this.name = name;
            this.attribute = attribute;
            this.minLength = minLength;
            this.maxLength = maxLength;
            this.pwdMaskWord = pwdMaskWord;
            this.editMethod = editMethod;
        }

        public string RecordType
        {
            get
            {
                return recordType;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
        }

        public string Attribute
        {
            get
            {
                return attribute;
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

        public string PwdMaskWord
        {
            get
            {
                return pwdMaskWord;
            }
        }

        public string EditMethod
        {
            get
            {
                return editMethod;
            }
        }
    }
}
