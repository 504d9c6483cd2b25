using System;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    /// <summary>
    /// ファイル削除例外
    /// </summary>
    internal class FileDeleteException : FileIOException
    {
        #region "定数"
        /// <summary>
        /// 例外コード
        /// </summary>
        public new const string EXCEPTION_CD = "FileDelete";
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileDeleteException()
            : base()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">内部例外</param>
        public FileDeleteException(Exception innerException)
            : base(innerException)
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        public FileDeleteException(string fileType)
            : base()
        {
            // The base class offers no file-type-only constructor. So the field is set directly
            // after base(), with no inner exception.
            this.fileType = fileType;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="innerException">内部例外</param>
        public FileDeleteException(string fileType, Exception innerException)
            : base(innerException)
        {
            // This chains to the inner-exception base constructor, so the file type is assigned
            // here instead.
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
                // EXCEPTION_CD here is the hiding constant "FileDelete", which is reported even
                // when the exception is caught as FileIOException.
                return EXCEPTION_CD;
            }
        }
        #endregion
    }
}
