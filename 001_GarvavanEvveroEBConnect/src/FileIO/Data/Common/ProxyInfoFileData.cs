namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
	/// <summary>
    /// プロキシ情報ファイルデータクラスです。<br />
    /// このクラスは、不変クラスです。
    /// </summary>
    internal class ProxyInfoFileData : IFileData
	{
		/// <summary>
		/// プロキシ認証ユーザID
		/// </summary>
		private readonly byte[] _userName;

		/// <summary>
		/// プロキシ認証パスワード
		/// </summary>
		private readonly byte[] _password;



		/// <summary>
		/// プロキシ認証ユーザIDを取得します。
		/// </summary>
		/// <value>プロキシ認証ユーザID</value>
		public byte[] UserName
		{
			get
			{
				// The bytes are returned as stored. ProxyInfoFileLoader builds them by
				// hex-decoding the file field, and ProxyInfoFileSaver writes them back in the same
				// form.
				return _userName;
			}
		}

		/// <summary>
		/// プロキシ認証パスワードを取得します。
		/// </summary>
		/// <value>プロキシ認証パスワード</value>
		public byte[] Password
		{
			get
			{
				return _password;
			}
		}



		/// <summary>
		/// プロキシ情報ファイルデータクラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="userName">プロキシ認証ユーザID</param>
		/// <param name="password">プロキシ認証パスワード</param>
		public ProxyInfoFileData(byte[] userName, byte[] password)
		{
			// A null user ID or password is saved as a zero length field, "0000", with no hex
			// digits after it.
			_userName = userName;
			_password = password;
		}
	}
}
