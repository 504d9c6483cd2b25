/*
 * Holds one confirmation row for a multiple-transfer request. The header fields go to
 * BizHeaderRecord, and the request-specific fields are kept here unchanged and exposed through
 * read-only properties. Nothing is parsed, trimmed or validated, so dates arrive as separate year,
 * month and day strings, and counts and amounts stay text for the caller to convert.
 */
using System;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
	internal class MultiTransferConfirmRecord : BizHeaderRecord
	{
		/// <summary>
		/// Record-type string for detail rows, published as a constant so that code outside this
		/// class can refer to one shared value.
		/// </summary>
		public const String RECORD_TYPE_LISTING	= "明細";
		private String requestNo;
		private String status;
		private	String transferTitle;
		private String appointYear;
		private String appointMonth;
		private String appointDay;
		private String totalNum;
		private String totalAmount;
		private String acceptTitle;
		private String acceptYear;
		private String acceptMonth;
		private String acceptDay;
		private String remark;
		/// <summary>
		/// Forwards the first eleven arguments to the base constructor in order, with null for the
		/// base's last argument, then stores the remaining thirteen values exactly as given,
		/// including null or empty ones.
		/// </summary>
		public MultiTransferConfirmRecord(
			String recordType, 
			String month, 
			String day,
			String hour,
			String minute,
			String contactName,
			String bankName, 
			String branchName, 
			String accountTitle, 
			String accountType,
			String accountNo, 
			String requestNo, 
			String status, 
			String transferTitle, 
			String appointYear,
			String appointMonth,
			String appointDay,
			String totalNum,
			String totalAmount,
			String acceptTitle,
			String acceptYear,
			String acceptMonth,
			String acceptDay,
			String remark
		)
		:base(
			recordType, 
			month, 
			day,
			hour,
			minute,
			contactName,
			bankName, 
			branchName, 
			accountTitle, 
			accountType,
			accountNo, 
			null
		)
		{
			this.requestNo		= requestNo;		//依頼書番号
			this.status			= status;			//状態
			this.transferTitle	= transferTitle;	//振込タイトル
			// The designated date is split over three strings, and no check ensures that together
			// they form a real date.
			this.appointYear	= appointYear;		//指定日（年）
			this.appointMonth	= appointMonth;		//指定日（月）
			this.appointDay		= appointDay;		//指定日（日）
			
			// Count and total are kept as raw text, so any padding or formatting from the source
			// remains until a caller converts them.
			this.totalNum		= totalNum;			//合計件数
			this.totalAmount	= totalAmount;		//合計金額
			this.acceptTitle	= acceptTitle;		//受付タイトル
			this.acceptYear		= acceptYear;		//受付日（年）
			this.acceptMonth	= acceptMonth;		//受付日（月）
			this.acceptDay		= acceptDay;		//受付日（日）
			this.remark			= remark;			//備考
		}
		public String RequestNo
		{
			get
			{
				return this.requestNo;
			}
		}
		public String Status
		{
			get
			{
				return this.status;
			}
		}
		public String TransferTitle
		{
			get
			{
				return this.transferTitle;
			}
		}
		public String AppointYear
		{
			get
			{
				return this.appointYear;
			}
		}
		public String AppointMonth
		{
			get
			{
				return this.appointMonth;
			}
		}
		public String AppointDay
		{
			get
			{
				return this.appointDay;
			}
		}
		public String TotalNum
		{
			get
			{
				return this.totalNum;
			}
		}
		public String TotalAmount
		{
			get
			{
				return this.totalAmount;
			}
		}
		public String AcceptTitle
		{
			get
			{
				return this.acceptTitle;
			}
		}
		public String AcceptYear
		{
			get
			{
				return this.acceptYear;
			}
		}
		public String AcceptMonth
		{
			get
			{
				return this.acceptMonth;
			}
		}
		public String AcceptDay
		{
			get
			{
				return this.acceptDay;
			}
		}
		public String Remark
		{
			get
			{
				return this.remark;
			}
		}
	}
}
