/*
 * Represents a connection failure as a BaseApplicationException whose ExceptionCd is the constant
 * "Connection", which lets callers tell it apart from other subclasses by that code alone. Each
 * constructor only fills fields inherited from the base class: the cause, the reason and detail
 * codes, and optionally a session ID. The three constructors that take a cause also set
 * isCausedByCauseEx to true. The parameterless constructor writes nothing, so every inherited
 * field keeps the base class default.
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
    /// ConnectionExceptionクラス
    /// </summary>
    /*************************************************************************/
    internal class ConnectionException : BaseApplicationException
    {

        //--------------------------------------
        // 定数
        //--------------------------------------

        /// <summary>
        /// 例外コード
        /// </summary>
        public const string EXCEPTION_CD = "Connection";


        //--------------------------------------
        // コンストラクタ
        //--------------------------------------

        /*********************************************************************/
        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /*********************************************************************/
        public ConnectionException()
        {
        }

        /*********************************************************************/
        /// <summary>
        /// プロパティに値を格納して、ConnectionExceptionクラスの
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="innerException">
        /// 原因となる例外
        /// </param>
        /*********************************************************************/
        public ConnectionException(Exception innerException)
        {
            // The cause goes into the inherited causeException field rather than being passed to a
            // base constructor. A null innerException is stored as null, and the flag below is
            // still set.
            this.causeException = innerException;
            // Marks the exception as carrying a cause. The flag is set whether or not the cause is
            // null, so it records which overload was used, not whether a cause object exists.
            this.isCausedByCauseEx = true;
        }

        /*********************************************************************/
        /// <summary>
        /// プロパティに値を格納して、ConnectionExceptionクラスの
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
        public ConnectionException(string reasonCd, string detailCd, Exception innerException)
        {
            // Reason and detail codes are stored without any check, so null or empty codes are
            // kept exactly as given. This overload leaves sessionId at its inherited default.
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
            this.causeException = innerException;
            // Every constructor that takes innerException ends by raising this flag, so code that
            // reads it sees true for all three of them.
            this.isCausedByCauseEx = true;
        }

        /*********************************************************************/
        /// <summary>
        /// プロパティに値を格納して、ConnectionExceptionクラスの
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
        public ConnectionException(
            string reasonCd, string detailCd,
            string sessionId, Exception innerException)
        {
            // Stores the same values as the three-argument overload plus the session ID, which is
            // also kept as given, null included. The five assignments do not depend on one
            // another, so their order does not matter.
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
            this.sessionId = sessionId;
            this.causeException = innerException;
            this.isCausedByCauseEx = true;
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
