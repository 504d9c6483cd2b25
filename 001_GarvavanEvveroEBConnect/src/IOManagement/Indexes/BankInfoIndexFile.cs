/*
 * Index over the menu folder, whose entries are keyed by bank code followed by content code. Apart
 * from the paths and this key rule, all behaviour comes from BaseBankInfoIndexFile.
 */
using Garvavan.Evvero.EBConnect.FileIO;

namespace Garvavan.Evvero.EBConnect.IOManagement.Indexes
{
    // =============================================================================================
    /// <summary>
    /// 銀行情報インデックスクラス
    /// </summary>
    // =============================================================================================
    class BankInfoIndexFile:BaseBankInfoIndexFile
    {
        // ----------------------------------------
        // 定数
        // ----------------------------------------
        private const string F_NAME_BANK_INFO_IDX = "MenuIndex.idx";
        private const string F_NAME_LOGIC_BANK_INFO = "MenuIndex";
        

        //---------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        //---------------------------------------------------------
        public BankInfoIndexFile()
            : base()
        {
            // The full index path and the folder prefix both start from DirMenu, so physical files
            // named in this index are resolved inside that folder.
            fileNameBankInfoIndexFull = FileEnvironments.DirMenu + F_NAME_BANK_INFO_IDX;
            folderName = FileEnvironments.DirMenu;
            logicalFileName = F_NAME_LOGIC_BANK_INFO;
            physicalFileName = F_NAME_BANK_INFO_IDX;

        }


        //---------------------------------------------------------
        /// <summary>
        /// 論理名取得
        /// </summary>
        /// <param name="indexData">元になるインデックスデータ</param>
        /// <returns>論理ファイル名</returns>
        //---------------------------------------------------------
        protected override string GetLogicalName(IndexData indexData)
        {
            // Plain concatenation with no separator: bank code "0005" and content code "12" give
            // "000512". A missing key contributes an empty string, because concatenating null
            // yields nothing.
            string keyData = indexData.KeyData[IndexData.KEY_BANK_CODE] + indexData.KeyData[IndexData.KEY_CONTENT_CODE];

            return keyData;
        }

    }
}
