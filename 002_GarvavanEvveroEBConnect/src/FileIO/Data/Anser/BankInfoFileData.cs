/*
 * Wraps one BankInfoRecord together with the array of BankInputItemRecord groups for the same
 * bank, and implements IFileData. The single record is returned as stored, while the array is
 * handed out as a fresh copy on each read.
 */
using System;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class BankInfoFileData : IFileData
    {
        BankInfoRecord bankInfoRecord;
        BankInputItemRecord[] bankInputItemRecord;

        public BankInfoFileData(BankInfoRecord bankInfoRecord, BankInputItemRecord[] bankInputItemRecord)
        {
            this.bankInfoRecord = bankInfoRecord;
            this.bankInputItemRecord = bankInputItemRecord;
        }

        public BankInfoRecord BankInfoRecord
        {
            get
            {
                return bankInfoRecord;
            }
        }

        public BankInputItemRecord[] BankInputItemRecord
        {
            get
            {
                // Gives null when no array was stored, otherwise a new array holding the same
                // element references, so callers can reorder or replace entries without touching
                // this object's array while the records themselves stay shared.
                BankInputItemRecord[] temp = null;
                if (bankInputItemRecord != null)
                {
                    temp = new BankInputItemRecord[bankInputItemRecord.Length];
                    bankInputItemRecord.CopyTo(temp, 0);
                }
                return temp;
            }
        }
    }
}
