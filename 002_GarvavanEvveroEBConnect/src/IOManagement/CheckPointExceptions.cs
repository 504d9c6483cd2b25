/*
 * Exception family for checkpoint file failures: an abstract base fixes the code "CheckPoint", and
 * two concrete types separate registration failures from release failures. Both subclasses offer
 * the same three constructors, each chaining to the base, and the three-argument form also records
 * a reason code and a detail code. ExceptionCd is defined once in the base, so entry and release
 * errors report the same code and differ only by their type.
 */
using System;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    #region チェックポイントファイル基底例外クラス

    /// <summary>
    /// チェックポイントファイル基底例外クラス
    /// </summary>
    abstract class CheckPointException : BaseApplicationException
    {
        // 例外コード
        public const string EXCEPTION_CD = "CheckPoint";


        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CheckPointException()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">発生例外</param>
        public CheckPointException(Exception innerException)
        {
            // Stores the caught exception in the inherited causeException field; the flag set next
            // records that this instance wraps a cause.
            this.causeException = innerException;
            this.isCausedByCauseEx = true;
        }

        #endregion


        #region オーバーライド

        /// <summary>
        /// 例外コードプロパティ
        /// </summary>
        public override string ExceptionCd
        {
            // Neither subclass overrides this, so CheckPointEntryException and
            // CheckPointReleaseException both report "CheckPoint".
            get { return EXCEPTION_CD; }
        }

        #endregion
    }

    #endregion

    /// <summary>
    /// チェックポイントファイル登録エラー例外
    /// </summary>
    class CheckPointEntryException : CheckPointException
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CheckPointEntryException()
            : base()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">発生例外</param>
        public CheckPointEntryException(Exception innerException)
            : base(innerException)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="reasonCd">エラーコード</param>
        /// <param name="detailCd">エラー項目</param>
        /// <param name="innerException">発生例外</param>
        public CheckPointEntryException(string reasonCd, string detailCd, Exception innerException)
            : base(innerException)
        {
            // The cause goes through the base constructor above; only the reason and detail codes
            // are set here, in inherited fields.
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
        }

        #endregion
    }

    /// <summary>
    /// チェックポイントファイル解除エラー例外
    /// </summary>
    class CheckPointReleaseException : CheckPointException
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CheckPointReleaseException()
            : base()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="innerException">発生例外</param>
        public CheckPointReleaseException(Exception innerException)
            : base(innerException)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="reasonCd">エラーコード</param>
        /// <param name="detailCd">エラー項目</param>
        /// <param name="innerException">発生例外</param>
        public CheckPointReleaseException(string reasonCd, string detailCd, Exception innerException)
            : base(innerException)
        {
            // As in the entry variant: the base takes the cause, and these two inherited fields
            // take the codes.
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
        }

        #endregion
    }
}
