/*
 * Defines three application exceptions for the IO layer, each based on BaseApplicationException
 * and reporting its own fixed code through ExceptionCd. FileFalsifiedException can also carry a
 * reason code and builds up a list of file names through AddFileList.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// 証明書連携ファイル取得時の排他取得の際に発生する例外
    /// </summary>
    internal class UnauthorizedCertConfigException : BaseApplicationException
    {
        #region [定数]
        /// <summary>
        /// 例外コード
        /// </summary>
        public new const string EXCEPTION_CD = "UnauthorizedCertConfig";
        #endregion
        #region [コンストラクタ]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UnauthorizedCertConfigException()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">更なる内部ライブラリの例外を含めて返却する場合に指定します</param>
        public UnauthorizedCertConfigException(Exception innerException)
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
            // The code is the class constant, whatever constructor was used.
            get { return UnauthorizedCertConfigException.EXCEPTION_CD; }
        }
        #endregion
    }

    //改ざん検知＆内部定義値不正
    /// <summary>
    /// プロキシ情報取得時の例外
    /// </summary>
    internal class UnauthorizedProxyInfoException : BaseApplicationException
    {
        #region [定数]
        /// <summary>
        /// 例外コード
        /// </summary>
        public new const string EXCEPTION_CD = "UnauthorizedProxyInfo";
        #endregion
        #region [コンストラクタ]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UnauthorizedProxyInfoException()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">更なる内部ライブラリの例外を含めて返却する場合に指定します</param>
        public UnauthorizedProxyInfoException(Exception innerException)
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
            // The code is the class constant, whatever constructor was used.
            get { return UnauthorizedProxyInfoException.EXCEPTION_CD; }
        }
        #endregion
    }

    /// <summary>
    /// 環境ファイルの改ざん検知が行われた場合の例外
    /// </summary>
    internal class FileFalsifiedException : BaseApplicationException
    {
        /// <summary>
        /// 例外コード
        /// </summary>
        public new const string EXCEPTION_CD = "FileFalsified";

        /// <summary>
        /// Every constructor creates this list, so FileList and AddFileList never see a null list.
        /// </summary>
        private System.Collections.Generic.List<string> fileList;

        #region [コンストラクタ]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileFalsifiedException()
        {
            this.fileList = new System.Collections.Generic.List<string>();
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">更なる内部ライブラリの例外を含めて返却する場合に指定します</param>
        public FileFalsifiedException(Exception innerException)
            : base(innerException)
        {
            this.fileList = new System.Collections.Generic.List<string>();
        }

        public FileFalsifiedException(string reasonCd)
        {
            // reasonCd is an inherited field. This overload sets it without an inner exception.
            this.reasonCd = reasonCd;
            this.fileList = new System.Collections.Generic.List<string>();
        }

        public FileFalsifiedException(string reasonCd, Exception innerException)
            : base(innerException)
        {
            // Same as the previous overload, but also keeps the inner exception.
            this.reasonCd = reasonCd;
            this.fileList = new System.Collections.Generic.List<string>();
        }
        #endregion

        #region [プロパティ]
        /// <summary>
        /// 例外コード
        /// </summary>
        public override string ExceptionCd
        {
            get { return FileFalsifiedException.EXCEPTION_CD; }
        }

        public string[] FileList
        {
            // List.ToArray returns a new array, so changing the result does not change the stored
            // names.
            get { return this.fileList.ToArray(); }
        }
        #endregion

        #region [メソッド]
        public void AddFileList(string[] list)
        {
            // Names are appended in order and duplicates are kept. A null array throws
            // ArgumentNullException from AddRange.
            this.fileList.AddRange(list);
        }
        #endregion
    }
}
