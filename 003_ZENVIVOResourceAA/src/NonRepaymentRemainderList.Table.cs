using System;
using System.Collections.Generic;

namespace ZENVIVO.Resource.AA
{
    /// <summary>
    /// 未償却残額テーブル（法定償却率表から求める部分）
    /// </summary>
    partial class NonRepaymentRemainderList
    {
        #region メソッド

        /// <summary>
        /// 定率法（200%定率法）の未償却残額割合表
        /// </summary>
        private decimal[][] GetNonRepaymentRemainderList_DDB()
        {
            return GetNonRepaymentRemainderListFromRatio(1);
        }

        /// <summary>
        /// 定率法（250%定率法）の未償却残額割合表
        /// </summary>
        private decimal[][] GetNonRepaymentRemainderList_NewFixedRatio()
        {
            return GetNonRepaymentRemainderListFromRatio(2);
        }

        /// <summary>
        /// 旧定率法の未償却残額割合表
        /// </summary>
        private decimal[][] GetNonRepaymentRemainderList_OldFixedRatio()
        {
            return GetNonRepaymentRemainderListFromRatio(4);
        }

        /// <summary>
        /// 同じ償却方法の法定償却率表から、耐用年数・経過年数ごとの未償却残額割合（取得価額 = 1、小数 3 位）を求める
        /// </summary>
        /// <param name="depreciateMethod">償却方法（1, 2, 4）</param>
        private decimal[][] GetNonRepaymentRemainderListFromRatio(int depreciateMethod)
        {
            // For 1 and 2, each year's amount is the opening balance times the rate until that
            // falls below cost times the guarantee ratio, and from then on the balance at the
            // switch times the revised rate; for 4, the opening balance times the rate until the
            // balance reaches 5 % of cost, then that 5 % in equal parts over five years. Lives
            // whose rate is 1.000 end after one year. Each row is {life, elapsed year, balance}
            // until the balance is 0; the life 0 row holds no rate and gives no rows.
            var rows = new List<decimal[]>();
            foreach (var ratio in new TaxDepreciateRatio().GetTaxDepreciateRatioTable(depreciateMethod))
            {
                decimal rate = ratio[1];
                if (rate == 0)
                {
                    continue;
                }

                decimal balance = 1.000M, switchBalance = 0, years = 0;
                while (balance > 0)
                {
                    if (rate == 1)
                    {
                        balance = 0.000M;
                    }
                    else if (depreciateMethod == 4)
                    {
                        balance = balance > 0.050M ? Math.Max(balance - balance * rate, 0.050M) : balance - 0.010M;
                    }
                    else
                    {
                        if (switchBalance == 0 && balance * rate < ratio[3])
                        {
                            switchBalance = balance;
                        }
                        balance = Math.Max(balance - (switchBalance == 0 ? balance * rate : switchBalance * ratio[2]), 0.000M);
                    }
                    rows.Add(new decimal[] { ratio[0], ++years, Math.Round(balance, 3, MidpointRounding.AwayFromZero) });
                }
            }
            return rows.ToArray();
        }

        #endregion
    }
}
