/*
 * Holds the records of a logical file management file. Each record links a logical file name to a
 * physical file name, a version, a message digest and a last download-check date. IndexFileData
 * keeps the record array and returns a copy of it, and IndexRecord keeps its values as given and
 * exposes getters only.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// 論理ファイル管理ファイルデータ
    /// </summary>
    internal class IndexFileData : IFileData
    {
        #region メンバ

        private IndexRecord[] record;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Stores the caller's array by reference; null makes Record return null.
        /// </summary>
        public IndexFileData(IndexRecord[] record)
        {
            this.record = record;
        }

        #endregion

        #region プロパティ

        public IndexRecord[] Record
        {
            get
            {
                // Copies the array but shares the records; they have no setters, so the copy
                // cannot be used to change them.
                IndexRecord[] cp = null;
                if (record != null)
                {
                    cp = new IndexRecord[record.Length];
                    record.CopyTo(cp, 0);
                }
                return cp;
            }
        }
        #endregion
    }

    /// <summary>
    /// 論理ファイル管理ファイルのレコード
    /// </summary>
    internal class IndexRecord
    {
        #region メンバ

        private string logicalFileName;
        private string physicalFileName;
        private string messageDigest;
        private string ver;
        private string downloadCheckLastDate;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// The parameter order puts ver before messageDigest, unlike the field order, so callers
        /// must pass the version third and the digest fourth.
        /// </summary>
        public IndexRecord(string logicalFileName, string physicalFileName,
            string ver, string messageDigest, string downloadCheckLastDate)
        {
            this.logicalFileName = logicalFileName;
            this.physicalFileName = physicalFileName;
            this.ver = ver;
            this.messageDigest = messageDigest;
            this.downloadCheckLastDate = downloadCheckLastDate;
        }
        #endregion

        #region プロパティ

        public string LogicalFileName
        {
            get
            {
                return logicalFileName;
            }
        }

        public string PhysicalFileName
        {
            get
            {
                return physicalFileName;
            }
        }

        public string MessageDigest
        {
            get
            {
                return messageDigest;
            }
        }

        public string Ver
        {
            get
            {
                return ver;
            }
        }

        public string DownloadCheckLastDate
        {
            get
            {
                return downloadCheckLastDate;
            }
        }
        #endregion
    }
}
