/*
 * Static entry points for reading and writing external files: they call FileController, or
 * TemporaryManager for one file type, and translate the file layer's exceptions into
 * application-level ones. Loading maps missing or unreadable files to ExternalFileLoadException,
 * bad formats to ExternalFileFormatException and other FileIOExceptions to
 * FatalApplicationException. Saving does the same for write, move and format failures, passes
 * InternalFileAccessException and FatalApplicationException through, and wraps anything else as
 * fatal. The private constructor keeps the class from being instantiated.
 */
using System;
using System.IO;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;


namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// 外部ファイル読み書きクラス
    /// </summary>
    class ExternalIOManager
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private ExternalIOManager() 
        {
        }

        #endregion

        #region Pubicメソッド

        /// <summary>
        /// 外部ファイル読込処理（ファイル情報指定）
        /// </summary>
        /// <param name="fileInfo">読込ファイル情報</param>
        /// <returns>ファイルデータ</returns>
        public static IFileData LoadFromFile(IFileInfo fileInfo)
        {
            IFileData fileData = null;

            // Unlike SaveToFile there is no catch-all here: an exception that matches none of
            // these clauses leaves the method unchanged.
            try
            {
                fileData = FileController.Load(fileInfo);
            }
            catch (FileNotExistException ex)
            {
                throw new ExternalFileLoadException(ex);
            }
            catch (FileReadException ex)
            {
                throw new ExternalFileLoadException(ex);
            }
            catch (FileFormatException ex)
            {
                throw new ExternalFileFormatException(ex);
            }
            catch (FileIOException ex)
            {
                // Any other file-layer failure is fatal; the file's code and type travel with it
                // as reason and detail.
                throw new FatalApplicationException(ex.ExceptionCd, ex.FileType, ex);
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }

            return fileData;
        }

        /// <summary>
        /// 外部ファイル書込処理（ファイル情報指定）
        /// </summary>
        /// <param name="fileInfo">書込ファイル情報</param>
        public static void SaveToFile(IFileInfo fileInfo)
        {
            try
            {
                // Dispatches by file type, so the catches below cover both the move path and the
                // FileController.Save path.
                SaveExternalFile(fileInfo);
            }
            catch (InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (FileWriteException ex)
            {
                throw new ExternalFileSaveException(ex);
            }
            catch (TemporaryFileMoveException ex)
            {
                // The move error's reason and detail codes are carried over into the save
                // exception.
                throw new ExternalFileSaveException(ex.ReasonCd, ex.DetailCd ,ex);
            }
            catch (FileFormatException ex)
            {
                throw new ExternalFileFormatException(ex);
            }
            catch (FileIOException ex)
            {
                throw new FatalApplicationException(ex.ExceptionCd, ex.FileType, ex);
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Anything not recognised above is wrapped as fatal, so callers only see the
                // application exception types listed here.
                throw new FatalApplicationException(ex);
            }
        }

        #endregion

        #region Privateメソッド

        /// <summary>
        /// 外部ファイル書込み処理
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        private static void SaveExternalFile(IFileInfo fileInfo)
        {
            // Type "02010006" is not written here; its file is moved into place by
            // TemporaryManager.MoveFile using FilePath, and every other type is written by
            // FileController.Save from the file info.
            switch (fileInfo.FileType)
            {
                // レスポンスWBの場合
                case "02010006":
                    TemporaryManager.MoveFile(fileInfo.FilePath);
                    break;
                default:
                    FileController.Save(fileInfo);
                    break;
            }

        }

        #endregion
    }
}
