/*
 * Collects the fixed string codes carried in block data: two function IDs, operation modes, status
 * modes, error codes, exception result codes, and default record and text counts. Every value is a
 * string of fixed width, not a number: operation modes are one character, status, error and
 * exception codes two, record counts eight digits and text counts five. Several names share one
 * value, such as a default and a success code both being "00", so a match on the value alone
 * cannot say which name was meant.
 */
using System;

namespace Garvavan.Evvero.EBConnect.Common
{
	/// <summary>
	/// All members are const fields, so their values are fixed at compile time and can be used as
	/// case labels in switch statements.
	/// </summary>
	internal static class BlockDataConstants
	{
		/// <summary>
		/// Both function IDs are two characters, the same X(2) width that IBlockData gives
		/// FunctionID.
		/// </summary>
		public const String FUNC_ID_START_DEMAND = "F5";
		public const String FUNC_ID_STATUS_CHECK = "F6";

		//---

		public const String OPE_MODE_DEFAULT                = "0";
		/// <summary>
		/// Shares "0" with OPE_MODE_DEFAULT, so an unset operation mode and an ended one read the
		/// same; operation modes run from "0" to "4".
		/// </summary>
		public const String OPE_MODE_END                    = "0";
		public const String OPE_MODE_INQUIRING              = "1";
		public const String OPE_MODE_REQUESTING_TRANSFER    = "2";
		public const String OPE_MODE_PREPARING              = "3";
		public const String OPE_MODE_IN_BUSINESS            = "4";

		//---

		public const String ST_MODE_DEFAULT               = "00";
		/// <summary>
		/// Status modes run without gaps from "50" to "58"; the default "00" lies outside that run.
		/// </summary>
		public const String ST_MODE_PREPARING             = "50";
		public const String ST_MODE_WAITING_FOR_REQUEST   = "51";
		public const String ST_MODE_BANK_ACCESS           = "52";
		public const String ST_MODE_BANK_ACCESS_END       = "53";
		public const String ST_MODE_END                   = "54";
		public const String ST_MODE_ABNORMAL_END          = "55";
		public const String ST_MODE_FILE_TRANSFER_FAILURE = "56";
		public const String ST_MODE_NETWORK_ERROR         = "57";
		public const String ST_MODE_EBCONNECT_ERR         = "58";
		/// <summary>
		/// Center error codes jump from "74" to "81" and then to "A1" to "A3", so status modes
		/// cannot all be parsed as integers.
		/// </summary>
		public const String ST_MODE_CENTER_ERR_71         = "71";
		public const String ST_MODE_CENTER_ERR_72         = "72";
		public const String ST_MODE_CENTER_ERR_73         = "73";
		public const String ST_MODE_CENTER_ERR_74         = "74";
		public const String ST_MODE_CENTER_ERR_81         = "81";
		public const String ST_MODE_CENTER_ERR_82         = "82";
		public const String ST_MODE_CENTER_ERR_A1         = "A1";
		public const String ST_MODE_CENTER_ERR_A2         = "A2";
		public const String ST_MODE_CENTER_ERR_A3         = "A3";

		//---

		public const String ERR_CD_DEFAULT     = "00";
		/// <summary>
		/// Success equals the default "00", so an error code set to ERR_CD_DEFAULT already reads as
		/// success.
		/// </summary>
		public const String ERR_CD_SUCCESS     = "00";

		/// <summary>
		/// Error codes run from "11" to "19"; "14" has no constant here.
		/// </summary>
		public const String ERR_CD_PROP_CHECK  = "11";
		public const String ERR_CD_PRAM_CHECK  = "12";
		public const String ERR_CD_PROCESSING  = "13";
		public const String ERR_CD_TRANSMISSION = "15";
		public const String ERR_CD_SERVER_AUTH  = "16";
		public const String ERR_CD_WEB_SERVICE  = "17";
		public const String ERR_CD_SOAP        = "18";
		public const String ERR_CD_OTHERS      = "19";

		//---

		public const String EXR_CD_DEFAULT = "00";
		/// <summary>
		/// As with the error codes, success and default share "00"; codes "01" to "40" are
		/// contiguous, followed only by "98" and "99".
		/// </summary>
		public const String EXR_CD_SUCCESS = "00"; // 成功
		public const String EXR_CD_01      = "01"; // 権限コードエラー
		public const String EXR_CD_02      = "02"; // 伝送あて先コードエラー
		public const String EXR_CD_03      = "03"; // 利用者パスワードエラー
		public const String EXR_CD_04      = "04"; // 取引制限エラー
		public const String EXR_CD_05      = "05"; // チェックポイント同期化未完了エラー
		public const String EXR_CD_06      = "06"; // 書換処理エラー
		public const String EXR_CD_07      = "07"; // 電文種類コードエラー
		public const String EXR_CD_08      = "08"; // データ件数エラー
		public const String EXR_CD_09      = "09"; // 累積金額エラー
		public const String EXR_CD_10      = "10"; // 電文表示エリア編集エラー
		public const String EXR_CD_11      = "11"; // 見積料金オーバー
		public const String EXR_CD_12      = "12"; // 日付（世代）エラー
		public const String EXR_CD_13      = "13"; // 新規登録エラー
		public const String EXR_CD_14      = "14"; // 語句エラー
		public const String EXR_CD_15      = "15"; // 削除エラー
		public const String EXR_CD_16      = "16"; // 限度額エラー
		public const String EXR_CD_17      = "17"; // 銀行コードエラー
		public const String EXR_CD_18      = "18"; // 支店コードエラー
		public const String EXR_CD_19      = "19"; // 科目エラー
		public const String EXR_CD_20      = "20"; // 口座番号エラー
		public const String EXR_CD_21      = "21"; // 電断防止付送信中
		public const String EXR_CD_22      = "22"; // 請求金額累積エラー
		public const String EXR_CD_23      = "23"; // 支払金額累積エラー
		public const String EXR_CD_24      = "24"; // 振込手数料累積エラー
		public const String EXR_CD_25      = "25"; // 個別依頼累積配列空
		public const String EXR_CD_26      = "26"; // 売上金額累積エラー
		public const String EXR_CD_27      = "27"; // 控除金額計３累積エラー
		public const String EXR_CD_28      = "28"; // 控除金額計４累積エラー
		public const String EXR_CD_29      = "29"; // 請求書枚数累積エラー
		public const String EXR_CD_30      = "30"; // 納品書枚数累積エラー
		public const String EXR_CD_31      = "31"; // ＨＫＭ作成枚数累積エラー
		public const String EXR_CD_32      = "32"; // 有効サーバがない場合のエラー
		public const String EXR_CD_33      = "33"; // ペーパーレス種類コードエラー
		public const String EXR_CD_34      = "34"; // アクセスポイントパスワードエラー
		public const String EXR_CD_35      = "35"; // 伝送手順不正
		public const String EXR_CD_36      = "36"; // internalError
		public const String EXR_CD_37      = "37"; // appealForDetailInformation
		public const String EXR_CD_38      = "38"; // receiverSecurityComponentErr
		public const String EXR_CD_39      = "39"; // customerError
		public const String EXR_CD_40      = "40"; // 御請求先サービスＩＤ或いは御請求先利用コードエラー
		public const String EXR_CD_98      = "98"; // 回線不通エラー
		public const String EXR_CD_OTHERS  = "99"; // その他エラー

		//---

		// MaxRecordCount（99999999）
		public const String RECORD_COUNT_DEFAULT    = "00000000";
		/// <summary>
		/// The format-error marker equals the maximum count of 99999999, so a real count of that
		/// size reads the same as a format error.
		/// </summary>
		public const String RECORD_COUNT_FORMAT_ERR = "99999999";

		//---

		public const String TEXT_COUNT_DEFAULT = "00000";

		//---
	}
}
