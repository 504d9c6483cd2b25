/*
 * Defines four exception types, for internal file access, internal file format, external file save
 * and external file load. Each reports a fixed code through ExceptionCd. The overloads that take a
 * FileIOException copy its ExceptionCd into reasonCd and its FileType into detailCd. The access
 * and save types also accept those two values explicitly.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// 内部ファイルの取得時に発生する例外
    /// </summary>
    internal class InternalFileAccessException : BaseApplicationException
    {
        #region [定数]
        /// <summary>
        /// 例外コード
        /// </summary>
        public new const string EXCEPTION_CD = "InternalFileAccess";
        #endregion
        #region [コンストラクタ]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InternalFileAccessException()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">更なる内部ライブラリの例外を含めて返却する場合に指定します</param>
        public InternalFileAccessException(Exception innerException)
            : base(innerException)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException"></param>
        public InternalFileAccessException(FileIOException innerException)
            : base(innerException)
        {
            // C# overload resolution uses the argument's compile-time type. A FileIOException held
            // in a variable of type Exception goes to the general overload, and reasonCd and
            // detailCd are then left unset.
            this.reasonCd = innerException.ExceptionCd;
            this.detailCd = innerException.FileType;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="reasonCd">例外コード</param>
        /// <param name="detailCd">ファイル種別コード</param>
        /// <param name="innerException">内部例外情報</param>
        public InternalFileAccessException(string reasonCd, string detailCd, Exception innerException)
            : base(innerException)
        {
            // Both codes are taken as given, with no check for null.
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
        }
        #endregion
        #region [プロパティ]
        /// <summary>
        /// 例外コード
        /// </summary>
        public override string ExceptionCd
        {
            // The code is the class constant, whatever constructor was used.
            get { return InternalFileAccessException.EXCEPTION_CD; }
        }
        #endregion
    }

    /// <summary>
    /// 内部ファイル書式の不正時に発生する例外
    /// </summary>
    internal class InternalFileFormatException : BaseApplicationException
    {
        #region [定数]
        /// <summary>
        /// 例外コード
        /// </summary>
        public new const string EXCEPTION_CD = "InternalFileFormat";
        #endregion
        #region [コンストラクタ]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public InternalFileFormatException()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">更なる内部ライブラリの例外を含めて返却する場合に指定します</param>
        public InternalFileFormatException(Exception innerException)
            : base(innerException)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException"></param>
        public InternalFileFormatException(FileIOException innerException)
            : base(innerException)
        {
            // Same copy as the access exception: the inner exception's code goes to reasonCd and
            // its file type to detailCd.
            this.reasonCd = innerException.ExceptionCd;
            this.detailCd = innerException.FileType;
        }
        #endregion
        #region [プロパティ]
        /// <summary>
        /// 例外コード
        /// </summary>
        public override string ExceptionCd
        {
            // The code is the class constant, whatever constructor was used.
            get { return InternalFileFormatException.EXCEPTION_CD; }
        }
        #endregion
    }

    /// <summary>
    /// 外部ファイルの保存時に発生する例外
    /// </summary>
    internal class ExternalFileSaveException : BaseApplicationException
    {
        #region [定数]
        /// <summary>
        /// 例外コード
        /// </summary>
        public new const string EXCEPTION_CD = "ExternalFileSave";
        #endregion
        #region [コンストラクタ]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExternalFileSaveException()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">更なる内部ライブラリの例外を含めて返却する場合に指定します</param>
        public ExternalFileSaveException(Exception innerException)
            : base(innerException)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException"></param>
        public ExternalFileSaveException(FileIOException innerException)
            : base(innerException)
        {
            // The inner exception's code goes to reasonCd and its file type to detailCd. The same
            // compile-time overload rule applies here.
            this.reasonCd = innerException.ExceptionCd;
            this.detailCd = innerException.FileType;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="reasonCd">例外コード</param>
        /// <param name="detailCd">ファイル種別コード</param>
        /// <param name="innerException">内部例外情報</param>
        public ExternalFileSaveException(string reasonCd, string detailCd, Exception innerException)
            : base(innerException)
        {
            // Explicit codes, for callers that have no FileIOException to copy from.
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
        }
        #endregion
        #region [プロパティ]
        /// <summary>
        /// 例外コード
        /// </summary>
        public override string ExceptionCd
        {
            // The code is the class constant, whatever constructor was used.
            get { return ExternalFileSaveException.EXCEPTION_CD; }
        }
        #endregion
    }

    /// <summary>
    /// 外部ファイルの読込時に発生する例外
    /// </summary>
    internal class ExternalFileLoadException : BaseApplicationException
    {
        #region [定数]
        /// <summary>
        /// 例外コード
        /// </summary>
        public new const string EXCEPTION_CD = "ExternalFileLoad";
        #endregion
        #region [コンストラクタ]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExternalFileLoadException()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">更なる内部ライブラリの例外を含めて返却する場合に指定します</param>
        public ExternalFileLoadException(Exception innerException)
            : base(innerException)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException"></param>
        public ExternalFileLoadException(FileIOException innerException)
            : base(innerException)
        {
            // The inner exception's code goes to reasonCd and its file type to detailCd.
            this.reasonCd = innerException.ExceptionCd;
            this.detailCd = innerException.FileType;
        }
        #endregion
        #region [プロパティ]
        /// <summary>
        /// 例外コード
        /// </summary>
        public override string ExceptionCd
        {
            // The code is the class constant, whatever constructor was used.
            get { return ExternalFileLoadException.EXCEPTION_CD; }
        }
        #endregion
    }

}
