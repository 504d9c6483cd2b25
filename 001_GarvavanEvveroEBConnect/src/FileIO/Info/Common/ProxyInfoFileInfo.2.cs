namespace Garvavan.Evvero.EBConnect.FileIO.Info.Common
{
	/// <summary>
    /// プロキシ情報ファイル情報です。
	/// </summary>
    internal class ProxyInfoFileInfo : AbstractFileInfo
	{

		/// <summary>
		/// プロパティ：ファイルデータ
		/// </summary>
        private Data.Common.ProxyInfoFileData _fileData;

		/// <summary>
		/// ファイルデータを取得または設定します。
		/// </summary>
		public Data.Common.ProxyInfoFileData FileData
		{
			// The saver reads UserName and Password from here without a null check on this object.
			set { _fileData = value; }
			get { return _fileData; }
		}

	}
}
