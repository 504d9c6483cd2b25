/*
 * Central table of fixed values for the connection library. It holds mode and flag codes, terminal
 * and content identifiers, field-length limits, processing codes for each telegram type, return
 * codes, message templates, default parameter values and date formats. Every value is const, so
 * callers read it through the type name without creating an instance, and the compiler substitutes
 * the value wherever it is used. Several groups carry meaning in the shape of their strings (a
 * shared prefix, a leading digit, a fixed length), so a new value should follow the pattern of its
 * neighbours. The only instance state is one ExternalProperties and one InternalProperties object.
 * Both are created in the constructor and exposed through getter-only accessors.
 */
using System;

namespace Garvavan.Evvero.EBConnect.Common
{
	/// <summary>
	/// プロパティ定義
	/// </summary>
	internal sealed class Properties
	{
		//=====================
		//定数用メンバ変数
		//=====================
		// EB.Connect Version
		public const string		EBCONNECT_VERSION				= "5.1.0.0";            // EB.Connect Version

		// モード（いずれも文字値で存在）
		public const string		MODE_ONLINE						= "0";                  // オンラインモード
		/// <summary>
		/// Online and test mode are one-character strings, not numbers, so a mode read as text must
		/// be compared as a string. Any value other than "0" or "1", such as "2" or an empty
		/// string, matches neither constant.
		/// </summary>
		public const string		MODE_TEST						= "1";                  // テストモード

		// CAリトライモード（いずれも文字値で存在）
		public const string		MODE_CA_RETRY_OFF				= "0";                  // CAリトライ機能:無効
		/// <summary>
		/// The CA retry switch reuses the same "0"/"1" encoding as the mode pair above, so a bare
		/// "1" cannot be told apart by content alone. Which meaning it has depends only on which
		/// setting it was read from.
		/// </summary>
		public const string		MODE_CA_RETRY_ON				= "1";                  // CAリトライ機能:有効

		// 端末型式
		public const string		TERM_TYPE_ANALOG				= "P";					// アナログ固定
		/// <summary>
		/// Terminal types are single uppercase letters, and the four letters P, Q, K and E are
		/// distinct. A one-letter value therefore matches at most one of these constants, and a
		/// lowercase letter matches none under ordinary case-sensitive string comparison.
		/// </summary>
		public const string		TERM_TYPE_DIGITAL				= "Q";					// デジタル
		public const string		TERM_TYPE_HT					= "K";					// ハンディ																// ハンディ
		public const string		TERM_TYPE_FAX					= "E";					// FAX固定

		// コンテンツ識別子
		public const string		CONTENTS_ANSER_SPC				= "00010001";			// 照会回答（標準紙）
		/// <summary>
		/// Content identifiers are eight-digit strings. The two inquiry-answer identifiers share
		/// the leading "0001" and differ only in the last four digits ("0001" versus "0002"), while
		/// the Zengin file identifier starts with "0003".
		/// </summary>
		public const string		CONTENTS_ANSER_HT				= "00010002";			// 照会回答（ハンディ）
		public const string		CONTENTS_ZENGIN_FILE			= "00030001";			// 全銀ファイル									// 全銀ファイル

		// 番号タイプ
		public const short		NO_TYPE_NONE					= 0;					// 番号無し
		/// <summary>
		/// The number types run contiguously from 0 (none) to 4, stored as short. The string
		/// constants that follow carry the same five values in text form.
		/// </summary>
		public const short		NO_TYPE_ACCOUNT					= 1;					// 口座番号
		public const short		NO_TYPE_SUBSCRIBER				= 2;					// 契約者番号
		public const short		NO_TYPE_CLIENT					= 3;					// 依頼人コード（期日指定方式の場合8桁固定）
		public const short		NO_TYPE_TRUST					= 4;					// 委託者番号

		/// <summary>
		/// Each internal string equals the decimal text of the short constant with the same suffix.
		/// For example, NO_TYPE_CLIENT is 3 and INTERNAL_NO_TYPE_CLIENT is "3", so converting
		/// between the two forms is a plain number-to-text conversion, which holds for all five
		/// pairs.
		/// </summary>
		public const string		INTERNAL_NO_TYPE_NONE			= "0";					// 番号無し
		public const string		INTERNAL_NO_TYPE_ACCOUNT		= "1";					// 口座番号
		public const string		INTERNAL_NO_TYPE_SUBSCRIBER		= "2";					// 契約者番号
		public const string		INTERNAL_NO_TYPE_CLIENT			= "3";					// 依頼人コード（期日指定方式の場合8桁固定）
		public const string		INTERNAL_NO_TYPE_TRUST			= "4";					// 委託者番号

		// ファイル編集情報
		public const short		FILE_DL_ST_DEFAULT				= 0;					// デフォルト
		/// <summary>
		/// The file edit values are 0, 2 and 6, not a contiguous run. Values 1, 3, 4 and 5 have no
		/// constant here, so a switch over these three must treat any other value as unmatched.
		/// </summary>
		public const short		FILE_DL_ST_BANKINFO				= 2;					// 銀行マスタファイル内の銀行情報
		public const short		FILE_DL_ST_BANKLIST				= 6;					// 銀行マスタファイル内の利用可能銀行情報											// 銀行マスタファイル内の利用可能銀行情報

		// 項目間デリミタ
		public const short		ITEM_DELIM_TAB					= 0;					// タブ
		/// <summary>
		/// The item delimiter is a short, where 0 selects tab and 1 selects comma. Any other number
		/// matches neither constant.
		/// </summary>
		public const short		ITEM_DELIM_COMMA				= 1;					// カンマ

		// 囲み文字フラグ
		public const short		DBL_QUOT_FALSE					= 0;					// 囲み文字ナシ
		/// <summary>
		/// This flag and the three that follow (title line, attribute line, length line) all use
		/// short 0 for "absent" and 1 for "present", rather than bool. A value such as 2 is neither
		/// state.
		/// </summary>
		public const short		DBL_QUOT_TRUE					= 1;					// 囲み文字アリ

		// 項目タイトル行フラグ
		public const short		ITEM_TITLE_FALSE				= 0;					// 項目タイトル行ナシ
		public const short		ITEM_TITLE_TRUE					= 1;					// 項目タイトル行アリ

		// 項目属性行フラグ
		public const short		ITEM_ATTR_FALSE					= 0;					// 項目属性行ナシ
		public const short		ITEM_ATTR_TRUE					= 1;					// 項目属性行アリ

		// 項目長行フラグ
		public const short		ITEM_LEN_FALSE					= 0;					// 項目長行ナシ
		public const short		ITEM_LEN_TRUE					= 1;					// 項目長行アリ

		// パラメータ正常性チェック用長さ
		public const int		BANK_NO_LENGTH					= 4;					// 銀行番号				4桁固定
		/// <summary>
		/// Length limits count characters. A fixed-length item has one constant, and a
		/// variable-length item has a MIN/MAX pair. BRANCH_CD_DEFAULT "000" is exactly
		/// BRANCH_CD_LENGTH 3 characters, and BANK_CD_DEFAULT "9999" is exactly BANK_NO_LENGTH 4.
		/// </summary>
		public const int		BRANCH_CD_LENGTH				= 3;					// 支店コード			3桁固定
		/// <summary>
		/// ACCOUNT_NO_DEFAULT "00" has length 2, which sits exactly on this minimum. Raising the
		/// minimum would put the default outside the range.
		/// </summary>
		public const int		ACCOUNT_NO_MIN_LENGTH			= 2;					// 口座番号				2〜9桁
		public const int		ACCOUNT_NO_MAX_LENGTH			= 9;					// 口座番号				2〜9桁
		/// <summary>
		/// The customer number, consignor number and transfer client code all use the same 2 and 12
		/// bounds, but each has its own constants. Changing one pair leaves the other two
		/// unchanged.
		/// </summary>
		public const int		CUSTOMER_NO_MIN_LENGTH			= 2;					// 契約者番号			2〜12桁
		public const int		CUSTOMER_NO_MAX_LENGTH			= 12;					// 契約者番号			2〜12桁
		/// <summary>
		/// PASSWORD_DEFAULT "AAAA" is four characters, the same as this fixed length.
		/// </summary>
		public const int		PWD_LENGTH						= 4;					// 確認暗証番号			4桁固定
		public const int		SERVICE_CD_LENGTH				= 4;					// サービスコード		4桁固定
		public const int		CONSIGNOR_NO_MIN_LENGTH			= 2;					// 委託者番号			2〜12桁
		public const int		CONSIGNOR_NO_MAX_LENGTH			= 12;					// 委託者番号			2〜12桁
		public const int		TRANSFER_CLIENT_CD_MIN_LENGTH	= 2;					// 振込依頼人コード		2〜12桁
		public const int		TRANSFER_CLIENT_CD_MAX_LENGTH	= 12;					// 振込依頼人コード		2〜12桁

		// 回答返却可否
		public const int		ANS_TRA_USE_NOTUSE				= 0;					// 取引終了の回答返却なし
		/// <summary>
		/// The answer-return switch is typed int, while the other 0/1 flags above are short. As
		/// constant expressions in range, these values still convert implicitly to short where
		/// needed.
		/// </summary>
		public const int		ANS_TRA_USE_USE					= 1;					// 取引終了の回答返却あり

		// ONLINE
		public const short		ONLINE_1						= 1;					// 照会系
		/// <summary>
		/// The ONLINE categories are 1, 2, 3, 4, 8 and 9. Values 5, 6 and 7 have no constant, so
		/// they match no category here.
		/// </summary>
		public const short		ONLINE_2						= 2;					// 振込み系
		public const short		ONLINE_3						= 3;					// 各種電文要求系
		public const short		ONLINE_4						= 4;					// データ取得要求系
		public const short		ONLINE_8						= 8;					// ＣＡ書き込み系
		public const short		ONLINE_9						= 9;					// ＣＡ取得系

		// 「受信記録取得（依頼人コード未指定）」` の取得レコード数
		public const short		RECEIVED_RECORD_DEFAULT			= 0;					// 全件

		// パラメータ初期値
		public const string		BRANCH_CD_DEFAULT				= "000";				// 支店コード			デフォルト値
		/// <summary>
		/// These defaults are strings of digits. BRANCH_CD_DEFAULT has three characters and
		/// ACCOUNT_NO_DEFAULT has two, matching the fixed branch length and the account minimum.
		/// </summary>
		public const string		ACCOUNT_NO_DEFAULT				= "00";					// 口座番号				デフォルト値
		public const string		CUSTOMER_NO_DEFAULT				= "0";					// 契約者番号			デフォルト値
		public const string		CONSIGNOR_NO_DEFAULT			= "0";					// 委託者番号			デフォルト値
		public const string		TRAN_CLIENT_CD_DEFAULT			= "0";					// 振込依頼人コード		デフォルト値

		// バイトサイズ
		public const int		CLIENT_VERSION_LENGTH			= 18;					// クライアントバージョン文字列の長さ（バイトサイズ）

		/// <summary>
		/// Eighteen '0' characters, matching CLIENT_VERSION_LENGTH 18. As ASCII digits they take
		/// one byte each in any ASCII-compatible encoding, so the value fills the 18-byte field
		/// exactly.
		/// </summary>
		public const string		CANNOT_SET_CLIENT_VERSION		= "000000000000000000";	// クライアントバージョン文字列值

		// ***** （処理コード毎のプロパティ値の定義） ***** //
		// ********** 照会代理取得電文　**********//
		public const string SC_A_BALANCE_ALL							= "1000";		// 照会代理取得：残高照会				全件
		public const string SC_A_BALANCE_TODAY							= "1100";		// 照会代理取得：残高照会				当日履歴
		public const string SC_A_BALANCE_YESTERDAY						= "1200";		// 照会代理取得：残高照会				前日履歴
		public const string SC_A_BALANCE_LAST_MONTH						= "1300";		// 照会代理取得：残高照会				前月終残
		public const string SC_A_BALANCE_NO_IMMEDIATELY					= "1900";		// 照会代理取得：残残高照会（即時性以外）	

		/// <summary>
		/// For the deposit/withdrawal inquiry, the second digit picks the detail: 2000 covers all,
		/// and 2100, 2200 and 2300 cover transfer, collection and debit. The resend codes below
		/// reuse the same second digits for those same three kinds.
		/// </summary>
		public const string SC_A_INQ_ALL								= "2000";		// 照会代理取得：入出金照会				全件
		public const string SC_A_INQ_TRANSFER							= "2100";		// 照会代理取得：入出金照会				振込
		public const string SC_A_INQ_COLLECTION							= "2200";		// 照会代理取得：入出金照会				集金・口座振替
		public const string SC_A_INQ_PULL								= "2300";		// 照会代理取得：入出金照会				引落し
		/// <summary>
		/// Each date-specified code is its undated counterpart plus 300: 2400 becomes 2700, 2500
		/// becomes 2800 and 2600 becomes 2900. The resend group (3400 to 3700) and the
		/// deposit/payment transaction codes (7400 to 7700, 7500 to 7800) follow the same offset.
		/// </summary>
		public const string SC_A_INQ_ACC_ACT_NODATE						= "2400";		// 照会代理取得：入出金照会				口座振替不能（期日未指定）
		public const string SC_A_INQ_DEPOSIT_NODATE						= "2500";		// 照会代理取得：入出金照会				入金不能（期日未指定）
		public const string SC_A_INQ_PAYMENT_NODATE						= "2600";		// 照会代理取得：入出金照会				未決済（期日未指定）
		public const string SC_A_INQ_ACC_ACT_DATE						= "2700";		// 照会代理取得：入出金照会				口座振替不能（期日指定）
		public const string SC_A_INQ_DEPOSIT_DATE						= "2800";		// 照会代理取得：入出金照会				入金不能（期日指定）
		public const string SC_A_INQ_PAYMENT_DATE						= "2900";		// 照会代理取得：入出金照会				未決済（期日指定）

		/// <summary>
		/// The holdings codes 4400 and 4700 share the leading digit 4 with the yesterday resend
		/// codes 4100–4300. The first digit alone therefore does not tell an inquiry-proxy code
		/// from a resend code, and the whole four-character value has to be compared.
		/// </summary>
		public const string SC_A_INQ_HOLDINGS_NODATE					= "4400";		// 照会代理取得：預かり資産照会			全件（期日未指定）
		public const string SC_A_INQ_HOLDINGS_DATE						= "4700";		// 照会代理取得：預かり資産照会			全件（期日指定）

		// ********** 照会再送要求電文　**********//
		public const string SC_A_REINQ_TRAN_TODAY						= "3100";		// 照会再送：入出金照会					振込系（当日分）
		public const string SC_A_REINQ_COLLECT_TODAY					= "3200";		// 照会再送：入出金照会					集金・口座振替（当日分）
		public const string SC_A_REINQ_PULL_TODAY						= "3300";		// 照会再送：入出金照会					引き落とし（当日分）
		public const string SC_A_REINQ_TRAN_YESTERDAY					= "4100";		// 照会再送：入出金照会					振込系（前日分）
		public const string SC_A_REINQ_COLLECT_YESTERDAY				= "4200";		// 照会再送：入出金照会					集金・口座振替（前日分）
		public const string SC_A_REINQ_PULL_YESTERDAY					= "4300";		// 照会再送：入出金照会					引き落とし（前日分）
		public const string SC_A_REINQ_TRAN_BEF_YESTERDAY				= "5100";		// 照会再送：入出金照会					振込系（前々日分以前）
		public const string SC_A_REINQ_COLLECT_BEF_YESTER				= "5200";		// 照会再送：入出金照会					集金・口座振替（前々日分以前）
		public const string SC_A_REINQ_PULL_BEF_YESTERDAY				= "5300";		// 照会再送：入出金照会					引き落とし（前々日分以前）

		/// <summary>
		/// These 34xx–36xx resend codes also start with 3, like the today codes 3100–3300. Here,
		/// though, the second digit 4, 5 or 6 selects the failure kind rather than a day.
		/// </summary>
		public const string SC_A_REINQ_ACC_ACT_NODATE					= "3400";		// 照会再送：入出金照会					口座振替不能（期日未指定）
		public const string SC_A_REINQ_DEPOSIT_NODATE					= "3500";		// 照会再送：入出金照会					入金不能（期日未指定）
		public const string SC_A_REINQ_PAYMENT_NODATE					= "3600";		// 照会再送：入出金照会					未決済（期日未指定）

		public const string SC_A_REINQ_ACC_ACT_DATE						= "3700";		// 照会再送：入出金照会					口座振替不能（期日指定）
		public const string SC_A_REINQ_DEPOSIT_DATE						= "3800";		// 照会再送：入出金照会					入金不能（期日指定）
		public const string SC_A_REINQ_PAYMENT_DATE						= "3900";		// 照会再送：入出金照会					未決済（期日指定）

		// ********** 取引要求電文ーー**********//
		// ＊＊＊取引依頼秘プールブラウズ方式＊＊＊
		public const string SC_A_TRAN_ENTRY_NODATE						= "7100";		// 取引要求電文				依頼（期日未指定）
		public const string SC_A_TRAN_DEPOSIT_NODATE					= "7400";		// 取引要求電文				入金要求（期日未指定）
		public const string SC_A_TRAN_PAYMENT_NODATE					= "7500";		// 取引要求電文				決済要求（期日未指定）

		public const string SC_A_TRAN_ENTRY_DATE						= "7600";		// 取引要求電文				依頼（期日指定）
		public const string SC_A_TRAN_DEPOSIT_DATE						= "7700";		// 取引要求電文				入金要求（期日指定）
		public const string SC_A_TRAN_PAYMENT_DATE						= "7800";		// 取引要求電文				決済要求（期日指定）
		// ＊＊＊常時秘プール方式（修正・取消）＊＊＊

		public const string SC_A_TRAN_EVERYTIME							= "8600";		// 取引要求電文				修正（常時秘プール方式）
		// ＊＊＊当日競合チェック＊＊＊
		public const string SC_A_TRAN_INQUIRY							= "7300";		// 取引要求電文				当日競合照会
		// ＊＊＊自行・他行預かり方式（取引取消）＊＊＊
		public const string SC_A_TRAN_CANCEL							= "7900";		// 取引要求電文				取消（自行・他行預かり方式）

		// ＊＊＊取消・修正結果照会＊＊＊
		public const string SC_A_MT_APP_RSLT_INQUIRY					= "8300";		// 修正・取消結果照会
		// ＊＊＊常時秘プール方式（修正・取消）＊＊＊
		public const string SC_A_MT_APPROVAL							= "8700";		// 常時秘プール方式取引修正決裁
		// ＊＊＊電文要求管理番号照会（代理取得）＊＊＊
		public const string SC_A_MT_REQ_NO_INQUIRY						= "8800";		// 電文要求管理番号照会（代理取得）

		// ********** 照会／結果取得電文 **********
		// ドキュメント業務
		public const string SC_Z_CREDIT_ADVICE							= "Z110";		// 入金通知
		/// <summary>
		/// Each XML variant of a document code changes only the second character from 1 to 5 (Z110
		/// to Z510, Z120 to Z520). The Z199 and Z299 bank-variable codes sit at the end of their
		/// 1xx and 2xx ranges.
		/// </summary>
		public const string SC_Z_CREDIT_ADVICE_XML						= "Z510";		// 入金通知（XML）
		public const string SC_Z_ACC_ACT_DETAILS						= "Z120";		// 口振不能明細
		public const string SC_Z_ACC_ACT_DETAILS_XML					= "Z520";		// 口振不能明細（XML）
		public const string SC_Z_ACC_TRAN_RESULT						= "Z130";		// 口座振替結果
		public const string SC_Z_BANK_OPT_INQUIRY						= "Z199";		// 銀行可変照会業務
		// 機関依頼形
		public const string SC_Z_MULTI_TRANSFER							= "Z210";		// 総合振込（合計額指定方式）
		public const string SC_Z_MULTI_TRANSFER_TRN						= "Z211";		// 総合振込（合計額指定方式）（給与振込等）
		public const string SC_Z_MULTI_TRANSFER_XML						= "Z610";		// 総合振込（合計額指定方式）（XML）
		public const string SC_Z_MULTI_TRANSFER_XML_TRN					= "Z611";		// 総合振込（合計額指定方式）（XML）（給与振込等）
		public const string SC_Z_SALARY_TRANSFER						= "Z220";		// 給与振込（総合）
		public const string SC_Z_SALARY_TRANSFER_TRN					= "Z221";		// 給与振込（総合）
		public const string SC_Z_BONUS_TRANSFER							= "Z230";		// 賞与振込（総合）
		public const string SC_Z_BONUS_TRANSFER_TRN						= "Z231";		// 賞与振込（総合）
		public const string SC_Z_ACC_TRAN_REQUEST						= "Z240";		// 依頼形口座振替請求
		public const string SC_Z_ACC_TRAN_REQUEST_TRN					= "Z241";		// 依頼形口座振替請求（給与振込等）
		public const string SC_Z_LOCAL_TAX								= "Z250";		// 地方税納付
		public const string SC_Z_BANK_OPT_REQUEST						= "Z299";		// 銀行可変依頼業務
		// 取引終了返却
		public const string SC_Z_RSLT_PREFIX							= "R";
		/// <summary>
		/// Every result code is SC_Z_RSLT_PREFIX followed by an SC_Z code. For example, "R" +
		/// "Z110" gives "RZ110". All eighteen SC_Z codes here have such a twin, so a leading "R"
		/// separates result codes from request codes, and removing one character recovers the
		/// request code.
		/// </summary>
		public const string SC_Z_RSLT_CREDIT_ADVICE						= "RZ110";		// 入金通知
		public const string SC_Z_RSLT_CREDIT_ADVICE_XML					= "RZ510";		// 入金通知（XML）
		public const string SC_Z_RSLT_ACC_ACT_DETAILS					= "RZ120";		// 口振不能明細
		public const string SC_Z_RSLT_ACC_ACT_DETAILS_XML				= "RZ520";		// 口振不能明細（XML）
		public const string SC_Z_RSLT_ACC_TRAN_RESULT					= "RZ130";		// 口座振替結果
		public const string SC_Z_RSLT_BANK_OPT_INQUIRY					= "RZ199";		// 銀行可変照会業務
		// 機関依頼形
		public const string SC_Z_RSLT_MULTI_TRANSFER					= "RZ210";		// 総合振込（合計額指定方式）
		public const string SC_Z_RSLT_MULTI_TRANSFER_TRN				= "RZ211";		// 総合振込（合計額指定方式）（給与振込等）
		public const string SC_Z_RSLT_MULTI_TRANSFER_XML				= "RZ610";		// 総合振込（合計額指定方式）（XML）
		public const string SC_Z_RSLT_MULTI_TRANSFER_XML_TRN			= "RZ611";		// 総合振込（合計額指定方式）（XML）（給与振込等）
		public const string SC_Z_RSLT_SALARY_TRANSFER					= "RZ220";		// 給与振込（総合）
		public const string SC_Z_RSLT_SALARY_TRANSFER_TRN				= "RZ221";		// 給与振込（総合）
		public const string SC_Z_RSLT_BONUS_TRANSFER					= "RZ230";		// 賞与振込（総合）
		public const string SC_Z_RSLT_BONUS_TRANSFER_TRN				= "RZ231";		// 賞与振込（総合）
		public const string SC_Z_RSLT_ACC_TRAN_REQUEST					= "RZ240";		// 依頼形口座振替請求
		public const string SC_Z_RSLT_ACC_TRAN_REQUEST_TRN				= "RZ241";		// 依頼形口座振替請求（給与振込等）
		public const string SC_Z_RSLT_LOCAL_TAX							= "RZ250";		// 地方税納付
		public const string SC_Z_RSLT_BANK_OPT_REQUEST					= "RZ299";		// 銀行可変依頼業務
		/// <summary>
		/// C001 begins with "C" but not with "CA", so a prefix test against SC_CA_PREFIX does not
		/// match it.
		/// </summary>
		public const string SC_AZ_CANCEL								= "C001";		// 代理取得依頼電文受信取消し

		// === 証明書取得・更新電文 === //
		public const string SC_CA_PREFIX						= "CA";

		/// <summary>
		/// All eight certificate codes begin with SC_CA_PREFIX "CA". No other processing code in
		/// this class begins with "CA", so that prefix singles out exactly this group.
		/// </summary>
		public const string SC_CA_GET							= "CA1000";		// 証明書取得
		public const string SC_CA_UPDATE						= "CA2000";		// 証明書更新

		/// <summary>
		/// The CA3xxx codes are not declared in numeric order: 3090 (cancel) comes before 3040 and
		/// 3050. Their order in the source has no bearing on their values.
		/// </summary>
		public const string SC_CA_ACT_START						= "CA3010";		// 証明書更新片側モード認証開始
		public const string SC_CA_ACT_1CERT						= "CA3020";		// 証明書更新片側モード認証
		public const string SC_CA_ACT_2CERT						= "CA3030";		// 証明書更新双方モード認証
		public const string SC_CA_ACT_CANCEL					= "CA3090";		// 証明書認証取消
		public const string SC_CA_SHR_START						= "CA3040";		// 証明書更新双方モード共有鍵生成開始
		public const string SC_CA_SHR_CERT						= "CA3050";		// 証明書更新双方モード共有鍵生成

		// === 銀行ファイル情報取得電文 === //
		public const string SC_DL_BANK_INFO						= "DL01";		// 銀行ファイル情報取得
		/// <summary>
		/// Bank file codes are "DL" followed by two digits. Their prefix overlaps with no other
		/// processing-code group here.
		/// </summary>
		public const string SC_DL_SERVICE_AVAILABLE_BANK		= "DL02";		// サービス利用可能銀行取得

		// === 登録取消終了事由C === //
		public const string ENDING_REASON_C_DEFAULT				= "   ";		// 登録取消終了事由C

		// ***** （戻り値の定義） ***** //
		//*****
//※コードリスト参照
		public const string RC_PARAM_ERR_FORMAT = "140{0:00}001";	// パラメータ不正エラー
		/// <summary>
		/// RC_PARAM_ERR_FORMAT above is a composite format string whose {0:00} pads its argument to
		/// at least two digits. Formatting 2 gives "14002001", which equals RC_14002001, and 3
		/// gives "14003001", which equals RC_14003001. An argument of 100 or more gives a
		/// nine-character code such as "140100001".
		/// </summary>
		public const string RC_SUCCESS			= "00000000";		// 成功
		public const string RC_10000002			= "10000002";		// パラメータ不正エラー
		public const string RC_10000012			= "10000012";		// C0届出印不一致
		public const string RC_10000013			= "10000013";		// C0法人／個人フラグ不一致
		/// <summary>
		/// This code starts with a lowercase "a". Default .NET string equality is ordinal and
		/// case-sensitive, so "A0000001" does not equal it.
		/// </summary>
		public const string RC_A0000001			= "a0000001";		// 伝送不調エラー
		/// <summary>
		/// Each RC_ name repeats its own eight-character value, and the trailing comment splits
		/// that value into four and four characters. Searching by value therefore usually finds the
		/// constant by name.
		/// </summary>
		public const string RC_13108001			= "13108001";		// 1310_8001
		public const string RC_13201001			= "13201001";		// 1320_1001
		public const string RC_13202001			= "13202001";		// 1320_2001
		public const string RC_13203001			= "13203001";		// 1320_3001
		public const string RC_13204001			= "13204001";		// 1320_4001
		public const string RC_13205001			= "13205001";		// 1320_5001
		public const string RC_13206001			= "13206001";		// 1320_6001
		public const string RC_13207002			= "13207002";		// 1320_7002
		public const string RC_13208001			= "13208001";		// 1320_8001
		public const string RC_13209001			= "13209001";		// 1320_9001
		public const string RC_13211999			= "13211999";		// 1321_1999
		public const string RC_13211001			= "13211001";		// 1321_1001
		public const string RC_13101999			= "13101999";		// 1310_1999
		public const string RC_13101001			= "13101001";		// 1310_1001
		public const string RC_13102999			= "13102999";		// 1310_2999
		public const string RC_13102001			= "13102001";		// 1310_2001
		public const string RC_13103999			= "13103999";		// 1310_3999
		public const string RC_13103001			= "13103001";		// 1310_3001
		public const string RC_13104999			= "13104999";		// 1310_4999
		public const string RC_13104001			= "13104001";		// 1310_4001
		public const string RC_13105999			= "13105999";		// 1310_5999
		public const string RC_13105001			= "13105001";		// 1310_5001
		public const string RC_13107001			= "13107001";		// 1310_7001
		public const string RC_13107002			= "13107002";		// 1310_7002
		public const string RC_13108999			= "13108999";		// 1310_8999
		public const string RC_13201999			= "13201999";		// 1320_1999
		public const string RC_13202999			= "13202999";		// 1320_2999
		public const string RC_13203999			= "13203999";		// 1320_3999
		public const string RC_13204999			= "13204999";		// 1320_4999
		public const string RC_13205999			= "13205999";		// 1320_5999
		public const string RC_13206999			= "13206999";		// 1320_6999
		public const string RC_13207999			= "13207999";		// 1320_7999
		public const string RC_13207001			= "13207001";		// 1320_7001
		public const string RC_13208999			= "13208999";		// 1320_8999
		public const string RC_13209999			= "13209999";		// 1320_9999
		public const string RC_13210001			= "13210001";		// 1321_0001
		public const string RC_13210999			= "13210999";		// 1321_0999
		/// <summary>
		/// The 1400 group has one constant whose name does not repeat its value: "14000999" is
		/// declared as RC_FATAL. A search for RC_14000999 finds nothing.
		/// </summary>
		public const string RC_14000000			= "14000000";		// 1400_0000
		public const string RC_14000001			= "14000001";		// 1400_0001
		public const string RC_14000002			= "14000002";		// 1400_0002
		public const string RC_14000003			= "14000003";		// 1400_0003
		public const string RC_14000004			= "14000004";		// 1400_0004
		public const string RC_14000005			= "14000005";		// 1400_0005
		public const string RC_14000006			= "14000006";		// 1400_0006
		public const string RC_14000007			= "14000007";		// 1400_0007
		public const string RC_14002001			= "14002001";		// 1400_2001
		public const string RC_14003001			= "14003001";		// 1400_3001
		public const string RC_FATAL			= "14000999";		// 1400_0999
		public const string RC_14300003			= "14300003";		// 1430_0003
		public const string RC_14300004			= "14300004";		// 1430_0004
		public const string RC_14300005			= "14300005";		// 1430_0005
		public const string RC_14300006			= "14300006";		// 1430_0006
		public const string RC_14300007			= "14300007";		// 1430_0007
		public const string RC_14300009			= "14300009";		// 1430_0009
		public const string RC_14300011			= "14300011";		// 1430_0011
		public const string RC_14300012			= "14300012";		// 1430_0012
		public const string RC_14400001			= "14400001";		// 1440_0001
		public const string RC_14400002			= "14400002";		// 1440_0002
		public const string RC_14500001			= "14500001";		// 1450_0001
		public const string RC_14500003			= "14500003";		// 1450_0003
		public const string RC_14500005			= "14500005";		// 1450_0005
		public const string RC_14500006			= "14500006";		// 1450_0006
		public const string RC_14600001			= "14600001";		// 1460_0001
		public const string RC_14600002			= "14600002";		// 1460_0002
		public const string RC_14600003			= "14600003";		// 1460_0003
		public const string RC_14600004			= "14600004";		// 1460_0004
		public const string RC_14700001			= "14700001";		// 1470_0001
		public const string RC_14700002			= "14700002";		// 1470_0002
		public const string RC_14700003			= "14700003";		// 1470_0003
		public const string RC_14700005			= "14700005";		// 1470_0005
		public const string RC_14700006			= "14700006";		// 1470_0006
		public const string RC_14800002			= "14800002";		// 1480_0002
		public const string RC_14800003			= "14800003";		// 1480_0003
		public const string RC_14800004			= "14800004";		// 1480_0004
		public const string RC_14800006			= "14800006";		// 1480_0006
		public const string RC_14900001			= "14900001";		// 1490_0001
		public const string RC_14900002			= "14900002";		// 1490_0002
		public const string RC_14900003			= "14900003";		// 1490_0003
		public const string RC_14900004			= "14900004";		// 1490_0004
		public const string RC_14900007			= "14900007";		// 1490_0007
		public const string RC_15100001			= "15100001";		// 1510_0001
		public const string RC_15100002			= "15100002";		// 1510_0002
		public const string RC_15200003			= "15200003";		// 1520_0003
		public const string RC_15200004			= "15200004";		// 1520_0004
		public const string RC_15200005			= "15200005";		// 1520_0005
		public const string RC_15200007			= "15200007";		// 1520_0007
		public const string RC_15500001			= "15500001";		// 1550_0001
		public const string RC_15500002			= "15500002";		// 1550_0002
		public const string RC_15500003			= "15500003";		// 1550_0003
		public const string RC_15500004			= "15500004";		// 1550_0004
		public const string RC_15500006			= "15500006";		// 1550_0006
		/// <summary>
		/// The 16xx codes are grouped by their first four digits (1600, 1610, 1620 and so on).
		/// Within a group, the fifth character separates sub-blocks such as 0xxx, 1xxx, 2xxx and
		/// 3xxx.
		/// </summary>
		public const string RC_16000001			= "16000001";		// 1600_0001
		public const string RC_16000002			= "16000002";		// 1600_0002
		public const string RC_16000003			= "16000003";		// 1600_0003
		public const string RC_16000004			= "16000004";		// 1600_0004
		public const string RC_16000005			= "16000005";		// 1600_0005
		public const string RC_16000006			= "16000006";		// 1600_0006
		public const string RC_16000007			= "16000007";		// 1600_0007
		public const string RC_16000008			= "16000008";		// 1600_0008
		public const string RC_16000009			= "16000009";		// 1600_0009
		public const string RC_16000010			= "16000010";		// 1600_0010
		public const string RC_16000011			= "16000011";		// 1600_0011
		public const string RC_16000012			= "16000012";		// 1600_0012
		public const string RC_16001001			= "16001001";		// 1600_1001
		public const string RC_16001002			= "16001002";		// 1600_1002
		public const string RC_16001003			= "16001003";		// 1600_1003
		public const string RC_16002001			= "16002001";		// 1600_2001
		public const string RC_16002002			= "16002002";		// 1600_2002
		public const string RC_16002003			= "16002003";		// 1600_2003
		public const string RC_16002004			= "16002004";		// 1600_2004
		public const string RC_16002005			= "16002005";		// 1600_2005
		public const string RC_16002006			= "16002006";		// 1600_2006
		public const string RC_16003001			= "16003001";		// 1600_3001
		public const string RC_16003002			= "16003002";		// 1600_3002
		public const string RC_16003003			= "16003003";		// 1600_3003
		public const string RC_16003004			= "16003004";		// 1600_3004
		public const string RC_16003005			= "16003005";		// 1600_3005
		public const string RC_16003006			= "16003006";		// 1600_3006
		public const string RC_16003007			= "16003007";		// 1600_3007
		public const string RC_16003008			= "16003008";		// 1600_3008
		public const string RC_16003009			= "16003009";		// 1600_3009
		public const string RC_16003010			= "16003010";		// 1600_3010
		public const string RC_16003011			= "16003011";		// 1600_3011
		public const string RC_16003012			= "16003012";		// 1600_3012
		public const string RC_16003013			= "16003013";		// 1600_3013
		public const string RC_16003014			= "16003014";		// 1600_3014
		public const string RC_16003015			= "16003015";		// 1600_3015
		public const string RC_16003016			= "16003016";		// 1600_3016
		public const string RC_16003017			= "16003017";		// 1600_3017
		public const string RC_16003018			= "16003018";		// 1600_3018
		public const string RC_16003019			= "16003019";		// 1600_3019
		public const string RC_16003020			= "16003020";		// 1600_3020
		public const string RC_16003021			= "16003021";		// 1600_3021
		public const string RC_16100001			= "16100001";		// 1610_0001
		public const string RC_16100002			= "16100002";		// 1610_0002
		public const string RC_16100003			= "16100003";		// 1610_0003
		public const string RC_16100004			= "16100004";		// 1610_0004
		public const string RC_16100005			= "16100005";		// 1610_0005
		public const string RC_16200001			= "16200001";		// 1620_0001
		public const string RC_16200002			= "16200002";		// 1620_0002
		public const string RC_16200003			= "16200003";		// 1620_0003
		public const string RC_16300001			= "16300001";		// 1630_0001
		public const string RC_16300002			= "16300002";		// 1630_0002
		public const string RC_16300003			= "16300003";		// 1630_0003
		/// <summary>
		/// The list is not in numeric order. RC_10000007 through RC_10000010 follow the 1630 group,
		/// and RC_49990000 sits between the 1640 and 1650 groups, so the whole list has to be
		/// scanned when adding or looking up a code.
		/// </summary>
		public const string RC_10000007			= "10000007";		// 1000_0007
		public const string RC_10000009			= "10000009";		// 1000_0009
		public const string RC_10000010			= "10000010";		// 1000_0010
		public const string RC_16400001			= "16400001";		// 1640_0001
		public const string RC_16400002			= "16400002";		// 1640_0002
		public const string RC_16400003			= "16400003";		// 1640_0003
		public const string RC_16400004			= "16400004";		// 1640_0004
		public const string RC_16400005			= "16400005";		// 1640_0005
		public const string RC_16400006			= "16400006";		// 1640_0006
		public const string RC_16400009			= "16400009";		// 1640_0009
		public const string RC_16400999			= "16400999";		// 1640_0999
		public const string RC_49990000			= "49990000";		// 4999_0000
		public const string RC_16500001			= "16500001";		// 1650_0001
		public const string RC_16500002			= "16500002";		// 1650_0002
		public const string RC_16500003			= "16500003";		// 1650_0003
		public const string RC_16600001			= "16600001";		// 1660_0001
		public const string RC_16600002			= "16600002";		// 1660_0002
		public const string RC_16600003			= "16600003";		// 1660_0003
		public const string RC_16600004			= "16600004";		// 1660_0004
		public const string RC_16600005			= "16600005";		// 1660_0005
		public const string RC_16600006			= "16600006";		// 1660_0006
		public const string RC_16600007			= "16600007";		// 1660_0007
		public const string RC_16601001			= "16601001";		// 1660_1001
		public const string RC_16601002			= "16601002";		// 1660_1002
		public const string RC_16601003			= "16601003";		// 1660_1003
		public const string RC_16602001			= "16602001";		// 1660_2001
		public const string RC_16602002			= "16602002";		// 1660_2002
		public const string RC_16602003			= "16602003";		// 1660_2003
		public const string RC_16602004			= "16602004";		// 1660_2004
		public const string RC_16602005			= "16602005";		// 1660_2005
		public const string RC_16602006			= "16602006";		// 1660_2006
		public const string RC_16603001			= "16603001";		// 1660_3001
		public const string RC_16603002			= "16603002";		// 1660_3002
		public const string RC_16603003			= "16603003";		// 1660_3003
		public const string RC_16603004			= "16603004";		// 1660_3004
		public const string RC_16603005			= "16603005";		// 1660_3005
		public const string RC_16603006			= "16603006";		// 1660_3006
		public const string RC_16603007			= "16603007";		// 1660_3007
		public const string RC_16603008			= "16603008";		// 1660_3008
		public const string RC_16603009			= "16603009";		// 1660_3009
		public const string RC_16603010			= "16603010";		// 1660_3010
		public const string RC_16603011			= "16603011";		// 1660_3011
		public const string RC_16603012			= "16603012";		// 1660_3012
		public const string RC_16700001			= "16700001";		// 1670_0001
		public const string RC_16700005			= "16700005";		// 1670_0005
		public const string RC_16700006			= "16700006";		// 1670_0006
		public const string RC_16700009			= "16700009";		// 1670_0009
		public const string RC_16700010			= "16700010";		// 1670_0010
		public const string RC_16700011			= "16700011";		// 1670_0011
		public const string RC_16701001			= "16701001";		// 1670_1001
		public const string RC_16701002			= "16701002";		// 1670_1002
		public const string RC_16800001			= "16800001";		// 1680_0001
		public const string RC_16800002			= "16800002";		// 1680_0002
		public const string RC_16800003			= "16800003";		// 1680_0003
		public const string RC_16800004			= "16800004";		// 1680_0004
		public const string RC_16800005			= "16800005";		// 1680_0005
		public const string RC_16900001			= "16900001";		// 1690_0001
		public const string RC_16900002			= "16900002";		// 1690_0002
		public const string RC_16900003			= "16900003";		// 1690_0003
		public const string RC_16900004			= "16900004";		// 1690_0004
		/// <summary>
		/// In the 17xx codes, the fourth digit groups related errors (1700, 1701, 1702, 1703). A
		/// group's final code ends in 9999 where one exists, as in 17009999, 17019999, 17029999 and
		/// 17039999.
		/// </summary>
		public const string RC_17000001			= "17000001";		// 1700_0001
		public const string RC_17000002			= "17000002";		// 1700_0002
		public const string RC_17009999			= "17009999";		// 1700_9999
		public const string RC_17010101			= "17010101";		// 1701_0101
		public const string RC_17010201			= "17010201";		// 1701_0201
		public const string RC_17010301			= "17010301";		// 1701_0301
		public const string RC_17010302			= "17010302";		// 1701_0302
		public const string RC_17010303			= "17010303";		// 1701_0303
		public const string RC_17010304			= "17010304";		// 1701_0304
		public const string RC_17010305			= "17010305";		// 1701_0305
		public const string RC_17010306			= "17010306";		// 1701_0306
		public const string RC_17010307			= "17010307";		// 1701_0307
		public const string RC_17010308			= "17010308";		// 1701_0308
		public const string RC_17010309			= "17010309";		// 1701_0309
		public const string RC_17010310			= "17010310";		// 1701_0310
		public const string RC_17010311			= "17010311";		// 1701_0311
		public const string RC_17010312			= "17010312";		// 1701_0312
		public const string RC_17010313			= "17010313";		// 1701_0313
		public const string RC_17010314			= "17010314";		// 1701_0314
		public const string RC_17010315			= "17010315";		// 1701_0315
		public const string RC_17010316			= "17010316";		// 1701_0316
		public const string RC_17010317			= "17010317";		// 1701_0317
		public const string RC_17010318			= "17010318";		// 1701_0318
		public const string RC_17010319			= "17010319";		// 1701_0319
		public const string RC_17010320			= "17010320";		// 1701_0320
		public const string RC_17010321			= "17010321";		// 1701_0321
		public const string RC_17010322			= "17010322";		// 1701_0322
		public const string RC_17019999			= "17019999";		// 1701_9999
		/// <summary>
		/// The last three digits of the 1702 codes run from 400 to 510 with gaps. For example,
		/// 0402, 0419–0421, 0425 and 0508–0509 have no constant.
		/// </summary>
		public const string RC_17020400			= "17020400";		// 1702_0400
		public const string RC_17020401			= "17020401";		// 1702_0401
		public const string RC_17020403			= "17020403";		// 1702_0403
		public const string RC_17020404			= "17020404";		// 1702_0404
		public const string RC_17020405			= "17020405";		// 1702_0405
		public const string RC_17020406			= "17020406";		// 1702_0406
		public const string RC_17020407			= "17020407";		// 1702_0407
		public const string RC_17020408			= "17020408";		// 1702_0408
		public const string RC_17020409			= "17020409";		// 1702_0409
		public const string RC_17020410			= "17020410";		// 1702_0410
		public const string RC_17020411			= "17020411";		// 1702_0411
		public const string RC_17020412			= "17020412";		// 1702_0412
		public const string RC_17020413			= "17020413";		// 1702_0413
		public const string RC_17020414			= "17020414";		// 1702_0414
		public const string RC_17020415			= "17020415";		// 1702_0415
		public const string RC_17020416			= "17020416";		// 1702_0416
		public const string RC_17020417			= "17020417";		// 1702_0417
		public const string RC_17020418			= "17020418";		// 1702_0418
		public const string RC_17020422			= "17020422";		// 1702_0422
		public const string RC_17020423			= "17020423";		// 1702_0423
		public const string RC_17020424			= "17020424";		// 1702_0424
		public const string RC_17020426			= "17020426";		// 1702_0426
		public const string RC_17020500			= "17020500";		// 1702_0500
		public const string RC_17020501			= "17020501";		// 1702_0501
		public const string RC_17020502			= "17020502";		// 1702_0502
		public const string RC_17020503			= "17020503";		// 1702_0503
		public const string RC_17020504			= "17020504";		// 1702_0504
		public const string RC_17020505			= "17020505";		// 1702_0505
		public const string RC_17020506			= "17020506";		// 1702_0506
		public const string RC_17020507			= "17020507";		// 1702_0507
		public const string RC_17020510			= "17020510";		// 1702_0510
		public const string RC_17029999			= "17029999";		// 1702_9999
		public const string RC_17030002			= "17030002";		// 1703_0002
		public const string RC_17030003			= "17030003";		// 1703_0003
		public const string RC_17030004			= "17030004";		// 1703_0004
		public const string RC_17030005			= "17030005";		// 1703_0005
		public const string RC_17030006			= "17030006";		// 1703_0006
		public const string RC_17039999			= "17039999";		// 1703_9999
		/// <summary>
		/// The 7120 codes are the only return codes starting with 7. They sit at the end of the
		/// list, outside the 1xxx and 4999 groups.
		/// </summary>
		public const string RC_71200070			= "71200070";	// 7120_0070
		public const string RC_71200080			= "71200080";	// 7120_0080

		// ***** （メッセージの定義） ***** //

		public const string RM_PARAM_ERR_FORMAT		= "「{0}」メソッド・第{1}パラメータ「{2}」エラー";									// パラメータ異常エラー
		/// <summary>
		/// This message and the next share the same opening sentence. The second one adds a request
		/// to check the transaction result, because the transaction may not have completed.
		/// </summary>
		public const string RM_CONNECTION			= "通信処理中に問題が発生しました。処理を終了します。";									// EB用通信回線異常
		public const string RM_CONNECTION_CONFIRM	= "通信処理中に問題が発生しました。処理を終了します。なお、お取引が完了していない恐れがありますので、取引の結果を確認してください。";	// EB用通信回線異常（取引結果照会要）
		/// <summary>
		/// The certificate message is plain text with no placeholders, so it can be used as is,
		/// without string.Format.
		/// </summary>
		public const string RM_CLIENT_CERT_CHECK	= "利用可能なクライアント証明書が見つかりません。新たなクライアント証明書を取得するか、別の有効なクライアント証明書の再設定を行ってください。";	// クライアント証明書取得有無エラー

		/// <summary>
		/// BANK_CD_DEFAULT has four characters, matching BANK_NO_LENGTH, and PASSWORD_DEFAULT has
		/// four, matching PWD_LENGTH.
		/// </summary>
		public const string BANK_CD_DEFAULT = "9999";
		public const string PASSWORD_DEFAULT = "AAAA";
		/// <summary>
		/// This access point number is a two-character string, not the number zero.
		/// </summary>
		public const string ACCESS_POINT_NUMBER_00 = "00";

		/// <summary>
		/// A custom date/time format with no separators that yields 14 characters. Here MM is the
		/// month and mm the minute, and HH is the 24-hour hour, so afternoon hours appear as 13 to
		/// 23.
		/// </summary>
		public const string CREATED_DATE_TIME_FORMAT = "yyyyMMddHHmmss";
		/// <summary>
		/// This is the same pattern as the created-time format without seconds, so it yields 12
		/// characters. For the same instant, it equals the first 12 characters of a
		/// CREATED_DATE_TIME_FORMAT value.
		/// </summary>
		public const string TRANSACTION_DATE_FORMAT = "yyyyMMddHHmm";

		/// <summary>
		/// The two property objects are assigned only in the constructor and never reassigned in
		/// this class. Each Properties instance therefore keeps the same pair for its whole
		/// lifetime.
		/// </summary>
		private ExternalProperties externalProp;
		private InternalProperties internalProp;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Properties()
		{
			// Both objects are created eagerly, so neither accessor returns null. If either
			// constructor throws, the exception propagates and no Properties instance is produced.
			externalProp = new ExternalProperties();
			internalProp = new InternalProperties();
		}

		/// <summary>
		/// 外部公開用プロパティアクセサ
		/// </summary>
		public ExternalProperties External
		{
			// This accessor has no setter, so callers can use the object but cannot replace it.
			get		{	return externalProp;	}
		}

		/// <summary>
		/// 内部処理用プロパティアクセサ
		/// </summary>
		public InternalProperties Internal
		{
			// Unlike the constants, this accessor and External exist only on an instance. Code
			// that needs either object must construct or be handed a Properties object.
			get		{	return internalProp;	}
		}
	}
}
