/*
 * Exceptions for failures around the service proxies. The abstract ServiceProxyException fixes
 * ExceptionCd to ServiceProxy for both subclasses, so callers can tell them apart only by type.
 * EBServiceProxyException can also carry a session id, while CAServiceProxyException carries only
 * reason and detail codes.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net
{
  using System;

  internal abstract class ServiceProxyException : BaseApplicationException
  {
    public const string EXCEPTION_CD = "ServiceProxy";

    public ServiceProxyException()
      : base()
    {
    }

    /// <summary>
    /// Records the cause in causeException and sets isCausedByCauseEx. The subclass constructors
    /// that take a cause chain here first and then add their codes.
    /// </summary>
    public ServiceProxyException(Exception innerException)
      : base()
    {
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

  internal class EBServiceProxyException : ServiceProxyException
  {
    public EBServiceProxyException()
      : base()
    {
    }

    public EBServiceProxyException(Exception innerException)
      : base(innerException)
    {
    }

    /// <summary>
    /// Sets the reason, detail and session codes after the base constructor has stored the cause.
    /// </summary>
    public EBServiceProxyException(string reasonCd, string detailCd, string sessionId, Exception innerException)
      : base(innerException)
    {
      this.reasonCd = reasonCd;
      this.detailCd = detailCd;
      this.sessionId = sessionId;
    }
  }

  internal class CAServiceProxyException : ServiceProxyException
  {
    public CAServiceProxyException()
      : base()
    {
    }

    public CAServiceProxyException(Exception innerException)
      : base(innerException)
    {
    }

    public CAServiceProxyException(string reasonCd, string detailCd, Exception innerException)
      : base(innerException)
    {
      this.reasonCd = reasonCd;
      this.detailCd = detailCd;
    }
  }
}
