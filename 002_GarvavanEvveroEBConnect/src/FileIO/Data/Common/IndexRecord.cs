/*
 * Holds one index file row: a logical file name, a physical file name, a version, a message
 * digest, and a last-changed date string that the field comment marks as GMT. All five values come
 * in through the constructor in that order and are read back unchanged through getters.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// インデックスファイルの実データ部のレコードを保持するクラス
    /// </summary>
    internal class IndexRecord
    {
        /// <summary>
        /// 論理ファイル名
        /// </summary>
        private string logicalFileName;

        /// <summary>
        /// 物理ファイル名
        /// </summary>
        private string physicalFileName;

        /// <summary>
        /// インデックスファイルのVER
        /// </summary>
        private string ver;

        /// <summary>
        /// メッセージダイジェスト
        /// </summary>
        private string messageDigest;

        /// <summary>
        /// ファイル変更日時(GMT時間)
        /// </summary>
        private string downloadCheckLastDate;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public IndexRecord(string logicalFileName,
            string physicalFileName,
            string ver,
            string messageDigest,
            string downloadCheckLastDate)
        {
            //**********************************
            //引数割り当て
            //**********************************
            this.logicalFileName = logicalFileName;
            // Values are stored without trimming or validation; a null argument reads back as
            // null.
            this.physicalFileName = physicalFileName;
            this.ver = ver;
            this.messageDigest = messageDigest;
            this.downloadCheckLastDate = downloadCheckLastDate;
        }

        /// <summary>
        /// logicalFileNameへのアクセスアクセッサ
        /// </summary>
        public string LogicalFileName
        {
            get
            {
                return (this.logicalFileName);
            }
        }

        /// <summary>
        /// physicalFileNameへのアクセスアクセッサ
        /// </summary>
        public string PhysicalFileName
        {
            get
            {
                return (this.physicalFileName);
            }
        }

        /// <summary>
        /// messageDigestへのアクセスアクセッサ
        /// </summary>
        public string MessageDigest
        {
            get
            {
                // The digest is kept as text; nothing in this class computes it or checks it
                // against a file.
                return (this.messageDigest);
            }
        }

        /// <summary>
        /// verへのアクセスアクセッサ
        /// </summary>
        public string Ver
        {
            get
            {
                return (this.ver);
            }
        }

        /// <summary>
        /// downloadCheckLastDateへのアクセスアクセッサ
        /// </summary>
        public string  DownloadCheckLastDate
        {
            get
            {
                // The date is not converted to a DateTime, so interpreting it as GMT is left to
                // whoever reads it.
                return (this.downloadCheckLastDate);
            }
        }
    }
}
