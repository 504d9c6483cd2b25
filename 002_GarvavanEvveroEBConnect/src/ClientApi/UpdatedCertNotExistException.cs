/*
 * Exception type identified by the fixed code "UpdatedCertNotExist", returned by ExceptionCd and
 * held in EXCEPTION_CD; it is created bare or around an inner exception given to the base class.
 */
namespace Garvavan.Evvero.EBConnect.ClientApi
{
    using System;
    internal class UpdatedCertNotExistException : BaseApplicationException
    {
        public const string EXCEPTION_CD = "UpdatedCertNotExist";

        public UpdatedCertNotExistException()
        {
        }

        public UpdatedCertNotExistException(Exception innerException) : base(innerException)
        {
        }

        public override string ExceptionCd
        {
            get
            {
                return "UpdatedCertNotExist";
            }
        }
    }
}
