using System;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
	/// <summary>
	/// Read-only district entry; the record type is the same constant for every instance and is not
	/// passed in.
	/// </summary>
	class AccessPointRecord
	{
		///レコード区分
		private const String RECORD_TYPE	= "接続先情報";
		
		private String area;				// エリア名
		private String areaNo;				// 地区番号
		private String areaName;			// 地区名

		/// <summary>
		/// Values are stored unchecked, so a district number passed without a leading zero stays
		/// that way.
		/// </summary>
		public AccessPointRecord(String area, String areaNo, String areaName)
		{
			this.area		= area;			// エリア名
			this.areaNo		= areaNo;		// 地区番号
			this.areaName	= areaName;		// 地区名
		}

		/// <summary>
		/// レコード区分
		/// </summary>
		public String RecordType
		{
			get
			{
				return AccessPointRecord.RECORD_TYPE;
			}
		}

		/// <summary>
		/// エリア名
		/// </summary>
		public String Area
		{
			get
			{
				return this.area;
			}
		}
		/// <summary>
		/// 地区番号
		/// </summary>
		public String AreaNo
		{
			get
			{
				return this.areaNo;
			}
		}
		/// <summary>
		/// 地区名
		/// </summary>
		public String AreaName
		{
			get
			{
				return this.areaName;
			}
		}
	}
}
