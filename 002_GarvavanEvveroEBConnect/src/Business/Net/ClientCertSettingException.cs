/*
 * Exception that reports the code ClientCertSetting through ExceptionCd, with constructors that
 * only forward to BaseApplicationException, optionally passing a wrapped cause.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net
{
  using System;

  internal class ClientCertSettingException : BaseApplicationException
  {
    public const string EXCEPTION_CD = "ClientCertSetting";

    public ClientCertSettingException()
      : base()
    {
    }

    public ClientCertSettingException(Exception innerException)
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
