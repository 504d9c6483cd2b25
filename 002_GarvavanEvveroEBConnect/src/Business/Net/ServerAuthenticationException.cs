/*
 * Connection exception with the code ServerAuthentication. EBServiceWrapper raises it on
 * certificate trust failures, taking reasonCd from a cookie, so reasonCd is null when that cookie
 * is absent.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net
{
  using System;

  internal class ServerAuthenticationException : BaseConnectionException
  {
    public const string EXCEPTION_CD = "ServerAuthentication";

    public ServerAuthenticationException()
      : base()
    {

    }

    public ServerAuthenticationException(Exception innerException)
      : base(innerException)
    {

    }
    public ServerAuthenticationException(string reasonCd, Exception innerException)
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
