/*
 * Signals that a service failed to initialize. It carries the fixed code "ServiceInitialize" and
 * an optional reason code that names what failed; MappingService.Initialize passes its class name
 * together with the original error.
 */
using System;

namespace Garvavan.Evvero.EBConnect.Services
{
    /// <summary>
    /// サービスの初期化に失敗した際に生成する例外を表します。
    /// </summary>
    internal class ServiceInitializeException : BaseApplicationException
    {
        #region –

        /// <summary>
        /// 例外コードです。
        /// </summary>
        public const string EXCEPTION_CD = "ServiceInitialize";

        #endregion

        #region 生成

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public ServiceInitializeException()
        {
        }

        /// <summary>
        /// 内部例外を指定してインスタンスを初期化します。
        /// </summary>
        /// <param name="innerException">内部例外を参照</param>
        public ServiceInitializeException(Exception innerException)
            : base(innerException)
        {
        }

        /// <summary>
        /// 理由コードを指定してインスタンスを初期化します。
        /// </summary>
        /// <param name="reasonCd">理由コード</param>
        public ServiceInitializeException(string reasonCd)
        {
            // No inner exception here, so the base parameterless constructor runs and only the
            // reason code is recorded.
            this.reasonCd = reasonCd;
        }

        /// <summary>
        /// 理由コード、内部例外を指定してインスタンスを初期化します。
        /// </summary>
        /// <param name="reasonCd">理由コード</param>
        /// <param name="innerException">内部例外を参照</param>
        public ServiceInitializeException(string reasonCd, Exception innerException)
            : base(innerException)
        {
            // Set after the base constructor has taken the inner exception; reasonCd is inherited
            // from the base class.
            this.reasonCd = reasonCd;
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 例外コードを取得します。
        /// </summary>
        public override string ExceptionCd
        {
            // The same for every reason code; the reason code is what tells failures apart.
            get { return EXCEPTION_CD; }
        }

        #endregion
    }
}
