/*
 * Carries the rows of a checkpoint data file together with a fixed layout of its 20 columns. Three
 * parallel static tables give each column a name, a one-letter attribute and a length, and each
 * table starts with a row label at index 0, so column i sits at index i. The getters hand out
 * copies of the tables and of the row array, so the shared static tables stay unchanged for later
 * readers.
 */
using System;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class CheckPointAnserFileData : IFileData
    {
        #region 静的フィールド
        /// <summary>
        /// 21 entries, the label followed by 20 column names in the same order as
        /// CheckPointAnserRecord's constructor parameters; index 1 is the financial institution
        /// code and index 20 the data code.
        /// </summary>
        private static readonly string[] ITEM_NAME_INFO =
        {
            "項目名称",
	        "金融機関コード",
	        "番号方式",
	        "支店番号",
	        "預金の種類と口座番号",
	        "加入者番号",
	        "金融機関名",
	        "サービスコード",
	        "チェックポイントデータ",
	        "資金移動照会用サービスコード",
	        "口座幣種コード",
	        "口座幣種名",
	        "総合振込番号方式",
	        "委託者番号",
	        "振込依頼人コード",
	        "総合振込承認結果照会用サービスコード",
	        "依頼番号",
	        "コンテンツコード",
	        "端末種別",
	        "接続先アクセスポイント番号",
	        "データコード"
        };

        /// <summary>
        /// One attribute letter per column with the same indexing; only C and N occur here, and
        /// index 12, the multi-transfer number type, is N to match the short field the record keeps
        /// for it.
        /// </summary>
        private static readonly string[] ITEM_ATTRIBUTE_INFO =
        {
            "属性情報",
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
	        "N",
	        "C",
	        "N",
	        "C",
	        "C",
	        "C",
	        "N"
        };

        /// <summary>
        /// Lengths are strings, so callers parse them before use; index 4 holds 9 and index 11
        /// holds 30, the widest column.
        /// </summary>
        private static readonly string[] ITEM_LENGTH_INFO =
        {
            "項目長",
	        "4",
	        "1",
	        "3",
	        "9",
	        "12",
	        "16",
	        "4",
	        "8",
	        "4",
	        "3",
	        "30",
	        "1",
	        "12",
	        "12",
	        "4",
	        "10",
	        "8",
	        "1",
	        "2",
	        "4"
        };
        #endregion

        private CheckPointAnserRecord[] record;

        public CheckPointAnserFileData(CheckPointAnserRecord[] record)
        {
            this.record = record;
        }

        public string[] ItemNameInfo
        {
            get
            {
                // Copying matters because static readonly fixes only the reference: without it, a
                // caller writing into the returned array would change the layout seen by every
                // later instance; the other two table getters copy for the same reason.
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

        public CheckPointAnserRecord[] Record
        {
            get
            {
                // Null when constructed with null, otherwise a shallow copy of the row array.
                CheckPointAnserRecord[] temp = null;
                if (record != null)
                {
                    temp = new CheckPointAnserRecord[record.Length];
                    record.CopyTo(temp, 0);
                }
                return temp;
            }
        }
    }
}
