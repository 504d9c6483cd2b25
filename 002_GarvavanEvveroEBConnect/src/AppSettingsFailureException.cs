/*
 * Exception type that EBConnectInitializer throws when the data-directory setting read from the
 * application configuration is null or empty. It derives from BaseApplicationException and reports
 * the fixed code held in EXCEPTION_CD.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// 当サービス固有定義取得処理に失敗した場合にスローされる例外です。
    /// </summary>
    /// <remarks>
    /// <para>当サービスで使用する、アプリケーションの設定ファイルにソフトウェアキットが所有する
    /// 要素が参照できない場合に発生する例外です。</para>
    /// </remarks>
    internal class AppSettingsFailureException : BaseApplicationException
    {
        /// <summary>例外コード定義</summary>
        public const string EXCEPTION_CD = "AppSettingsFailure";

        /// <summary>
        /// 初期化を実行します。
        /// </summary>
        public AppSettingsFailureException() : base() { }

        /// <summary>
        /// 内部エラーを通知する例外オブジェクトから初期化を実行します。
        /// </summary>
        /// <param name="innerException">内部エラーを通知する例外オブジェクト</param>
        public AppSettingsFailureException(Exception innerException) : base(innerException) { }

        /// <summary>
        /// 例外を一意に識別するコードを取得します。
        /// </summary>
        public override string ExceptionCd
        {
            get
            {
                // Returns the constant, so every instance reports the same code whichever
                // constructor built it.
                return EXCEPTION_CD;
            }
        }
    }
}
