/*
 * Holds one reception-hours record as strings: a record type, a media type, and open/close time
 * pairs for weekdays, Saturdays, Sundays, holidays and the year-end period. The constructor is the
 * only place the values are set, and each read-only property returns its field unchanged, so an
 * instance does not change after it is built. No value is parsed, trimmed or checked here. A null,
 * empty or reversed open/close pair passes through exactly as given.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// 利用可能時間情報
    /// </summary>
    internal class AvailableBankTimeRecord
    {
        /// <summary>
        /// Public constant "SCD" for callers to compare against. RecordType does not return this
        /// constant; it returns the recordType argument given to the constructor, so the two differ
        /// if a caller passes another value.
        /// </summary>
        public const string RECORD_TYPE = "SCD";

        #region 分かりやすくするために内部IVを追加

        /// <summary>
        /// One backing field per constructor parameter, in the same order. None is marked readonly,
        /// but only the constructor assigns them.
        /// </summary>
        private string recordType;
        private string mediaType;
        private string openTime;
        private string closeTime;
        private string openTimeSat;
        private string closeTimeSat;
        private string openTimeSun;
        private string closeTimeSun;
        private string openTimeHol;
        private string closeTimeHol;
        private string openTimeEoy;
        private string closeTimeEoy;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="recordType">レコード種類</param>
        /// <param name="mediaType">媒体種類</param>
        /// <param name="openTime">平日受付開始時刻</param>
        /// <param name="closeTime">平日受付終了時刻</param>
        /// <param name="openTimeSat">土曜受付開始時刻</param>
        /// <param name="closeTimeSat">土曜受付終了時刻</param>
        /// <param name="openTimeSun">日曜受付開始時刻</param>
        /// <param name="closeTimeSun">日曜受付終了時刻</param>
        /// <param name="openTimeHol">休日受付開始時刻</param>
        /// <param name="closeTimeHol">休日受付終了時刻</param>
        /// <param name="openTimeEoy">年末年始受付開始時刻</param>
        /// <param name="closeTimeEoy">年末年始受付終了時刻</param>
        public AvailableBankTimeRecord(
            string recordType,
            string mediaType,
            string openTime,
            string closeTime,
            string openTimeSat,
            string closeTimeSat,
            string openTimeSun,
            string closeTimeSun,
            string openTimeHol,
            string closeTimeHol,
            string openTimeEoy,
            string closeTimeEoy
            )
        {
            //********************
            //引数割り当て
            //********************
            #region

            this.recordType = recordType;
            // Each argument is stored as given; a null here comes back as null from the matching
            // property.
            this.mediaType = mediaType;
            this.openTime = openTime;
            this.closeTime = closeTime;
            this.openTimeSat = openTimeSat;
            this.closeTimeSat = closeTimeSat;
            this.openTimeSun = openTimeSun;
            this.closeTimeSun = closeTimeSun;
            this.openTimeHol = openTimeHol;
            this.closeTimeHol = closeTimeHol;
            this.openTimeEoy = openTimeEoy;
            this.closeTimeEoy = closeTimeEoy;

            #endregion
        }

        /// <summary>
        /// レコード種類を返す。
        /// </summary>
        public string RecordType
        {
            // Returns the stored constructor argument, not RECORD_TYPE.
            get
            {
                return (this.recordType);
            }
        }

        /// <summary>
        /// 媒体種類を返す。
        /// </summary>
        public string MediaType
        {
            get
            {
                return (this.mediaType);
            }
        }

        /// <summary>
        /// 平日受付開始時刻を返す。
        /// </summary>
        public string OpenTime
        {
            // Weekday pair: OpenTime and CloseTime carry no day suffix, unlike the Sat, Sun, Hol
            // and Eoy pairs that follow.
            get
            {
                return (this.openTime);
            }
        }

        /// <summary>
        /// 平日受付終了時刻を返す。
        /// </summary>
        public string CloseTime
        {
            get
            {
                return (this.closeTime);
            }
        }

        /// <summary>
        /// 土曜受付開始時刻を返す。
        /// </summary>
        public string OpenTimeSat
        {
            get
            {
                return (this.openTimeSat);
            }
        }

        /// <summary>
        /// 土曜受付終了時刻を返す。
        /// </summary>
        public string CloseTimeSat
        {
            get
            {
                return (this.closeTimeSat);
            }
        }

        /// <summary>
        /// 日曜受付開始時刻を返す。
        /// </summary>
        public string OpenTimeSun
        {
            get
            {
                return (this.openTimeSun);
            }
        }

        /// <summary>
        /// 日曜受付終了時刻を返す。
        /// </summary>
        public string CloseTimeSun
        {
            get
            {
                return (this.closeTimeSun);
            }
        }

        /// <summary>
        /// 休日受付開始時刻を返す。
        /// </summary>
        public string OpenTimeHol
        {
            // The holiday pair is held apart from the Sunday pair, so the two can carry different
            // times.
            get
            {
                return (this.openTimeHol);
            }
        }

        /// <summary>
        /// 休日受付終了時刻を返す。
        /// </summary>
        public string CloseTimeHol
        {
            get
            {
                return (this.closeTimeHol);
            }
        }

        /// <summary>
        /// 年末年始受付開始時刻を返す。
        /// </summary>
        public string OpenTimeEoy
        {
            // Year-end pair, the last of the five open/close pairs; it matches the last two
            // constructor parameters.
            get
            {
                return (this.openTimeEoy);
            }
        }

        /// <summary>
        /// 年末年始受付終了時刻を返す。
        /// </summary>
        public string CloseTimeEoy
        {
            get
            {
                return (this.closeTimeEoy);
            }
        }
    }
}
