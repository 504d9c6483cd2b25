namespace Garvavan.Evvero.EBConnect.Utilities
{
    // ファイル／ディレクトリ判別結果
    internal enum FileDirResult
    {
        // 不正な値
        Illegal = -1,

        // ファイル／ディレクトリ無し
        None = 0,

        // ファイル
        File = 1,

        // ディレクトリ
        Directory = 2,

        // 親ディレクトリ
        ParentDirectory = 3
    }
}
