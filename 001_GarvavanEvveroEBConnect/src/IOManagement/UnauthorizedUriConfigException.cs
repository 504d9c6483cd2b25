/*
 * An application exception with the fixed code "UnauthorizedUriConfig". Its two constructors
 * differ only in whether an inner exception is kept.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    internal class UnauthorizedUriConfigException : BaseApplicationException
    {
        #region 定数
        public const string EXCEPTION_CD = "UnauthorizedUriConfig";
        #endregion

        public UnauthorizedUriConfigException()
            : base()
        { }

        public UnauthorizedUriConfigException(Exception innerException)
            : base(innerException)
        { }

        public override string ExceptionCd
        {
            get
            {
                // Same code for every instance; neither constructor sets a reason or detail code.
                return EXCEPTION_CD;
            }
        }

    }
}
