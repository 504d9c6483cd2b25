/*
 * Bundles service records with three parallel header rows describing a seven-field service layout:
 * item names, attribute codes and field lengths. Every property returns a fresh copy of its array,
 * so a caller can modify the result without touching the shared static headers or the stored list.
 */
using System;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
	/// <summary>
	/// サービス情報クラス
	/// </summary>
	internal class ServiceFileData : IFileData
	{
		
		/// <summary>
		/// ヘッダ行（項目名）サービス
		/// </summary>
		private static readonly String[]	ITEM_NAME_INFO		= { "項目名称"	, "サービス名"	, "サービスコード"	, "サービスサブコード"	, "サービス分類"	, "顧客コード要否"	, "パスワード要否"	, "サービス階層"		};
		/// <summary>
		/// ヘッダ行（属性情報）
		/// </summary>
		private static readonly String[]	ITEM_ATTRIBUTE_INFO	= { "属性情報"	, "C"			, "C"				, "C"					, "C"				, "C"				, "C"				, "C"					};
		/// <summary>
		/// ヘッダ行（項目長）
		/// </summary>
		private static readonly String[]	ITEM_LENGTH_INFO	= { "項目長"	, "64"			, "4"				, "6"					, "1"				, "1"				, "1"				, "1"					};

		/// <summary>
		/// May be null, and the Record getter passes that null through.
		/// </summary>
		private ServiceRecord[] record;

		/// <summary>
		/// サービス情報クラスのコンストラクタ
		/// </summary>
		public ServiceFileData(ServiceRecord[] record)
		{
			this.record = record;
		}

		/// <summary>
		/// 項目名情報プロパティ
		/// </summary>
		public String[] ItemNameInfo
		{
			get
			{
				// Index 0 of each header row is the row's label, so each row has eight entries for
				// the seven fields.
				String[] ret = new String[ITEM_NAME_INFO.Length];
				ITEM_NAME_INFO.CopyTo(ret, 0);
				return ret;
			}
		}
		/// <summary>
		/// 属性情報情報プロパティ
		/// </summary>
		public String[] ItemAttributeInfo
		{
			get
			{
				String[] ret = new String[ITEM_ATTRIBUTE_INFO.Length];
				ITEM_ATTRIBUTE_INFO.CopyTo(ret, 0);
				return ret;
			}
		}
		/// <summary>
		/// 属性桁数情報プロパティ
		/// </summary>
		public String[] ItemLengthInfo
		{
			get
			{
				String[] ret = new String[ITEM_LENGTH_INFO.Length];
				ITEM_LENGTH_INFO.CopyTo(ret, 0);
				return ret;
			}
		}
		/// <summary>
		/// サービスレコードリスト情報プロパティ
		/// </summary>
		public ServiceRecord[] Record
		{
			get
			{
				ServiceRecord[] ret = null;
				// A null list stays null rather than becoming an empty array. The copy is shallow,
				// so the ServiceRecord objects themselves are shared with the caller.
				if( null != this.record )	{
					ret = new ServiceRecord[ this.record.Length ];
					record.CopyTo(ret, 0);
				}
				return ret;
			}
		}

	}
}
