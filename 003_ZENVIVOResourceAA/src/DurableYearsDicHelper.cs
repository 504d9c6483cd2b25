/*
 * Builds lists of durable-years dictionary entries at three levels of detail, for depreciation by
 * asset kind and structure. GetDurableYearsDic loads the full entry list from DurableYearsDic and
 * passes it to NarrowDownItems, which filters it by the requested category. The Kind and Structure
 * filters compare each entry only with the last one kept, so they rely on equal values sitting
 * next to each other in the loaded list.
 */
using System.Collections.Generic;

namespace ZENVIVO.Resource.AA
{
    public static class DurableYearsDicHelper
    {
        public enum GetCategory : byte
        {
            Details,
            Structure,
            Kind
        }

        public static List<DurableYearsDicItem> GetDurableYearsDic(GetCategory category)
        {
            var yDic = new DurableYearsDic();
            return NarrowDownItems(yDic.GetDurableYearsDic(), category);
        }

        /// <summary>
        /// Kept entries are the same objects as in the input, so the fields cleared below are also
        /// cleared in the list that DurableYearsDic returned.
        /// </summary>
        private static List<DurableYearsDicItem> NarrowDownItems(List<DurableYearsDicItem> dic, GetCategory category)
        {
            var items = new List<DurableYearsDicItem>();

            switch (category)
            {
                case GetCategory.Kind:
                    foreach (var item in dic)
                    {
                        // Keeps the first entry of each run of equal Kind values. For example,
                        // kinds A, A, B, A give A, B, A.
                        if (items.Count == 0 || item.Kind != items[items.Count - 1].Kind)
                        {
                            item.Structure = string.Empty;
                            item.Details = string.Empty;
                            item.DurableYears = 0;
                            items.Add(item);
                        }
                    }
                    break;
                case GetCategory.Structure:
                    foreach (var item in dic)
                    {
                        // Because && binds tighter than ||, the first entry is always kept, even
                        // if its Structure is empty. After that, entries with an empty Structure
                        // are skipped. For example, structures X, X, "", Y give X, Y.
                        if (items.Count == 0 || item.Structure != string.Empty && item.Structure != items[items.Count - 1].Structure)
                        {
                            item.Details = string.Empty;
                            item.DurableYears = 0;
                            items.Add(item);
                        }
                    }
                    break;
                case GetCategory.Details:
                    // Returns the input list itself, with no copy and no fields cleared.
                    items = dic;
                    break;
            }

            // Any category value outside the three cases returns an empty list.
            return items;
        }
    }

    public class DurableYearsDicItem
    {
        public string Kind { get; set; } = string.Empty;
        public string KindCultureKeyword { get; set; } = string.Empty;
        public string Structure { get; set; } = string.Empty;
        public string StructureCultureKeyword { get; set; } = string.Empty;
        public string Details { get; set; } = string.Empty;

        public DurableYearsDicItem()
        {

        }

        public KindCategory KindCategory { get; set; }
        public int DurableYears { get; set; }
    }

    public enum DepreciateMethod : byte
    {
        NewFixedMoney,
        DDB,
        NewFixedRatio,
        OldFixedMoney,
        OldFixedRatio
    }

    /// <summary>種類(建物・構築物・船舶など)</summary>
    /// <remarks>「その他」はカテゴリに無関係な耐用年数になるので含めない</remarks>
    public enum KindCategory : byte
    {
        Buildings,                  // 建物
        BuildingAccessories,        // 建物付属設備
        Structures,                 // 構築物
        Ship,                       // 船舶
        Aircraft,                   // 航空機
        Vehicles,                   // 車両および運搬具
        Tools,                      // 工具、器具および備品
        EquipmentAndFixtures,       // 器具および備品
        MachineryAndEquipment,      // 機械および装置
        Biological,                 // 生物
        IntangibleFixedAsset,       // 無形固定資産
        None
    }
}
