namespace Garvavan.Evvero.EBConnect.FileIO.Info.Common
{
	/// <summary>
    /// クライアント認証用証明書一覧ファイル情報です。
	/// </summary>
    internal class ClientCertListFileInfo : AbstractFileInfo
	{

		/// <summary>
		/// プロパティ：ファイルデータ
		/// </summary>
		private Data.Common.ClientCertListFileData _fileData;

		/// <summary>
		/// ファイルデータを取得または設定します。
		/// </summary>
		public Data.Common.ClientCertListFileData FileData
		{
			// The value may be null only if Record is never read. The saver dereferences this
			// object without a check.
			set { _fileData = value; }
			get { return _fileData; }
		}

	}
}
