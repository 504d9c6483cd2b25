using System;

namespace Garvavan.Evvero.EBConnect.ClientApi.Utilities
{
    // メソッド利用可能性
    [Flags]
    internal enum MethodPermissionResults
    {
        // 不明
        Unknown = -1,

        // 実行許可
        Accept = 0x0000,

        // 他処理実行中
        ProcessingOther = 0x0001,

        // メソッド実行不正
        Illegal = 0x0002,

        // 自処理実行中
        ProcessingSelf = 0x0003,
    }
}
