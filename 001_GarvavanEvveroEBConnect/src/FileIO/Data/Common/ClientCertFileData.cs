namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
	/// <summary>
    /// クライアント認証用証明書ファイルデータクラスです。<br />
    /// このクラスは、不変クラスです。
    /// </summary>
    internal class ClientCertFileData : IFileData
	{

		#region メンバ変数
		/// <summary>
		/// レコード種別
		/// </summary>
		private readonly string _recordType;

		/// <summary>
		/// クライアント認証用証明書のシリアル番号の配列
		/// </summary>
		private readonly string[] _serialNo;

		/// <summary>
		/// 通知文章の出力タイミング
		/// </summary>
		private readonly short[] _messageOutputTiming;
		#endregion

		#region プロパティ
		/// <summary>
		/// レコード種別を取得します。
		/// </summary>
		/// <value>レコード種別</value>
		public string RecordType
		{
			get
			{
				return _recordType;
			}
		}

		/// <summary>
		/// クライアント認証用証明書のシリアル番号の配列を取得します。
		/// </summary>
		/// <value>クライアント認証用証明書のシリアル番号</value>
		public string[] SerialNo
		{
			get
			{
				// In the message send layout, each entry is paired by index with
				// MessageOutputTiming.
				return _serialNo;
			}
		}

		/// <summary>
		/// 通知文章の出力タイミングを取得します。
		/// </summary>
		/// <value>通知文章の出力タイミング</value>
		public short[] MessageOutputTiming
		{
			get
			{
				// The array must match SerialNo in length when ClientCertFileSaver writes the
				// message send layout.
				return _messageOutputTiming;
			}
		}
		#endregion

		#region コンストラクタ
		/// <summary>
        /// クライアント認証用証明書ファイルデータクラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="recordType">レコード種別</param>
		/// <param name="serialNo">クライアント認証用証明書のシリアル番号の配列</param>
		/// <param name="messageOutputTiming">通知文章の出力タイミング</param>
		public ClientCertFileData(string recordType, string[] serialNo, short[] messageOutputTiming)
		{
			_recordType = recordType;
			// The arrays are stored without copies.
			_serialNo = serialNo;
			_messageOutputTiming = messageOutputTiming;
		}
		#endregion

	}
}
