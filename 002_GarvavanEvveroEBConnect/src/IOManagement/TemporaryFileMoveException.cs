/*
 * Exception type for a failed move of a temporary file, reporting the fixed code
 * "TemporaryFileMove". The three-argument constructor also records a reason and a detail code,
 * which ExternalIOManager.SaveToFile reads back through ReasonCd and DetailCd when it converts
 * this exception into ExternalFileSaveException.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// 一時ファイル移動エラー例外クラス
    /// </summary>
    class TemporaryFileMoveException : BaseApplicationException
    {
        // 例外コード
        public const string EXCEPTION_CD = "TemporaryFileMove";

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TemporaryFileMoveException()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">発生例外</param>
        public TemporaryFileMoveException(Exception innerException)
            : base(innerException)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="reasonCd">エラーコード</param>
        /// <param name="detailCd">エラー項目</param>
        /// <param name="innerException">発生例外</param>
        public TemporaryFileMoveException(string reasonCd, string detailCd, Exception innerException)
            : base(innerException)
        {
            // Stored in inherited fields; the cause itself goes through the base constructor.
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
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
