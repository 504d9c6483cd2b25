/*
 * Exception type whose ExceptionCd returns the fixed string "IllegalMethodPermission", equal to
 * EXCEPTION_CD; it can be created bare or wrap an inner exception passed on to the base class.
 */
namespace Garvavan.Evvero.EBConnect.ClientApi
{
    using System;
    internal class IllegalMethodPermissionException : BaseApplicationException
    {
        public const string EXCEPTION_CD = "IllegalMethodPermission";

        public IllegalMethodPermissionException()
        {
        }

        public IllegalMethodPermissionException(Exception innerException) : base(innerException)
        {
        }

        public override string ExceptionCd
        {
            get
            {
                return "IllegalMethodPermission";
            }
        }
    }
}
