/*
 * Holds the rows of an index file as an array of IndexRecord. The array is stored from the
 * constructor and handed out as a fresh copy on each read.
 */
using System;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// インデックスファイルの実データ部を保持するクラス
    /// </summary>
    internal class IndexFileData : IFileData
    {
        private IndexRecord[] record;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="record">インデックスファイルレコード</param>
        public IndexFileData(IndexRecord[] record)
        {
            this.record = record;
        }

        /// <summary>
        /// recordへのアクセスアクセッサ
        /// </summary>
        public IndexRecord[] Record
        {
            get
            {
                // Null stays null. Otherwise the array is copied, but the IndexRecord objects
                // inside it are shared; IndexRecord exposes getters only.
                IndexRecord[] retRecord = null;
                if (this.record != null)
                {
                    retRecord = new IndexRecord[record.Length];
                    this.record.CopyTo(retRecord, 0);
                }

                return (retRecord);
            }
        }
    }
}
