/*
 * Index over the service folder, keyed by content code alone. The base class does all reading,
 * checking and writing; this class only supplies the file locations and the logical-name rule.
 */
using Garvavan.Evvero.EBConnect.FileIO;

namespace Garvavan.Evvero.EBConnect.IOManagement.Indexes
{
    // =============================================================================================
    /// <summary>
    /// 利用可能銀行情報インデックスクラス
    /// </summary>
    // =============================================================================================
    class AvailableBankInfoIndexFile:BaseBankInfoIndexFile
    {

        // ----------------------------------------
        // 定数
        // ----------------------------------------
        private const string F_NAME_AVAILABLE_BANK_INFO_IDX = "SvcIndex.idx";
        private const string F_NAME_LOGIC_AVAILABLE_BANK_INFO = "SvcIndex";


        //---------------------------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        //---------------------------------------------------------
        public AvailableBankInfoIndexFile()
            : base()
        {
            // Paths are built by plain concatenation, so FileEnvironments.DirService is used as a
            // prefix exactly as given.
            fileNameBankInfoIndexFull = FileEnvironments.DirService + F_NAME_AVAILABLE_BANK_INFO_IDX;
            folderName = FileEnvironments.DirService;
            // Logical name of the marker record that the base class requires in this index file.
            logicalFileName = F_NAME_LOGIC_AVAILABLE_BANK_INFO;
            physicalFileName = F_NAME_AVAILABLE_BANK_INFO_IDX;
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
            // With no content code set, NameValueCollection returns null, and the lookup then
            // matches only a record whose logical name is null.
            string keyData = indexData.KeyData[IndexData.KEY_CONTENT_CODE];

            return keyData;

        }

    }
}
