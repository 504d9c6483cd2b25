/*
 * Holds the raw bytes of a temporary storage file and returns a copy of them on each read.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// 一時格納用ファイルの実データ部を保持するクラス
    /// </summary>
    internal class TemporaryFileData : IFileData
    {
        private byte[] dataRecord;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataRecord">1:データ</param>
        public TemporaryFileData(byte[] dataRecord)
        {
            this.dataRecord = dataRecord;
        }

        /// <summary>
        /// dataRecordへのアクセスアクセッサ
        /// </summary>
        public byte[] DataRecord
        {
            get
            {
                // Null input gives null output. Otherwise each call allocates a new array of the
                // same length, so the whole buffer is copied every time DataRecord is read.
                byte[] retDataRecord = null;
                if (this.dataRecord != null)
                {
                    retDataRecord = new byte[dataRecord.Length];
                    this.dataRecord.CopyTo(retDataRecord, 0);
                }

                return (retDataRecord);
            }
        }
    }
}
