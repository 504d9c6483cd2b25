/*
 * Exception with the code IllegalResponse that carries optional reason, detail and session codes
 * and an underlying cause. Its constructors call the parameterless base constructor and assign the
 * inherited fields directly, so the cause is kept in causeException rather than passed to the
 * base.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net
{
  using System;

  internal class IllegalResponseException : BaseApplicationException
  {
    public const string EXCEPTION_CD = "IllegalResponse";

    public IllegalResponseException()
      : base()
    {
    }

    public IllegalResponseException(Exception innerException)
      : base()
    {
      this.causeException = innerException;
    }

    public IllegalResponseException(string reasonCd, string detailCd, Exception innerException)
      : base()
    {
      this.reasonCd = reasonCd;
      this.detailCd = detailCd;
      this.causeException = innerException;
    }

    public IllegalResponseException(string reasonCd, string detailCd, string sessionId, Exception innerException)
      : base()
    {
      this.reasonCd = reasonCd;
      this.detailCd = detailCd;
      this.sessionId = sessionId;
      this.causeException = innerException;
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
