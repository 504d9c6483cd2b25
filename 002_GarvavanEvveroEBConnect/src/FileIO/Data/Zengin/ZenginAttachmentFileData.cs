/*
 * Holds Zengin attachment data as an array of streams and hands out a copy of the array on each
 * read.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Zengin
{
    using System;
    using System.IO;
    
    /// <summary>
    /// 全銀添付ファイル情報ファイルの実データ部を保持するクラス
    /// </summary>
    internal class ZenginAttachmentFileData : IFileData
    {
        private Stream[] dataRecord;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dataRecord">1:データ</param>
        public ZenginAttachmentFileData(Stream[] dataRecord)
        {
            this.dataRecord = dataRecord;
        }

        /// <summary>
        /// dataRecordへのアクセスアクセッサ
        /// </summary>
        public Stream[] DataRecord
        {
            get
            {
                Stream[] retDataRecord = null;
                if (this.dataRecord != null)
                {
                    // Only the array is new: each slot refers to the same Stream object. Reading,
                    // seeking or disposing a stream through the copy therefore affects this
                    // object's stream too.
                    retDataRecord = new Stream[dataRecord.Length];
                    this.dataRecord.CopyTo(retDataRecord, 0);
                }

                return (retDataRecord);
            }
        }
    }
}
