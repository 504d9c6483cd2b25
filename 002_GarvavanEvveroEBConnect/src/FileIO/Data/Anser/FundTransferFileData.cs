/*
 * Describes a fund transfer result file: an array of FundTransferRecord rows plus one
 * InputControlRecord, with the fixed layout of 37 columns. Three parallel static tables give each
 * column's name, attribute letter and width after a row label at index 0, so column i is at index
 * i and each table holds 38 entries. Columns 1 to 37 follow FundTransferRecord's constructor
 * parameters after recordType. The getters copy the tables and the row array; the control record
 * is returned as stored.
 */
using System;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class FundTransferFileData : IFileData
    {
        #region 静的フィールド
        /// <summary>
        /// The first ten names match DetailsFileData's header columns; columns 20 to 24 describe
        /// the payee, ending with the payee account number at 24.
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
            "取引区分",
            "受付番号月",
            "受付番号日",
	        "受付番号",
	        "受付状態",
	        "明細区分",
            "受付区分",
	        "振込振替日付月",
	        "振込振替日付日",
            "入金先名",
	        "入金先金融機関名",
	        "入金先支店名",
	        "入金先口座種別",
	        "入金先口座番号",
	        "預入番号",
	        "通知預金口数",
            "入金金額区分",
            "金額",
	        "手数料摘要",
	        "手数料",
	        "税金",
	        "利息",
	        "税引後利息",
	        "国税",
	        "地方税",
            "振込メッセージ",
	        "備考"
        };

        /// <summary>
        /// M appears at columns 28 and 30 to 35, amount, fee, tax, interest, after-tax interest,
        /// national tax and local tax, while column 29, the fee title between them, is C.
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
	        "C",
	        "C",
            "C",
            "N",
            "N",
	        "C",
	        "C",
	        "C",
	        "C",
	        "C",
	        "C",
            "N",
            "C",
            "M",
	        "C",
            "M",
	        "M",
	        "M",
	        "M",
	        "M",
	        "M",
            "C",
	        "C"
        };

        /// <summary>
        /// Widths as text, 11 for amount but 5 for fee; column 16, the detail kind, is 34 wide,
        /// against 4 for the column of the same name in DetailsFileData.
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
            "4",
            "2",
            "2",
	        "3",
	        "4",
	        "34",
	        "24",
            "2",
            "2",
	        "50",
	        "15",
	        "23",
	        "10",
	        "12",
	        "12",
	        "2",
	        "8",
	        "11",
            "10",
            "5",
            "11",
	        "11",
	        "11",
	        "11",
	        "11",
	        "20",
	        "50"
        };
        #endregion

        /// <summary>
        /// Stored by reference; the getter copies the array but not the records.
        /// </summary>
        private FundTransferRecord[] fundTransferRecord;
        /// <summary>
        /// A single control record for the whole file rather than per row; the constructor does not
        /// check it for null.
        /// </summary>
        private InputControlRecord inputControlRecord;

        public FundTransferFileData(FundTransferRecord[] fundTransferRecord, InputControlRecord inputControlRecord)
        {
            this.fundTransferRecord = fundTransferRecord;
            this.inputControlRecord = inputControlRecord;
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

        public FundTransferRecord[] FundTransferRecord
        {
            get
            {
                // Null stays null; otherwise a shallow copy.
                FundTransferRecord[] temp = null;
                if (fundTransferRecord != null)
                {
                    temp = new FundTransferRecord[fundTransferRecord.Length];
                    fundTransferRecord.CopyTo(temp, 0);
                }
                return temp;
            }
        }

        /// <summary>
        /// Returned without copying; InputControlRecord has no setters and its InputItemData getter
        /// copies its own array.
        /// </summary>
        public InputControlRecord InputControlRecord
        {
            get
            {
                return inputControlRecord;
            }
        }
    }
}
