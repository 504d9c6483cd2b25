using System;

namespace Garvavan.Evvero.EBConnect.Business.Control
{
	/// <summary>
	/// 添付ファイル無し例外クラス
	/// </summary>
	internal class NoAttachementException : BaseApplicationException
	{
		/// <summary>例外コード</summary>
		public const string EXCEPTION_CD = "NoAttachement";

		/// <summary>
		/// Constructs a new exception for NoAttachementException
		/// </summary>
		public NoAttachementException()
		{
		}

		/// <summary>
		/// Constructs a new exception for NoAttachementException
		/// </summary>
		public NoAttachementException(Exception innerException)
			: base(innerException)
		{
		}

		/// <summary>
		/// Constructs a new exception for NoAttachementException
		/// </summary>
		public NoAttachementException(string sessionId)
			: base()
		{
			// Only this constructor records the session ID, so the failing session can be reported
			// with the error.
			this.sessionId = sessionId;
		}

		/// <summary>
		/// 例外コード
		/// </summary>
		public override string ExceptionCd
		{
			// Constant code so handlers can identify a missing attachment without checking the
			// type.
			get { return EXCEPTION_CD; }
		}

	}
}
