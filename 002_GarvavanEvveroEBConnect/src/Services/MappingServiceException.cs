/*
 * Defines the exception raised by MappingService lookups, which reports the code "MappingService"
 * through ExceptionCd, and two subclasses that tell a missing category apart from a missing key.
 * The subclasses add only constructors and inherit ExceptionCd, so they report the same code.
 * MappingService throws them inside its lookups and then wraps them in another
 * MappingServiceException, which leaves the specific kind in InnerException.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Garvavan.Evvero.EBConnect.Services
{
    /// <summary>
    /// Base of both lookup exceptions below, so a catch for this type also catches them.
    /// </summary>
    internal class MappingServiceException : BaseApplicationException
    {
        #region –

        /// <summary>
        /// 例外コードです。
        /// </summary>
        public const string EXCEPTION_CD = "MappingService";

        #endregion

        #region 生成

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public MappingServiceException()
        {
        }

        /// <summary>
        /// 内部例外を指定してインスタンスを初期化します。
        /// </summary>
        /// <param name="innerException">内部例外を参照</param>
        public MappingServiceException(Exception innerException)
            : base(innerException)
        {
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 例外コードを取得します。
        /// </summary>
        public override string ExceptionCd
        {
            // The subclasses don't override this, so NoSuchMappingCategoryException and
            // NoSuchMappingKeyException return the same value.
            get { return EXCEPTION_CD; }
        }

        #endregion
    }

    /// <summary>
    /// 存在しないカテゴリが指定された場合に生成する例外を表します。
    /// </summary>
    internal class NoSuchMappingCategoryException : MappingServiceException
    {
        #region 生成

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public NoSuchMappingCategoryException()
        {
        }

        /// <summary>
        /// 内部例外を指定してインスタンスを初期化します。
        /// </summary>
        /// <param name="innerException">内部例外を参照</param>
        public NoSuchMappingCategoryException(Exception innerException)
            : base(innerException)
        {
        }

        #endregion
    }

    /// <summary>
    /// カテゴリ存在し且つ、存在しないキーを指定された場合に生成する例外を表します。
    /// </summary>
    internal class NoSuchMappingKeyException : MappingServiceException
    {
        #region 生成

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        public NoSuchMappingKeyException()
        {
        }

        /// <summary>
        /// 内部例外を指定してインスタンスを初期化します。
        /// </summary>
        /// <param name="innerException">内部例外を参照</param>
        public NoSuchMappingKeyException(Exception innerException)
            : base(innerException)
        {
        }

        #endregion
    }
}
