namespace Garvavan.Evvero.EBConnect.Services {
	/// <summary>
	/// ログ サービスの例外クラスです。
	/// </summary>
	internal class LoggingServiceException : BaseApplicationException {
		/// <summary>
		/// LoggingService の例外コードです。
		/// </summary>
		public const string EXCEPTION_CD = "LoggingService";

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		public LoggingServiceException() {}
		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		/// <param name="innerException">ラップされた例外。</param>
		public LoggingServiceException(System.Exception innerException) : base(innerException) {}

		/// <summary>例外コードを取得します。</summary>
		public override string ExceptionCd {
			get {
				// Code that identifies errors raised by the logging service, used for write
				// failures that are reported to the event log.
				return EXCEPTION_CD;
			}
		}
	}

}
