namespace Garvavan.Evvero.EBConnect.Services {
	/// <summary>
	/// Service の初期化に失敗した場合の例外です。
	/// </summary>
	internal class ServiceInitializeException : BaseApplicationException {
		/// <summary>
		/// ServiceInitialize の例外コードです。
		/// </summary>
		public const string EXCEPTION_CD = "ServiceInitialize";

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		public ServiceInitializeException() {}
		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		/// <param name="innerException">ラップされた例外。</param>
		public ServiceInitializeException(System.Exception innerException) : base(innerException) {}

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		/// <param name="reasonCd">理由コード。</param>
		public ServiceInitializeException(string reasonCd) {
			// reasonCd names the service that failed; LoggingService passes its own type name.
			this.reasonCd = reasonCd;
		}
		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		/// <param name="reasonCd">理由コード。</param>
		/// <param name="innerException">ラップされた例外。</param>
		public ServiceInitializeException(string reasonCd,System.Exception innerException) : base(innerException) {
			this.reasonCd = reasonCd;
		}

		/// <summary>例外コードを取得します。</summary>
		public override string ExceptionCd {
			get {
				// The same code is used for every service, so the failing service is told apart
				// only by reasonCd.
				return EXCEPTION_CD;
			}
		}
	}

}
