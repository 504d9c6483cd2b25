using System.Collections.Generic;

namespace ZENVIVO.Resource.MD
{
    /// <summary>
    /// 国民の祝日
    /// </summary>
    public class NationalHoliday
    {
        #region public Method

        /// <summary>
        /// 固定祝日
        /// </summary>
        public List<NationalHolidayFixed> NationalHolidayFixedList { get; set; }

        /// <summary>
        /// 移動祝日
        /// </summary>
        public List<NationalHolidayMovable> NationalHolidayMovableList { get; set; }

        /// <summary>
        /// 計算祝日
        /// </summary>
        public List<NationalHolidayCalculate> NationalHolidayCalculateList { get; set; }

        #endregion public Method
    }

    /// <summary>
    /// 国民の祝日（固定）
    /// </summary>
    public class NationalHolidayFixed
    {
        /// <summary>
        /// 国民の祝日名称
        /// </summary>
        public string Name { get; set; } = string.Empty;

        #region public Method

        /// <summary>
        /// 祝日ID
        /// </summary>
        public int NationalHolidayID { get; set; }

        /// <summary>
        /// 月
        /// </summary>
        public int Month { get; set; }

        /// <summary>
        /// 日
        /// </summary>
        public int Day { get; set; }

        /// <summary>
        /// 適用年
        /// </summary>
        public int ApplyYear { get; set; }

        /// <summary>
        /// 廃止年
        /// </summary>
        public int RepealYear { get; set; }

        /// <summary>
        /// 急遽休日年
        /// </summary>
        public List<int> SuspendedYear { get; set; }

        /// <summary>
        /// 並び順
        /// </summary>
        public int OrderNo { get; set; }

        #endregion public Method
    }

    /// <summary>
    /// 国民の祝日（移動）
    /// </summary>
    public class NationalHolidayMovable
    {
        /// <summary>
        /// 国民の祝日名称
        /// </summary>
        public string Name { get; set; } = string.Empty;

        #region public Method

        /// <summary>
        /// 祝日ID
        /// </summary>
        public int NationalHolidayID { get; set; }

        /// <summary>
        /// 月
        /// </summary>
        public int Month { get; set; }

        /// <summary>
        /// 週
        /// </summary>
        public int Week { get; set; }

        /// <summary>
        /// 曜日
        /// </summary>
        public int DayOfWeek { get; set; }

        /// <summary>
        /// 適用年
        /// </summary>
        public int ApplyYear { get; set; }

        /// <summary>
        /// 廃止年
        /// </summary>
        public int RepealYear { get; set; }

        /// <summary>
        /// 急遽休日年
        /// </summary>
        public List<int> SuspendedYear { get; set; }

        /// <summary>
        /// 並び順
        /// </summary>
        public int OrderNo { get; set; }

        #endregion public Method
    }

    /// <summary>
    /// 国民の祝日（計算）
    /// </summary>
    public class NationalHolidayCalculate
    {
        /// <summary>
        /// 国民の祝日名称
        /// </summary>
        public string Name { get; set; } = string.Empty;

        #region public Method

        /// <summary>
        /// 祝日ID
        /// </summary>
        public int NationalHolidayID { get; set; }

        /// <summary>
        /// 適用年
        /// </summary>
        public int ApplyYear { get; set; }

        /// <summary>
        /// 廃止年
        /// </summary>
        public int RepealYear { get; set; }

        /// <summary>
        /// 急遽休日年
        /// </summary>
        public List<int> SuspendedYear { get; set; }

        /// <summary>
        /// 並び順
        /// </summary>
        public int OrderNo { get; set; }

        #endregion public Method
    }
}
