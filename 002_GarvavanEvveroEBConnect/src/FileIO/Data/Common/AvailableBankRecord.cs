using System;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
	class AvailableBankRecord
	{
		/// <summary>
		/// レコード区分
		/// </summary>
		public const String RECORD_TYPE	= "BCD";
		/// <summary>
		/// Stored exactly as passed. The constructor does not compare it with RECORD_TYPE, so any
		/// value, including null, is accepted and returned by RecordType.
		/// </summary>
		private String recordType;
		private String bankCd;
		private String bankName;
		
		/// <summary>
		/// Keeps all three values unchanged. The class has no setters, so an instance never changes
		/// after construction.
		/// </summary>
		public AvailableBankRecord(String recordType, String bankCd, String bankName)
		{
			this.recordType = recordType;
			this.bankCd = bankCd;
			this.bankName = bankName;
		}

		/// <summary>
		/// レコード区分
		/// </summary>
		public String RecordType
		{
			get
			{
				return this.recordType;
			}
		}
		
		/// <summary>
		/// 銀行コードプロパティ
		/// </summary>
		public String BankCd
		{
			get
			{
				return this.bankCd;
			}
		}
		
		/// <summary>
		/// 銀行名プロパティ
		/// </summary>
		public String BankName
		{
			get
			{
				return this.bankName;
			}
		}
	}
}
