using System;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
    // クライアントAPIクラスインターフェース
    internal interface IClientApi
    {
        // 非同期メソッドのコールバック場合
        System.AsyncCallback ExecAsyncCallback { get; set; }

        // 非同期メソッドコール可否
        bool CanExecAsync { get; }

        // 同期メソッドコール
        object Exec(params object[] methodParameters);
        
        // 非同期メソッドコール
        void ExecAsync();

        // 非同期の処理を中止
        void CancelExecAsync();
    }
}
