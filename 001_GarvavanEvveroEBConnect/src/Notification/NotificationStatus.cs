namespace Garvavan.Evvero.EBConnect.Notification
{
    // 通知終了状態
    internal enum NotificationStatus
    {
        // 有効期限通知準備中
        Ready = 0,

        // 通知中
        Notifying = 1,

        // 正常終了（通知要）
        NormalEnd = 2,

        // 異常終了（通知不要）
        AbnormalEnd = 3,

        // キャンセルによる終了（通知不要）
        CancellerEnd = 4
    }
}
