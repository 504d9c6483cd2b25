/*
 * Exception type for an external file whose format is invalid, reporting the fixed code
 * "ExternalFileFormat". The FileIOException overload also copies the inner exception's code and
 * file type into the reason and detail fields, so the failure stays traceable to the kind of file
 * that raised it.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// WBファイル形式異常例外クラス
    /// </summary>
    class ExternalFileFormatException : BaseApplicationException
    {
        // 例外コード
        public const string EXCEPTION_CD = "ExternalFileFormat";

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ExternalFileFormatException()
        {
        }

        /// <summary>
        /// コンストラクタ（追加情報なし）
        /// </summary>
        /// <param name="innerException">発生例外</param>
        public ExternalFileFormatException(Exception innerException)
            : base(innerException)
        {
        }

        /// <summary>
        /// コンストラクタ（一部追加情報あり）
        /// </summary>
        /// <param name="innerException">ファイルI/O例外</param>
        public ExternalFileFormatException(FileIOException innerException)
            : base(innerException)
        {
            // The inner exception's own code becomes the reason code, while ExceptionCd on this
            // object still returns "ExternalFileFormat".
            this.reasonCd = innerException.ExceptionCd;
            // The file type of the failing file becomes the detail code.
            this.detailCd = innerException.FileType;
        }

        #endregion

        #region オーバーライド

        /// <summary>
        /// 例外コードプロパティ
        /// </summary>
        public override string ExceptionCd
        {
            get { return EXCEPTION_CD; }
        }

        #endregion
    }
}
