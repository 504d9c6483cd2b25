/*
 * An exception in the FileIOException family that always reports the fixed error code "FileCrypt".
 * It can also carry a file-type code and an inner exception.
 */
using System;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    /// <summary>
    /// File Crypt 例外(FileCrypt)
    /// </summary>
    internal class FileCryptException : FileIOException
    {

        //======================================================
        // Public Constants
        //======================================================

        /// <summary>
        /// エラーコード
        /// </summary>
        public const string EXCEPTION_CD = "FileCrypt";


        //======================================================
        // Constructors 
        //======================================================

        public FileCryptException() : base() { }

        /// <summary>
        /// Without a fileType argument, the inherited fileType field keeps its default.
        /// </summary>
        public FileCryptException(System.Exception innerException) : base(innerException) { }

        /// <summary>
        /// This overload uses the base's parameterless constructor, so it has no inner exception.
        /// fileType is a field inherited from FileIOException.
        /// </summary>
        public FileCryptException(string fileType) 
        {
            this.fileType = fileType;
        }

        public FileCryptException(string fileType , System.Exception innerException )
            : base(innerException) 
        {
            this.fileType = fileType;
        }


        //======================================================
        // Public Properties 
        //======================================================

        /// <summary>
        /// エラーコード
        /// </summary>
        public override string ExceptionCd
        {
            // A constant, so every instance reports the same code whatever fileType it holds.
            get{ return EXCEPTION_CD ;}
        }


    }
}
