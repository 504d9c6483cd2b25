using System;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    /// <summary>
    /// ファイル書込例外
    /// </summary>
    internal class FileWriteException : FileIOException
    {
        #region "定数"
        /// <summary>
        /// 例外コード
        /// </summary>
        public new const string EXCEPTION_CD = "FileWrite";
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileWriteException()
            : base()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">内部例外</param>
        public FileWriteException(Exception innerException)
            : base(innerException)
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        public FileWriteException(string fileType)
            : base()
        {
            // Without a matching base constructor, the file type is written to the protected field
            // after base().
            this.fileType = fileType;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="innerException">内部例外</param>
        public FileWriteException(string fileType, Exception innerException)
            : base(innerException)
        {
            // The base receives the inner exception only, so the file type is stored here.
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
                // This resolves to the hiding constant "FileWrite", so the code stays correct when
                // the exception is handled as its base type.
                return EXCEPTION_CD;
            }
        }
        #endregion
    }
}
