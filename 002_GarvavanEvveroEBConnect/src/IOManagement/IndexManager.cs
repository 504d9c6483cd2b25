/*
 * Static entry points for the index files. Initialize reads every class name mapped under
 * MappingCategory.IndexFileType, creates each by reflection and lets it create its index file;
 * GetIndex and SetIndex ask IndexesFactory for the implementation mapped to the entry's FileType
 * and delegate the read or save to it. Each call works on a fresh implementation instance, so
 * nothing is shared between calls except the files on disk. Errors are narrowed to
 * FileFalsifiedException, InternalFileAccessException and FatalApplicationException, with anything
 * else wrapped as fatal.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.IOManagement.Indexes;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// 索引ファイル管理クラス
    /// </summary>
    class IndexManager
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private IndexManager() 
        {
        }

        #endregion

        #region Publicメソッド

        /// <summary>
        /// 索引ファイル初期化
        /// </summary>
        public static void Initialize()
        {
            try
            {
                string[] propertyValues = MappingService.GetPropertyValues(MappingCategory.IndexFileType);

                foreach (string className in propertyValues)
                {
                    // If the mapped name cannot be resolved, GetType returns null, CreateInstance
                    // then throws, and the catch-all turns that into a fatal error.
                    Type type = Type.GetType(className);
                    IIndexFile indexFile = (IIndexFile)Activator.CreateInstance(type);

                    indexFile.Initialize();
                }
            }
            catch (InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
        }

        /// <summary>
        /// 索引取得
        /// </summary>
        /// <param name="indexData">索引情報</param>
        /// <returns>索引情報</returns>
        public static IndexData GetIndex(IndexData indexData)
        {
            IndexData retIndexData = null;
            try
            {
                IIndexFile indexFile = IndexesFactory.CreateIndexFile(indexData.FileType);
                // May throw FileFalsifiedException after the implementation has already repaired
                // its index; it is rethrown unchanged so the caller receives the file list it
                // carries.
                retIndexData = indexFile.GetIndexData(indexData);
            }
            catch (FileFalsifiedException ex)
            {
                throw ex;
            }
            catch (InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
            return retIndexData;
        }

        /// <summary>
        /// 索引設定
        /// </summary>
        /// <param name="indexData">索引情報</param>
        public static void SetIndex(IndexData indexData)
        {
            try
            {
                IIndexFile indexFile = IndexesFactory.CreateIndexFile(indexData.FileType);
                // Writes the entry into its index file, with failures narrowed to the same three
                // exception types as GetIndex.
                indexFile.SaveToFile(indexData);
            }
            catch (FileFalsifiedException ex)
            {
                throw ex;
            }
            catch (InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
        }
        #endregion
    }
}
