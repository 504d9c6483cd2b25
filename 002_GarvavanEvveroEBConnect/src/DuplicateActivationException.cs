/*
 * Exception type that EBConnectInitializer throws when ActivationManager.Enter returns false for
 * the given activation information. It derives from BaseApplicationException. Its ExceptionCd
 * property returns the constant EXCEPTION_CD for every instance, whichever of the two constructors
 * was used.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// 多重起動防止アプリケーション例外です。
    /// </summary>
    /// <remarks>
    /// <para>多重起動の防止を目的に発生させる例外です。</para>
    /// </remarks>
    internal class DuplicateActivationException : BaseApplicationException
    {
        /// <summary>例外コード定義</summary>
        public const string EXCEPTION_CD = "DuplicateActivation";

        /// <summary>
        /// 初期化を実行します。
        /// </summary>
        public DuplicateActivationException() : base() { }

        /// <summary>
        /// 内部エラーを通知する例外オブジェクトから初期化を実行します。
        /// </summary>
        /// <param name="innerException">内部エラーを通知する例外オブジェクト</param>
        public DuplicateActivationException(Exception innerException) : base(innerException) { }

        /// <summary>
        /// 例外を一意に識別するコードを取得します。
        /// </summary>
        public override string ExceptionCd
        {
            get
            {
                return EXCEPTION_CD;
            }
        }
    }
}
