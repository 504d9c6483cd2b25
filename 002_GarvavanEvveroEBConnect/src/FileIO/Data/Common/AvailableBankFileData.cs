/*
 * Holds the list of available banks, each entry pairing a bank with its time records.
 * BankInfoRecord returns a shallow copy of the array, or null when the constructor was given null.
 */
using System;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
	class AvailableBankFileData : IFileData
	{
		private AvailableBankInfoRecord[] bankInfoRecord;

		public AvailableBankFileData(AvailableBankInfoRecord[] bankInfoRecord)
		{
			this.bankInfoRecord = bankInfoRecord;
		}

		/// <summary>
		/// 利用可能銀行リストプロパティ
		/// </summary>
		public AvailableBankInfoRecord[] BankInfoRecord
		{
			get
			{
				AvailableBankInfoRecord[] ret = null;
				if(null!=bankInfoRecord) {
					ret = new AvailableBankInfoRecord[bankInfoRecord.Length];
					bankInfoRecord.CopyTo(ret, 0);
				}
				return ret;
			}
		}
	}
}
