/*
 * Carries the rows of a statement details file with the fixed layout of its 29 columns. Three
 * parallel static tables give each column a name, attribute letter and length after a row label at
 * index 0, so each table has 30 entries and column i sits at index i. The first ten names match
 * the header columns of FundTransferFileData and MultiTransferConfirmFileData, and columns 11 to
 * 29 follow DetailsRecord's own parameters in order. Getters return copies.
 */
using System;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class DetailsFileData : IFileData
    {
        #region 静的フィールド
        /// <summary>
        /// Indexes 25 and 26 repeat the names at 6 and 7; they belong to DetailsRecord's dBankName
        /// and dBranchName, not the header's bank and branch names, so a lookup by name must not
        /// stop at the first match.
        /// </summary>
        private static readonly string[] ITEM_NAME_INFO =
        {
            "項目名称",
	        "月",
	        "日",
	        "時",
	        "分",
	        "連絡先名",
	        "金融機関名",
	        "支店名",
	        "口座番号区分",
	        "口座種別",
	        "口座番号",
            "再送表示",
	        "取引名",
	        "取引番号",
	        "明細区分",
	        "取扱日付月",
	        "取扱日付日",
	        "起算日月",
	        "起算日日",
	        "金額",
	        "小切手区分",
	        "摘要",
	        "取立枚数",
	        "取立番号",
	        "需要家番号",
	        "金融機関名",
	        "支店名",
            "振込メッセージ",
	        "備考",
            "件数"
        };

        /// <summary>
        /// Three letters occur: N, C and M, with M only at index 19, the amount, and index 29, the
        /// count.
        /// </summary>
        private static readonly string[] ITEM_ATTRIBUTE_INFO =
        {
            "属性情報",
	        "N",
	        "N",
	        "N",
	        "N",
	        "C",
	        "C",
	        "C",
	        "C",
	        "C",
	        "C",
	        "C",
	        "C",
	        "C",
	        "C",
	        "N",
	        "N",
	        "N",
	        "N",
	        "M",
	        "C",
	        "C",
	        "N",
	        "C",
	        "C",
	        "C",
            "C",
            "C",
	        "C",
            "M"
        };

        /// <summary>
        /// Widths as text; the contact name at index 5 is 48 wide and the amount at index 19 is 14.
        /// </summary>
        private static readonly string[] ITEM_LENGTH_INFO =
        {
            "項目長",
	        "2",
	        "2",
	        "2",
	        "2",
	        "48",
	        "16",
	        "23",
	        "8",
	        "10",
	        "12",
            "1",
	        "8",
	        "4",
	        "4",
	        "2",
	        "2",
	        "2",
	        "2",
	        "14",
	        "8",
	        "50",
	        "6",
	        "6",
	        "20",
	        "15",
	        "15",
            "20",
	        "50",
            "3"
        };
        #endregion

        /// <summary>
        /// Stored as passed; Record returns null when this is null and a shallow copy otherwise.
        /// </summary>
        private DetailsRecord[] record;

        public DetailsFileData(DetailsRecord[] record)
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

        public DetailsRecord[] Record
        {
            get
            {
                DetailsRecord[] temp = null;
                if (record != null)
                {
                    temp = new DetailsRecord[record.Length];
                    record.CopyTo(temp, 0);
                }
                return temp;
            }
        }
    }
}
