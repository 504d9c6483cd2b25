/*
 * Abstract base for the HTTP, server-authentication, SOAP and general web connection exceptions;
 * it forwards an optional cause to BaseApplicationException.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net
{
  using System;

  internal abstract class BaseConnectionException : BaseApplicationException
  {
    public BaseConnectionException()
      : base()
    {

    }

    public BaseConnectionException(Exception innerException)
      : base(innerException)
    {

    }

  }
}
