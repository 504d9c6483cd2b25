using System;

namespace Garvavan.Evvero.EBConnect.Utilities
{
    // 項目属性チェック（データ属性タイプ）
    // AlphabetOrNumberはNumberとAlphabetの和で３、UriはNumberとAlphabetとUriMarkの和で７
    [Flags]
    internal enum DataAttributeTypes
    {
        // 半角数字
        Number = 0x0001,

        // 英字
        Alphabet = 0x0002,

        // 半角URI記号
        UriMark = 0x0004,

        // 英数字
        AlphabetOrNumber = 0x0003,

        // URI文字（半角）
        Uri = 0x0007
    }
}
