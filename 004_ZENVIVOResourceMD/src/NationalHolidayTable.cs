/*
 * Builds the table of national holidays as a single NationalHoliday object made of three lists,
 * each keyed by a NationalHolidayID and an OrderNo. GetNationalHoliday is the public entry point
 * and simply delegates to a private builder that holds every row as inline initializer data. Fixed
 * rows give a month and day, movable rows give a month, week ordinal and weekday, and calculated
 * rows give only a year range, so their dates must be worked out by whatever reads the table.
 * Display names are looked up through ZENVIVOResourceManager while the object is built. Nothing is
 * cached or shared between calls.
 */
using System;
using System.Collections.Generic;

namespace ZENVIVO.Resource.MD
{
    /// <summary>
    /// 国民の祝日テーブル
    /// </summary>
    public static class NationalHolidayTable
    {
        #region public Method

        /// <summary>
        /// 国民の祝日を取得します。
        /// </summary>
        /// <returns>国民の祝日テーブル</returns>
        public static NationalHoliday GetNationalHoliday()
        {
            // Each call returns a freshly built object with new lists, so a caller may change or
            // sort its copy without affecting later callers. The cost is that every call allocates
            // all rows again and repeats one resource lookup per row, which is 26 lookups in
            // total. A caller that reads the table often would need to keep its own reference.
            return GetJapaneseNationalHolidayTable();
        }

        /// <summary>
        /// 日本の国民の祝日テーブルを取得します。
        /// </summary>
        /// <returns>国民の祝日一覧</returns>
        private static NationalHoliday GetJapaneseNationalHolidayTable()
        {
            // The IDs 1 through 26 each appear exactly once across the three lists, so the ID
            // alone identifies a row no matter which list holds it. OrderNo runs from 1 to 23 and
            // is spread across all three lists, so merging them and sorting by OrderNo gives one
            // combined sequence. OrderNo 12, 13 and 14 are each used twice, by ID 20 and 24, by ID
            // 21 and 25, and by ID 22 and 26. Each of those pairs has a different ApplyYear, so
            // the two rows in a pair are meant for different years. The rows are not stored in ID,
            // month or OrderNo order.
            return new NationalHoliday()
            {
                NationalHolidayFixedList = new List<NationalHolidayFixed>()
                {
                    new NationalHolidayFixed()
                    {
                        // RepealYear 0 marks a row with no end year. Rows with an end year come in
                        // pairs of ApplyYear and RepealYear, such as 2019 and 2020 for ID 18 and
                        // ID 19. Several name keys are reused by more than one row. MDHDW0063
                        // names ID 16, which ends at 2019, and ID 17, which starts at 2020 on a
                        // different date. MDHDW0057 names ID 10, ID 22 and ID 26. SuspendedYear is
                        // set only on ID 10 in this list, to 2020 and 2021, and stays null
                        // everywhere else, so a reader has to check for null before searching it.
                        NationalHolidayID = 1,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0048"),
                        Month = 1,
                        Day = 1,
                        ApplyYear = 1949,
                        RepealYear = 0,
                        OrderNo = 1,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 3,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0050"),
                        Month = 2,
                        Day = 11,
                        ApplyYear = 1967,
                        RepealYear = 0,
                        OrderNo = 3,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 5,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0052"),
                        Month = 4,
                        Day = 29,
                        ApplyYear = 1949,
                        RepealYear = 0,
                        OrderNo = 6,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 6,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0053"),
                        Month = 5,
                        Day = 3,
                        ApplyYear = 1949,
                        RepealYear = 0,
                        OrderNo = 8,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 7,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0054"),
                        Month = 5,
                        Day = 4,
                        ApplyYear = 2007,
                        RepealYear = 0,
                        OrderNo = 9,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 8,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0055"),
                        Month = 5,
                        Day = 5,
                        ApplyYear = 1949,
                        RepealYear = 0,
                        OrderNo = 10,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 10,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0057"),
                        Month = 8,
                        Day = 11,
                        ApplyYear = 2016,
                        RepealYear = 0,
                        SuspendedYear = new List<int>{2020, 2021},
                        OrderNo = 15,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 14,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0061"),
                        Month = 11,
                        Day = 3,
                        ApplyYear = 1948,
                        RepealYear = 0,
                        OrderNo = 21,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 15,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0062"),
                        Month = 11,
                        Day = 23,
                        ApplyYear = 1949,
                        RepealYear = 0,
                        OrderNo = 22,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 16,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0063"),
                        Month = 12,
                        Day = 23,
                        ApplyYear = 1989,
                        RepealYear = 2019,
                        OrderNo = 23,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 17,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0063"),
                        Month = 2,
                        Day = 23,
                        ApplyYear = 2020,
                        RepealYear = 0,
                        OrderNo = 4,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 18,
                        Name = ZENVIVOResourceManager.GetString("MDHDW030002"),
                        Month = 5,
                        Day = 1,
                        ApplyYear = 2019,
                        RepealYear = 2020,
                        OrderNo = 7,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 19,
                        Name = ZENVIVOResourceManager.GetString("MDHDW030003"),
                        Month = 10,
                        Day = 22,
                        ApplyYear = 2019,
                        RepealYear = 2020,
                        OrderNo = 20,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 20,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0056"),
                        Month = 7,
                        Day = 23,
                        ApplyYear = 2020,
                        RepealYear = 2021,
                        OrderNo = 12,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 21,
                        Name = ZENVIVOResourceManager.GetString("MDHDW030001"),
                        Month = 7,
                        Day = 24,
                        ApplyYear = 2020,
                        RepealYear = 2021,
                        OrderNo = 13,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 22,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0057"),
                        Month = 8,
                        Day = 10,
                        ApplyYear = 2020,
                        RepealYear = 2021,
                        OrderNo = 14,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 24,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0056"),
                        Month = 7,
                        Day = 22,
                        ApplyYear = 2021,
                        RepealYear = 2022,
                        OrderNo = 12,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 25,
                        Name = ZENVIVOResourceManager.GetString("MDHDW030001"),
                        Month = 7,
                        Day = 23,
                        ApplyYear = 2021,
                        RepealYear = 2022,
                        OrderNo = 13,
                    },
                    new NationalHolidayFixed()
                    {
                        NationalHolidayID = 26,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0057"),
                        Month = 8,
                        Day = 8,
                        ApplyYear = 2021,
                        RepealYear = 2022,
                        OrderNo = 14,
                    },
                },
                NationalHolidayMovableList = new List<NationalHolidayMovable>()
                {
                    new NationalHolidayMovable()
                    {
                        // DayOfWeek stores the System.DayOfWeek value cast to int, so Monday is
                        // saved as 1. Week is a count within Month, so Month 1, Week 2 and Monday
                        // describe the second Monday of January. Every movable row here uses
                        // Monday. ID 13 has RepealYear 2020 and ID 23 has ApplyYear 2020 with the
                        // same Month, Week and weekday but a different name key. ID 9 and ID 23
                        // carry SuspendedYear 2020 and 2021. For ID 9, the fixed rows ID 20 and ID
                        // 24 use the same MDHDW0056 name key within those years, and ID 21 and ID
                        // 25 do the same for ID 23's key MDHDW030001.
                        NationalHolidayID = 2,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0049"),
                        Month = 1,
                        Week = 2,
                        DayOfWeek = (int)DayOfWeek.Monday,
                        ApplyYear = 1949,
                        RepealYear = 0,
                        OrderNo = 2,
                    },
                    new NationalHolidayMovable()
                    {
                        NationalHolidayID = 9,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0056"),
                        Month = 7,
                        Week = 3,
                        DayOfWeek = (int)DayOfWeek.Monday,
                        ApplyYear = 1996,
                        RepealYear = 0,
                        SuspendedYear = new List<int>{2020, 2021},
                        OrderNo = 11,
                    },
                    new NationalHolidayMovable()
                    {
                        NationalHolidayID = 11,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0058"),
                        Month = 9,
                        Week = 3,
                        DayOfWeek = (int)DayOfWeek.Monday,
                        ApplyYear = 1966,
                        RepealYear = 0,
                        OrderNo = 16,
                    },
                    new NationalHolidayMovable()
                    {
                        NationalHolidayID = 13,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0060"),
                        Month = 10,
                        Week = 2,
                        DayOfWeek = (int)DayOfWeek.Monday,
                        ApplyYear = 1966,
                        RepealYear = 2020,
                        OrderNo = 18,
                    },
                    new NationalHolidayMovable()
                    {
                        NationalHolidayID = 23,
                        Name = ZENVIVOResourceManager.GetString("MDHDW030001"),
                        Month = 10,
                        Week = 2,
                        DayOfWeek = (int)DayOfWeek.Monday,
                        ApplyYear = 2020,
                        RepealYear = 0,
                        SuspendedYear = new List<int>{2020, 2021},
                        OrderNo = 19,
                    },
                },
                NationalHolidayCalculateList = new List<NationalHolidayCalculate>()
                {
                    new NationalHolidayCalculate()
                    {
                        // Calculated rows have no month, day or week fields. The table therefore
                        // gives only the name, the year range and the ordering for these rows, and
                        // the date for any given year has to be computed by the code that reads
                        // NationalHolidayCalculateList. Both rows here have RepealYear 0 and no
                        // SuspendedYear, so they are open-ended from ApplyYear 1949 and 1948.
                        NationalHolidayID = 4,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0051"),
                        ApplyYear = 1949,
                        RepealYear = 0,
                        OrderNo = 5,
                    },
                    new NationalHolidayCalculate()
                    {
                        NationalHolidayID = 12,
                        Name = ZENVIVOResourceManager.GetString("MDHDW0059"),
                        ApplyYear = 1948,
                        RepealYear = 0,
                        OrderNo = 17,
                    },
                },
            };
        }

        #endregion public Method
    }
}
