/*
 * Defines the exception for file access failures: a FileIOException whose ExceptionCd reports
 * FileAccess instead of the base FileIO code. Its four constructors cover each combination of an
 * optional file type and an optional inner exception. The base has no constructor that takes only
 * a file type, so the file-type constructors here assign the inherited protected fileType field
 * themselves.
 */
using System;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    /// <summary>
    /// ファイルアクセス例外
    /// </summary>
    internal class FileAccessException : FileIOException
    {
        #region "定数"
        /// <summary>
        /// 例外コード
        /// </summary>
        public new const string EXCEPTION_CD = "FileAccess";
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileAccessException()
            : base()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">内部例外</param>
        public FileAccessException(Exception innerException)
            : base(innerException)
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        public FileAccessException(string fileType)
            : base()
        {
            this.fileType = fileType;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="innerException">内部例外</param>
        public FileAccessException(string fileType, Exception innerException)
            : base(innerException)
        {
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
                // Returns this class's own EXCEPTION_CD, which hides the base constant with new.
                // Because ExceptionCd is overridden, a caller holding a FileIOException reference
                // still gets FileAccess.
                return EXCEPTION_CD;
            }
        }
        #endregion
    }
}
