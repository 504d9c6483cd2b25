/*
 * Builds a fixed lookup from the same type code strings to business identifier strings, filled
 * once in the constructor. The Hashtable indexer returns null for codes not listed here, such as
 * C001 and the CA codes that BizCtrlerMapper does handle.
 */
using System.Collections;

namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
	/// <summary>
	/// 「電文種別コード」から業務識別子を解決するクラス
	/// </summary>
	internal class BizIdMapper : Hashtable
	{
		#region "Constructors"
		/// <summary>
		/// <c>BizIdMapper</c>の新しいインスタンスを初期化します。
		/// </summary>
		public BizIdMapper() : base()
		{
			#region "照会系"
			#region "預金残高照会（1回転送）"
			// Each four-digit code maps to A plus its first three digits plus 1, so 1000 gives
			// A1001 and 4700 gives A4701. Hashtable.Add rejects a repeated key, so each code may
			// be listed only once.
			this.Add("1000", "A1001");
			this.Add("1100", "A1101");
			this.Add("1200", "A1201");
			this.Add("1300", "A1301");
			this.Add("1900", "A1901");
			#endregion

			#region "入出金明細照会（複数回転送）"
			this.Add("2000", "A2001");
			this.Add("2100", "A2101");
			this.Add("2200", "A2201");
			this.Add("2300", "A2301");
			this.Add("2400", "A2401");
			this.Add("2500", "A2501");
			this.Add("2600", "A2601");
			this.Add("2700", "A2701");
			this.Add("2800", "A2801");
			this.Add("2900", "A2901");
			this.Add("4400", "A4401");
			this.Add("4700", "A4701");
			#endregion

			#region "累積情報照会（複数回転送）"
			this.Add("3100", "A3101");
			this.Add("3200", "A3201");
			this.Add("3300", "A3301");
			#endregion

			#region "総合振込振込明細照会（複数回転送）"
			this.Add("4100", "A4101");
			this.Add("4200", "A4201");
			this.Add("4300", "A4301");
			#endregion

			#region "給与・賞与振込明細照会（複数回転送）"
			this.Add("5100", "A5101");
			this.Add("5200", "A5201");
			this.Add("5300", "A5301");
			#endregion

			#region "地方税払込明細照会（複数回転送）"
			this.Add("3400", "A3401");
			this.Add("3500", "A3501");
			this.Add("3600", "A3601");
			this.Add("3700", "A3701");
			this.Add("3800", "A3801");
			this.Add("3900", "A3901");
			#endregion
			#endregion

			#region "振込系"
			#region "振込指定口座登録"
			this.Add("7100", "A7101");

			this.Add("7400", "A7401");
			this.Add("7500", "A7501");
			this.Add("7600", "A7601");
			this.Add("7700", "A7701");
			this.Add("7800", "A7801");
			this.Add("8600", "A8601");

			this.Add("7300", "A7301");


			#endregion

			#region "ペイジー払込（地方税）"
			this.Add("7900", "A7901");
			this.Add("8300", "A8301");
			#endregion

			#region "総合振込／給与・賞与振込"
			this.Add("8700", "A8701");
			this.Add("8800", "A8801");
			#endregion
			#endregion

			#region "全銀系"
			#region "外部ファイル伝送依頼（総合振込）"
			// Z codes follow no single digit rule: Z210 gives B4010 but Z211 gives B4110, so each
			// entry must be read on its own.
			this.Add("Z110", "B3010");
			this.Add("Z510", "B5010");
			this.Add("Z120", "B3020");
			this.Add("Z520", "B5020");
			this.Add("Z130", "B3030");
			this.Add("Z199", "B3990");
			this.Add("Z210", "B4010");
			this.Add("Z211", "B4110");
			this.Add("Z610", "B6010");
			this.Add("Z611", "B6110");
			this.Add("Z220", "B4020");
			this.Add("Z221", "B4120");
			this.Add("Z230", "B4030");
			this.Add("Z231", "B4130");
			this.Add("Z240", "B4040");
			this.Add("Z241", "B4140");
			this.Add("Z250", "B4050");
			this.Add("Z299", "B4990");
			#endregion

			#region "ファイル伝送結果取得（総合振込）"
			this.Add("RZ110", "C1010");
			this.Add("RZ510", "C5010");
			this.Add("RZ120", "C1020");
			this.Add("RZ520", "C5020");
			this.Add("RZ130", "C1030");
			this.Add("RZ199", "C1990");
			// Values may repeat though keys may not: RZ210 and RZ211 share C2010, and likewise
			// each RZ2x0/RZ2x1 pair and the RZ610/RZ611 pair share one identifier.
			this.Add("RZ210", "C2010");
			this.Add("RZ211", "C2010");
			this.Add("RZ610", "C6010");
			this.Add("RZ611", "C6010");
			this.Add("RZ220", "C2020");
			this.Add("RZ221", "C2020");
			this.Add("RZ230", "C2030");
			this.Add("RZ231", "C2030");
			this.Add("RZ240", "C2040");
			this.Add("RZ241", "C2040");
			this.Add("RZ250", "C2050");
			this.Add("RZ299", "C2990");
			#endregion
			#endregion

			#region "ダウンロード系"
			#region "金融機関マスタ＆条件キーマスタ＆条件キーマスタ付加情報ファイル"
			this.Add("DL01", "D0100");
			#endregion

			#region "通知情報ファイル"
			this.Add("DL02", "D0200");
			#endregion
			#endregion
		}
		#endregion
	}
}
