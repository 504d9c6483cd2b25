using System.Collections;
using Garvavan.Evvero.EBConnect.IOManagement.Indexes;

namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
    /// <summary>
    /// ファイル名(ファイル種別判別ID)とインデックスファイルタイプクラスのマッピングクラス
    /// </summary>
    /// <remarks>
    /// ファイル名(ファイル種別判別ID)とインデックスファイルタイプクラスのマッピング情報を記載したクラスです。
    /// </remarks>
    internal class IndexFileTypeMapper : Hashtable
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public IndexFileTypeMapper()
        {
            // 引数 1 : ファイル名(ファイル種別判別ID)
            // 引数 2 : プログラム名
            Add("02010001", typeof(AvailableBankInfoIndexFile).FullName);
            // Only the 02010001 and 02020001 index IDs are listed. 02010004 goes to
            // IndexFileLoader and IndexFileSaver instead, not to this table.
            Add("02020001", typeof(BankInfoIndexFile).FullName);
        }
    }
}
