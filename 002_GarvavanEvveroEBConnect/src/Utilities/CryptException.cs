/*
 * Crypt throws this exception to wrap any cryptographic failure. It provides the two constructors
 * Crypt needs and reports the code "Crypt" through the overridden ExceptionCd property.
 */
using System;

namespace Garvavan.Evvero.EBConnect.Utilities
{
    /// <summary>
    /// 暗号関連例外。
    /// </summary>
    internal class CryptException : BaseApplicationException
    {
        #region 定数
        /// <summary>例外コード。</summary>
        public new const string EXCEPTION_CD = "Crypt";
        #endregion // 定数 //

        #region コンストラクタ

        #region CryptException メソッド
        /// <summary>
        /// デフォルトコンストラクタ。
        /// </summary>
        public CryptException()
            : base()
        {
        }

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="innerException">内部例外。</param>
        public CryptException(Exception innerException)
            : base(innerException)
        {
        }
        #endregion // CryptException メソッド //

        #endregion // コンストラクタ //

        #region プロパティ
        #region ExceptionCd プロパティ
        /// <summary>
        /// 例外コード参照用プロパティ。
        /// </summary>
        public override string ExceptionCd
        {
            get
            {
                // Returns this class's own EXCEPTION_CD, which hides the base constant with new,
                // so code that reads ExceptionCd through a base-typed reference still gets
                // "Crypt".
                return EXCEPTION_CD;
            }
        }
        #endregion // ExceptionCd プロパティ //
        #endregion // プロパティ //
    }
}
