using System;

namespace Garvavan.Evvero.EBConnect
{
	/// <summary>
	/// 基底例外クラス
	/// </summary>
	internal abstract class BaseException : Exception
	{
		/// <summary>
		/// 例外コードを取得する
		/// </summary>
		public abstract string ExceptionCd
		{
			// Each subclass returns a fixed code identifying the exception kind.
			get;
		}

		/// <summary>
		/// Creates a new instance of this exception with an unspecified
		/// detail message.
		/// </summary>
		public BaseException()
		{
		}

		/// <summary>
		/// Creates a new instance of this exception with an unspecified detail
		/// message and a cause.
		/// </summary>
		/// <param name="innerException">the cause</param>
		public BaseException(Exception innerException) : base(null, innerException)
		{
		}

	}
}
