/*
 * Abstract base for application exceptions that carry a reason code, a detail code and a session
 * ID alongside any wrapped cause. Subclasses fill the protected fields and must supply ExceptionCd
 * from BaseException.
 */
using System;

namespace Garvavan.Evvero.EBConnect
{
    internal abstract class BaseApplicationException : BaseException
    {
        protected string reasonCd;
        protected string detailCd;
        protected string sessionId;
        protected System.Exception causeException;
        protected bool isCausedByCauseEx = false;

        public BaseApplicationException()
        {
        }

        /// <summary>
        /// Keeps the cause twice: as the base InnerException and in causeException, so
        /// CauseException returns the same object.
        /// </summary>
        public BaseApplicationException(System.Exception innerException) : base(innerException)
        {
            causeException = innerException;
        }

        public string ReasonCd { get { return reasonCd; } }

        public string DetailCd { get { return detailCd; } }

        public string SessionId
        {
            get { return sessionId; }
            set { sessionId = value; }
        }

        public System.Exception CauseException
        {
            get { return causeException; }
        }

        public bool IsCausedByCauseEx
        {
            get { return isCausedByCauseEx; }
        }
		private const string OUTPUT_FORMAT = "Reason Code : {0},  Detail Code : {1}\r\n";
		
		public override string ToString()
        {
            // Prepends both codes to the standard exception text, and String.Format writes a null
            // code as an empty string, so with no codes set the first line is "Reason Code : ,
            // Detail Code : ".
            string output = String.Format(OUTPUT_FORMAT, reasonCd, detailCd) + base.ToString();
            return output;
        }
    }
}
