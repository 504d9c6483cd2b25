namespace Garvavan.Evvero.EBConnect.FileIO.Info.Common
{
	/// <summary>
	/// URIファイル情報です。
	/// </summary>
    internal class UriFileInfo : AbstractFileInfo
	{

		/// <summary>
		/// プロパティ：ファイルデータ
		/// </summary>
		private Data.Common.UriFileData _fileData;

		/// <summary>
		/// ファイルデータを取得または設定します。
		/// </summary>
		public Data.Common.UriFileData FileData
		{
			// Which UriFileData members the saver writes depends on the file type.
			set { _fileData = value; }
			get { return _fileData; }
		}

	}
}
