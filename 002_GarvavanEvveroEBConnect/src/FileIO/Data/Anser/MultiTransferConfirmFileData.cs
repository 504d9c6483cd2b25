/*
 * Describes a multi-transfer confirmation file: an array of MultiTransferConfirmRecord rows, one
 * InputControlRecord and the fixed layout of 23 columns. As in the other file data types, three
 * parallel static tables hold each column's name, attribute letter and width after a row label at
 * index 0, giving 24 entries each. The getters copy the tables and the row array and return the
 * control record as stored.
 */
using System;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class MultiTransferConfirmFileData : IFileData
    {
        #region 静的フィールド
        /// <summary>
        /// The first ten names are the header columns shared with DetailsFileData and
        /// FundTransferFileData; the designated date (14 to 16) and the data acceptance date (20 to
        /// 22) are split into year, month and day, with a transfer kind title at 13 and an
        /// acceptance date title at 19.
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
	        "依頼番号",
	        "受付状況",
            "振込種別タイトル",
	        "指定日年",
	        "指定日月",
	        "指定日日",
	        "合計件数",
	        "合計金額",
            "データ受付日タイトル",
	        "データ受付日年",
	        "データ受付日月",
	        "データ受付日日",
	        "備考"
        };

        /// <summary>
        /// M occurs once, at column 18, the total amount, while the total count at 17 is N.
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
	        "N",
	        "C",
	        "C",
	        "N",
	        "N",
	        "N",
	        "N",
	        "M",
	        "C",
	        "N",
	        "N",
	        "N",
	        "C"
        };

        /// <summary>
        /// Column 8, the account number kind, is 16 wide here but 8 in the DetailsFileData and
        /// FundTransferFileData layouts, so the header columns are not identical across files.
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
	        "16",
	        "10",
	        "12",
	        "10",
	        "8",
	        "30",
	        "2",
	        "2",
	        "2",
	        "11",
	        "13",
	        "12",
	        "2",
	        "2",
	        "2",
	        "50"
        };
        #endregion

        /// <summary>
        /// Stored by reference; ConfirmRecord returns null or a shallow copy.
        /// </summary>
        private MultiTransferConfirmRecord[] confirmRecord;
        /// <summary>
        /// One control record per file, returned without copying.
        /// </summary>
        private InputControlRecord inputControlRecord;

        public MultiTransferConfirmFileData(MultiTransferConfirmRecord[] confirmRecord, InputControlRecord inputControlRecord)
        {
            this.confirmRecord = confirmRecord;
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

        public MultiTransferConfirmRecord[] ConfirmRecord
        {
            get
            {
                MultiTransferConfirmRecord[] temp = null;
                if (confirmRecord != null)
                {
                    temp = new MultiTransferConfirmRecord[confirmRecord.Length];
                    confirmRecord.CopyTo(temp, 0);
                }
                return temp;
            }
        }

        public InputControlRecord InputControlRecord
        {
            get
            {
                return inputControlRecord;
            }
        }
    }
}
