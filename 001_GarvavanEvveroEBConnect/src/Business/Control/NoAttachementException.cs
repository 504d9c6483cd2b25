/*
 * Application exception whose ExceptionCd is always the fixed string "NoAttachement".
 */
using System;

namespace Garvavan.Evvero.EBConnect.Business.Control
{
    internal class NoAttachementException : BaseApplicationException
    {
		public const string EXCEPTION_CD = "NoAttachement";

		// -------------------------
		// Constructors
		// -------------------------
		public NoAttachementException() : base()
		{
		}

		public NoAttachementException(System.Exception innerException) : base(innerException)
		{
		}
		
		/// <summary>
		/// Records only the session ID; the reason and detail codes stay null and there is no inner
		/// exception.
		/// </summary>
		public NoAttachementException(string sessionId)
		{
			this.sessionId = sessionId;
		}
    
    	public override string ExceptionCd
    	{
    		get {
    			return EXCEPTION_CD;
    		}
    	}
    }
}
