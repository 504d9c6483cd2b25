namespace Garvavan.Evvero.EBConnect.FileIO.Info.Common
{
	/// <summary>
    /// クライアント認証用証明書ファイル情報です。
	/// </summary>
    internal class ClientCertFileInfo : AbstractFileInfo
	{

		/// <summary>
		/// プロパティ：ファイルデータ
		/// </summary>
        private FileIO.Data.Common.ClientCertFileData _fileData;

		/// <summary>
		/// ファイルデータを取得または設定します。
		/// </summary>
        public FileIO.Data.Common.ClientCertFileData FileData
		{
			// Nothing here checks the value. A null value fails when the saver reads it, and the
			// failure is wrapped as FileIOException.
			set { _fileData = value; }
			get { return _fileData; }
		}

	}
}
