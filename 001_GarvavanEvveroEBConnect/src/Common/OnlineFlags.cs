using System;

namespace Garvavan.Evvero.EBConnect.Common
{
    // 発効時処理の実行タイミング
    // ビット指定だから各列挙型でビット演算ができる
    [Flags]
    internal enum OnlineFlags
    {
        // 同期処理（OnlineEvent実行）
        Online1 = 0x0001,

        // 非同期処理（成功時）
        Online2 = 0x0002,

        // 非同期処理（失敗時）
        Online3 = 0x0004,

        // 非同期処理終了
        Online4 = 0x0008,

        // OnlineEvent実行例外
        Online8 = 0x0080,

        // 発効済み
        Online9 = 0x0100,
    }
}
