namespace Garvavan.Evvero.EBConnect.FileIO
{
    // 暗号化方法
    internal enum CryptMethod
    {
        // 暗号化処理
        Encrypt = 1,

        // 復号処理
        Decrypt = 2
    }
}
