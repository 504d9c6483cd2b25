/*
 * Maps a file type to an index implementation through the IndexFileType mapping. It creates a new
 * instance of that class by reflection on every call.
 */
using System;

using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.IOManagement.Indexes
{
    // =============================================================================================
    /// <summary>
    /// インデックスファクトリ
    /// </summary>
    // =============================================================================================
    class IndexesFactory
    {
        // ----------------------------------------
        /// <summary>
        /// インデックスファイル生成
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        /// <returns>インデックスファイルインスタンス</returns>
        // ----------------------------------------
        public static IIndexFile CreateIndexFile(string fileType)
        {
            IIndexFile returnFile = null;
            try
            {
                string typeName = MappingService.GetProperty(MappingCategory.IndexFileType, fileType);
                // An unknown type name gives null here, and CreateInstance then throws. That
                // failure, like a mapping failure or a missing constructor, is reported as
                // FatalApplicationException.
                Type type = Type.GetType(typeName);
                returnFile = (IIndexFile)Activator.CreateInstance(type);
            }
            catch( MappingServiceException mappingException )
            {
                throw new FatalApplicationException(mappingException);
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
            return returnFile;
        }
    }
}
