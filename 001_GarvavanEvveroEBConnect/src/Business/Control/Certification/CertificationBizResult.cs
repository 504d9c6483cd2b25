namespace Garvavan.Evvero.EBConnect.Business.Control.Certification
{
	/// <summary>
	/// 証明書発行、及び証明書更新ビジネスクラスのリザルトクラスです。
	/// </summary>
	internal class CertificationBizResult : IBizResult
	{
		/// <summary>
		/// Immutable once built; values come straight from the CA response.
		/// </summary>
		private string resultCd;
		/// <summary>
		/// Error message from the response.
		/// </summary>
		private string resultMsg;
		/// <summary>
		/// Issued certificate in PKCS#7 form.
		/// </summary>
		private string certData;
		/// <summary>
		/// Holds the new certificate serial number.
		/// </summary>
		private string optionalData;

		/// <summary>
		/// 証明書発行、及び証明書更新ビジネスリザルトのインスタンスを生成します。
		/// </summary>
		/// <param name="resultCd">処理結果コード</param>
		/// <param name="resultMsg">処理結果メッセージ</param>
		/// <param name="certData">証明書</param>
		/// <param name="optionalData">任意のデータ</param>
		public CertificationBizResult(string resultCd, string resultMsg, string certData, string optionalData)
		{
			this.resultCd = resultCd;
			this.resultMsg = resultMsg;
			this.certData = certData;
			this.optionalData = optionalData;
		}

		/// <summary>
		/// 処理結果コードを取得するプロパティです。
		/// </summary>
		public string ResultCd
		{
			get { return this.resultCd; }
		}

		/// <summary>
		/// 処理結果メッセージを取得するプロパティです。
		/// </summary>
		public string ResultMsg
		{
			get { return this.resultMsg; }
		}

		/// <summary>
		/// 証明書を取得するプロパティです。
		/// </summary>
		public string CertData
		{
			get { return this.certData; }
		}

		/// <summary>
		/// 任意のデータを取得するプロパティです。
		/// </summary>
		public string OptionalData
		{
			get { return this.optionalData; }
		}
	}
}
