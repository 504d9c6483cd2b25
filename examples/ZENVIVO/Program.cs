/*
 * Prints the national holiday tables (fixed-date, week-based and calculated) on every run. When a
 * useful life from 0 to 100 is given, it also prints the depreciation rates, the residual ratio
 * and the remaining-balance ratios for that life, plus the kinds of the useful-life table. The
 * exit code is 1 only when the argument is not such an integer.
 */
using System;
using System.Linq;
using System.Text;
using ZENVIVO.Resource.AA;
using ZENVIVO.Resource.MD;

namespace ZENVIVO.Example
{
    /// <summary>
    /// ZENVIVO.Resource.MD / ZENVIVO.Resource.AA の表を表示する例
    /// 使い方: ZENVIVO.Example.exe [耐用年数]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // UTF8Encoding(false) has no byte order mark, so Japanese names print correctly and
            // redirected output starts without BOM bytes.
            Console.OutputEncoding = new UTF8Encoding(false);

            var holiday = NationalHolidayTable.GetNationalHoliday();
            Console.WriteLine("# 国民の祝日（固定）: ID 順序 名称 月/日 適用年-廃止年 急遽休日年");
            foreach (var h in holiday.NationalHolidayFixedList)
            {
                Console.WriteLine($"{h.NationalHolidayID,3} {h.OrderNo,3} {h.Name} {h.Month}/{h.Day} {Years(h.ApplyYear, h.RepealYear)} {Join(h.SuspendedYear)}");
            }
            Console.WriteLine("# 国民の祝日（移動）: ID 順序 名称 月 第n 曜日 適用年-廃止年 急遽休日年");
            foreach (var h in holiday.NationalHolidayMovableList)
            {
                // The cast prints the weekday by name, e.g. 1 as Monday.
                Console.WriteLine($"{h.NationalHolidayID,3} {h.OrderNo,3} {h.Name} {h.Month}月 第{h.Week} {(DayOfWeek)h.DayOfWeek} {Years(h.ApplyYear, h.RepealYear)} {Join(h.SuspendedYear)}");
            }
            Console.WriteLine("# 国民の祝日（計算）: ID 順序 名称 適用年-廃止年");
            foreach (var h in holiday.NationalHolidayCalculateList)
            {
                Console.WriteLine($"{h.NationalHolidayID,3} {h.OrderNo,3} {h.Name} {Years(h.ApplyYear, h.RepealYear)}");
            }

            if (args.Length == 0)
            {
                return 0;
            }
            // An argument such as 101 or abc prints the message and returns 1 before any table is
            // indexed by life.
            if (!int.TryParse(args[0], out int life) || life < 0 || life > 100)
            {
                Console.Error.WriteLine("耐用年数は 0～100 の整数で指定してください。");
                return 1;
            }

            Console.WriteLine($"# 償却率（耐用年数 {life} 年）: 方法 行");
            foreach (var table in DepreciateRatioHelper.GetDepreciateRatio())
            {
                Console.WriteLine($"{table.Key}: {Join(table.Value[life])}");
            }
            Console.WriteLine("# 残存割合: " + Join(DepreciateRatioHelper.GetDepreciateResidualRatio()[life]));
            foreach (int method in new[] { 1, 2, 4 })
            {
                Console.WriteLine($"# 未償却残額割合（方法 {method}）: 耐用年数 経過年数 割合");
                foreach (var row in DepreciateRatioHelper.GetNonRepaymentRemainder(life, method))
                {
                    Console.WriteLine(Join(row));
                }
            }
            Console.WriteLine("# 耐用年数表の種類");
            foreach (var item in DurableYearsDicHelper.GetDurableYearsDic(DurableYearsDicHelper.GetCategory.Kind))
            {
                Console.WriteLine($"{item.KindCategory}: {item.Kind}");
            }
            return 0;
        }

        /// <summary>
        /// A repeal year of 0 leaves the span open: (5, 0) gives 5- and (5, 9) gives 5-9.
        /// </summary>
        private static string Years(int apply, int repeal) => repeal == 0 ? $"{apply}-" : $"{apply}-{repeal}";

        /// <summary>
        /// A null sequence prints as an empty string, so a holiday with no SuspendedYear list
        /// leaves that column blank.
        /// </summary>
        private static string Join<T>(System.Collections.Generic.IEnumerable<T> values) => values == null ? "" : string.Join(" ", values.Select(v => v.ToString()));
    }
}
