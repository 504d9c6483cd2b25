/*
 * Exception type reporting a failure to load a certificate store; it reports the fixed code
 * "CertStoreLoad" through ExceptionCd and either carries no cause or hands the caught exception to
 * the BaseApplicationException constructor.
 */
using System; 
 
namespace Garvavan.Evvero.EBConnect.IOManagement
{ 
    /// <summary> 
    /// 証明書ストア読込例外クラス 
    /// </summary> 
    class CertStoreLoadException : BaseApplicationException 
    { 
        // 例外コード 
        public const string EXCEPTION_CD = "CertStoreLoad"; 
 
        #region コンストラクタ 
 
        /// <summary> 
        /// コンストラクタ 
        /// </summary> 
        public CertStoreLoadException() 
        { 
        } 
 
        /// <summary> 
        /// コンストラクタ 
        /// </summary> 
        /// <param name="innerException">発生例外</param> 
        public CertStoreLoadException(Exception innerException)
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
            // Returns the class constant, so every instance reports the same code whatever its
            // cause.
            get { return EXCEPTION_CD; } 
        } 

        #endregion 
    } 
} 
