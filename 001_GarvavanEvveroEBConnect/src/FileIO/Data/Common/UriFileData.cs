namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
	/// <summary>
    /// URIファイルデータクラスです。<br />
    /// このクラスは、不変クラスです。
    /// </summary>
    internal class UriFileData : IFileData
	{
		/// <summary>
		/// アクセス方式
		/// </summary>
		private readonly string _accessMethod;



		/// <summary>
		/// アクセス方式を取得します。
		/// </summary>
		/// <value>アクセス方式</value>
		public string AccessMethod
		{
			get
			{
				return _accessMethod;
			}
		}



		/// <summary>
		/// URIファイルデータクラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="accessMethod">アクセス方式</param>
		public UriFileData(string accessMethod)
		{
			// UriFileLoader passes the single field of the first line as is, so an empty line
			// gives an empty string here.
			_accessMethod = accessMethod;
		}
	}
}
