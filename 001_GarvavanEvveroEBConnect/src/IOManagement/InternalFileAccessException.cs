/*
 * An application exception with the fixed code "InternalFileAccess". The managers in this
 * namespace wrap missing-file, read and write errors from the file layer in it.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    internal class InternalFileAccessException : BaseApplicationException
    {
        #region 定数
        public const string EXCEPTION_CD = "InternalFileAccess";
        #endregion

        public InternalFileAccessException()
            : base()
        { }

        public InternalFileAccessException(Exception innerException)
            : base(innerException)
        { }

        public InternalFileAccessException(FileIOException innerException)
            : base(innerException)
        {
            // Keeps the file error's code as reasonCd and its file type as detailCd, so the cause
            // can be identified without unwrapping.
            this.reasonCd = innerException.ExceptionCd;
            this.detailCd = innerException.FileType;
        }

        public InternalFileAccessException(string reasonCd, string detailCd, Exception innerException)
            : base(innerException)
        {
            this.reasonCd = reasonCd;
            this.detailCd = detailCd;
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
