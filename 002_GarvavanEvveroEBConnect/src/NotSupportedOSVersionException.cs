/*
 * Exception type that EBConnectInitializer throws before any other startup step when
 * IsValidOSVersion returns false. It derives from BaseApplicationException and reports the
 * constant EXCEPTION_CD.
 */
using System;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// 当サービスがサポートしていないOSのバージョン範囲内である場合にスローされます。
    /// </summary>
    /// <remarks>
    /// <para>当該例外は、サポート外となるOSバージョンで動作している場合に発生する例外です。</para>
    /// </remarks>
    internal class NotSupportedOSVersionException : BaseApplicationException
    {
        /// <summary>例外コード定義</summary>
        public const string EXCEPTION_CD = "NotSupportedOSVersion";

        /// <summary>
        /// 初期化を実行します。
        /// </summary>
        public NotSupportedOSVersionException() : base() { }

        /// <summary>
        /// 内部エラーを通知する例外オブジェクトから初期化を実行します。
        /// </summary>
        /// <param name="innerException">内部エラーを通知する例外オブジェクト</param>
        public NotSupportedOSVersionException(Exception innerException) : base(innerException) { }

        /// <summary>
        /// Overrides the base code so that every instance, from either constructor, reports the
        /// same value.
        /// </summary>
        public override string ExceptionCd
        {
            get {
                return EXCEPTION_CD;
            }
        }
    }
}
