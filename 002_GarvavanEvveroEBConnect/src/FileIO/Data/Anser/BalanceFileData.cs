/*
 * Describes the balance-inquiry file layout as three parallel static tables of item names,
 * attribute letters and field lengths, and carries the BalanceRecord rows that go with it. Index 0
 * of each table is a header label. From index 1 on, the tables line up by position, one entry per
 * field: positions 1 to 11 follow BizHeaderRecord's fields from Month through AccountSubNo, and
 * positions 12 to 32 follow BalanceRecord's fields. For example, index 15, the current-day
 * balance, has attribute M and length 12. Every property returns a fresh array, so callers cannot
 * alter the shared tables or the held array, although the records themselves are shared.
 */
using System;
using System.Collections.Generic;
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    /// <summary>
    /// 当ライブラリで使用する 残高照会情報を取り扱うファイルのフォーマットを定義した
    /// データクラスです。
    /// </summary>
    internal class BalanceFileData : IFileData
    {
        /// <summary>ファイルデータの項目名定義</summary>
        static readonly string[] ITEM_NAME_INFO = new string[]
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
			"口座枝番号",
			"当日月",
			"当日日",
			"当日残高区分",
			"当日残高",
			"引出可能金額",
			"残高中小切手金額",
			"残高中他店券金額",
			"前日月",
			"前日日",
			"前日残高区分",
			"前日残高",
			"前月",
			"前月末残高区分",
			"前月末残高",
			"残高確定月",
			"残高確定日",
			"残高確定時",
			"残高確定分",
			"他店券残高",
			"呈示済他店券残高",
			"本日資金化予定額"
		};

        /// <summary>ファイルデータの属性情報定義</summary>
        static readonly string[] ITEM_ATTRIBUTE_INFO = new string[]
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
            "N",
            "N",
            "C",
            "M",
            "M",
            "M",
            "M",
            "N",
            "N",
            "C",
            "M",
            "N",
            "C",
            "M",
            "N",
            "N",
            "N",
            "N",
            "M",
            "M",
            "M"
        };

        /// <summary>ファイルデータの項目の長さ情報</summary>
        static readonly string[] ITEM_LENGTH_INFO = new string[]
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
            "12",
            "2",
            "2",
            "8",
            "12",
            "11",
            "11",
            "11",
            "2",
            "2",
            "8",
            "12",
            "2",
            "8",
            "12",
            "2",
            "2",
            "2",
            "2",
            "11",
            "11",
            "11"
        };

        /// <summary>残高照会ファイルデータ</summary>
        private BalanceRecord[] record;

        /// <summary>
        /// 残高照会情報のフォーマットデータを定義した
        /// データクラスの初期化を実行します。
        /// </summary>
        /// <param name="record">残高照会情報</param>
        public BalanceFileData(BalanceRecord[] record)
        {
            // The array reference is stored as given, without a copy; null is allowed and makes
            // Record return null.
            this.record = record;
        }

        /// <summary>
        /// ファイルデータの項目名定義の複製を取得します。
        /// </summary>
        public string[] ItemNameInfo
        {
            get
            {
                // A new array is built on each call, so a caller's edits never reach the static
                // table; the strings inside cannot change, so a shallow copy is enough.
                string[] clone = new string[ITEM_NAME_INFO.Length];
                ITEM_NAME_INFO.CopyTo(clone, 0);
                return clone;
            }
        }

        /// <summary>
        /// ファイルデータの属性情報定義の複製を取得します。
        /// </summary>
        public string[] ItemAttributeInfo
        {
            get
            {
                string[] clone = new string[ITEM_ATTRIBUTE_INFO.Length];
                ITEM_ATTRIBUTE_INFO.CopyTo(clone, 0);
                return clone;
            }
        }

        /// <summary>
        /// ファイルデータの項目の長さ情報の複製を取得します。
        /// </summary>
        public string[] ItemLengthInfo
        {
            get
            {
                string[] clone = new string[ITEM_LENGTH_INFO.Length];
                ITEM_LENGTH_INFO.CopyTo(clone, 0);
                return clone;
            }
        }

        /// <summary>
        /// 残高照会ファイルデータを取得します。
        /// </summary>
        public BalanceRecord[] Record
        {
            get
            {
                // Shallow copy: a new array holding the same BalanceRecord references, or null
                // when the object was constructed with null.
                BalanceRecord[] clone = null;
                if (record != null)
                {
                    clone = new BalanceRecord[record.Length];
                    record.CopyTo(clone, 0);
                }
                return clone;
            }
        }
    }
}
