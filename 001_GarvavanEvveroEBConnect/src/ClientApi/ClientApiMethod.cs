namespace Garvavan.Evvero.EBConnect.ClientApi
{
    // クライアントAPIクラスのメソッド実行順序
    internal enum ClientApiMethod
    {
        // 業務を実行
        Execute = 1,

        // 業務をキャンセル
        Cancel = 2,

        // 業務を確認
        Confirm = 3,

        // 最下層機能クレーム処理実行
        Claim = 4,

        // 非同期処理チェックポイントを解放
        CheckPointClear = 5,

        // センタアクセス可能業務一覧取得
        GetServiceList = 6,

        // 入力項目リスト取得
        GetInputItemList = 7,

        // アクセスポイント情報取得
        GetAccessPointInfo = 8,

        // Verメニュー情報取得
        GetMenuInfo = 9,

        // 選択肢情報取得
        GetCheckPointList = 10,

        // Z系取引・照会要求用API(新規・更新・取消依頼機能）
        ExecuteZ = 11,

        // Z系取引・照会要求用API・照会要求チェックポイント設定機能
        CheckPointZ = 12,

        // 業務 アクセスポイント情報管理機能
        ManageURI = 13,

        // Ver クライアント証明書情報管理機能
        ManageClientCert = 14,

        // Ver クライアント証明書情報取得機能
        GetClientCert = 15,

        // 業務 金融機関情報取得機能
        GetBankList = 16,

        // Z系取引・照会要求用API(結果取得機能）
        GetResultZ = 17,

        // Z系取引・送信結果データ照会機能
        ConfirmZ = 18,

        // Ver 電子証明書発行機能
        ActivateToken = 19,

        // Ver 電子証明書取込機能
        ShareToken = 20
    }
}
