/*
 * Groups one BankDetailRecord with the BankServiceRecord entries listed for the same bank. The
 * detail record is returned as stored; the service array is copied on each read, so edits to the
 * returned array leave this object's array as it was.
 */
using System;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    class BankInfoRecord
    {
        BankDetailRecord detailRecord;
        BankServiceRecord[] serviceRecord;

        public BankInfoRecord(BankDetailRecord detailRecord, BankServiceRecord[] serviceRecord)
        {
            this.detailRecord = detailRecord;
            this.serviceRecord = serviceRecord;
        }

        public BankDetailRecord DetailRecord
        {
            get
            {
                return detailRecord;
            }
        }

        public BankServiceRecord[] ServiceRecord
        {
            get
            {
                // A null array stays null rather than becoming an empty one, so callers must test
                // for null before reading Length.
                BankServiceRecord[] temp = null;
                if (serviceRecord != null)
                {
                    temp = new BankServiceRecord[serviceRecord.Length];
                    serviceRecord.CopyTo(temp, 0);
                }
                return temp;
            }
        }
    }
}
