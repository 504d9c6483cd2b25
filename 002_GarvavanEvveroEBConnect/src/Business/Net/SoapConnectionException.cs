/*
 * Connection exception with the code SoapConnection. EBServiceWrapper raises it for SOAP faults
 * and stores the fault code's local name, such as "Client" or "Server", in reasonCd.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net
{
  using System;

  internal class SoapConnectionException : BaseConnectionException
  {
    public const string EXCEPTION_CD = "SoapConnection";

    public SoapConnectionException()
      : base()
    {

    }

    public SoapConnectionException(Exception innerException)
      : base(innerException)
    {

    }
    public SoapConnectionException(string reasonCd, Exception innerException)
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
