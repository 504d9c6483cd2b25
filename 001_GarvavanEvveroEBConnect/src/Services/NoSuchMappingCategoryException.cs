using System;

namespace Garvavan.Evvero.EBConnect.Services {
	/// <summary>
	/// 指定のカテゴリが存在しない場合の例外です。
	/// </summary>
	internal class NoSuchMappingCategoryException : MappingServiceException {

		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		public NoSuchMappingCategoryException() {}
		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		/// <param name="innerException">ラップされた例外。</param>
		public NoSuchMappingCategoryException(Exception innerException) : base(innerException) {}
	}
}
