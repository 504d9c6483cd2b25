/*
 * Exception that reports the code NoSuchClientCert through ExceptionCd; its constructors forward
 * to BaseApplicationException, one with a wrapped cause.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net
{
  using System;

  internal class NoSuchClientCertException : BaseApplicationException
  {
    public const string EXCEPTION_CD = "NoSuchClientCert";

    public NoSuchClientCertException()
     : base()
    {
    }

    public NoSuchClientCertException(Exception innerException)
      : base(innerException)
    {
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
