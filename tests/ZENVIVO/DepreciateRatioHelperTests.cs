/*
 * Checks DepreciateRatioHelper's tables: rates by method code, residual rates by life, and the
 * undepreciated share year by year that is derived from them. It also checks that method codes
 * with no table are refused. Each row is a decimal array whose first value is the useful life.
 */
using System;
using System.Linq;
using Xunit;
using ZENVIVO.Resource.AA;

namespace ZENVIVO.Tests
{
    public class DepreciateRatioHelperTests
    {
        [Fact]
        public void GetDepreciateRatio_GivesTheRateTableOfEachMethod()
        {
            var tables = DepreciateRatioHelper.GetDepreciateRatio();

            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, tables.Keys.OrderBy(k => k));
            // The row for a 10-year life under method 1: the life, then three rates.
            Assert.Equal(new[] { 10m, 0.200m, 0.250m, 0.06552m }, DepreciateRatioHelper.GetDepreciateRatio(1)[10]);
        }

        [Fact]
        public void GetDepreciateResidualRatio_GivesTheRowOfEachLife()
        {
            Assert.Equal(new[] { 10m, 0.206m, 0.897m, 0.794m }, DepreciateRatioHelper.GetDepreciateResidualRatio()[10]);
        }

        [Fact]
        public void GetNonRepaymentRemainder_GivesTheUndepreciatedShareOfEachYear()
        {
            // 200 %, 10 years: 0.8 a year until year 7, when 0.262 × 0.200 falls below 0.06552.
            var rows = DepreciateRatioHelper.GetNonRepaymentRemainder(10, 1);
            // Each remainder row holds the life, the year and the remaining share.
            Assert.All(rows, r => Assert.Equal(10m, r[0]));
            Assert.Equal(Enumerable.Range(1, 10).Select(y => (decimal)y), rows.Select(r => r[1]));
            // The first six values are 0.8 to the power of the year, rounded: 0.8 × 0.8 = 0.64 and
            // 0.512 × 0.8 = 0.4096, shown as 0.410. From year 7 the values fall by about 0.0655 a
            // year, which is 0.262 × 0.250, until they reach 0.
            Assert.Equal(new[] { 0.800m, 0.640m, 0.512m, 0.410m, 0.328m, 0.262m, 0.197m, 0.131m, 0.066m, 0m }, rows.Select(r => r[2]));

            // Old declining balance, 10 years: 5 % of cost is reached in year 13, then 1 % a year.
            var all = DepreciateRatioHelper.GetNonRepaymentRemainderList();
            // Only methods 1, 2 and 4 have remainder lists.
            Assert.Equal(new[] { 1, 2, 4 }, all.Keys.OrderBy(k => k));
            var old = all[4].Where(r => r[0] == 10).ToList();
            // A 10-year life under method 4 has 18 yearly rows. Skip(11) keeps years 12 to 18.
            Assert.Equal(18, old.Count);
            Assert.Equal(new[] { 0.063m, 0.050m, 0.040m, 0.030m, 0.020m, 0.010m, 0m }, old.Skip(11).Select(r => r[2]));
        }

        [Fact]
        public void MethodCodesWithoutATable_Throw()
        {
            // Codes 0, 3 and 5 have no table, and each call throws ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => DepreciateRatioHelper.GetNonRepaymentRemainderList(0));
            Assert.Throws<ArgumentOutOfRangeException>(() => DepreciateRatioHelper.GetNonRepaymentRemainder(10, 3));
            Assert.Throws<ArgumentOutOfRangeException>(() => DepreciateRatioHelper.GetDepreciateRatio(5));
        }
    }
}
