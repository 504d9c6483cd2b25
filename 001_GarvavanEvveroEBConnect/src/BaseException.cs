using System;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// Base of all application exceptions; ExceptionCd gives a short identifier for each subclass.
    /// </summary>
    internal abstract class BaseException : System.Exception
    {
		// -------------------------
		// Constructors
		// -------------------------
		/// <summary>
		/// BaseExceptionのインスタンスを生成します。
		/// </summary>
		public BaseException() : base()
		{

		}

		/// <summary>
		/// 指定した原因となる例外をラップしたBaseExceptionのインスタンスを生成します。
		/// </summary>
		/// <param name="innerException"></param>
		public BaseException(System.Exception innerException) : base(null,innerException)
		{
        }

        /// <summary>
        /// 簡易版例外識別クラス
        /// クラス名末尾の"Exception"を削除したものに該当する
        /// </summary>
        public abstract string ExceptionCd { get; }
    }
}
