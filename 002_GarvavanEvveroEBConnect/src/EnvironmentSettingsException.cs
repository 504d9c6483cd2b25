/*
 * Exception type with the fixed code EXCEPTION_CD, derived from BaseException like
 * BootFailureException and ServiceFailureException rather than from BaseApplicationException. Both
 * constructors only forward to the base class, and ExceptionCd returns the constant for every
 * instance, so the code does not depend on how the exception was built.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// ファイル入出力環境の設定情報不整合によって発生する例外クラスです。
    /// </summary>
    /// <remarks>
    /// <para>設定情報定義が発見できないことに起因し、ファイル入出力環境の設定が行えない場合に発生する例外です。</para>
    /// </remarks>
    internal class EnvironmentSettingsException : BaseException
    {
        /// <summary>例外コード定義</summary>
        public const string EXCEPTION_CD = "EnvironmentSettings";

        /// <summary>
        /// 初期化を実行します。
        /// </summary>
        public EnvironmentSettingsException() : base() { }

        /// <summary>
        /// 内部エラーを通知する例外オブジェクトから初期化を実行します。
        /// </summary>
        /// <param name="innerException">内部エラーを通知する例外オブジェクト</param>
        public EnvironmentSettingsException(Exception innerException) : base(innerException) { }

        /// <summary>
        /// 例外を一意に識別するコードを取得します。
        /// </summary>
        public override string ExceptionCd
        {
            get {
                return EXCEPTION_CD;
            }
        }
    }
}
