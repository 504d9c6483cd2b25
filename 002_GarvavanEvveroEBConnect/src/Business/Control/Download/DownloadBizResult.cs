namespace Garvavan.Evvero.EBConnect.Business.Control.Download
{
	/// <summary>
	/// ダウンロード処理 Response
	/// </summary>
	internal class DownloadBizResult : IBizResult
	{
		/// <summary>結果コード</summary>
		private string resultCd;

		/// <summary>結果情報</summary>
		private string resultMsg;

		/// <summary>セッションＩＤ</summary>
		private string sessionId;

		/// <summary>ステータスコード</summary>
		private string statusCd;

		/// <summary>表示情報</summary>
		private string optionalData;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="resultCd">結果コード</param>
		/// <param name="resultMsg">結果情報</param>
		/// <param name="optionalData">表示情報</param>
		public DownloadBizResult(string resultCd, string resultMsg, string optionalData)
		{
			// Leaves sessionId and statusCd null; only the other constructors set them.
			this.resultCd = resultCd;
			this.resultMsg = resultMsg;
			this.optionalData = optionalData;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="resultCd">結果コード</param>
		/// <param name="resultMsg">結果情報</param>
		/// <param name="sessionId">セッションID</param>
		/// <param name="statusCd">ステータスコード</param>
		public DownloadBizResult(string resultCd, string resultMsg, string sessionId, string statusCd)
		{
			// Leaves optionalData null, so callers of this overload get no display text.
			this.resultCd = resultCd;
			this.resultMsg = resultMsg;
			this.sessionId = sessionId;
			this.statusCd = statusCd;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="resultCd">結果コード</param>
		/// <param name="resultMsg">結果情報</param>
		/// <param name="sessionId">セッションID</param>
		/// <param name="statusCd">ステータスコード</param>
		/// <param name="optionalData">表示情報</param>
		public DownloadBizResult(string resultCd, string resultMsg, string sessionId, string statusCd, string optionalData)
		{
			// Used by the bank-info download to pass the notice text from the check response as
			// optionalData.
			this.resultCd = resultCd;
			this.resultMsg = resultMsg;
			this.sessionId = sessionId;
			this.statusCd = statusCd;
			this.optionalData = optionalData;
		}

		/// <summary>結果コードのﾌﾟﾛﾊﾟﾃｨ</summary>
		public string ResultCd
		{
			get { return this.resultCd; }
		}

		/// <summary>結果情報のﾌﾟﾛﾊﾟﾃｨ</summary>
		public string ResultMsg
		{
			get { return this.resultMsg; }
		}

		/// <summary>セッションＩＤのﾌﾟﾛﾊﾟﾃｨ</summary>
		public string SessionId
		{
			get { return this.sessionId; }
		}

		/// <summary>ステータスコードのﾌﾟﾛﾊﾟﾃｨ</summary>
		public string StatusCd
		{
			get { return this.statusCd; }
		}

		/// <summary>表示情報のﾌﾟﾛﾊﾟﾃｨ</summary>
		public string OptionalData
		{
			get { return this.optionalData; }
		}

	}
}
