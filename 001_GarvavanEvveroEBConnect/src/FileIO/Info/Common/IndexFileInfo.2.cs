namespace Garvavan.Evvero.EBConnect.FileIO.Info.Common
{
	/// <summary>
    /// インデックスファイル情報です。
	/// </summary>
    internal class IndexFileInfo : AbstractFileInfo
    {

		/// <summary>
		/// プロパティ：ファイルデータ
		/// </summary>
		private Data.Common.IndexFileData _fileData;

		/// <summary>
		/// ファイルデータを取得または設定します。
		/// </summary>
		public Data.Common.IndexFileData FileData
		{
			// IndexFileLoader sets this from the records it parsed, and IndexFileSaver writes from
			// it.
			set { _fileData = value; }
			get { return _fileData; }
		}

	}
}
