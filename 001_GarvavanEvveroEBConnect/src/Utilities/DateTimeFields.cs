using System;

namespace Garvavan.Evvero.EBConnect.Utilities
{
    // 日付時刻の比較で抽出可能な日付時刻要素の列挙子
    [Flags]
    internal enum DateTimeFields
    {
        // 年
        Year = 0x000001,

        // 月
        Month = 0x000002,

        // 日
        Day = 0x000004,

        // 時
        Hour = 0x000008,

        // 分
        Minute = 0x000010,

        // 秒
        Second = 0x000020,

        // ミリ秒
        Millisecond = 0x000040,
    }
}
