/*
 * Maps file-type ID strings to the full type names of loader classes, storing names rather than
 * Type objects; the Hashtable indexer returns null for any ID not added here.
 */
using System.Collections;
using Garvavan.Evvero.EBConnect.FileIO.Loaders.Common;

namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
    /// <summary>
    /// ファイル名(ファイル種別判別ID)とファイルローダークラスのマッピングクラス
    /// </summary>
    /// <remarks>
    /// ファイル名(ファイル種別判別ID)とファイルローダークラスのマッピング情報を記載したクラスです。
    /// </remarks>
    internal class FileLoaderMapper : Hashtable
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileLoaderMapper()
        {
        
            // Each ID may appear only once, since Add throws on a repeated key.
            Add("02010007", typeof(EnvironmentFileLoader).FullName);
            Add("02010003", typeof(ClientCertFileLoader).FullName);
            Add("02010004", typeof(IndexFileLoader).FullName);
            Add("02010002", typeof(UriFileLoader).FullName);
            Add("02010008", typeof(ProxyInfoFileLoader).FullName);
        
        }
    }
}
