/*
 * Resolves the index file implementation for a file type: the class name mapped under
 * MappingCategory.IndexFileType is loaded by reflection, and a new instance is returned on each
 * call. Any failure, including a missing mapping, an unresolvable type or a failed cast, becomes
 * FatalApplicationException.
 */
using System;
using Garvavan.Evvero.EBConnect.Services;


namespace Garvavan.Evvero.EBConnect.IOManagement.Indexes
{
    /// <summary>
    /// 索引ファイルファクトリクラス
    /// </summary>
    class IndexesFactory
    {
        /// <summary>
        /// 索引ファイル生成
        /// </summary>
        /// <param name="fileType">索引情報</param>
        /// <returns>索引ファイル</returns>
        public static IIndexFile CreateIndexFile(string fileType)
        {
            IIndexFile indexFile = null;
            try
            {
                string className = MappingService.GetProperty(MappingCategory.IndexFileType, fileType);
                Type type = Type.GetType(className);
                indexFile = (IIndexFile)Activator.CreateInstance(type);
            }
            catch (MappingServiceException ex)
            {
                throw new FatalApplicationException(ex);
            }
            catch(Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
            return indexFile;
        }
        
    }
}
