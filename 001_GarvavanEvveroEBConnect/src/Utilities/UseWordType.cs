/*
 * Names the categories a word check can apply to, with distinct values from 11 to 15.
 */
namespace Garvavan.Evvero.EBConnect.Utilities
{
    internal enum UseWordType
    {
        // パスワード用
        Password = 11,

        // 振込メッセージ用
        TransferMessage = 12,

        // 振込依頼人口座用
        TransferAccount = 13,

        // 振込取引用ワードチェック
        TransferAccountK = 14,

        // アクセスポイントアドレス用
        AccessPointAddress = 15
    }
}
