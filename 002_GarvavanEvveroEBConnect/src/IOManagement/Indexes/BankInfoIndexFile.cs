/*
 * Index file implementation kept in the menu directory: it fixes the index file's path, its folder
 * and the names of its initial record, and keys each entry by bank code followed by content code.
 * Reading, hashing and saving come from BaseBankInfoIndexFile.
 */
using Garvavan.Evvero.EBConnect.FileIO;

namespace Garvavan.Evvero.EBConnect.IOManagement.Indexes
{
    /// <summary>
    /// メニュー情報索引ファイル実装クラス
    /// </summary>
    class BankInfoIndexFile :BaseBankInfoIndexFile
    {
        #region 定数

        /// <summary>
        /// ファイル名（メニュー索引ファイル）
        /// </summary>
        private const string F_NAME_BANK_INFO_IDX = "MenuIndex.idx";

        /// <summary>
        /// 論理ファイル名（メニュー）
        /// </summary>
        private const string F_NAME_LOGIC_BANK_INFO = "MenuIndex";

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BankInfoIndexFile()
        {
            // フィールド初期化
            this.fileNameBankInfoIndexFull = FileEnvironments.DirMenu + F_NAME_BANK_INFO_IDX;
            // Folder of the indexed data files, prepended to physical file names when hashing or
            // building full paths.
            this.folderName = FileEnvironments.DirMenu;
            this.logicalFileName = F_NAME_LOGIC_BANK_INFO;
            this.physicalFileName = F_NAME_BANK_INFO_IDX;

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
            // 論理ファイル名（銀行コード、コンテンツコード）取得
            string logicalName = indexData.KeyData[IndexData.KEY_BANK_CODE] + indexData.KeyData[IndexData.KEY_CONTENT_CODE];
            // Plain concatenation with no separator, e.g. bank "0001" and content "A01" give
            // "0001A01"; a missing key contributes nothing, since a null string concatenates as
            // empty.
            return logicalName;
        }
        #endregion
       
    }
}
