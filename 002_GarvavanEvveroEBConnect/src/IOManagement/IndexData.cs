/*
 * Holds one index entry as it passes between callers and the index files: a request carries at
 * least FileType plus key values, and an answer carries the physical file name, its full path, a
 * version and the last download check date. Fields are set only by the constructors; only the key
 * collection can change after construction, through KeyData. The two shorter constructors leave
 * downloadCheckLastDate at DateTime.MinValue and the strings they do not take at null.
 */
using System;
using System.Collections.Specialized;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// 索引情報クラス
    /// </summary>
    class IndexData
    {

        #region 定数

        /// <summary>
        /// 銀行コードキー
        /// </summary>
        public const string KEY_BANK_CODE = "BankCode";
        /// <summary>
        /// コンテンツコードキー
        /// </summary>
        public const string KEY_CONTENT_CODE = "ContentCode";

        #endregion

        #region プライベート変数

        /// <summary>ファイル種類</summary>
        private string fileType;
        /// <summary>ファイル名</summary>
        private string fileName;
        /// <summary>フォルダパス+ファイル名</summary>
        private string fullFileName;
        /// <summary>バージョン</summary>
        private string version;
        /// <summary>キーデータ</summary>
        private NameValueCollection keyData;
        /// <summary>ダウンロードチェック日付</summary>
        private DateTime downloadCheckLastDate;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種類</param>
        public IndexData(string fileType)
        {
            // Request form: the file type selects the index file implementation, and the logical
            // name is then built from KeyData.
            this.fileType = fileType;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種類</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="version">バージョン</param>
        public IndexData(string fileType, string fileName, string version)
        {
            // Saving form: BaseBankInfoIndexFile.SaveToFile reads FileName and Version, treating
            // null in either as keeping what the index already stores for an existing record.
            this.fileType = fileType;
            this.fileName = fileName;
            this.version = version;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種類</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="fullFileName">フォルダパス+ファイル名</param>
        /// <param name="version">バージョン</param>
        /// <param name="downloadCheckLastDate">ダウンロードチェック日付</param>
        public IndexData(string fileType, string fileName, string fullFileName, string version, DateTime downloadCheckLastDate)
        {
            // Answer form built by GetIndexData, where fullFileName is the folder path followed by
            // the physical file name.
            this.fileType = fileType;
            this.fileName = fileName;
            this.fullFileName = fullFileName;
            this.version = version;
            this.downloadCheckLastDate = downloadCheckLastDate;
        }

        #endregion

        #region 公開プロパティ

        /// <summary>
        /// ファイル種類プロパティ
        /// </summary>
        public string FileType
        {
            get { return fileType; }
        }

        /// <summary>
        /// バージョンプロパティ
        /// </summary>
        public string Version
        {
            get { return version; }
        }

        /// <summary>
        /// ファイル名プロパティ
        /// </summary>
        public string FileName
        {
            get { return fileName; }
        }

        /// <summary>
        /// フォルダパス+ファイル名プロパティ
        /// </summary>
        public string FullFileName
        {
            get { return fullFileName; }
        }
        /// <summary>
        /// キーデータプロパティ
        /// </summary>
        public NameValueCollection KeyData
        {
            get {
                // Created on first access so callers can add keys straight away without a null
                // check; the collection is never replaced afterwards.
                if (keyData == null)
                {
                    //初回アクセス時にインスタンスを作成する
                    keyData = new NameValueCollection();
                }
                return keyData;
            }
        }

        /// <summary>
        /// 最終確認日プロパティ
        /// </summary>
        public DateTime DownloadCheckLastDate
        {
            // DateTime.MinValue when the object was built by either of the first two constructors.
            get { return downloadCheckLastDate; }
        }

        #endregion
    }
}
