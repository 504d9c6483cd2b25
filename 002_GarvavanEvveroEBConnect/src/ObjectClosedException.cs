/*
 * Exception type derived from BaseApplicationException that identifies itself through the constant
 * EXCEPTION_CD. Its two constructors differ only in whether an inner exception is passed to the
 * base class, and ExceptionCd returns the same code either way, so handlers can tell it apart by
 * code without checking its type.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// 通信状態が不整合な場合にスローされます。
    /// </summary>
    /// <remarks>
    /// <para>当該例外は、実装者が<c>Open</c>メソッドを呼ばずに<c>ClientVersion</c>プロパティに
    /// <c>null</c>以外を代入した場合に発生する例外です。</para>
    /// </remarks>
    internal class ObjectClosedException : BaseApplicationException
    {
        /// <summary>例外コード定義</summary>
        public const string EXCEPTION_CD = "ObjectClosed";

        /// <summary>
        /// 初期化を実行します。
        /// </summary>
        public ObjectClosedException() : base() { }

        /// <summary>
        /// 内部エラーを通知する例外オブジェクトから初期化を実行します。
        /// </summary>
        /// <param name="innerException">内部エラーを通知する例外オブジェクト</param>
        public ObjectClosedException(Exception innerException) : base(innerException) { }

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
