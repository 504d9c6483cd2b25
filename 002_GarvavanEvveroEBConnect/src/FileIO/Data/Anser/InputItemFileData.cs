/*
 * Carries the rows of an input item file with the fixed layout of its seven columns. Three
 * parallel static tables give each column a name, attribute letter and width after a row label at
 * index 0, so each table has eight entries and column i sits at index i. Columns 1 to 7 follow
 * InputItemRecord's constructor parameters after recordType. Getters return fresh copies.
 */
using System;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class InputItemFileData : IFileData
    {
        #region 静的フィールド
        /// <summary>
        /// Column 4, minimum digits, and column 5, maximum digits, are attribute N and 2 wide, so
        /// each holds at most 99; InputItemRecord keeps them as short.
        /// </summary>
        private static readonly string[] ITEM_NAME_INFO =
        {
            "項目名称",
	        "項目名",
	        "項目区分",
	        "項目属性",
	        "最小桁数",
	        "最大桁数",
	        "リストID",
	        "入力保護"
        };

        private static readonly string[] ITEM_ATTRIBUTE_INFO =
        {
            "属性情報",
	        "C",
	        "N",
	        "C",
	        "N",
	        "N",
	        "C",
	        "C"
        };

        /// <summary>
        /// Column 1, the item name, is the widest at 64; the rest are 1 or 2 characters.
        /// </summary>
        private static readonly string[] ITEM_LENGTH_INFO =
        {
            "項目長",
	        "64",
	        "1",
	        "1",
	        "2",
	        "2",
	        "2",
	        "1"
        };
        #endregion

        /// <summary>
        /// Stored as passed; the Record getter returns null when this is null and a shallow copy
        /// otherwise.
        /// </summary>
        private InputItemRecord[] record;

        public InputItemFileData(InputItemRecord[] record)
        {
            this.record = record;
        }

        public string[] ItemNameInfo
        {
            get
            {
                string[] value = new string[ITEM_NAME_INFO.Length];
                ITEM_NAME_INFO.CopyTo(value, 0);
                return value;
            }
        }

        public string[] ItemAttributeInfo
        {
            get
            {
                string[] value = new string[ITEM_ATTRIBUTE_INFO.Length];
                ITEM_ATTRIBUTE_INFO.CopyTo(value, 0);
                return value;
            }
        }

        public string[] ItemLengthInfo
        {
            get
            {
                string[] value = new string[ITEM_LENGTH_INFO.Length];
                ITEM_LENGTH_INFO.CopyTo(value, 0);
                return value;
            }
        }

        public InputItemRecord[] Record
        {
            get
            {
                InputItemRecord[] temp = null;
                if (record != null)
                {
                    temp = new InputItemRecord[record.Length];
                    record.CopyTo(temp, 0);
                }
                return temp;
            }
        }
    }
}
