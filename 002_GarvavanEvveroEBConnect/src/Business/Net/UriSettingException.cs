/*
 * Exception that reports the code UriSetting through ExceptionCd; its constructors forward to
 * BaseApplicationException, optionally with a wrapped cause.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net
{
  using System;

  internal class UriSettingException : BaseApplicationException
  {
    public const string EXCEPTION_CD = "UriSetting";

    public UriSettingException()
      : base()
    {
    }

    public UriSettingException(Exception innerException)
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
