namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
    // C正常応答データインターフェース
    internal interface ICAResponse
    {
        // コンテンツエリアタグ：属性「コンテンツエリアタグ群コード」値
        string ContentsGroupCd { get; set; }

        // コンテンツエリアタグ：属性「要求コード」値
        string RequestCd { get; set; }

        // コンテンツエリアタグ：属性「モード」値
        string Mode { get; set; }

        // コンテンツエリアタグ：タグ「結果コード」値
        string ReturnCd { get; set; }

        // コンテンツエリアタグ：タグ「結果詳細コード」値
        string DetailCd { get; set; }

        // コンテンツエリアタグ：タグ「エラーメッセージ」値
        string ErrorMessage { get; set; }
    }


}
