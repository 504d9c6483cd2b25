/*
 * Exception type identified by the fixed code "ClientCertConfigUpdate", returned by ExceptionCd
 * and also held in EXCEPTION_CD; it is built either without a cause or around an inner exception
 * given to the base class.
 */
namespace Garvavan.Evvero.EBConnect.ClientApi
{
    using System;
    internal class ClientCertConfigUpdateException : BaseApplicationException
    {
        public const string EXCEPTION_CD = "ClientCertConfigUpdate";

        public ClientCertConfigUpdateException()
        {
        }

        public ClientCertConfigUpdateException(Exception innerException) : base(innerException)
        {
        }

        public override string ExceptionCd
        {
            get
            {
                return "ClientCertConfigUpdate";
            }
        }
    }
}
