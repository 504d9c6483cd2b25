using System;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    // アイテムフレームにセットされているタグ情報の分類
    [Flags]
    internal enum ItemEditFlags
    {
        // 特になし
        None = 0x0000,

        // 空文字列
        StringEmpty = 0x0001,
    }
}
