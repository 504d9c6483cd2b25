/*
 * Defines the exception for a file that does not exist: a FileIOException whose ExceptionCd
 * reports FileNotExist. Its four constructors pair an optional file type with an optional inner
 * exception. The file type goes into the inherited protected fileType field, so FileType stays
 * null when it is omitted.
 */
using System;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    /// <summary>
    /// ファイル存在しない例外
    /// </summary>
    internal class FileNotExistException : FileIOException
    {
        #region "定数"
        /// <summary>
        /// 例外コード
        /// </summary>
        public new const string EXCEPTION_CD = "FileNotExist";
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileNotExistException()
            : base()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">内部例外</param>
        public FileNotExistException(Exception innerException)
            : base(innerException)
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        public FileNotExistException(string fileType)
            : base()
        {
            this.fileType = fileType;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="innerException">内部例外</param>
        public FileNotExistException(string fileType, Exception innerException)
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
                // Returns the constant of this class, which hides the base one. Because of the
                // override, callers that read ExceptionCd through a FileIOException or
                // BaseApplicationException reference get FileNotExist.
                return EXCEPTION_CD;
            }
        }
        #endregion
    }
}
