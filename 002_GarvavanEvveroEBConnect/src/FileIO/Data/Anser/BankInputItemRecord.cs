/*
 * Pairs one BankInputItemHeaderRecord with the BankInputItemDataRecord rows of its group, forming
 * one entry of BankInfoFileData. The header is returned as stored and the row array is copied on
 * each read.
 */
using System;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class BankInputItemRecord
    {
        BankInputItemHeaderRecord headerRecord;
        BankInputItemDataRecord[] dataRecord;

        public BankInputItemRecord(BankInputItemHeaderRecord headerRecord, BankInputItemDataRecord[] dataRecord)
        {
            this.headerRecord = headerRecord;
            this.dataRecord = dataRecord;
        }

        public BankInputItemHeaderRecord HeaderRecord
        {
            get
            {
                return headerRecord;
            }
        }

        public BankInputItemDataRecord[] DataRecord
        {
            get
            {
                // A null array yields null; otherwise the copy is shallow, so the rows are shared
                // but the order of this object's array cannot be changed through the result.
                BankInputItemDataRecord[] temp = null;
                if (dataRecord != null)
                {
                    temp = new BankInputItemDataRecord[dataRecord.Length];
                    dataRecord.CopyTo(temp, 0);
                }
                return temp;
            }
        }
    }
}
