using System;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect
{
	/// <summary>
	/// アプリケーション関連例外基底クラス.
	/// </summary>
	internal abstract class BaseApplicationException : BaseException
	{
		/// <summary>出力用フォーマット</summary>
		private const string OUTPUT_FORMAT = "Reason Code : {0},  Detail Code : {1}\r\n";

		/// <summary>エラー理由コード</summary>
		protected string reasonCd;
		/// <summary>エラー詳細コード</summary>
		protected string detailCd;
		/// <summary>セッションID</summary>
		protected string sessionId;

		/// <summary>原因となった例外</summary>
		protected Exception causeException;
		/// <summary>原因となった例外があるかどうか</summary>
		protected bool isCausedByCauseEx;

		/// <summary>
		/// Creates a new instance of this exception with an unspecified
		/// detail message.
		/// </summary>
		public BaseApplicationException()
		{
		}

		/// <summary>
		/// Creates a new instance of this exception with an unspecified detail
		/// message and a cause.
		/// </summary>
		/// <param name="innerException">the cause</param>
		public BaseApplicationException(Exception innerException) : base(innerException)
		{
			// Kept in addition to InnerException; isCausedByCauseEx is never set here, so it stays
			// false unless a subclass sets it.
			this.causeException = innerException;
		}

		/// <summary>
		/// エラー理由コードを取得する
		/// </summary>
		public string ReasonCd
		{
			get { return this.reasonCd; }
		}

		/// <summary>
		/// エラー詳細コードを取得する
		/// </summary>
		public string DetailCd
		{
			get { return this.detailCd; }
		}

		/// <summary>
		/// ｾｯｼｮﾝIDを取得する
		/// </summary>
		public string SessionId
		{
			get { return this.sessionId; }
			set { this.sessionId = value; }
		}

		/// <summary>
		/// 原因となった例外のﾌﾟﾛﾊﾟﾃｨ
		/// </summary>
		public Exception CauseException
		{
			get { return this.causeException; }
		}

		/// <summary>
		/// 原因となった例外があるかどうか
		/// </summary>
		public bool IsCausedByCauseEx
		{
			get { return this.isCausedByCauseEx; }
		}

		/// <summary>
		/// 基本情報を文字列に変換します。
		/// </summary>
		/// <returns>変換された文字列。</returns>
		public override string ToString()
		{
			// Reason and detail codes are printed first, then the standard exception text with its
			// stack trace; either code prints empty when null.
			string returnString = string.Format(OUTPUT_FORMAT, reasonCd, detailCd) + base.ToString();

			return returnString;
		}

	}
}
