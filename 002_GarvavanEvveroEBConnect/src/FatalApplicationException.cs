using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// 制限のあるアプリケーション例外です。
    /// </summary>
    /// <remarks>
    /// <para>外部要因が起因し、処理の継続に問題がある場合に発生し、再実行しても同様の症状が発生することが予測される場合や
    /// システムに不整合を来す場合に発生する等、主に処理を継続するために致命的な例外を含む例外です。</para>
    /// </remarks>
    internal class FatalApplicationException : BaseApplicationException
    {
        /// <summary>例外コード定義</summary>
        public const string EXCEPTION_CD = "FatalApplication";

        /// <summary>
        /// 初期化を実行します。
        /// </summary>
        public FatalApplicationException() : base() { }

        /// <summary>
        /// 内部エラーを通知する例外オブジェクトから初期化を実行します。
        /// </summary>
        /// <param name="innerException">内部エラーを通知する例外オブジェクト</param>
        public FatalApplicationException(Exception innerException) : base(innerException) { }

		/// <summary>
		/// 例外原因コード、内部エラーを通知する例外オブジェクトから初期化を実行します。
		/// </summary>
		/// <param name="reasonCd">例外要因コード</param>
		/// <param name="detailCd">例外詳細理由コード</param>
		/// <param name="innerException">内部エラー結果コードを通知する例外オブジェクト</param>
		public FatalApplicationException(string reasonCd, string detailCd, Exception innerException) : base(innerException)
		{
			// The cause and detail codes are stored on base fields; the other constructors leave
			// them unset.
			this.reasonCd = reasonCd;
			this.detailCd = detailCd;
		}

		/// <summary>
		/// 例外を一意に識別するコードを取得します。
		/// </summary>
		public override string ExceptionCd
        {
            get
            {
                // Fixed identifier for this type; ApplicationExceptionList uses this type to wrap
                // exceptions that are not application exceptions.
                return EXCEPTION_CD;
            }
        }
    }
}
