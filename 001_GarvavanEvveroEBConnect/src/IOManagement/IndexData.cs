/*
 * Value object passed to IndexManager to ask for or record one index entry. The file type selects
 * the index implementation, KeyData supplies the values from which that implementation builds a
 * logical name, and the remaining fields describe the physical file. Read paths fill every field
 * from a stored record through the five-argument constructor. The shorter constructors leave file
 * name and version null, which the save path reads as keeping the stored values.
 */
using System;
using System.Collections.Specialized;


namespace Garvavan.Evvero.EBConnect.IOManagement
{
    // =============================================================================================
    /// <summary>
    /// インデックスファイル値クラス
    /// </summary>
    // =============================================================================================
    class IndexData
    {
        // KeyData要素名 各インデックスファイルにより定義するものが異なる
        public const string KEY_BANK_CODE         = "BankCode";
        /// <summary>
        /// Key names read by the index classes. The bank-info index joins bank code and content
        /// code; the available-bank-info index uses content code alone.
        /// </summary>
        public const string KEY_CONTENT_CODE      = "ContentCode";

        // -------------------------------------------------
        // インスタンス変数
        // -------------------------------------------------
        private string fileType; 
        private string fileName;
        private string fullFileName;
        private string version;
        /// <summary>
        /// No constructor sets this; it is created on first access through KeyData, and callers add
        /// their keys after construction.
        /// </summary>
        private NameValueCollection keyData;
        /// <summary>
        /// The first two constructors leave this at DateTime.MinValue, because DateTime is a value
        /// type.
        /// </summary>
        private DateTime downloadCheckLastDate;
        

        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        // ----------------------------------------
        public IndexData(string fileType)
        {
            // Only the file type is set. File name and version stay null, which
            // BaseBankInfoIndexFile.SaveToFile reads as keeping the stored physical file, digest
            // and version of an existing entry.
            this.fileType = fileType;
        }

        // ----------------------------------------
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="fileName">物理ファイル名</param>
        /// <param name="version">バージョン</param>  
        // ----------------------------------------
        public IndexData(string fileType, string fileName, string version)
        {
            // With a file name given, a save hashes that file and points the entry at it. A null
            // version still keeps the stored one.
            this.fileType = fileType;
            this.fileName = fileName;
            this.version = version;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="fileType">ファイル種別</param>
        /// <param name="fileName">物理ファイル名</param>
        /// <param name="fullFileName">フル物理ファイル名</param>
        /// <param name="version">バージョン</param>  
        /// <param name="downloadCheckLastDate">ダウンロード確認最終日時</param>
        public IndexData(string fileType, string fileName, string fullFileName, string version, DateTime downloadCheckLastDate)
        {
            // Used when returning a stored entry; fullFileName is the index folder joined with the
            // physical name.
            this.fileType = fileType;
            this.fileName = fileName;
            this.fullFileName = fullFileName;
            this.version = version;
            this.downloadCheckLastDate = downloadCheckLastDate;
        }

        // ----------------------------------------
        // プロパティ
        // ----------------------------------------
        /// <summary>
        /// ファイル種別
        /// </summary>
        public string FileType
        {
            get { return fileType; }
        }


        /// <summary>
        /// バージョン
        /// </summary>
        public string Version
        {
            get { return version; }
        }


        /// <summary>
        /// 物理ファイル名
        /// </summary>
        /// <returns>物理ファイル名</returns>
        public string FileName
        {
            get { return this.fileName; }
        }


        /// <summary>
        /// フル物理ファイル名
        /// </summary>
        /// <returns>フル物理ファイル名</returns>
        public string FullFileName
        {
            get { return this.fullFileName; }
        }


        /// <summary>
        /// キーデータ
        /// </summary>
        /// <returns>キーデータ</returns>
        public NameValueCollection KeyData
        {
            // Lazy creation means KeyData never returns null, so GetLogicalName can index it
            // directly; a missing key yields null from NameValueCollection.
            get { 
                if( keyData == null )
                {
                    keyData = new NameValueCollection();
                }
                return this.keyData;
            }
        }


        /// <summary>
        /// ダウンロード確認最終日時
        /// </summary>
        /// <returns>ダウンロード確認最終日時</returns>
        public DateTime DownloadCheckLastDate
        {
            get { return this.downloadCheckLastDate; }
        }

    }
}
