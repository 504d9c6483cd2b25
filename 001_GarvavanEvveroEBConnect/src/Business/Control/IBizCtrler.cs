/*
 * Defines the business-execution contract, in which a controller takes a request that carries
 * properties and returns a result with a code and a message.
 */
namespace Garvavan.Evvero.EBConnect.Business.Control
{
    // 業務制御インターフェース
    internal interface IBizCtrler
    {
        // 業務を実行する。
        IBizResult Exec(IBizRequest request);
    }

    // 業務要求
    internal interface IBizRequest
    {
        // プロパティ
        Garvavan.Evvero.EBConnect.Common.Properties Properties
        {
            get;
        }
    }

    // 業務応答
    internal interface IBizResult
    {
        // 結果コード
        string ResultCd { get; }

        // 結果メッセージ
        string ResultMsg { get; }
    }
}
