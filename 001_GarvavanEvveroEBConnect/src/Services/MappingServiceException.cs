namespace Garvavan.Evvero.EBConnect.Services {
	/// <summary>
	/// マッピング サービスの例外クラスです。
	/// </summary>
	internal class MappingServiceException : BaseApplicationException {
		/// <summary>
		/// MappingService の例外コードです。
		/// </summary>
		public const string EXCEPTION_CD = "MappingService";

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		public MappingServiceException() {}
		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		/// <param name="innerException">ラップされた例外。</param>
		public MappingServiceException(System.Exception innerException) : base(innerException) {}

		/// <summary>例外コードを取得します。</summary>
		public override string ExceptionCd {
			get {
				// Code that identifies errors raised by the mapping service; the key and category
				// exceptions derive from this class and inherit it.
				return EXCEPTION_CD;
			}
		}
	}

}
