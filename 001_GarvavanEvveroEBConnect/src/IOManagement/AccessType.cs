namespace Garvavan.Evvero.EBConnect.IOManagement
{
    // アクセスタイプの列挙子
    internal enum AccessType
    {
        // EBCenter用
        EBCenter = 11,

        // CACenter用（新規作成）
        CACenterNew = 21,

        // CACenter用（更新）
        CACenterUpdate = 22,

        // トークン機能用
        CACenterToken = 23,
    }
}
