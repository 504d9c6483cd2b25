/*
 * An application exception with the fixed code "UnauthorizedCertConfig". ClientCertManager throws
 * it when the settings-file mutex is not obtained within one minute.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    internal class UnauthorizedCertConfigException : BaseApplicationException
    {
        #region 定数
        public const string EXCEPTION_CD = "UnauthorizedCertConfig";
        #endregion

        public UnauthorizedCertConfigException()
            : base()
        { }

        public UnauthorizedCertConfigException(Exception innerException)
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
