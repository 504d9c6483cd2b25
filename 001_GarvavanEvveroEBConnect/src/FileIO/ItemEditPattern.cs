using System;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    // アイテムフレームにセットされているタグ情報の編集分類
    [Flags]
    internal enum ItemEditPattern
    {
        // パターン指定なし
        None = 0x00,

        // 編集パターン１
        Pattern1 = 0x01,

        // 編集パターン２
        Pattern2 = 0x02,

        // 編集パターン３
        Pattern3 = 0x03
    }
}
