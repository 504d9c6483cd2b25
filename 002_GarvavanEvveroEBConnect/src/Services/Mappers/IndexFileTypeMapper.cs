/*
 * Builds a Hashtable that maps two eight-character codes to the full names of index file classes.
 * Both codes are also keys in FileLoaderMapper.
 */
using Garvavan.Evvero.EBConnect.IOManagement.Indexes;

namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
    /// <summary>
    /// IndexFileインスタンス生成のためのハッシュテーブルクラスです。
    /// </summary>
    class IndexFileTypeMapper : System.Collections.Hashtable
    {
        /// <summary>
        /// 本クラスのインスタンスを初期化します。
        /// </summary>
        public IndexFileTypeMapper()
        {
            this.Add("02010001", typeof(AvailableBankInfoIndexFile).FullName);
            this.Add("02020001", typeof(BankInfoIndexFile).FullName);
        }
    }
}
