/*
 * Static wrapper over FileController that converts file-layer exceptions into application
 * exceptions. Load failures become ExternalFileLoadException, write and temporary-move failures
 * become ExternalFileSaveException, and format problems become ExternalFileFormatException. Any
 * other FileIOException becomes a FatalApplicationException with the same code and file type. The
 * private constructor means the class is used only through its static methods.
 */
using System;
using System.IO;

using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Data;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    // =============================================================================================
    /// <summary>
    /// 共通外部ファイル操作を担当するクラス
    /// </summary>
    // =============================================================================================
    internal class ExternalIOManager
    {
        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        // ----------------------------------------
        private ExternalIOManager() {}


        // ----------------------------------------
        /// <summary>
        /// ファイルからデータクラスを生成
        /// </summary>
        /// <param name="fileInfo">ロードするファイル情報</param>
        /// <returns>ロードしたファイルデータ</returns>
        // ----------------------------------------
        public static IFileData LoadFromFile(IFileInfo fileInfo)
        {
            IFileData fileData = null;

            try
            {
                // Not-exist and read failures both map to the load exception, so callers see one
                // type for a missing or an unreadable file and must read the reason code to tell
                // them apart.
                fileData = FileController.Load(fileInfo);
            }
            catch (FileNotExistException fileNotExistException)
            {
                // ファイル存在エラー
                throw new ExternalFileLoadException(fileNotExistException);
            }
            catch (FileReadException fileReadException)
            {
                // ファイル読込エラー
                throw new ExternalFileLoadException(fileReadException);
            }
            catch (FileFormatException fileFormatException)
            {
                // ファイル書式エラー
                throw new ExternalFileFormatException(fileFormatException);
            }
            catch (FileIOException fileIOException)
            {
                // その他エラー
                throw new FatalApplicationException(fileIOException.ExceptionCd, fileIOException.FileType, fileIOException);
            }
            catch (FatalApplicationException fatalException)
            {
                // Fatal exceptions are rethrown as they are rather than wrapped. There is no
                // catch-all in this method, so any other exception type leaves LoadFromFile
                // unchanged.
                throw fatalException;
            }

            return fileData;
        }


        // ----------------------------------------
        /// <summary>
        /// ファイルをセーブ
        /// </summary>
        /// <param name="fileInfo">セーブするファイル情報</param>
        // ----------------------------------------
        public static void SaveToFile(IFileInfo fileInfo)
        {
            try
            {
                // InternalFileAccessException is caught first and rethrown untouched, so it is not
                // turned into a save error or a fatal error.
                SaveExternalFile(fileInfo);
            }
            catch (InternalFileAccessException internalException)
            {
                // 外部ファイルアクセス例外
                throw internalException;
            }
            catch (FileWriteException fileSaveException)
            {
                // ファイルセーブエラー
                throw new ExternalFileSaveException(fileSaveException);
            }
            catch (TemporaryFileMoveException tempMoveException)
            {
                // ファイルセーブエラー
                throw new ExternalFileSaveException(tempMoveException.ReasonCd, tempMoveException.DetailCd, tempMoveException);
            }
            catch (FileFormatException fileNotExistException)
            {
                // ファイル書式エラー
                throw new ExternalFileFormatException(fileNotExistException);
            }
            catch (FileIOException fileIOException)
            {
                // その他エラー
                throw new FatalApplicationException(fileIOException.ExceptionCd, fileIOException.FileType, fileIOException);
            }
            catch (FatalApplicationException fatalException)
            {
                // Caught ahead of the general handler so that an existing fatal error is not
                // wrapped a second time by the catch below.
                throw fatalException;
            }
            catch (Exception ex)
            {
                // Anything not matched above becomes fatal. Every exception leaving SaveToFile is
                // therefore one of the types named in these catch clauses.
                throw new FatalApplicationException(ex);
            }

        }


        // ----------------------------------------
        //  外部ファイルをセーブ （一部例外は外部でキャッチ）
        // ----------------------------------------
        private static void SaveExternalFile(IFileInfo fileInfo)
        {
            // Only forwards to FileController.Save; every exception it raises is classified by the
            // catch clauses in SaveToFile.
            FileController.Save(fileInfo);
        }

    }

}
