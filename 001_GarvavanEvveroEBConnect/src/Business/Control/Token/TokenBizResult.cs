namespace Garvavan.Evvero.EBConnect.Business.Control.Token
{
	/// <summary>
	/// トークン共有、及びトークン有効化ビジネスクラスのリザルトクラスです。
	/// </summary>
	internal class TokenBizResult : IBizResult
	{
		/// <summary>
		/// Immutable once built.
		/// </summary>
		private string resultCd;
		private string resultMsg;
		
		/// <summary>
		/// 処理結果コード及び処理結果メッセージを格納して、トークン共有、及びトークン有効化ビジネスリザルトのインスタンスを生成します。
		/// </summary>
		/// <param name="resultCd">処理結果コード</param>
		/// <param name="resultMsg">処理結果メッセージ</param>
		public TokenBizResult(string resultCd, string resultMsg)
		{
			this.resultCd = resultCd;
			this.resultMsg = resultMsg;
		}

		/// <summary>
		/// 処理結果コードを取得するプロパティです。
		/// </summary>
		public string ResultCd
		{
			// Return code followed by detail code.
			get { return this.resultCd ; }
		}

		/// <summary>
		/// 処理結果メッセージを取得するプロパティです。
		/// </summary>
		public string ResultMsg
		{
			get { return this.resultMsg; }
		}
	}
}
