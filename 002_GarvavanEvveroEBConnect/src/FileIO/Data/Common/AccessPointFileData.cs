/*
 * Provides a built-in table of access-point districts together with three parallel header rows:
 * names, attribute codes and lengths for area, district number and district name. Nothing is read
 * from outside. The constructor builds the whole table, and every property returns a fresh copy of
 * an array, so callers cannot change the static headers or this instance's list through what they
 * receive.
 */
using System;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
	/// <summary>
	/// Takes no input. Each instance holds its own copy of the same fixed table, built in the
	/// constructor.
	/// </summary>
	class AccessPointFileData : IFileData
	{
		/// <summary>
		/// Index 0 of each header row is the row's label, and the three following entries line up
		/// with Area, AreaNo and AreaName in that order.
		/// </summary>
		private static readonly String[]			ITEM_NAME_INFO		= { "項目名称"	, "エリア名"	, "地区番号"			, "地区名"			};
		private static readonly String[]			ITEM_ATTRIBUTE_INFO	= { "属性情報"	, "C"			, "C"					, "C"				};
		/// <summary>
		/// District numbers in the table are all two-character strings such as "01", which matches
		/// the length of 2 given here.
		/// </summary>
		private static readonly String[]			ITEM_LENGTH_INFO	= { "項目長"	, "8"			, "2"					, "8"				};
		
		/// <summary>
		/// Always non-null after construction, which is why the Record getter needs no null check.
		/// </summary>
		private AccessPointRecord[] record;
		public AccessPointFileData()
		{
			// Entries are listed in ascending district-number order, not grouped strictly by area:
			// the 東北 numbers 47 to 49 follow 北海道 rather than 31 to 39. The numbering has gaps (17
			// to 20, 50, 63 to 65, 70, 75, 98), so a district number cannot be used as an array
			// index. The last entry, 99, is assigned to 全国 instead of a regional area. Keep
			// numbers zero-padded to two characters when adding a row, because "1" and "01" are
			// different strings.
			record = new AccessPointRecord[]{
				new AccessPointRecord("関東", "01","東京"),
				new AccessPointRecord("関東", "02","千葉"),
				new AccessPointRecord("関東", "03","横浜"),
				new AccessPointRecord("関東", "04","浦和"),
				new AccessPointRecord("関東", "05","前橋"),
				new AccessPointRecord("関東", "06","宇都宮"),
				new AccessPointRecord("関東", "07","水戸"),
				new AccessPointRecord("関東", "08","土浦"),
				new AccessPointRecord("関東", "09","太田"),
				new AccessPointRecord("関東", "10","甲府"),
				
				new AccessPointRecord("信越", "11","新潟"),
				new AccessPointRecord("信越", "12","長岡"),
				new AccessPointRecord("信越", "13","上越"),
				new AccessPointRecord("信越", "14","長野"),
				new AccessPointRecord("信越", "15","松本"),
				new AccessPointRecord("信越", "16","諏訪"),
				
				new AccessPointRecord("東海", "21","名古屋"),
				new AccessPointRecord("東海", "22","静岡"),
				new AccessPointRecord("東海", "23","浜松"),
				new AccessPointRecord("東海", "24","沼津"),
				new AccessPointRecord("東海", "25","岐阜"),
				new AccessPointRecord("東海", "26","津"),
				new AccessPointRecord("東海", "27","岡崎"),
				new AccessPointRecord("東海", "28","鈴鹿"),
				new AccessPointRecord("東海", "29","大垣"),
				new AccessPointRecord("東海", "30","伊勢"),
				
				new AccessPointRecord("東北", "31","仙台"),
				new AccessPointRecord("東北", "32","福島"),
				new AccessPointRecord("東北", "33","郡山"),
				new AccessPointRecord("東北", "34","盛岡"),
				new AccessPointRecord("東北", "35","秋田"),
				new AccessPointRecord("東北", "36","青森"),
				new AccessPointRecord("東北", "37","八戸"),
				new AccessPointRecord("東北", "38","山形"),
				new AccessPointRecord("東北", "39","鶴岡"),
				
				new AccessPointRecord("北海道", "40","北見"),
				new AccessPointRecord("北海道", "41","札幌"),
				new AccessPointRecord("北海道", "42","旭川"),
				new AccessPointRecord("北海道", "43","函館"),
				new AccessPointRecord("北海道", "44","釧路"),
				new AccessPointRecord("北海道", "45","苫小牧"),
				new AccessPointRecord("北海道", "46","帯広"),
				
				new AccessPointRecord("東北", "47","一関"),
				new AccessPointRecord("東北", "48","いわき"),
				new AccessPointRecord("東北", "49","会津若松"),
				
				new AccessPointRecord("近畿", "51","大阪"),
				new AccessPointRecord("近畿", "52","京都"),
				new AccessPointRecord("近畿", "53","神戸"),
				new AccessPointRecord("近畿", "54","大津"),
				new AccessPointRecord("近畿", "55","彦根"),
				new AccessPointRecord("近畿", "56","大和橿原"),
				new AccessPointRecord("近畿", "57","奈良"),
				new AccessPointRecord("近畿", "58","兵庫川西"),
				new AccessPointRecord("近畿", "59","和歌山"),
				new AccessPointRecord("近畿", "60","堺"),
				new AccessPointRecord("近畿", "61","姫路"),
				new AccessPointRecord("近畿", "62","田辺"),
				
				new AccessPointRecord("北陸", "66","金沢"),
				new AccessPointRecord("北陸", "67","富山"),
				new AccessPointRecord("北陸", "68","福井"),
				new AccessPointRecord("北陸", "69","七尾"),
				
				new AccessPointRecord("四国", "71","松山"),
				new AccessPointRecord("四国", "72","高松"),
				new AccessPointRecord("四国", "73","徳島"),
				new AccessPointRecord("四国", "74","高知"),
				
				new AccessPointRecord("中国", "76","広島"),
				new AccessPointRecord("中国", "77","福山"),
				new AccessPointRecord("中国", "78","下関"),
				new AccessPointRecord("中国", "79","徳山"),
				new AccessPointRecord("中国", "80","岡山"),
				new AccessPointRecord("中国", "81","鳥取"),
				new AccessPointRecord("中国", "82","松江"),
				new AccessPointRecord("中国", "83","浜田"),
				new AccessPointRecord("中国", "84","津山"),
				new AccessPointRecord("中国", "85","山口"),
			
				new AccessPointRecord("九州", "86","福岡"),
				new AccessPointRecord("九州", "87","北九州"),
				new AccessPointRecord("九州", "88","久留米"),
				new AccessPointRecord("九州", "89","長崎"),
				new AccessPointRecord("九州", "90","佐世保"),
				new AccessPointRecord("九州", "91","宮崎"),
				new AccessPointRecord("九州", "92","延岡"),
				new AccessPointRecord("九州", "93","大分"),
				new AccessPointRecord("九州", "94","熊本"),
				new AccessPointRecord("九州", "95","佐賀"),
				new AccessPointRecord("九州", "96","鹿児島"),
				new AccessPointRecord("九州", "97","那覇"),
			
				new AccessPointRecord("全国", "99", "ｴﾘｱﾜﾝ")
			};
		}

		/// <summary>
		/// 項目名情報プロパティ
		/// </summary>
		public String[] ItemNameInfo
		{
			get
			{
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
		/// 接続先レコードリスト情報プロパティ
		/// </summary>
		public AccessPointRecord[] Record
		{
			get
			{
				// The copy is shallow. The array is new, but the AccessPointRecord objects are
				// shared, which is harmless because they expose only getters.
				AccessPointRecord[] ret = new AccessPointRecord[ this.record.Length ];
				record.CopyTo(ret, 0);
				return ret;
			}
		}
	}
}
