using System;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    /// <summary>
    /// ファイル移動例外
    /// </summary>
    internal class FileMoveException : FileIOException
    {
        #region "定数"
        /// <summary>
        /// 例外コード
        /// </summary>
        public new const string EXCEPTION_CD = "FileMove";
        #endregion

        #region "コンストラクタ"
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileMoveException()
            : base()
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">内部例外</param>
        public FileMoveException(Exception innerException)
            : base(innerException)
        {
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        public FileMoveException(string fileType)
            : base()
        {
            // No base constructor takes only a file type, so the protected field is set here, and
            // the inner exception stays null.
            this.fileType = fileType;
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="innerException">内部例外</param>
        public FileMoveException(string fileType, Exception innerException)
            : base(innerException)
        {
            // Only the inner exception goes to the base constructor, and the file type is assigned
            // here.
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
                // The name binds to this class's constant, so "FileMove" is returned even through
                // a FileIOException reference.
                return EXCEPTION_CD;
            }
        }
        #endregion
    }
}
