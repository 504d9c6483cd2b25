namespace Garvavan.Evvero.EBConnect.ClientApi
{
    // ClientApiConstants：クライアントAPI制御機能が利用する定数定義
    internal static class ClientApiConstants
    {
        // 結果コード・結果メッセージキーと値の区切り文字
        public const string RESULT_CD_MSG_KEY_DELIMITER = "_";

        // 受信完了の時のC電文受信件数
        public const int RECEIVED_RECORD_ONE = 1;

        // 復帰コード定数
        // 0：正常終了
        public const int RETURN_CODE_RECEIVED = 0;

        // 1：処理中
        public const int RETURN_CODE_PROCESSING = 1;

        // 2：完了（異常終了）
        public const int RETURN_CODE_SUCCESS_ERR_END = 2;

        // 3：受付不能
        public const int RETURN_CODE_FUNC_ID_FAULT = 3;

        // 処理ステータス定数
        // 0：起動依頼
        public const int PROCESS_CODE_START_REQUEST = 0;

        // 1：状態確認
        public const int PROCESS_CODE_STATUS_CHECK = 1;

        // 文字列定数
        // 環境設定既定ファイル名
        public const string FILE_NAME_CONFIG = "CONFIG.BIZ";

        // 注文情報依頼ファイル名
        public const string FILE_NAME_ORDER = "ORDER.BIZ";

        // システム状態要求ファイル
        public const string FILE_NAME_STATUS = "STATUS.BIZ";

        // 状態確認ファイル名
        public const string FILE_NAME_CSTATUS = "CSTATUS.BIZ";

        // 同時操作防止は状態確認ファイル名が異なる
        public const string FILE_NAME_RSTATUS = "RSTATUS.BIZ";
    }
}
