/*
 * Defines an application exception, based on BaseApplicationException, that reports the fixed code
 * UnauthorizedUriConfig and can wrap an inner exception.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// 通信EBサーバー接続情報取得時の例外
    /// </summary>
    internal class UnauthorizedUriConfigException : BaseApplicationException
    {
        #region [定数]
        /// <summary>
        /// 例外コード
        /// </summary>
        public new const string EXCEPTION_CD = "UnauthorizedUriConfig";
        #endregion
        #region [コンストラクタ]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UnauthorizedUriConfigException()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">更なる内部ライブラリの例外を含めて返却する場合に指定します</param>
        public UnauthorizedUriConfigException(Exception innerException)
            : base(innerException)
        {
        }
        #endregion
        #region [プロパティ]
        /// <summary>
        /// 例外コード
        /// </summary>
        public override string ExceptionCd
        {
            // The same code is returned for both constructors, whether or not an inner exception
            // was given.
            get { return UnauthorizedUriConfigException.EXCEPTION_CD; }
        }
        #endregion

    }
}
