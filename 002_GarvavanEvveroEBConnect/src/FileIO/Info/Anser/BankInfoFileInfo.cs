/*
 * A settable bag holding a type code, path, output mode and a BankInfoFileData object, with no
 * formatting settings. It implements IFileInfo, so it can be passed to FileController.Save or
 * Load, which pick the saver or loader from FileType. Members store values as given; the short
 * reads 0 and the references read null until set.
 */
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;


namespace Garvavan.Evvero.EBConnect.FileIO.Info.Anser
{
    /// <summary>
    /// 【情報取得】EBConnect取得銀行情報ファイル（BANKINFO）の処理を定義する、
    /// FileInfoクラスです。
    /// </summary>
    internal class BankInfoFileInfo : IFileInfo
    {

        //======================================================
        // Private Instance Fields
        //======================================================

        /// <summary>
        /// ファイル形式を表します。
        /// </summary>
        private string fileType;

        /// <summary>
        /// ファイルパスを表します。
        /// </summary>
        private string filePath;

        /// <summary>
        /// ファイルの出力モードを表します。
        /// </summary>
        private short outputMode;



        /// <summary>
        ///  ファイルを表します。
        /// </summary>
        private BankInfoFileData fileData;


        //======================================================
        // Public Instance Properties
        //======================================================

        #region データファイル形式の共通情報

        /// <summary>
        /// ファイル形式を取得または設定します。
        /// </summary>
        public string FileType
        {
             set { fileType = value; }
            get { return fileType; }
        }

        /// <summary>
        /// ファイルパスを取得または設定します。
        /// </summary>
        public string FilePath
        {
            set { filePath = value; }
            get { return filePath; }
        }

        /// <summary>
        /// ファイル出力モードを取得または設定します。
        /// </summary>
        public short FileMode
        {
            // Backed by outputMode. FileIOConstants.F_OUTPUT_MODE_APPEND is 1, and a fresh
            // instance holds 0.
            set { outputMode = value; }
            get { return outputMode; }
        }


        /// <summary>
        /// ファイルデータを取得または設定します。
        /// </summary>
        public BankInfoFileData FileData
        {
            // Typed as BankInfoFileData, so no other data class fits. It stays null until
            // assigned, whether by a caller or a loader.
            set { fileData = value; }
            get { return fileData; }
        }


        #endregion

    }
}
