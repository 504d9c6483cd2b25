/*
 * Declares the notifier contract for reading cancel status and stopping notification. It also
 * holds the Japanese title and message text shown in test-connection mode.
 */
namespace Garvavan.Evvero.EBConnect.Notification
{
    // キャンセル操作状態データ
    internal enum NotificationCancelStatus
    {
        // 未キャンセル（=未通知）
        NotCanceled = 0,

        // キャンセル中
        Canceling = 1,

        // キャンセル済み（=通知完了）
        Canceled = 2,
    }

    // 通知インターフェース
    internal interface INotifier
    {
        // 通知の状態を取得する
        NotificationCancelStatus NotificationCancelStatus { get; }

        // 通知情報取得を中止する
        void CancelNotify();
    }

    // 通知情報
    internal static class NotificationConstants
    {
        // 試験接続モード中のメッセージ（日本語ユーザーインターフェース）
        public const string TEST_MODE_MESSAGE = "ご注意ください。" + DELIMITER
            + "環境設定ファイルにより、接続試験環境への接続先設定が行われました。" + DELIMITER
            + "センタ取引業務は接続試験環境で行われるため、実際の業務は行われません。";

        // 試験接続モード中のメッセージタイトル（日本語ユーザーインターフェース）
        public const string TEST_MODE_TITLE = "接続環境について";

        /// <summary>
        /// The CRLF delimiter splits the test-mode message into three lines. Because it is a const,
        /// the message above can refer to it before its declaration.
        /// </summary>
        private const string DELIMITER = "\r\n";
    }
}
