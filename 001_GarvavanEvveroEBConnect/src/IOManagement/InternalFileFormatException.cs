/*
 * An application exception with the fixed code "InternalFileFormat". Its FileIOException
 * constructor keeps the file error's code as reasonCd and its file type as detailCd.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    internal class InternalFileFormatException : BaseApplicationException
    {
        #region 定数
        public const string EXCEPTION_CD = "InternalFileFormat";
        #endregion

        public InternalFileFormatException()
            : base()
        { }

        public InternalFileFormatException(Exception innerException)
            : base(innerException)
        { }

        public InternalFileFormatException(FileIOException innerException)
            : base(innerException)
        {
            this.reasonCd = innerException.ExceptionCd;
            this.detailCd = innerException.FileType;
        }

        public override string ExceptionCd
        {
            get
            {
                // Always the same code, whatever reasonCd holds.
                return EXCEPTION_CD;
            }
        }
    }

}
