/*
 * Exception type reporting a failed client certificate deletion with the fixed code
 * "ClientCertDelete"; the one-argument constructor hands the caught exception to
 * BaseApplicationException, and the parameterless one records no cause.
 */
using System;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// クライアント証明書削除失敗例外クラス
    /// </summary>
    class ClientCertDeleteException : BaseApplicationException
    {
        // 例外コード
        public const string EXCEPTION_CD = "ClientCertDelete";

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ClientCertDeleteException()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">発生例外</param>
        public ClientCertDeleteException(Exception innerException)
            : base(innerException)
        {
        }

        #endregion

        #region オーバーライド

        /// <summary>
        /// 例外コードプロパティ
        /// </summary>
        public override string ExceptionCd
        {
            // Constant per type, so every instance reports the same code.
            get { return EXCEPTION_CD; }
        }

        #endregion
    }
}
