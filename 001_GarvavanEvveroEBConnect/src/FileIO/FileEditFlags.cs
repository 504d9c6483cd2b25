using System;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    // ファイルフレームにセットされているタグ情報の分類
    [Flags]
    internal enum FileEditFlags
    {
        // 特になし
        None = 0x0000,

        // 改ページ・行削除処理対象
        PageBreak = 0x0001,
    }
}
