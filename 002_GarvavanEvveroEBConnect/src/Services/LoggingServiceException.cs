/*
 * Exception for logging failures. It adds no state of its own and reports the fixed code
 * "LoggingService" through ExceptionCd, leaving the inner exception to BaseApplicationException.
 */
using System;

namespace Garvavan.Evvero.EBConnect.Services
{
    /// <summary>
    /// ログ出力に関する例外を表します。
    /// </summary>
    internal class LoggingServiceException : BaseApplicationException
    {
        #region –

        /// <summary>
        /// 例外コードです。
        /// </summary>
        public const string EXCEPTION_CD = "LoggingService";

        #endregion

        #region 生成

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public LoggingServiceException()
        {
        }
        
        /// <summary>
        /// 内部例外を指定してインスタンスを初期化します。
        /// </summary>
        /// <param name="innerException">内部例外を参照</param>
        public LoggingServiceException(Exception innerException)
            : base(innerException)
        {
        }
	
        #endregion

        #region プロパティ

        /// <summary>
        /// 例外コードを取得します。
        /// </summary>
        public override string ExceptionCd
        {
            // Fixed value, the same for every instance of this type.
            get { return EXCEPTION_CD; }
        }

        #endregion
    }
}
