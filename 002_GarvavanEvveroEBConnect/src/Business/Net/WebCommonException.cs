/*
 * Connection exception with the code WebCommon for web failures other than trust and protocol
 * errors. EBServiceWrapper sets reasonCd to the WebExceptionStatus name, for example
 * "ConnectFailure".
 */
namespace Garvavan.Evvero.EBConnect.Business.Net
{
  using System;

  internal class WebCommonException : BaseConnectionException
  {
    public const string EXCEPTION_CD = "WebCommon";

    public WebCommonException()
      : base()
    {

    }

    public WebCommonException(Exception innerException)
      : base(innerException)
    {

    }

    public WebCommonException(string reasonCd, Exception innerException)
      : base(innerException)
    {
      this.reasonCd = reasonCd;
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
