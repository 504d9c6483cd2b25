/*
 * Defines the application exceptions raised by the IO management layer: failures loading, saving
 * or parsing external files, moving temporary files, loading certificates from the store, deleting
 * a client certificate, and two CheckPoint cases. Each class reports a fixed code through
 * ExceptionCd. Most of them also carry a reason code and a detail code, copied either from an
 * inner FileIOException or from explicit arguments. ExternalIOManager maps file-layer exceptions
 * onto the external-file classes here, so a caller can tell load, save and format failures apart
 * by type as well as by code, and read the underlying cause from the reason code.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Data;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    #region 例外クラス

    // =============================================================================================
    /// <summary>
    /// 共通外部ファイルロード例外
    /// </summary>
    // =============================================================================================
    internal class ExternalFileLoadException : BaseApplicationException
    {
        // ----------------------------------------
        // 例外コード
        // ----------------------------------------
        public const string EXCEPTION_CD = "ExternalFileLoad";


        // ----------------------------------------
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        // ----------------------------------------
        public ExternalFileLoadException() : base() { }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public ExternalFileLoadException(Exception innerException) : base(innerException) { }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public ExternalFileLoadException(FileIOException innerException) : base((Exception)innerException)
        {
            // Copies the file layer's exception code into reasonCd, so the outer code stays
            // ExternalFileLoad while the underlying cause is kept as the reason.
            // ExternalIOManager.LoadFromFile sends both not-exist and read failures here, so this
            // reason is the only way to tell those two apart.
            this.reasonCd = innerException.ExceptionCd;
            // The detail code is the file type of the file that failed, so a handler can tell
            // which kind of file could not be loaded without unwrapping the inner exception.
            this.detailCd = innerException.FileType;
        }


        // ----------------------------------------
        /// <summary>
        /// 例外コード
        /// </summary>
        // ----------------------------------------
        public override string ExceptionCd { get { return EXCEPTION_CD; } }
    }


    // =============================================================================================
    /// <summary>
    /// 共通外部ファイルセーブ例外
    /// </summary>
    // =============================================================================================
    internal class ExternalFileSaveException : BaseApplicationException
    {
        // ----------------------------------------
        // 例外コード
        // ----------------------------------------
        public const string EXCEPTION_CD = "ExternalFileSave";


        // ----------------------------------------
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        // ----------------------------------------
        public ExternalFileSaveException() : base() { }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public ExternalFileSaveException(Exception innerException) : base(innerException) { }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public ExternalFileSaveException(FileIOException innerException) : base((Exception)innerException)
        {
            // Same mapping as the load exception: the file layer's code becomes the reason.
            // SaveToFile uses this overload for a FileWriteException, so the write failure's own
            // code survives the wrapping.
            this.reasonCd = innerException.ExceptionCd;
            // The file type of the file being written becomes the detail code.
            this.detailCd = innerException.FileType;
        }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="reasonCd">原因コード</param>
        /// <param name="detailCd">詳細コード</param>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public ExternalFileSaveException(string reasonCd, string detailCd, Exception innerException)
            : base(innerException)
        {
            // Explicit codes are used when the cause is not a FileIOException. SaveToFile uses
            // this overload to carry the reason and detail codes of a TemporaryFileMoveException
            // over unchanged, with the move exception kept as the inner exception.
            this.reasonCd = reasonCd;
            // Stored exactly as given; a null value is simply recorded.
            this.detailCd = detailCd;
        }


        // ----------------------------------------
        /// <summary>
        /// 例外コード
        /// </summary>
        // ----------------------------------------
        public override string ExceptionCd { get { return EXCEPTION_CD; } }
    }


    // =============================================================================================
    /// <summary>
    /// 共通外部ファイル書式例外
    /// </summary>
    // =============================================================================================
    internal class ExternalFileFormatException : BaseApplicationException
    {
        // ----------------------------------------
        // 例外コード
        // ----------------------------------------
        public const string EXCEPTION_CD = "ExternalFileFormat";


        // ----------------------------------------
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        // ----------------------------------------
        public ExternalFileFormatException() : base() { }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public ExternalFileFormatException(Exception innerException) : base(innerException) { }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public ExternalFileFormatException(FileIOException innerException) : base((Exception)innerException)
        {
            // LoadFromFile and SaveToFile both wrap FileFormatException with this overload. A
            // format problem therefore carries the file layer's code as its reason, whichever
            // direction failed.
            this.reasonCd = innerException.ExceptionCd;
            // The detail code is the file type whose contents did not match the expected format.
            this.detailCd = innerException.FileType;
        }


        // ----------------------------------------
        /// <summary>
        /// 例外コード
        /// </summary>
        // ----------------------------------------
        public override string ExceptionCd { get { return EXCEPTION_CD; } }
    }


    // =============================================================================================
    /// <summary>
    /// 共通内部ファイル移動例外
    /// </summary>
    // =============================================================================================
    internal class TemporaryFileMoveException : BaseApplicationException
    {
        // ----------------------------------------
        // 例外コード
        // ----------------------------------------
        public const string EXCEPTION_CD = "TemporaryFileMove";


        // ----------------------------------------
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        // ----------------------------------------
        public TemporaryFileMoveException() : base() { }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public TemporaryFileMoveException(Exception innerException) : base(innerException) { }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="reasonCd">原因コード</param>
        /// <param name="detailCd">詳細コード</param>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public TemporaryFileMoveException(string reasonCd, string detailCd, Exception innerException)
            : base(innerException)
        {
            // The codes come from whatever code detected the move failure. SaveToFile later copies
            // these same two values into an ExternalFileSaveException, so the values set here are
            // what the resulting save failure reports.
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
        }


        // ----------------------------------------
        /// <summary>
        /// 例外コード
        /// </summary>
        // ----------------------------------------
        public override string ExceptionCd { get { return EXCEPTION_CD; } }
    }


    // =============================================================================================
    /// <summary>
    /// ストア証明書ロード例外
    /// </summary>
    // =============================================================================================
    internal class CertStoreLoadException : BaseApplicationException
    {
        // ----------------------------------------
        // 例外コード
        // ----------------------------------------
        public const string EXCEPTION_CD = "CertStoreLoad";


        // ----------------------------------------
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        // ----------------------------------------
        public CertStoreLoadException() : base() { }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public CertStoreLoadException(Exception innerException) : base(innerException) { }


        // ----------------------------------------
        /// <summary>
        /// 例外コード
        /// </summary>
        // ----------------------------------------
        public override string ExceptionCd { get { return EXCEPTION_CD; } }
    }


    // =============================================================================================
    /// <summary>
    /// クライアント証明書削除例外
    /// </summary>
    // =============================================================================================
    internal class ClientCertDeleteException : BaseApplicationException
    {
        // ----------------------------------------
        // 例外コード
        // ----------------------------------------
        public const string EXCEPTION_CD = "ClientCertDelete";


        // ----------------------------------------
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        // ----------------------------------------
        public ClientCertDeleteException() : base() { }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public ClientCertDeleteException(Exception innerException) : base(innerException) { }


        // ----------------------------------------
        /// <summary>
        /// 例外コード
        /// </summary>
        // ----------------------------------------
        public override string ExceptionCd { get { return EXCEPTION_CD; } }
    }

    #endregion


    #region CheckPoint

    // =============================================================================================
    /// <summary>
    /// CheckPointオプションの例外基底クラス
    /// </summary>
    // =============================================================================================
    internal abstract class CheckPointException : BaseApplicationException
    {
        // ----------------------------------------
        // 例外コード
        // ----------------------------------------
        public const string EXCEPTION_CD = "CheckPoint";


        // ----------------------------------------
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        // ----------------------------------------
        public CheckPointException() : base() { }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public CheckPointException(Exception innerException)
        {
            // Unlike the other classes, this constructor does not hand innerException to a base
            // constructor. The parameterless base constructor runs, and then the cause is recorded
            // in causeException directly.
            this.causeException = innerException;
            // Marks that a cause was supplied. CheckPointEntryException and
            // CheckPointReleaseException reach this path through both their innerException and
            // three-argument constructors, so each CheckPoint exception built with a cause sets
            // this flag.
            this.isCausedByCauseEx = true;
        }


        // ----------------------------------------
        /// <summary>
        /// 例外コード
        /// </summary>
        // ----------------------------------------
        public override string ExceptionCd { get { return EXCEPTION_CD; } }
    }


    // =============================================================================================
    /// <summary>
    /// CheckPointオプションのエントリ例外
    /// </summary>
    // =============================================================================================
    internal class CheckPointEntryException : CheckPointException
    {
        // ----------------------------------------
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        // ----------------------------------------
        public CheckPointEntryException() : base() { }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public CheckPointEntryException(Exception innerException) : base(innerException) { }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="reasonCd">原因コード</param>
        /// <param name="detailCd">詳細コード</param>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public CheckPointEntryException(string reasonCd, string detailCd, Exception innerException)
            : base(innerException)
        {
            // Entry and Release exceptions inherit the single CheckPoint code from the base class.
            // The reason and detail codes set here, together with the concrete type, are what
            // distinguish one CheckPoint failure from another.
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
        }
    }


    // =============================================================================================
    /// <summary>
    /// CheckPointオプションの解除例外
    /// </summary>
    // =============================================================================================
    internal class CheckPointReleaseException : CheckPointException
    {
        // ----------------------------------------
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        // ----------------------------------------
        public CheckPointReleaseException() : base() { }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public CheckPointReleaseException(Exception innerException) : base(innerException) { }


        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="reasonCd">原因コード</param>
        /// <param name="detailCd">詳細コード</param>
        /// <param name="innerException">起因となった例外</param>
        // ----------------------------------------
        public CheckPointReleaseException(string reasonCd, string detailCd, Exception innerException)
            : base(innerException)
        {
            // Same arrangement as the entry exception: the CheckPointException constructor records
            // the cause before these codes are assigned.
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
        }
    }

    #endregion
}
