/*
 * An application exception with the fixed code "FileFalsified". It can also carry file names added
 * by whoever raises it.
 */
using System;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    internal class FileFalsifiedException : BaseApplicationException
    {
        #region 定数
        public const string EXCEPTION_CD = "FileFalsified";
        #endregion
        #region 変数
        private List<string> fileList;
        #endregion

        public FileFalsifiedException()
            : base()
        {
            fileList = new List<string>();
        }

        public FileFalsifiedException(Exception innerException)
            : base(innerException)
        {
            fileList = new List<string>();
        }

        /// <summary>
        /// Calls the base parameterless constructor implicitly, so no inner exception is kept.
        /// </summary>
        public FileFalsifiedException(string reasonCd)
        {
            this.reasonCd = reasonCd;
            fileList = new List<string>();
        }

        public FileFalsifiedException(string reasonCd, Exception innerException)
            : base(innerException)
        {
            this.reasonCd = reasonCd;
            fileList = new List<string>();
        }

        public override string ExceptionCd
        {
            get
            {
                return EXCEPTION_CD;
            }
        }

        public string[] FileList
        {
            get
            {
                // Returns a new array on each call, so changing it does not alter the stored list.
                return fileList.ToArray();
            }
        }

        public void AddFileList(string[] list)
        {
            // Appends in order and keeps duplicates. A null array makes AddRange throw
            // ArgumentNullException.
            fileList.AddRange(list);
        }
    }
}
