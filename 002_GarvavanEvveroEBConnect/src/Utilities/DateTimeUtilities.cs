/*
 * Builds a new DateTime from an existing one with a single component replaced, ignoring a value
 * outside that component's range. CreateDateTime copies every component and overwrites the chosen
 * one only if the value is valid. It then clamps the day to the length of the resulting month
 * before constructing the result, so changing the year or month never produces an invalid date.
 */
using System;

namespace Garvavan.Evvero.EBConnect.Utilities
{
    /// <summary>
    /// 日時操作ユーティリティクラス。
    /// </summary>
    internal class DateTimeUtilities
    {
        #region 定数
        /// <summary>年の最小値。</summary>
        private const int YEAR_MIN = 1;
        /// <summary>年の最大値。</summary>
        private const int YEAR_MAX = 9999;

        /// <summary>月の最小値。</summary>
        private const int MONTH_MIN = 1;
        /// <summary>月の最大値。</summary>
        private const int MONTH_MAX = 12;

        /// <summary>日の最小値。</summary>
        private const int DAY_MIN = 1;
        /// <summary>日の最大値。</summary>
        private const int DAY_MAX = 31;

        /// <summary>時刻の(時間)の最小値。</summary>
        private const int HOUR_MIN = 0;
        /// <summary>時刻の(時間)の最大値。</summary>
        private const int HOUR_MAX = 23;

        /// <summary>時刻の(分)の最小値。</summary>
        private const int MINUTE_MIN = 0;
        /// <summary>時刻の(分)の最大値。</summary>
        private const int MINUTE_MAX = 59;

        /// <summary>時刻の(秒)の最小値。</summary>
        private const int SECOND_MIN = 0;
        /// <summary>時刻の(秒)の最大値。</summary>
        private const int SECOND_MAX = 59;

        /// <summary>時刻の(ミリ秒)の最小値。</summary>
        private const int MILLISECOND_MIN = 0;
        /// <summary>時刻の(ミリ秒)の最大値。</summary>
        private const int MILLISECOND_MAX = 999;
        #endregion // 定数 //

        #region コンストラクタ
        /// <summary>
        /// The class is static-only, and the private constructor prevents instances.
        /// </summary>
        private DateTimeUtilities()
        {
            // 呼び出し禁止。 //
        }
        #endregion // コンストラクタ //

        #region メソッド
        #region CreateDateTime メソッド
        /// <summary>
        /// 使用する項目の値を変更したDateTimeを取得する。
        /// 変更する項目に不正値が設定された場合は、その項目は変更しない。
        /// </summary>
        /// <param name="dateTime">表示日時情報。
        /// 編集前の日時情報。</param>
        /// <param name="field">値を変更する項目。</param>
        /// <param name="value">項目に設定する値。
        ///                     ただし日の場合は、年月に依存するため、
        ///                     その年月に有効な日付以下の値のみ設定できる。</param>
        /// <returns>編集後の日時情報。</returns>
        public static DateTime CreateDateTime(DateTime dateTime, DateTimeFields field, int value)
        {
            // 保持値 //
            int year = dateTime.Year;
            int month = dateTime.Month;
            int day = dateTime.Day;
            int hour = dateTime.Hour;
            int minute = dateTime.Minute;
            int second = dateTime.Second;
            int millisecond = dateTime.Millisecond;

            // An unknown field matches no case, and the date is rebuilt with every component
            // unchanged.
            switch (field)
            {
                case DateTimeFields.Year:
                    // Each case uses inclusive bounds, and an out-of-range value silently keeps
                    // the original component.
                    if (YEAR_MIN <= value && value <= YEAR_MAX)
                    {
                        year = value;
                    }
                    break;

                case DateTimeFields.Month:
                    if (MONTH_MIN <= value && value <= MONTH_MAX)
                    {
                        month = value;
                    }
                    break;

                case DateTimeFields.Day:
                    // Starts at the 31st of December of the current year and moves back (12 -
                    // month) months. AddMonths clamps to the last day of the target month, so .Day
                    // is that month's length. For month 2 in a non-leap year this gives 28, so a
                    // value of 30 is ignored.
                    DateTime yearAndMonthDate = new DateTime(year, MONTH_MAX, DAY_MAX);
                    yearAndMonthDate = yearAndMonthDate.AddMonths(month - MONTH_MAX);
                    if (DAY_MIN <= value && value <= yearAndMonthDate.Day)
                    {
                        day = value;
                    }
                    break;

                case DateTimeFields.Hour:
                    if (HOUR_MIN <= value && value <= HOUR_MAX)
                    {
                        hour = value;
                    }
                    break;

                case DateTimeFields.Minute:
                    if (MINUTE_MIN <= value && value <= MINUTE_MAX)
                    {
                        minute = value;
                    }
                    break;

                case DateTimeFields.Second:
                    if (SECOND_MIN <= value && value <= SECOND_MAX)
                    {
                        second = value;
                    }
                    break;

                case DateTimeFields.Millisecond:
                    if (MILLISECOND_MIN <= value && value <= MILLISECOND_MAX)
                    {
                        millisecond = value;
                    }
                    break;
            }

            // Clamps the kept day when the month or year has changed. Day 31 with month set to 4
            // gives 30, and the 29th of February moved to a non-leap year gives 28.
            day = Math.Min(day, DateTime.DaysInMonth(year, month));
            // Rebuilding from components drops any ticks below one millisecond and sets
            // DateTimeKind.Unspecified, whatever the input's Kind was.
            DateTime dst = new DateTime(year, month, day, hour, minute, second, millisecond);
            return dst;
        }
        #endregion // CreateDateTime メソッド //
        #endregion // メソッド //
    }
}
