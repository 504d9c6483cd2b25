/*
 * Loads the national holiday table, gathers its fixed, movable and calculated lists into one
 * dictionary by ID, and checks that every entry has a name. IDs 1 and 23 are spot-checked.
 */
using System.Linq;
using Xunit;
using ZENVIVO.Resource.MD;

namespace ZENVIVO.Tests
{
    public class NationalHolidayTableTests
    {
        [Fact]
        public void GetNationalHoliday_GivesEveryEntryItsHolidayName()
        {
            var table = NationalHolidayTable.GetNationalHoliday();

            // ToDictionary throws on a repeated key, so the test also fails if an ID appears in
            // more than one list.
            var names = table.NationalHolidayFixedList.Select(h => (h.NationalHolidayID, h.Name))
                .Concat(table.NationalHolidayMovableList.Select(h => (h.NationalHolidayID, h.Name)))
                .Concat(table.NationalHolidayCalculateList.Select(h => (h.NationalHolidayID, h.Name)))
                .ToDictionary(h => h.NationalHolidayID, h => h.Name);
            Assert.All(names.Values, name => Assert.False(string.IsNullOrEmpty(name)));
            Assert.Equal("元日", names[1]);
            Assert.Equal("スポーツの日", names[23]);
        }
    }
}
