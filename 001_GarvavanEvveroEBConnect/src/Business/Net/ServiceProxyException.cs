/*
 * Groups service proxy failures under one abstract exception whose ExceptionCd is "ServiceProxy".
 * EBServiceProxyException and CAServiceProxyException both inherit that code because neither
 * overrides it, so the code alone does not tell them apart. Subclass constructors that take a
 * cause pass it to the base constructor, which stores it and sets isCausedByCauseEx. Only the EB
 * variant accepts a session ID.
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
    /// ServiceProxyExceptionクラス
    /// </summary>
    /*************************************************************************/
    internal abstract class ServiceProxyException : BaseApplicationException
    {
        //--------------------------------------
        // 定数
        //--------------------------------------
        /// <summary>
        /// 例外コード
        /// </summary>
        public const string EXCEPTION_CD = "ServiceProxy";

        //--------------------------------------
        // コンストラクタ
        //--------------------------------------
        public ServiceProxyException() : base() { }
        /// <summary>
        /// Stores the cause, null included, and marks the exception as caused by it. Both
        /// subclasses reach this constructor whenever they are given a cause.
        /// </summary>
        public ServiceProxyException(Exception innerException)
        {
            this.causeException = innerException;
            this.isCausedByCauseEx = true;
        }

        //--------------------------------------
        // プロパティ
        //--------------------------------------
        public override string ExceptionCd
        {
            get { return EXCEPTION_CD; }
        }
    }

    /*************************************************************************/
    /// <summary>
    /// EBServiceProxyExceptionクラス
    /// </summary>
    /*************************************************************************/
    internal class EBServiceProxyException : ServiceProxyException
    {
        /// <summary>
        /// Calls the parameterless base constructor, so no cause, codes or session ID are set.
        /// </summary>
        public EBServiceProxyException() : base() { }

        public EBServiceProxyException(Exception innerException)
            : base(innerException) { }

        /// <summary>
        /// The base constructor runs first and records the cause and flag. The codes and the
        /// session ID are added afterwards, so one object ends up holding all four values.
        /// </summary>
        public EBServiceProxyException(string reasonCd, string detailCd, string sessionId, Exception innerException)
            : base(innerException)
        {
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
            this.sessionId = sessionId;
        }
    }

    /*************************************************************************/
    /// <summary>
    /// CAServiceProxyExceptionクラス
    /// </summary>
    /*************************************************************************/
    internal class CAServiceProxyException : ServiceProxyException
    {
        /// <summary>
        /// Like the EB variant, this creates an instance with no cause and no codes.
        /// </summary>
        public CAServiceProxyException() : base() { }

        public CAServiceProxyException(Exception innerException)
            : base(innerException) { }

        /// <summary>
        /// This matches the EB overload but takes no session ID, leaving that inherited field at
        /// its default.
        /// </summary>
        public CAServiceProxyException(string reasonCd, string detailCd, Exception innerException)
            : base(innerException)
        {
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
        }
    }
}
