namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
    // C受信データインターフェース
    internal interface ICARequest
    {
        // コンテンツエリアタグ：属性「コンテンツエリアタグ群コード」値
        string ContentsGroupCd { get; set; }

        // コンテンツエリアタグ：属性「要求コード」値
        string RequestCd { get; set; }

        // コンテンツエリアタグ：属性「モード」値
        string Mode { get; set; }

        // システムエリアタグ：ソフトウェアID値
        string SoftID { get; set; }
    }
}
