using System;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
	/// <summary>
	/// サービスレコードクラス
	/// </summary>
	internal class ServiceRecord
	{
		///レコード区分
		public const String RECORD_TYPE	= "サービス情報";

		private String	recordType;			// レコード区分
		private String	serviceName;		// サービス名

		private String	serviceCd;			// サービスコード
		private String	serviceSubCd;		// サービスサブコード
		private String	serviceClass;		// サービス分類
		private String	customerCdNeeds;	// 顧客コード要否
		private String	pwdNeeds;			// パスワード要否
		private String	level;				// サービス階層

		/// <summary>
		/// サービスレコードクラスコンストラクタ
		/// </summary>
		public ServiceRecord(
			String	recordType,			// レコード区分
			String	serviceName,		// サービス名
			String	serviceCd,			// サービスコード
			String	serviceSubCd,		// サービスサブコード
			String	serviceClass,		// サービス分類
			String	customerCdNeeds,	// 顧客コード要否
			String	pwdNeeds,			// パスワード要否
			String	level				// サービス階層
		)
		{
			// All arguments are kept as given.
			this.recordType		= recordType;			// レコード区分
			this.serviceName	= serviceName;			// サービス名
			this.serviceCd		= serviceCd;			// サービスコード
			this.serviceSubCd	= serviceSubCd;			// サービスサブコード
			this.serviceClass	= serviceClass;			// サービス分類
			this.customerCdNeeds= customerCdNeeds;		// 顧客コード要否
			this.pwdNeeds		= pwdNeeds;				// パスワード要否
			this.level			= level;				// サービス階層
		}

		/// <summary>
		/// レコード区分プロパティ
		/// </summary>
		public String RecordType
		{
			get
			{
				return this.recordType;
			}
		}
		/// <summary>
		/// サービス名プロパティ
		/// </summary>
		public String ServiceName
		{
			get
			{
				return this.serviceName;
			}
		}
		/// <summary>
		/// サービスコードプロパティ
		/// </summary>
		public String ServiceCd
		{
			get
			{
				return this.serviceCd;
			}
		}
		/// <summary>
		/// サービスサブコードプロパティ
		/// </summary>
		public String ServiceSubCd
		{
			get
			{
				return this.serviceSubCd;
			}
		}
		/// <summary>
		/// サービス分類プロパティ
		/// </summary>
		public String ServiceClass
		{
			get
			{
				return this.serviceClass;
			}
		}
		/// <summary>
		/// 顧客コード要否プロパティ
		/// </summary>
		public String CustomerCdNeeds
		{
			get
			{
				return this.customerCdNeeds;
			}
		}
		/// <summary>
		/// パスワード要否プロパティ
		/// </summary>
		public String PwdNeeds
		{
			get
			{
				return this.pwdNeeds;
			}
		}
		/// <summary>
		/// サービス階層プロパティ
		/// </summary>
		public String Level
		{
			get
			{
				return this.level;
			}
		}
	}
}
