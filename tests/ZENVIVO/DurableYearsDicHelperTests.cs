/*
 * Checks DurableYearsDicHelper's table of statutory lives at three levels. Details returns every
 * row, each with a positive life. Kind and Structure keep only the first row of each run of equal
 * values and blank the fields below that level. RunStarts rebuilds the expected narrowing from the
 * detail rows, so the two narrowings are checked against the same data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZENVIVO.Resource.AA;

namespace ZENVIVO.Tests
{
    public class DurableYearsDicHelperTests
    {
        [Fact]
        public void GetDurableYearsDic_Details_GivesStatutoryLivesOfEveryCategory()
        {
            var rows = DurableYearsDicHelper.GetDurableYearsDic(DurableYearsDicHelper.GetCategory.Details);

            // Every KindCategory except None must appear. Distinct followed by OrderBy puts them
            // in enum order for the comparison.
            var categories = Enum.GetValues(typeof(KindCategory)).Cast<KindCategory>().Where(c => c != KindCategory.None);
            Assert.Equal(categories, rows.Select(r => r.KindCategory).Distinct().OrderBy(c => c));
            Assert.All(rows, r => Assert.True(r.DurableYears > 0));
            Assert.Contains(rows, r => r.Kind == "建物" && r.Structure == "木造又は合成樹脂造のもの" && r.Details == "店舗用又は住宅用のもの" && r.DurableYears == 22);
        }

        [Fact]
        public void KindAndStructureNarrowing_KeepTheFirstRowOfEachRun()
        {
            var kinds = DurableYearsDicHelper.GetDurableYearsDic(DurableYearsDicHelper.GetCategory.Kind);
            var structures = DurableYearsDicHelper.GetDurableYearsDic(DurableYearsDicHelper.GetCategory.Structure);
            // Read after the narrowings: a list shared between calls would come back cleared.
            var details = DurableYearsDicHelper.GetDurableYearsDic(DurableYearsDicHelper.GetCategory.Details);

            // A kind that returns after another kind's run counts as a new run, so it is expected
            // twice in the narrowed list.
            Assert.Equal(RunStarts(details.Select(r => r.Kind)), kinds.Select(r => r.Kind));
            // A kind row has empty structure and details and a life of 0.
            Assert.All(kinds, r => Assert.True(r.Structure == "" && r.Details == "" && r.DurableYears == 0));
            Assert.Equal(RunStarts(details.Select(r => r.Structure)), structures.Select(r => r.Structure));
            Assert.All(structures, r => Assert.True(r.Structure != "" && r.Details == "" && r.DurableYears == 0));
            Assert.All(details, r => Assert.True(r.DurableYears > 0));
        }

        private static List<string> RunStarts(IEnumerable<string> values)
        {
            var starts = new List<string>();
            foreach (var value in values)
            {
                // Compares each value only with the last one kept. For example, A, A, B, A gives
                // A, B, A.
                if (starts.Count == 0 || value != starts[starts.Count - 1])
                {
                    starts.Add(value);
                }
            }
            return starts;
        }
    }
}
