/*
 * Wraps one file path in a FileSystemInfo subclass that remembers a file-type code and turns I/O
 * failures into exceptions that carry that code. The constructor builds an inner FileInfo. Length,
 * Exists, Name, MoveTo and the instance Delete all forward to it, so they act on the path the
 * object was made with. The static Delete removes a whole list of paths with the same
 * attribute-clearing steps. GetFileHashCode hashes a file's contents and uses no instance state.
 */
using System;
using System.IO;
using System.Security.Cryptography;


namespace Garvavan.Evvero.EBConnect.FileIO
{
    /// <summary>
    /// FileSystemInfoプロパティ拡張クラス。
    /// </summary>
    internal class ExtendedFileSystemInfo : FileSystemInfo
    {

        //======================================================
        // Private Fields
        //======================================================

        /// <summary>
        ///  ファイル形式。
        /// </summary>
        private string fileType;

        /// <summary>
        ///  ファイル情報。
        /// </summary>
        private System.IO.FileInfo fileInfo;


        //======================================================
        // Constructors
        //======================================================

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル形式</param>
        /// <param name="path">ファイルパス</param>
        public ExtendedFileSystemInfo(string fileType , string path)
        {
            try
            {
                this.fileType = fileType;
                // FullPath and OriginalPath are protected FileSystemInfo fields. Both get the path
                // exactly as passed, unnormalised, so the inherited FullName returns it unchanged.
                FullPath = path;
                OriginalPath = path;
                // FileInfo's constructor rejects a null, empty or malformed path, and the catch
                // turns that into a FileAccessException tagged with the type code. It does not
                // check that the file exists.
                fileInfo = new System.IO.FileInfo(path);
            }
            catch (System.Exception e)
            {
                throw new FileAccessException(fileType, e);
            }

        }


        //======================================================
        // Public Properties
        //======================================================

        /// <summary>
        /// ファイルサイズ（バイト数）
        /// </summary>
        public long Length
        {
            // FileInfo.Length throws FileNotFoundException when the file is missing, and this
            // getter lets that escape unwrapped.
            get { return fileInfo.Length; }
        }

        /// <summary>
        /// ファイルの存在チェック
        /// </summary>
        public override bool Exists
        {
            // FileInfo caches its state on first read, so this can still report an old value after
            // the file is created or deleted elsewhere.
            get { return fileInfo.Exists; }
        }

        /// <summary>
        /// ファイル名を取得
        /// </summary>
        public override string Name
        {
            get { return fileInfo.Name; }
        }

        //======================================================
        // Public Methods
        //======================================================

        /// <summary>
        /// ファイルの移動をおこなう。
        /// </summary>
        /// <param name="destFilePath">移動先のファイルパス</param>
        public void MoveTo( string destFilePath )
        {
            try
            {
                // If the move fails, for example because the destination already exists, the error
                // is rethrown as FileMoveException. After a successful move the inner FileInfo
                // refers to the new location, so Name follows it.
                fileInfo.MoveTo(destFilePath);
            }
            catch (Exception e)
            {
                throw new FileMoveException(fileType, e);
            }
        }


     
        /// <summary>
        /// ファイルの削除をおこなう。
        /// </summary>
        public override void Delete()
        {
            try
            {
                // File.Exists checks the disk directly instead of the cached FileInfo state, so
                // deleting a file that is already gone does nothing and raises no error.
                if (File.Exists(fileInfo.FullName))
                {
                    // Resetting attributes to Normal clears ReadOnly first, which would otherwise
                    // make the delete fail.
                    File.SetAttributes(fileInfo.FullName, FileAttributes.Normal);    //FileAttribute

                    fileInfo.Delete();
                }
            }
            catch (Exception e)
            {
                throw new FileDeleteException(fileType, e);
            }
        }

        /// <summary>
        /// ファイルの削除をおこなう。
        /// </summary>
        /// <param name="fileType">ファイル形式</param>
        /// <param name="filePathList">ファイルパスのリスト</param>
        public static void Delete(string fileType, string[] filePathList )
        {
            try
            {
                // Paths are removed in order, and the first failure stops the loop: earlier files
                // stay deleted, later ones remain. A null array also ends up in the catch as
                // FileDeleteException.
                foreach (string filePath in filePathList)
                {
                    if (File.Exists(filePath))
                    {
                        File.SetAttributes(filePath, FileAttributes.Normal);    //FileAttribute

                        File.Delete(filePath);
                    }
                }
            }
            catch (Exception e)
            {
                throw new FileDeleteException(fileType, e);
            }

        }


        //======================================================
        // Static Methods
        //======================================================



        //------------------------------------------------------
        // ファイルのハッシュコード
        //------------------------------------------------------

        /// <summary>
        /// ファイルのハッシュコードを計算する。
        /// </summary>
        /// <param name="filePath">ファイルパス。</param>
        /// <returns>ハッシュコード</returns>
        public static byte[] GetFileHashCode(string filePath)
        {
            byte[] hashCode = null;
            try
            {
                // With no name given, Create returns the platform's default algorithm, so results
                // are only comparable with other hashes made by this method.
                HashAlgorithm hashAlgo = HashAlgorithm.Create();

                // The file is opened read-only. A missing file maps to FileNotExistException.
                // Anything else, such as a missing directory or denied access, becomes
                // FatalApplicationException.
                using (FileStream fileStr = new FileStream(filePath, FileMode.Open,
                                                    FileAccess.Read))
                {
                    hashCode = hashAlgo.ComputeHash(fileStr);
                }
            }
            catch (FileNotFoundException e)
            {
                throw new FileNotExistException(e);
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
            return hashCode;
        }


    }
}
