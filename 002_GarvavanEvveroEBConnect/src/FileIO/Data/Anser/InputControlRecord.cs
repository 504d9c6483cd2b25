/*
 * Holds one control row kept by the fund transfer and multi-transfer confirmation file data: a
 * record type, a choices string and an array of input item strings. Constants give the control row
 * code, two preset choices strings and four preset input item strings; the array getter returns a
 * copy.
 */
using System;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class InputControlRecord
    {
        public const string RECORD_TYPE_CONTROL = "制御";

        /// <summary>
        /// Both presets are 16 characters long and differ only in the third character, 1 against 0.
        /// </summary>
        public const string INPUT_CTRL_CHOICES_INFO_TRUE = "1110000000000000";
        public const string INPUT_CTRL_CHOICES_INFO_FALSE = "1100000000000000";

        /// <summary>
        /// Each preset is one comma-separated string of five fields: a label, the attribute letter
        /// C or N, an asterisk and two two-digit numbers. The two approval presets share a label
        /// but differ in attribute and first number.
        /// </summary>
        public const string INPUT_DATA_CONFIRM = "確認暗証番号,C,*,01,05";
        public const string INPUT_DATA_APPROVAL_TRAN = "承認暗証番号,C,*,01,05";
        public const string INPUT_DATA_TRAN_CERT = "トランザクション認証番号,N,*,08,08";
        public const string INPUT_DATA_APPROVAL_MLT_TRAN = "承認暗証番号,N,*,02,05";

        private string recordType;
        private string choicesInfo;
        private string[] inputItemData;

        public InputControlRecord(string recordType, string choicesInfo, string[] inputItemData)
        {
            this.recordType = recordType;
            this.choicesInfo = choicesInfo;
            this.inputItemData = inputItemData;
        }

        public string RecordType
        {
            get
            {
                return recordType;
            }                    
        }

        public string ChoicesInfo
        {
            get
            {
                return choicesInfo;
            }
        }

        public string[] InputItemData
        {
            get
            {
                // Null in, null out; otherwise a new array, and because strings are immutable the
                // copy leaves callers no way to change this record's items.
                string[] temp = null;
                if (inputItemData != null)
                {
                    temp = new string[inputItemData.Length];
                    inputItemData.CopyTo(temp, 0);
                }

                return temp;
            }
        }
    }
}
