/*
 * Connection exception with the code HttpConnection. EBServiceWrapper raises it for HTTP protocol
 * errors and stores the numeric status as text, for example "500", in reasonCd.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net
{
  using System;

  internal class HttpConnectionException : BaseConnectionException
  {
    public const string EXCEPTION_CD = "HttpConnection";

    public HttpConnectionException()
      : base()
    {

    }

    public HttpConnectionException(Exception innerException)
      : base(innerException)
    {

    }
    public HttpConnectionException(string reasonCd, Exception innerException)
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
