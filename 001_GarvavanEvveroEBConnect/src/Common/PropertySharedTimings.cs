using System;

namespace Garvavan.Evvero.EBConnect.Common
{
    // プロパティ共有タイミング
    // ビット列では組み合わせで指定できるためビット毎に共有可能
    [Flags]
    internal enum PropertySharedTimings
    {
        // 起動時に共有
        Initial = 0x0000,

        // 同期処理時に共有
        Sync = 0x0001,

        // 非同期処理時に共有
        Async = 0x0002,

        // 同期/非同期処理時に共有
        SyncAsync = 0x0003
    }
}
