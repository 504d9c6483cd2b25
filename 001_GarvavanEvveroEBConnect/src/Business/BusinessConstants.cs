/*
 * Holds the shared constants of the business layer. They include business IDs for the A, Z and D
 * business groups and six-digit telegram processing codes for requests and responses. They also
 * hold content-area codes, state strings, confirmation-screen parameter indexes and choice
 * numbers, and receipt-number field positions. Every member is a compile-time constant, so the
 * class keeps no state and needs no call order. Codes are strings, so leading zeros as in "000100"
 * are kept. SOFTWARE_ID_FORMAT is a composite-format pattern that pads a number to eight digits,
 * turning 123 into "00000123".
 */
namespace Garvavan.Evvero.EBConnect.Business
{
    // 定数定義
    internal static class BusinessConstants
    {
        /* 3bizcom3バージョン初期値 */
        public const string BIZCOM3_VERSION_DEFAULT = "0000000000";

        /* 0「ｻｰﾋﾞｽ管理番号」の値 */
        public const string SOFTWARE_ID_FORMAT = "{0:00000000}";

        /* 0.3.1 「中止指定コード」の値 */
        // 中止指定：1（中止）
        public const string CANCEL_CODE_CANCEL = "1";
        // 中止指定：9（中止（保存失敗））
        public const string CANCEL_CODE_SAVE_ERROR = "9";

        /* b.biz.a00100（Ａ業務）プロパティ名テーブル用 */
        #region a00100
        // ★最上位権限ユーザ・最上位権限操作者用業務

        // 照会系業務
        /* 前日入出金明細問合せ用業務ID */
        // お預り残高照会
        public const string BIZID_A_BALANCE_ALL = "A1001";
        /// <summary>
        /// Balance IDs share the shape A1x01, and only the second digit changes between them.
        /// </summary>
        public const string BIZID_A_BALANCE_TODAY = "A1101";
        /// <summary>
        /// TODAY, YESTERDAY and LAST_MONTH step that digit by one (1, 2, 3), and NO_IMMEDIATELY
        /// then jumps to 9.
        /// </summary>
        public const string BIZID_A_BALANCE_YESTERDAY = "A1201";
        public const string BIZID_A_BALANCE_LAST_MONTH = "A1301";
        public const string BIZID_A_BALANCE_NO_IMMEDIATELY = "A1901";
        // 振込入出金明細照会
        public const string BIZID_A_INQ_ALL = "A2001";
        /// <summary>
        /// Transfer-detail IDs run from A2101 to A2901 in steps of 100, one per inquiry kind, with
        /// A2001 above as the catch-all value.
        /// </summary>
        public const string BIZID_A_INQ_TRANSFER = "A2101";
        public const string BIZID_A_INQ_COLLECTION = "A2201";
        public const string BIZID_A_INQ_PULL = "A2301";
        /// <summary>
        /// The no-date triple uses A24, A25 and A26 for ACC_ACT, DEPOSIT and PAYMENT, and the dated
        /// triple from A27 keeps the same order.
        /// </summary>
        public const string BIZID_A_INQ_ACC_ACT_NODATE = "A2401";
        public const string BIZID_A_INQ_DEPOSIT_NODATE = "A2501";
        public const string BIZID_A_INQ_PAYMENT_NODATE = "A2601";
        /// <summary>
        /// Each dated ID is its no-date counterpart plus 300, for example A2401 to A2701.
        /// </summary>
        public const string BIZID_A_INQ_ACC_ACT_DATE = "A2701";
        public const string BIZID_A_INQ_DEPOSIT_DATE = "A2801";
        public const string BIZID_A_INQ_PAYMENT_DATE = "A2901";
        // 保留中口座振替明細照会
        public const string BIZID_A_INQ_HOLDINGS_NODATE = "A4401";
        /// <summary>
        /// The same 300 offset links the no-date and dated holdings IDs, A4401 to A4701.
        /// </summary>
        public const string BIZID_A_INQ_HOLDINGS_DATE = "A4701";
        // 入出金明細再照会（当日）
        public const string BIZID_A_REINQ_TRAN_TODAY = "A3101";
        /// <summary>
        /// Today re-inquiry IDs use the A3x01 series with 1, 2 and 3 for TRAN, COLLECT and PULL.
        /// </summary>
        public const string BIZID_A_REINQ_COLLECT_TODAY = "A3201";
        public const string BIZID_A_REINQ_PULL_TODAY = "A3301";
        // 入出金明細再照会（前日）
        public const string BIZID_A_REINQ_TRAN_YESTERDAY = "A4101";
        /// <summary>
        /// The yesterday set repeats the today pattern with leading digits A4.
        /// </summary>
        public const string BIZID_A_REINQ_COLLECT_YESTERDAY = "A4201";
        public const string BIZID_A_REINQ_PULL_YESTERDAY = "A4301";
        // 入出金明細再照会（前日より前）
        public const string BIZID_A_REINQ_TRAN_BEF_YESTERDAY = "A5101";
        /// <summary>
        /// The before-yesterday set repeats the pattern again with A5.
        /// </summary>
        public const string BIZID_A_REINQ_COLLECT_BEF_YESTER = "A5201";
        public const string BIZID_A_REINQ_PULL_BEF_YESTERDAY = "A5301";
        // 口座振替入出金明細再照会（依頼日指定無し）
        public const string BIZID_A_REINQ_ACC_ACT_NODATE = "A3401";
        /// <summary>
        /// No-date re-inquiry IDs occupy A34 to A36, mirroring the A24 to A26 inquiry triple with
        /// leading digit 3.
        /// </summary>
        public const string BIZID_A_REINQ_DEPOSIT_NODATE = "A3501";
        public const string BIZID_A_REINQ_PAYMENT_NODATE = "A3601";
        // 口座振替入出金明細再照会（依頼日指定有り）
        public const string BIZID_A_REINQ_ACC_ACT_DATE = "A3701";
        /// <summary>
        /// The dated re-inquiry IDs sit 300 above the no-date ones, A3401 to A3701, as in the
        /// inquiry groups.
        /// </summary>
        public const string BIZID_A_REINQ_DEPOSIT_DATE = "A3801";
        public const string BIZID_A_REINQ_PAYMENT_DATE = "A3901";

        // 取引系業務
        // 振込（依頼人情報指定無し）振込先（当座以外）登録内容入力
        public const string BIZID_A_TRAN_ENTRY_NODATE = "A7101";
        /// <summary>
        /// The deposit and payment IDs for no-date transfers are A7401 and A7501, so they do not
        /// follow ENTRY's A7101 in single steps.
        /// </summary>
        public const string BIZID_A_TRAN_DEPOSIT_NODATE = "A7401";
        public const string BIZID_A_TRAN_PAYMENT_NODATE = "A7501";
        // 振込（依頼人情報指定有り）振込先（当座以外）登録内容入力
        public const string BIZID_A_TRAN_ENTRY_DATE = "A7601";
        /// <summary>
        /// Dated and no-date transfer IDs are not a fixed offset apart. Entry moves by 500 (A7101
        /// to A7601), while deposit and payment move by 300.
        /// </summary>
        public const string BIZID_A_TRAN_DEPOSIT_DATE = "A7701";
        public const string BIZID_A_TRAN_PAYMENT_DATE = "A7801";
        // 常時振込（依頼人情報指定無し）振込先（当座以外）登録内容入力
        public const string BIZID_A_TRAN_EVERYTIME = "A8601";
        //  振込・振込入金取引きキャンセル
        public const string BIZID_A_TRAN_INQUIRY = "A7301";
        /// <summary>
        /// Cancel is A7901, which lies just above the dated PAYMENT ID A7801.
        /// </summary>
        public const string BIZID_A_TRAN_CANCEL = "A7901";
        // 処理結果問合せ取引
        public const string BIZID_A_MT_APP_RSLT_INQUIRY = "A8301";
        // 一括承認取引
        public const string BIZID_A_MT_APPROVAL = "A8701";
        // ファイル番号問合せ
        public const string BIZID_A_MT_REQ_NO_INQUIRY = "A8801";

        #endregion
        /* b.biz.z00320（Ｚ業務リザルト）プロパティ名テーブル用 */
        #region z00320
        // ★利用者権限ユーザ用業務

        // 照会業務（振込入金通知）
        /* 0前日取引入金通知問合せ用業務ID */
        /* 0前日取引入金通知問合せプロパティ名テーブル用 */
        public const string BIZID_Z_CREDIT_ADVICE = "B3010";
        /// <summary>
        /// The XML form keeps the last three digits and changes the second character from 3 to 5,
        /// so B3010 becomes B5010.
        /// </summary>
        public const string BIZID_Z_CREDIT_ADVICE_XML = "B5010";

        // 照会業務（口座振替結果）
        /* 0前日取引口座振替結果問合せ用業務ID */
        /* 0前日取引口座振替結果問合せプロパティ名テーブル用 */
        public const string BIZID_Z_ACC_ACT_DETAILS = "B3020";
        /// <summary>
        /// The same 3-to-5 change links B3020 with B5020.
        /// </summary>
        public const string BIZID_Z_ACC_ACT_DETAILS_XML = "B5020";

        // 照会業務（入出金取引結果）
        /* 0前日入出金取引結果問合せ用業務ID */
        public const string BIZID_Z_ACC_TRAN_RESULT = "B3030";

        // 照会業務（事前選択情報配信）
        /* 0事前選択情報配信照会用業務ID */
        public const string BIZID_Z_BANK_OPT_INQUIRY = "B3990";

        // 取引業務（総合振込）
        /* 0前日取引総合振込（当日付指定）情報問合せ用業務ID */
        public const string BIZID_Z_MULTI_TRANSFER = "B4010";
        /// <summary>
        /// The _TRN variant is the base request ID plus 100 (B4010 to B4110). XML variants change
        /// the 4 to 6, turning B4010 into B6010 and B4110 into B6110.
        /// </summary>
        public const string BIZID_Z_MULTI_TRANSFER_TRN = "B4110";
        public const string BIZID_Z_MULTI_TRANSFER_XML = "B6010";
        /// <summary>
        /// Both XML forms keep the trailing 010 of the multi-transfer base ID.
        /// </summary>
        public const string BIZID_Z_MULTI_TRANSFER_XML_TRN = "B6110";

        // 取引業務（給与振込）
        /* 0前日取引給与振込（当日付指定）情報問合せ用業務ID */
        public const string BIZID_Z_SALARY_TRANSFER = "B4020";
        /// <summary>
        /// As with multi transfer, the _TRN value is the base ID plus 100 (B4020 to B4120).
        /// </summary>
        public const string BIZID_Z_SALARY_TRANSFER_TRN = "B4120";

        // 取引業務（賞与振込）
        /* 0前日取引賞与振込（当日付指定）情報問合せ用業務ID */
        public const string BIZID_Z_BONUS_TRANSFER = "B4030";
        /// <summary>
        /// Again the base plus 100, B4030 to B4130.
        /// </summary>
        public const string BIZID_Z_BONUS_TRANSFER_TRN = "B4130";

        // 取引業務（入出金取引）
        /* 0前日取引入出金取引（当日付指定）情報問合せ用業務ID */
        public const string BIZID_Z_ACC_TRAN_REQUEST = "B4040";
        /// <summary>
        /// Again the base plus 100, B4040 to B4140.
        /// </summary>
        public const string BIZID_Z_ACC_TRAN_REQUEST_TRN = "B4140";

        // 取引業務（地方税）
        /* 0前日取引地方税（当日付指定）情報問合せ用業務ID */
        public const string BIZID_Z_LOCAL_TAX = "B4050";

        // 取引業務（事前選択情報要求）
        /* 0事前選択情報要求要求用業務ID */
        public const string BIZID_Z_BANK_OPT_REQUEST = "B4990";


        // 照会業務（振込入金通知）
        /* 1前日取引入金通知問合せ結果用業務ID */
        /* 1前日取引入金通知問合せ結果プロパティ名テーブル用 */
        public const string BIZID_Z_RSLT_CREDIT_ADVICE = "C1010";
        /// <summary>
        /// Result IDs start with C. Inquiry results use C1xxx and their XML forms C5xxx, and both
        /// keep the last three digits of the B3xxx request, so B3010 pairs with C1010 and C5010.
        /// </summary>
        public const string BIZID_Z_RSLT_CREDIT_ADVICE_XML = "C5010";

        // 照会業務（口座振替結果）
        /* 1前日取引口座振替結果問合せ結果用業務ID */
        /* 1前日取引口座振替結果問合せ結果プロパティ名テーブル用 */
        public const string BIZID_Z_RSLT_ACC_ACT_DETAILS = "C1020";
        /// <summary>
        /// This follows the same shape as C1010 and C5010, with the trailing 020 kept.
        /// </summary>
        public const string BIZID_Z_RSLT_ACC_ACT_DETAILS_XML = "C5020";

        // 照会業務（入出金取引結果）
        /* 1前日入出金取引結果問合せ結果用業務ID */
        public const string BIZID_Z_RSLT_ACC_TRAN_RESULT = "C1030";

        // 照会業務（事前選択情報配信）
        /* 1事前選択情報配信照会用結果業務ID */
        public const string BIZID_Z_RSLT_BANK_OPT_INQUIRY = "C1990";


        // 取引業務（総合振込）
        /* 1前日取引総合振込（当日付指定）情報問合せ結果用業務ID */
        public const string BIZID_Z_RSLT_MULTI_TRANSFER = "C2010";
        /// <summary>
        /// Transaction results use C2xxx, with XML at C6xxx, and keep the trailing digits of the
        /// B4xxx and B6xxx requests, for example 010 in B4010, C2010, B6010 and C6010.
        /// </summary>
        public const string BIZID_Z_RSLT_MULTI_TRANSFER_XML = "C6010";

        // 取引業務（給与振込）
        /* 1前日取引給与振込（当日付指定）情報問合せ結果用業務ID */
        public const string BIZID_Z_RSLT_SALARY_TRANSFER = "C2020";

        // 取引業務（賞与振込）
        /* 1前日取引賞与振込（当日付指定）情報問合せ結果用業務ID */
        public const string BIZID_Z_RSLT_BONUS_TRANSFER = "C2030";

        // 取引業務（入出金取引）
        /* 1前日取引入出金取引（当日付指定）情報問合せ結果用業務ID */
        public const string BIZID_Z_RSLT_ACC_TRAN_REQUEST = "C2040";

        // 取引業務（地方税）
        /* 1前日取引地方税（当日付指定）情報問合せ結果用業務ID */
        public const string BIZID_Z_RSLT_LOCAL_TAX = "C2050";

        // 取引業務（事前選択情報要求）
        /* 1事前選択情報要求要求結果用業務ID */
        public const string BIZID_Z_RSLT_BANK_OPT_REQUEST = "C2990";
        #endregion

        /* b.biz.d00000（D業務）プロパティ名テーブル用 */
        #region d00000
        // マスタ情報提供業務

        // ★復旧者権限ユーザ用 or ★承認者権限ユーザ用業務

        // 照会業務（金融機関コード等の情報照会）
        public const string BIZID_D_BANK_INFO = "D0100";
        // 照会業務（利用可金融機関一覧）
        public const string BIZID_D_SERVICE_AVAILABLE_BANK = "D0200";
        #endregion

        /* 通信データ作成用識別テーブル用 */
        #region bech
        // 業務共通
        /* 前日入出金明細問合せ取引用電文処理区分 */
        // 業務開始要求
        public const string TC_REQ_A_BALANCE_START = "101110";
        // 取引内容確認要求
        public const string TC_REQ_A_BALANCE_CHECK = "101120";
        /* 入出金明細問合せ用電文処理区分 */
        // 業務開始要求
        public const string TC_REQ_A_DETAILS_START = "102110";
        // 取引内容確認要求
        public const string TC_REQ_A_DETAILS_CHECK = "102120";
        /* 振込・口座振替振込取引画面用電文処理区分 */
        // 業務開始要求・確認先指定要求
        public const string TC_REQ_A_TRN_START = "103110";
        // ★取引実行要求
        public const string TC_REQ_A_TRN_EXECUTE = "103120";
        // 取引内容確認要求
        public const string TC_REQ_A_TRN_CHECK = "103130";
        /* 保留中口座振替明細問合せ取引画面用電文処理区分 */
        // 業務開始要求・確認先指定要求
        public const string TC_REQ_A_TRN_RSLT_START = "104110";
        // 取引内容確認要求
        public const string TC_REQ_A_TRN_RSLT_CHECK = "104120";
        /* 前日入出金明細再問合せ取引用電文処理区分 */
        // 業務開始要求
        public const string TC_REQ_A_MLT_TRN_START = "105110";
        // ★取引実行要求
        public const string TC_REQ_A_MLT_TRN_EXECUTE = "105120";
        // 取引内容確認要求
        public const string TC_REQ_A_MLT_TRN_CHECK = "105130";
        /* 入出金再明細問合せ用電文処理区分 */
        // 業務開始要求
        public const string TC_REQ_A_MLT_TRN_RSLT_START = "106110";
        // 取引内容確認要求
        public const string TC_REQ_A_MLT_TRN_RSLT_CHECK = "106120";

        /* ファイル送受信取引用電文処理区分 */
        // ※04_各機能詳細説明書（取引業務）等では
        // ファイル送受信取引の業務開始要求とデータ送信開始要求を1ブロック目でセットしているが、
        // 通信データ作成用識別テーブルでは分割している
        // 業務開始要求
        public const string TC_REQ_Z_FILE_TRN_START = "201110";
        // データ送信要求
        public const string TC_REQ_Z_FILE_TRN_REQUEST = "201120";
        // ★データ送信要求（建設業退職金共済証紙購入結果ファイルのみ）
        public const string TC_REQ_Z_FILE_TRNCERT_REQUEST = "201130";
        // 業務終了要求
        public const string TC_REQ_Z_FILE_TRN_END = "201100";
        /* ファイル連携業務結果取得業務用電文処理区分 */
        // 業務開始要求
        public const string TC_REQ_Z_FILE_TRN_RSLT_START = "202110";
        // 業務終了要求
        public const string TC_REQ_Z_FILE_TRN_RSLT_END = "202100";

        /* マスタ情報提供取引用電文処理区分 */
        // 情報確認要求（金融機関コード等）
        public const string TC_REQ_D_INFO_CHECK = "300110";
        // 情報確認要求（金融機関）
        public const string TC_REQ_D_INFO_CHECK_BANK_INFO = "301110";
        // 提供取引ダウンロード要求
        public const string TC_REQ_D_DOWNLOAD = "300120";

        // ★取消用
        public const string TC_REQ_C_CANCEL = "000100";

        // 業務共通
        // 前日入出金明細問合せ業務用電文処理区分
        // 応答用・完了状態
        public const string TC_RES_A_BALANCE_FINISH = "101210";
        // 応答用・継続状態
        public const string TC_RES_A_BALANCE_CONTINUE = "101211";
        // 入出金明細問合せ用電文処理区分
        // 応答用・完了状態
        public const string TC_RES_A_DETAILS_FINISH = "102210";
        // 応答用・継続状態
        public const string TC_RES_A_DETAILS_CONTINUE = "102211";

        // 振込・口座振替振込取引画面用電文処理区分
        // 業務開始応答
        public const string TC_RES_A_TRN_START = "103210";
        // 取引実行応答
        public const string TC_RES_A_TRN_EXECUTE = "103220";
        // 入出金再明細問合せ用電文処理区分
        // 応答用・完了状態
        public const string TC_RES_A_TRN_RSLT_FINISH = "104210";
        // 応答用・継続状態
        public const string TC_RES_A_TRN_RSLT_CONTINUE = "104211";

        // 前日入出金明細再問合せ取引用電文処理区分
        // 業務開始応答
        public const string TC_RES_A_MLT_TRN_START = "105210";
        // 取引実行応答
        public const string TC_RES_A_MLT_TRN_EXECUTE = "105220";
        // 入出金再明細問合せ用電文処理区分
        // 応答用・完了状態
        public const string TC_RES_A_MLT_TRN_RSLT_FINISH = "106210";
        // 応答用・継続状態
        public const string TC_RES_A_MLT_TRN_RSLT_CONTINUE = "106211";

        // ★取消用
        // 応答用アプリケーション処理区分
        // 応答用・完了状態
        public const string TC_RES_C_END = "100200";
        // 応答用・再実行不可エラー発生状態
        public const string TC_RES_C_ERR_UNCONTINUABLE = "100290";
        // 応答用・再実行可能エラー発生状態
        public const string TC_RES_C_ERR_CONTINUABLE = "100291";

        // （ファイル送受信取引用電文で取引に関するエラーとした場合）
        public const string TC_RES_C_ERR_CONTINUABLE_TRN = "100292";

        // ファイル送受信取引用電文処理区分
        // 業務開始応答
        public const string TC_RES_Z_TRN_START = "201210";
        // データ送信応答
        public const string TC_RES_Z_TRN_REQUEST = "201220";
        // ★データ送信応答（他行他社宛送金依頼ファイルのみ）
        public const string TC_RES_Z_TRN_REQUEST_TRN = "201230";
        // 業務終了応答
        public const string TC_RES_Z_TRN_END = "201200";
        // 応答用・再実行不可エラー発生状態
        public const string TC_RES_Z_TRN_ERR_UNCONTINUABLE = "201290";
        // ★応答用・再実行可能エラー発生状態
        public const string TC_RES_Z_TRN_ERR_CONTINUABLE_TRN = "201291";
        // ファイル連携業務結果取得業務用電文処理区分
        // 応答用・完了状態                  
        public const string TC_RES_Z_RSLT_FINISH = "202210";
        // 応答用・継続状態                  
        public const string TC_RES_Z_RSLT_CONTINUE = "202211";
        // 業務終了応答
        public const string TC_RES_Z_RSLT_END = "202200";
        // 応答用・再実行不可エラー発生状態                   
        public const string TC_RES_Z_RSLT_ERR_UNCONTINUABLE = "202290";

        // マスタ情報提供取引用電文処理区分
        // 応答用・確認状態                  
        public const string TC_RES_D_CHECK = "300210";
        // 応答用・配信状態                  
        public const string TC_RES_D_DOWNLOAD = "300220";
        // 応答用・再実行不可エラー発生状態                  
        public const string TC_RES_D_ERR_UNCONTINUABLE = "300290";

        // 取消応答
        public const string TC_RES_C_CANCEL = "000200";
        #endregion

        /* 通信データ作成用プロパティテーブル用 */
        #region bep
        // 0コンテンツエリアタグ群コード編集用文字列
        public const string CONTENTS_GROUP_CD = "JEC";
        // 0コンテンツエリアタグ群「結果詳細コード/エラーメッセージ群」編集用文字列（1000番台）
        public const string REQUEST_CD_1000 = "1000";
        // 0コンテンツエリアタグ群「結果詳細コード/エラーメッセージ群」編集用文字列（2000番台）
        public const string REQUEST_CD_2000 = "2000";
        // 0コンテンツエリアタグ群「結果詳細コード/エラーメッセージ群」編集用文字列（3010番台）
        public const string REQUEST_CD_3010 = "3010";
        // 0コンテンツエリアタグ群「結果詳細コード/エラーメッセージ群」編集用文字列（3020番台）
        public const string REQUEST_CD_3020 = "3020";
        // 0コンテンツエリアタグ群「結果詳細コード/エラーメッセージ群」編集用文字列（3030番台）
        public const string REQUEST_CD_3030 = "3030";
        // 0コンテンツエリアタグ群「結果詳細コード/エラーメッセージ群」編集用文字列（3090番台）
        public const string REQUEST_CD_3090 = "3090";
        // 0コンテンツエリアタグ群「結果詳細コード/エラーメッセージ群」編集用文字列（3040番台）
        public const string REQUEST_CD_3040 = "3040";
        // 0コンテンツエリアタグ群「結果詳細コード/エラーメッセージ群」編集用文字列（3050番台）
        public const string REQUEST_CD_3050 = "3050";
        #endregion

        /* 状態文字列用定数テーブル用 */
        #region st
        // 正常終了
        public const string ST_NORMAL_END = "NormalEnd";
        // 待機中
        public const string ST_WAITING = "Waiting";
        // ユーザキャンセル時
        public const string ST_USER_CANCEL = "UserCancel";
        // ダウンロード不要のエラー時発生
        public const string ST_DOWNLOAD_NOT_REQUIRED = "DownloadNotRequired";
        // 業務エラー（再実行可能）発生時
        public const string ST_ERROR_CONTINUABLE = "ErrorContinuable";
        // 業務エラー（再実行不可）発生時
        public const string ST_ERROR_UNCONTINUABLE = "ErrorUncontinuable";
        // 強制的にユーザキャンセル時（通信タイムアウト発生等）
        public const string ST_TACIT_USER_CANCEL = "TacitUserCancel";
        // 上記以外のクライアント不正の発生時
        public const string ST_ABNORMAL_END = "AbnormalEnd";
        #endregion

        // 確認画面のパラメータ：振込データ指定方法
        // 確認画面のパラメータインデックス：選択肢番号
        public const int PARAM_IDX_CONFIRM_CHOICES_NO = 1;
        // 確認画面のパラメータインデックス：入力データ１（資金移動日付or振込を行なう日）
        public const int PARAM_IDX_CONFIRM_INPUT_DATA_1 = 2;
        // 確認画面のパラメータインデックス：入力データ２
        public const int PARAM_IDX_CONFIRM_INPUT_DATA_2 = 3;
        // 確認画面のパラメータインデックス：入力データ３
        public const int PARAM_IDX_CONFIRM_INPUT_DATA_3 = 4;

        // 確認画面のパラメータ：振込データ指定方法
        // 選択肢番号初期値（振込データの直接入力）
        public const string CHOICES_NO_1 = "1";
        // 選択肢番号初期値（振込データ保存ファイルの指定或いはShowBoxからデータファイル取り込み）
        public const string CHOICES_NO_2 = "2";
        // 選択肢番号初期値（口座振替データファイルの指定或いはShowBoxからデータファイル取り込み）
        public const string CHOICES_NO_3 = "3";

        // 依頼内容チェックリスト情報編集用文字列
        // 仕向先金融機関指定：0（EBCube事務センタに転送しておいて依頼内容チェックリスト提供）
        public const string REQUEST_INTENTION_CODE_0 = "0";
        // 仕向先金融機関指定：6（EBCube事務センタに転送しておいて依頼内容チェックリスト提供）※総振等で使うやつ
        public const string REQUEST_INTENTION_CODE_6 = "6";
        // 仕向先金融機関指定：7（EBCube事務センタに転送しておいて依頼内容チェックリスト提供しない）
        public const string REQUEST_INTENTION_CODE_7 = "7";

        // 承認者パスワード入力要否フラグ編集用文字列
        // 0（承認者パスワード不要の場合）
        public const string APPROVAL_PWD_FLAG_FALSE = "0";
        // 1（承認者パスワード必要の場合）
        public const string APPROVAL_PWD_FLAG_TRUE = "1";

        // 税金タイトル
        public const string TAX_TITLE_TAX = "税金";
        /// <summary>
        /// These tax titles are literal Japanese labels rather than codes, so editing the text
        /// changes the exact string any caller receives.
        /// </summary>
        public const string TAX_TITLE_INTEREST = "利息";
        public const string TAX_TITLE_INTEREST_WITHOUT_TAX = "税引後利息";
        public const string TAX_TITLE_NATIONAL_TAX = "国税";
        public const string TAX_TITLE_LOCAL_TAX = "地方税";

        // 各種受付番号要素の文字数・インデックス
        // 処理日（月）
        public const int ACCEPT_NO_MONTH_IDX = 0;
        /// <summary>
        /// These values are a start index and a length. A 7-character receipt number AABBCCC gives
        /// month AA from index 0 with length 2.
        /// </summary>
        public const int ACCEPT_NO_MONTH_LENGTH = 2;
        // 処理日（日）
        public const int ACCEPT_NO_DAY_IDX = 2;
        /// <summary>
        /// The day field starts right after the month, at index 2, which is the month's index 0
        /// plus its length 2, and covers BB.
        /// </summary>
        public const int ACCEPT_NO_DAY_LENGTH = 2;
        // 取引通番
        public const int ACCEPT_NO_IDX = 4;
        /// <summary>
        /// The serial number starts at 4, right after the day, and spans 3 characters (CCC).
        /// Together the fields need at least 7 characters, and a shorter string cannot supply all
        /// three.
        /// </summary>
        public const int ACCEPT_NO_LENGTH = 3;

        // 添付ファイルの要素インデックス（０インデックス開始注意）
        public const int IDX_SINGLE_ATTACHEMENT = 0;

        // 題名データの編集（総合振込等）
        public const string SAMA_LABEL = "様";
        /// <summary>
        /// This has the same value "0" as SAMA_TO_OUTPUT, so the two compare equal as strings,
        /// while SAMA_OUTPUT is "2".
        /// </summary>
        public const string SAMA_POSTIONG_NUM = "0";
        // 様不要（受取人名に「様」をつけない）
        public const string SAMA_TO_OUTPUT = "0";
        // 様出力
        public const string SAMA_OUTPUT = "2";

        // 共通
        // パラメータ情報 確認画面ブロック区分
        public const int PARAM_IDX_CONFIRMZ_TCB_BLOCK = 0;
        // パラメータ情報 選択肢番号
        public const int PARAM_IDX_CONFIRMZ_CHOICES_NO = 1;
        // パラメータ情報 取引通番
        public const int PARAM_IDX_CONFIRMZ_TRN_NO = 2;
        // 確認画面のパラメータ：振込データ指定方法・送信結果照会
        // 選択肢番号初期値（直接入力分）
        public const string CONFIRMZ_CHOICES_NO_1 = "1";
        // 選択肢番号初期値（ファイル指定）
        public const string CONFIRMZ_CHOICES_NO_2 = "2";
    }
}
