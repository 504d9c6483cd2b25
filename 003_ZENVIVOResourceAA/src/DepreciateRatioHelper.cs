/*
 * Gives callers one static entry point to the depreciation tables. Each call creates a fresh
 * TaxDepreciateRatio, DepreciateResidualRatio or NonRepaymentRemainderList and returns its table,
 * so no state is kept between calls. The bulk methods call the single-method overloads once per
 * supported method code and key the results by that code. GetNonRepaymentRemainder narrows one
 * method's table to the rows for a single durable-years value.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZENVIVO.Resource.AA
{
    /// <summary>
    /// 減価償却list出力ヘルパクラス
    /// </summary>
    public static class DepreciateRatioHelper
    {
        /// <summary>
        /// 減価償却率(旧定率法も含む)list一式取得
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, decimal[][]> GetDepreciateRatio()
        {
            // Method codes 0 through 4 each get an entry. Dictionary.Add would throw on a repeated
            // key, so each code is listed once.
            var result = new Dictionary<int, decimal[][]>();
            result.Add(0, GetDepreciateRatio(0));
            result.Add(1, GetDepreciateRatio(1));
            result.Add(2, GetDepreciateRatio(2));
            result.Add(3, GetDepreciateRatio(3));
            result.Add(4, GetDepreciateRatio(4));
            return result;
        }

        /// <summary>
        /// 減価償却率(旧定率法も含む)list取得
        /// </summary>
        /// <param name="depreciateMethod">償却方法</param>
        /// <returns></returns>
        public static decimal[][] GetDepreciateRatio(int depreciateMethod)
        {
            // A new instance is built on every call, so no table is shared between callers.
            var depriciateRatio = new TaxDepreciateRatio();
            return depriciateRatio.GetTaxDepreciateRatioTable(depreciateMethod);
        }

        /// <summary>
        /// 改正前定率法の最低耐用年数別の残存割合取得
        /// </summary>
        /// <returns></returns>
        public static decimal[][] GetDepreciateResidualRatio()
        {
            // Only one residual-ratio table exists, so no method code is passed.
            var result = new DepreciateResidualRatio();
            return result.GetDepreciateResidualRatioTable();
        }

        /// <summary>
        /// 償却保証額以下になった場合の以後の償却割合(均等額)表
        /// </summary>
        /// <param name="durableYears">法定耐用年数</param>
        /// <param name="depreciateMethod">償却方法</param>
        /// <returns></returns>
        public static List<decimal[]> GetNonRepaymentRemainder(int durableYears, int depreciateMethod)
        {
            // Keeps only the rows whose first element equals durableYears; the int is widened to
            // decimal for the comparison. When no row matches, the result is an empty list rather
            // than null.
            return new NonRepaymentRemainderList().GetNonRepaymentRemainderListTable(depreciateMethod).Where(s => s[0] == durableYears).ToList();
        }

        /// <summary>
        /// 償却保証額以下になった場合の以後の償却割合(均等額)一式取得
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, decimal[][]> GetNonRepaymentRemainderList()
        {
            // Unlike GetDepreciateRatio(), only codes 1, 2 and 4 are included here. Looking up 0
            // or 3 in the result throws KeyNotFoundException.
            var result = new Dictionary<int, decimal[][]>();
            result.Add(1, GetNonRepaymentRemainderList(1));
            result.Add(2, GetNonRepaymentRemainderList(2));
            result.Add(4, GetNonRepaymentRemainderList(4));
            return result;
        }

        /// <summary>
        /// 償却保証額以下になった場合の以後の償却割合(均等額)list取得
        /// </summary>
        /// <param name="depreciateMethod">償却方法</param>
        /// <returns></returns>
        public static decimal[][] GetNonRepaymentRemainderList(int depreciateMethod)
        {
            // Returns the whole table for the method, unfiltered; GetNonRepaymentRemainder is the
            // per-year view of the same data.
            return new NonRepaymentRemainderList().GetNonRepaymentRemainderListTable(depreciateMethod);
        }
    }
}
