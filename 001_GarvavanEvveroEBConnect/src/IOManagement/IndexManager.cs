/*
 * Static entry point for index files. Initialize creates every index type listed in the mapping
 * configuration and makes sure its file exists. GetIndex and SetIndex pick one implementation
 * through IndexesFactory by the request's file type and delegate the lookup or save to it. A new
 * implementation object is created on every call, so nothing is kept between calls except what the
 * index files hold on disk. Tampering, internal access and fatal exceptions pass through
 * unchanged; anything else becomes fatal.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.IOManagement.Indexes;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// インデックスファイルクラス
    /// </summary>
    /// <remarks>どのファイル種別に関してもインデックスファイルを生成出来るように設計すること。</remarks>
    class IndexManager
    {
        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        // ----------------------------------------
        private IndexManager()
        {}

        // ----------------------------------------
        /// <summary>
        /// ファイル初期化
        /// </summary>
        // ----------------------------------------
        public static void Initialize()
        {
            try
            {
                // Configに紐づく全てのインデックスファイルを作成する。
                string[] indexTypeNames
                    = MappingService.GetPropertyValues(MappingCategory.IndexFileType);

                // Each listed type name is loaded by reflection and must name a class that
                // implements IIndexFile and has a public parameterless constructor. Type.GetType
                // returns null for an unknown name, which makes CreateInstance throw and ends up
                // as a fatal error below.
                foreach (string typeName in indexTypeNames)
                {
                    Type type = Type.GetType(typeName);
                    IIndexFile indexFile = (IIndexFile)Activator.CreateInstance(type);
                    // Initialization stops at the first type that fails, and types later in the
                    // list are not initialized.
                    indexFile.Initialize();
                }
            }
            catch (InternalFileAccessException internalFileException)
            {
                throw internalFileException;
            }
            catch (FatalApplicationException fatalException)
            {
                throw fatalException;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
        }

        // ----------------------------------------
        /// <summary>
        /// インデックスファイル取得
        /// </summary>
        /// <param name="indexData">取得対象インデックス情報</param>
        /// <returns>生成されたインデックス情報</returns>
        // ----------------------------------------
        public static IndexData GetIndex(IndexData indexData)
        {
            IndexData returnData = null;
            try
            {
                // The file type is the mapping key. The returned object is a new instance, so the
                // index file is read from disk on every call.
                IIndexFile indexFile = IndexesFactory.CreateIndexFile(indexData.FileType);
                returnData = indexFile.GetIndexData(indexData);
            }
            catch (FileFalsifiedException falsifiedException)
            {
                // Tampering is rethrown by type so the caller can react to it. The bank-info index
                // implementations have already reset the affected entry or the whole file before
                // it arrives here.
                throw falsifiedException;
            }
            catch (InternalFileAccessException internalFileException)
            {
                throw internalFileException;
            }
            catch (FatalApplicationException fatalException)
            {
                throw fatalException;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }

            return returnData;
        }

        // ----------------------------------------
        /// <summary>
        /// インデックスファイル設定
        /// </summary>
        // ----------------------------------------
        public static void SetIndex(IndexData indexData)
        {
            try
            {
                IIndexFile indexFile = IndexesFactory.CreateIndexFile(indexData.FileType);
                // The implementation rewrites its whole index file with the updated entry.
                indexFile.SaveToFile(indexData);
            }
            catch (FileFalsifiedException falsifiedException)
            {
                throw falsifiedException;
            }
            catch (InternalFileAccessException internalFileException)
            {
                throw internalFileException;
            }
            catch (FatalApplicationException fatalException)
            {
                throw fatalException;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
        }

    }
}
