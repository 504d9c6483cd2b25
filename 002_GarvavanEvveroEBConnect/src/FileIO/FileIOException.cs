/*
 * Base of the file I/O exceptions: derives from BaseApplicationException and adds a file type and
 * an exception code. ExceptionCd is overridable, and each subclass here overrides it to return its
 * own code while hiding EXCEPTION_CD with new. FileIOException.EXCEPTION_CD read by type name
 * therefore stays FileIO, whereas the virtual property gives the subclass code.
 */
using System;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    /// <summary>
    /// ファイルI/O例外
    /// </summary>
    internal class FileIOException : BaseApplicationException
    {
        #region "定数"
        /// <summary>
        /// 例外コード
        /// </summary>
        public const string EXCEPTION_CD = "FileIO";
        #endregion

        #region "フィールド"
        /// <summary>
        /// ファイル種別
        /// </summary>
        protected string fileType;
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileIOException() : base()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">内部例外</param>
        public FileIOException(Exception innerException)
            : base(innerException)
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="innerException">内部例外</param>
        public FileIOException(string fileType, Exception innerException)
            : base(innerException)
        {
            // This is the only constructor in this class that sets fileType. The field is
            // protected, so subclass constructors that take a file type assign it directly.
            this.fileType = fileType;
        }
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 例外コード
        /// </summary>
        public override string ExceptionCd
        {
            get
            {
                return EXCEPTION_CD;
            }
        }
        /// <summary>
        /// ファイル種別
        /// </summary>
        public string FileType
        {
            get
            {
                // Null unless the exception was created through a constructor that takes a file
                // type.
                return fileType;
            }
        }
        #endregion
    }
}
