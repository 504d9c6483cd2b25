using System;

namespace Garvavan.Evvero.EBConnect.Services {
	/// <summary>
	/// 指定のキーが存在しない場合の例外です。
	/// </summary>
	internal class NoSuchMappingKeyException : MappingServiceException {

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		public NoSuchMappingKeyException() {}
		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		/// <param name="innerException">ラップされた例外。</param>
		public NoSuchMappingKeyException(Exception innerException) : base(innerException) {}
	}
}
