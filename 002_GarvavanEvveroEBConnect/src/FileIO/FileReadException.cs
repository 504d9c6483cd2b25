using System;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    /// <summary>
    /// ファイル読込例外
    /// </summary>
    internal class FileReadException : FileIOException
    {
        #region "定数"
        /// <summary>
        /// 例外コード
        /// </summary>
        public new const string EXCEPTION_CD = "FileRead";
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileReadException()
            : base()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">内部例外</param>
        public FileReadException(Exception innerException)
            : base(innerException)
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        public FileReadException(string fileType)
            : base()
        {
            // The base class has no file-type-only constructor. So the field is assigned directly,
            // and there is no inner exception.
            this.fileType = fileType;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="innerException">内部例外</param>
        public FileReadException(string fileType, Exception innerException)
            : base(innerException)
        {
            // The base constructor gets only the inner exception, and the file type is set here.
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
                // EXCEPTION_CD here resolves to this class's own constant. So "FileRead" is
                // reported even through a FileIOException reference.
                return EXCEPTION_CD;
            }
        }
        #endregion
    }
}
