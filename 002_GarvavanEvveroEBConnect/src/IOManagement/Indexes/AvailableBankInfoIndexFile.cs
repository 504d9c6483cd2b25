/*
 * Index file implementation kept in the service directory: it fixes the index file's path, its
 * folder and the names of its initial record, and derives an entry's logical name from the content
 * code alone. All reading, hashing and saving is inherited from BaseBankInfoIndexFile.
 */
using Garvavan.Evvero.EBConnect.FileIO;

namespace Garvavan.Evvero.EBConnect.IOManagement.Indexes
{
    /// <summary>
    /// 利用可能銀行一覧情報索引ファイル実装クラス
    /// </summary>
    class AvailableBankInfoIndexFile : BaseBankInfoIndexFile
    {
        #region 定数
        
        /// <summary>
        /// ファイル名（利用可能銀行一覧索引ファイル）
        /// </summary>
        private const string F_NAME_AVAILABLE_BANK_INFO_IDX = "SvcIndex.idx";

        /// <summary>
        /// 論理ファイル名（利用可能銀行一覧）
        /// </summary>
        private const string F_NAME_LOGIC_AVAILABLE_BANK_INFO = "SvcIndex";

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AvailableBankInfoIndexFile()
        {
            // フィールド初期化
            this.fileNameBankInfoIndexFull = FileEnvironments.DirService + F_NAME_AVAILABLE_BANK_INFO_IDX;
            // Folder of the indexed data files; it is prepended to each physical file name when
            // hashing or returning full paths.
            this.folderName = FileEnvironments.DirService;
            // Logical and physical names of the initial record, written into a new index file and
            // later checked for on every read and save.
            this.logicalFileName = F_NAME_LOGIC_AVAILABLE_BANK_INFO;
            this.physicalFileName = F_NAME_AVAILABLE_BANK_INFO_IDX;

        }
        #endregion

        #region オーバーライド
        /// <summary>
        /// 論理ファイル名取得
        /// </summary>
        /// <param name="indexData">索引情報</param>
        /// <returns>論理ファイル名</returns>
        protected override string GetLogicalName(IndexData indexData)
        {
            // 論理ファイル名（コンテンツコード）取得
            string logicalName = indexData.KeyData[IndexData.KEY_CONTENT_CODE];
            // Only the content code counts, e.g. content code "A01" gives logical name "A01"
            // whatever bank code KeyData holds.
            return logicalName;
        }
        #endregion
       
    }
}
