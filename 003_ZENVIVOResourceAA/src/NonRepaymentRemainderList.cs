/*
 * Returns a jagged decimal table for a depreciation method code, and maps column names to index
 * positions. GetNonRepaymentRemainderListTable hands each supported code to its own builder
 * method. GetColumnName supplies the name-to-index lookup for reading a row by column name.
 */
using System;
using System.Collections.Generic;

namespace ZENVIVO.Resource.AA
{
    /// <summary>
    /// 未償却残額テーブルを取得する
    /// </summary>
    partial class NonRepaymentRemainderList
    {


        #region コンストラクタ
        public NonRepaymentRemainderList()
        {
        }
        #endregion

        #region メソッド

        /// <summary>
        /// 未償却残額テーブルを取得する
        /// </summary>
        /// <param name="depreciateMethod">償却方法</param>
        /// <returns></returns>
        public decimal[][] GetNonRepaymentRemainderListTable(int depreciateMethod)
        {
            decimal[][] nonRepaymentRemainderList;

            // Only codes 1, 2 and 4 produce a table. Codes 3, 5, 6 and any other value, including
            // 0 or negatives, throw ArgumentOutOfRangeException, so callers must pass a supported
            // code or handle the exception.
            switch (depreciateMethod)
            {
                // ①「定率法」
                case 1:
                    nonRepaymentRemainderList = GetNonRepaymentRemainderList_DDB();
                    break;
                // ② 「定率法（2012 年 640 号）」
                case 2:
                    nonRepaymentRemainderList = GetNonRepaymentRemainderList_NewFixedRatio();
                    break;
                // ④「定率法 (2007 年平成 30 号 g)」
                case 4:
                    nonRepaymentRemainderList = GetNonRepaymentRemainderList_OldFixedRatio();
                    break;

                // ③「建物・建物以外(2007 年国税庁告示第８号備考Ｉ)」
                // ⑤ 「定額法」
                // ⑥「取得値」
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return nonRepaymentRemainderList;
        }

        /// <summary>
        /// 未償却残額テーブルを列名を取得する
        /// </summary>
        /// <returns>列名をKeyに行番号をValueに持つDictionary</returns>
        public Dictionary<string,int> GetColumnName()
        {
            // A new dictionary is built on every call, so a caller can modify it without affecting
            // later calls. The indices run 0 to 2, so for example index 2 is read as
            // UndepreciatedRatio.
            return new Dictionary<string, int>() { { "DurableYears", 0 }
                                                    , { "ProgressYears", 1 }
                                                    , { "UndepreciatedRatio", 2 } };
        }
        #endregion
    }
}
