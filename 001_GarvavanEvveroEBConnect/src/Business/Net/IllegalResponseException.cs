/*
 * Carries a cause, a reason code, a detail code and an optional session ID for an error reported
 * with ExceptionCd "IllegalResponse", which separates it from other BaseApplicationException
 * subclasses. The constructors have the same shapes as ConnectionException's and store into the
 * same inherited fields. None of them writes isCausedByCauseEx, so that flag keeps whatever value
 * the base class gives it, even when a cause is supplied.
 */
using System;
using System.Windows.Forms;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.Log;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Resource;
using RISYS = Garvavan.Evvero.EBConnect.Resource.Strings;
using System.Security.Cryptography.X509Certificates;
using Garvavan.Evvero.EBConnect.Browser;

namespace Garvavan.Evvero.EBConnect.Business.Net
{
    /*************************************************************************/
    /// <summary>
    /// IllegalResponseExceptionクラス
    /// </summary>
    /*************************************************************************/
    internal class IllegalResponseException : BaseApplicationException
    {

        //--------------------------------------
        // 定数
        //--------------------------------------

        /// <summary>
        /// 例外コード
        /// </summary>
        public const string EXCEPTION_CD = "IllegalResponse";


        //--------------------------------------
        // コンストラクタ
        //--------------------------------------

        /*********************************************************************/
        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /*********************************************************************/
        public IllegalResponseException()
        {
        }

        /*********************************************************************/
        /// <summary>
        /// プロパティに値を格納して、IllegalResponseExceptionクラスの
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="innerException">
        /// 原因となる例外
        /// </param>
        /*********************************************************************/
        public IllegalResponseException(Exception innerException)
        {
            // The cause is stored as given, null included, in the inherited causeException field.
            // No base constructor receives it.
            this.causeException = innerException;
        }

        /*********************************************************************/
        /// <summary>
        /// プロパティに値を格納して、IllegalResponseExceptionクラスの
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="reasonCd">
        /// 理由コード
        /// </param>
        /// <param name="detailCd">
        /// 詳細コード
        /// </param>
        /// <param name="innerException">
        /// 原因となる例外
        /// </param>
        /*********************************************************************/
        public IllegalResponseException(string reasonCd, string detailCd, Exception innerException)
        {
            // The codes are stored without checks, so null or empty values pass through unchanged.
            // This overload leaves sessionId at its inherited default.
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
            // Only these three fields are written; the cause flag is not touched here.
            this.causeException = innerException;
        }

        /*********************************************************************/
        /// <summary>
        /// プロパティに値を格納して、IllegalResponseExceptionクラスの
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="reasonCd">
        /// 理由コード
        /// </param>
        /// <param name="detailCd">
        /// 詳細コード
        /// </param>
        /// <param name="sessionId">
        /// セッションID
        /// </param>
        /// <param name="innerException">
        /// 原因となる例外
        /// </param>
        /*********************************************************************/
        public IllegalResponseException(
            string reasonCd, string detailCd,
            string sessionId, Exception innerException)
        {
            // Adds the session ID to what the three-argument overload stores. The assignments are
            // independent, so reordering them changes nothing.
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
            this.sessionId = sessionId;
            // A null innerException is kept as null, just as in the other overloads.
            this.causeException = innerException;
        }

        //--------------------------------------
        // プロパティ
        //--------------------------------------

        /*********************************************************************/
        /// <summary>
        /// 例外コード取得
        /// </summary>
        /// <returns name="exceptionCd">例外コード</returns>
        /*********************************************************************/
        public override string ExceptionCd
        {
            // 例外コードを返す
            get { return EXCEPTION_CD; }
        }
    }
}
