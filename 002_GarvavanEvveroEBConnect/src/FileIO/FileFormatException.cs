/*
 * Defines the exception for file format failures: a FileIOException whose ExceptionCd reports
 * FileFormat instead of FileIO. The constructors accept an optional file type and an optional
 * inner exception in every combination. When a file type is given, it is written into the
 * inherited protected fileType field after the base constructor runs.
 */
using System;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    /// <summary>
    /// ファイルフォーマット例外
    /// </summary>
    internal class FileFormatException : FileIOException
    {
        #region "定数"
        /// <summary>
        /// 例外コード
        /// </summary>
        public new const string EXCEPTION_CD = "FileFormat";
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileFormatException()
            : base()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">内部例外</param>
        public FileFormatException(Exception innerException)
            : base(innerException)
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        public FileFormatException(string fileType)
            : base()
        {
            this.fileType = fileType;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="innerException">内部例外</param>
        public FileFormatException(string fileType, Exception innerException)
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
                // Reads the constant declared in this class, not the hidden FileIOException one.
                // Since the property is virtual, code that catches the exception as a
                // FileIOException still sees FileFormat.
                return EXCEPTION_CD;
            }
        }
        #endregion
    }
}
