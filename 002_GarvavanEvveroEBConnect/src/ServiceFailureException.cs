/*
 * Exception type derived from BaseException, the same base as BootFailureException, with the
 * constant code EXCEPTION_CD. The constructor that takes an exception passes it on to the base
 * class, and ExceptionCd returns the constant for every instance, whichever constructor was used.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// 当該クラスは内部制御・処理において、ライブラリの動作に支障を来す例外に対して送信されます。
    /// </summary>
    /// <remarks>
    /// <para>当サービスで発生した例外を内包する場合に送信を行う例外のため、実装者がこの例外
    /// を監視するような実装は行わないでください。</para>
    /// </remarks>
    internal class ServiceFailureException : BaseException
    {
        /// <summary>例外コード定義</summary>
        public const string EXCEPTION_CD = "ServiceFailure";

        /// <summary>
        /// 初期化を実行します。
        /// </summary>
        public ServiceFailureException() : base() { }

        /// <summary>
        /// 内部エラーを通知する例外オブジェクトから初期化を実行します。
        /// </summary>
        /// <param name="innerException">内部エラーを通知する例外オブジェクト</param>
        public ServiceFailureException(Exception innerException) : base(innerException) { }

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
