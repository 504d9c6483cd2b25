/*
 * Defines the file I/O exception types. FileIOException carries an optional file type string, and
 * FileFormatException and FileReadException derive from it, each reporting its own code through
 * ExceptionCd.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    /// <summary>
    /// ファイルI/O例外基底クラス（外字）
    /// </summary>
    internal class FileIOException : BaseApplicationException
    {
        public const string EXCEPTION_CD = "FileIO";

        /// <summary>
        /// Protected so derived constructors can set it after calling a base constructor that takes
        /// no file type; it is null when none was given.
        /// </summary>
        protected string fileType;

        public FileIOException()
        {
        }

        public FileIOException(Exception innerException)
            : base(innerException)
        {
        }

        public FileIOException(string fileType, Exception innerException)
            : base(innerException)
        {
            this.fileType = fileType;
        }

        public override String ExceptionCd
        {
            get
            {
                return EXCEPTION_CD;
            }
        }

        public string FileType
        {
            get
            {
                return fileType;
            }
        }
    }
    /// <summary>
    /// ファイル形式が不正な場合に発生する例外（外字）
    /// </summary>
    internal class FileFormatException : FileIOException
    {
        /// <summary>
        /// Hides FileIOException.EXCEPTION_CD. ExceptionCd returns this value, so a
        /// FileFormatException reports FileFormat rather than FileIO.
        /// </summary>
        public const string EXCEPTION_CD = "FileFormat";

        public FileFormatException()
        {
        }

        public FileFormatException(Exception innerException)
            : base(innerException)
        {
        }

        /// <summary>
        /// Calls the parameterless base constructor, so there is no inner exception.
        /// </summary>
        public FileFormatException(string fileType)
        {
            this.fileType = fileType;
        }

        public FileFormatException(string fileType, Exception innerException)
            : base(innerException)
        {
            this.fileType = fileType;
        }

        public override String ExceptionCd
        {
            get
            {
                return EXCEPTION_CD;
            }

        }
    }

    /// <summary>
    /// ファイルの読み込みに失敗した場合に発生する例外（外字）
    /// </summary>
    internal class FileReadException : FileIOException
    {
        /// <summary>
        /// Hides FileIOException.EXCEPTION_CD, so ExceptionCd on a FileReadException reports
        /// FileRead.
        /// </summary>
        public const string EXCEPTION_CD = "FileRead";

        public FileReadException()
        {
        }

        public FileReadException(Exception innerException)
            : base(innerException)
        {
        }

        /// <summary>
        /// Calls the parameterless base constructor, so there is no inner exception.
        /// </summary>
        public FileReadException(string fileType)
        {
            this.fileType = fileType;
        }

        public FileReadException(string fileType, Exception innerException)
            : base(innerException)
        {
            this.fileType = fileType;
        }

        public override String ExceptionCd
        {
            get
            {
                return EXCEPTION_CD;
            }

        }
    }
}
