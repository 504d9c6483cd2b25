/*
 * Exception that reports the code ClientCertExpired through ExceptionCd; both constructors only
 * forward to BaseApplicationException, one with a wrapped cause. It does not derive from
 * BaseConnectionException, so a catch of that type does not receive it.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net {
    using System;

    internal class ClientCertExpiredException : BaseApplicationException
    {
        public const string EXCEPTION_CD = "ClientCertExpired";

        public ClientCertExpiredException()
         : base()
        {
        }

        public ClientCertExpiredException(Exception innerException)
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
