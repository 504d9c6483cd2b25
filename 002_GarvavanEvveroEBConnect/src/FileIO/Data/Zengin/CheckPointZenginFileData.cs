/*
 * Holds the rows of a checkpoint information file as CheckPointZenginRecord objects. The array is
 * stored from the constructor and read back as a copy.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Zengin
{
    /// <summary>
    /// チェックポイント情報ファイルの実データ部を保持するクラス
    /// </summary>
    internal class CheckPointZenginFileData : IFileData
    {
        private CheckPointZenginRecord[] record;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="record">チェックポイントデータレコード</param>
        public CheckPointZenginFileData(CheckPointZenginRecord[] record)
        {
            this.record = record;
        }

        /// <summary>
        /// recordへのアクセスアクセッサ
        /// </summary>
        public CheckPointZenginRecord[] Record
        {
            get
            {
                CheckPointZenginRecord[] retRecord = null;
                if (record != null)
                {
                    // Copies the array but not the records: callers get their own array, whose
                    // slots still point at the shared record objects.
                    retRecord = new CheckPointZenginRecord[record.Length];
                    this.record.CopyTo(retRecord, 0);
                }

                return (retRecord);
            }
        }
    }
}
