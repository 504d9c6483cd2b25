/*
 * Routes a save or a load to the saver or loader that FileSaverFactory or FileLoaderFactory
 * creates for the file's FileType code. Application exceptions listed in the catch clauses pass
 * through unchanged. Any other exception, factory failures included, is wrapped in
 * FatalApplicationException, so callers see only those listed types or that wrapper.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Loaders;
using Garvavan.Evvero.EBConnect.FileIO.Savers;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    /// <summary>
    /// ファイル入出力を管理するクラス
    /// </summary>
    internal static class FileController
    {

        //======================================================
        // Methods
        //======================================================

        /// <summary>
        /// ファイルを保存する。
        /// </summary>
        /// <param name="fileInfo">保存対象ファイル情報。</param>
        public static void Save(IFileInfo fileInfo)
        {
            try
            {
                BaseFileSaver saver =
                    FileSaverFactory.Create(fileInfo.FileType);

                saver.Save(fileInfo);

            }
            catch (FileWriteException we)
            {
                // A bare throw keeps the original stack trace. FileCryptException derives from
                // FileIOException and so must stay above the FileIOException clause, because C#
                // rejects a catch placed after one for its base class.
                throw;
            }
            catch (FileFormatException fe)
            {
                throw;
            }
            catch (FileCryptException ce)
            {
                throw;
            }
            catch (FileIOException fioe)
            {
                throw;
            }
            catch (FatalApplicationException fae)
            {
                throw;
            }
            catch (Exception e)
            {
                // A null fileInfo lands here too: the NullReferenceException from reading FileType
                // gets wrapped.
                throw new FatalApplicationException(e);
            }
                    
        }


        /// <summary>
        /// ファイルを取得する。
        /// </summary>
        /// <param name="fileInfo">取得ファイル情報。</param>
        /// <returns>読み込んだデータ</returns>
        public static IFileData Load(IFileInfo fileInfo)
        {
            IFileData fileData = null;
            try
            {
                BaseFileLoader loader = FileLoaderFactory.Create(fileInfo.FileType);
                // Whatever the loader returns, null included, is returned as is, typed only as
                // IFileData.
                fileData = loader.Load(fileInfo);
            }
            catch (FileCryptException ce  )
            {
                // Same ordering rule as in Save: this clause must precede the FileIOException
                // clause further down.
                throw ;
            }
            catch (FileReadException re ) 
            {
                throw ;
            }
            catch (FileNotExistException nee )
            {
                throw ;
            }
            catch (FileFormatException fe )
            {
                throw ;
            }
            catch (FileIOException fioe )
            {
                throw ;
            }
            catch (FatalApplicationException fae )
            {
                throw ;
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }

            return fileData;
        }



    


    }

}
