namespace Garvavan.Evvero.EBConnect.FileIO.Info
{
    // ファイル情報オブジェクト管理インターフェース
    internal interface IFileInfo
    {
        // ファイル種類
        string FileType { get; set; }

        // ファイルパス
        string FilePath { get; set; }

        // ファイルリード・ライト
        short FileMode { get; set; }
    }
}
