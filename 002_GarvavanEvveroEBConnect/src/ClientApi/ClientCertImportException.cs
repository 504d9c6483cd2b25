/*
 * Exception type whose ExceptionCd returns the fixed string "ClientCertImport", the same as
 * EXCEPTION_CD; it is created bare or wrapping an inner exception passed to the base class.
 */
namespace Garvavan.Evvero.EBConnect.ClientApi
{
    using System;
    internal class ClientCertImportException : BaseApplicationException
    {
        public const string EXCEPTION_CD = "ClientCertImport";

        public ClientCertImportException()
        {
        }

        public ClientCertImportException(Exception innerException) : base(innerException)
        {
        }

        public override string ExceptionCd
        {
            get
            {
                return "ClientCertImport";
            }
        }
    }
}
