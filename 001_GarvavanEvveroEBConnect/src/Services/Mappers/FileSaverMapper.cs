/*
 * Maps file-type ID strings to the full type names of saver classes; several IDs share one saver,
 * and the 0201 IDs here are also keys in the loader table.
 */
using System.Collections;
using Garvavan.Evvero.EBConnect.FileIO.Savers.Common;

namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
    /// <summary>
    /// ファイル名(ファイル種別判別ID)とファイルセーバークラスのマッピングクラス
    /// </summary>
    /// <remarks>
    /// ファイル名(ファイル種別判別ID)とファイルセーバークラスのマッピング情報を記載したクラスです。
    /// </remarks>
    internal class FileSaverMapper : Hashtable
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileSaverMapper()
        {
          Add("01010003", typeof(ClientCertListFileSaver).FullName);
          // ClientCertFileSaver is registered under both 02010003 and 01010004, and UriFileSaver
          // under both 01010002 and 02010002; only the keys must differ.
          Add("02010003", typeof(ClientCertFileSaver).FullName);
          Add("01010004", typeof(ClientCertFileSaver).FullName);
          Add("02010004", typeof(IndexFileSaver).FullName);
          Add("01010002", typeof(UriFileSaver).FullName);
          Add("02010002", typeof(UriFileSaver).FullName);
          Add("02010008", typeof(ProxyInfoFileSaver).FullName);
        }
    }
}
