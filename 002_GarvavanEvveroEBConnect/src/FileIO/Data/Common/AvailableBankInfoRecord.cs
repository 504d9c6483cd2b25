/*
 * Pairs one bank record with its array of time records. BankRecord returns the stored object
 * itself, while TimeRecord copies the array on each call, or returns null when none was given. The
 * time records inside that array are shared with the caller.
 */
using System;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
	class AvailableBankInfoRecord
	{
		private AvailableBankRecord bankRecord;
		private AvailableBankTimeRecord[] timeRecord;
		
		public AvailableBankInfoRecord(AvailableBankRecord bankRecord, AvailableBankTimeRecord[] timeRecord)
		{
			this.bankRecord = bankRecord;
			this.timeRecord = timeRecord;
		}

		/// <summary>
		/// 銀行レコードプロパティ
		/// </summary>
		public AvailableBankRecord BankRecord
		{
			get
			{
				return bankRecord;
			}
		}

		/// <summary>
		/// 時間レコードリストプロパティ
		/// </summary>
		public AvailableBankTimeRecord[] TimeRecord
		{
			get
			{
				AvailableBankTimeRecord[] ret = null;
				if(null!=timeRecord) {
					ret = new AvailableBankTimeRecord[timeRecord.Length];
					timeRecord.CopyTo(ret, 0);
				}
				return ret;
			}
		}
	}
}
