namespace Garvavan.Evvero.EBConnect.FileIO.Data
{
    /// <summary>
    /// ファイルデータを表すマーカーインタフェースです。
    /// </summary>
    internal interface IFileData
    {
    }
}
