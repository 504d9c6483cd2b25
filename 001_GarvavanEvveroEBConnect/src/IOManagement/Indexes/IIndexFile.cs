namespace Garvavan.Evvero.EBConnect.IOManagement.Indexes
{
    // インデックス情報取得設定インターフェース
    internal interface IIndexFile
    {
        // インデックス情報を設定する
        void Initialize();

        // インデックスファイルから情報を取得する
        IndexData GetIndexData(IndexData indexData);

        // インデックスファイルに情報を保存する
        void SaveToFile(IndexData indexData);
    }
}
