/*
 * Exception with the code Connection that carries optional reason, detail and session codes plus a
 * wrapped cause. It derives from BaseApplicationException, not from BaseConnectionException.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net
{
  using System;

  internal class ConnectionException : BaseApplicationException
  {
    public const string EXCEPTION_CD = "Connection";

    public ConnectionException()
      : base()
    {
    }

    /// <summary>
    /// Stores the cause through the inherited fields instead of the base constructor, setting
    /// causeException and isCausedByCauseEx together; the overloads below do the same and add their
    /// codes.
    /// </summary>
    public ConnectionException(Exception innerException)
      : base()
    {
      this.causeException = innerException;
      this.isCausedByCauseEx = true;
    }

    public ConnectionException(string reasonCd, string detailCd, Exception innerException)
      : base()
    {
      this.reasonCd = reasonCd;
      this.detailCd = detailCd;
      this.causeException = innerException;
      this.isCausedByCauseEx = true;
    }

    public ConnectionException(string reasonCd, string detailCd, string sessionId, Exception innerException)
      : base()
    {
      this.reasonCd = reasonCd;
      this.detailCd = detailCd;
      this.sessionId = sessionId;
      this.causeException = innerException;
      this.isCausedByCauseEx = true;
    }

    public override string ExceptionCd
    {
      get
      {
        return EXCEPTION_CD;
      }
    }
  }
}
