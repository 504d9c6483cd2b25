/*
 * Exception type that EBConnectInitializer throws after catching any exception from its startup
 * steps, so callers see a single failure type built from the caught cause. Unlike the application
 * exceptions here, it derives from BaseException, and ExceptionCd always returns the fixed
 * EXCEPTION_CD constant.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// サービス開始に失敗した場合にスローされる例外です。
    /// </summary>
    /// <remarks>
    /// <para>当該例外は、初期化処理で発生した例外を内包してスローされる例外です。</para>
    /// </remarks>
    internal class BootFailureException : BaseException
    {
        /// <summary>例外コード定義</summary>
        public const string EXCEPTION_CD = "BootFailure";

        /// <summary>
        /// 初期化を実行します。
        /// </summary>
        public BootFailureException() : base() { }

        /// <summary>
        /// 内部エラーを通知する例外オブジェクトから初期化を実行します。
        /// </summary>
        /// <param name="innerException">内部エラーを通知する例外オブジェクト</param>
        public BootFailureException(Exception innerException) : base(innerException) { }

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
