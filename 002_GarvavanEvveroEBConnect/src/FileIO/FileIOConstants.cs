using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    /// <summary>
    /// EBConnect.FileIO定義のConstantsクラスです。
    /// </summary>
    internal static class FileIOConstants
    {

        //======================================================
        // 定数
        //======================================================

        // ファイル形式

        /// <summary>
        /// データファイル形式(利用可能銀行情報(標)ファイル形式)
        /// </summary>
        public const string F_TYPE_S_AVAILABLE_BANK_INFO = "01010001";

        /// <summary>
        /// データファイル形式(USER_URI情報ファイル形式)
        /// </summary>
        public const string F_TYPE_URI_INFO = "01010002";

        /// <summary>
        /// データファイル形式(クライアント証明書名リスト情報ファイル形式)
        /// </summary>
        public const string F_TYPE_CLIENT_CERT_LIST_INFO = "01010003";

        /// <summary>
        /// データファイル形式(クライアント証明書ファイル形式)
        /// </summary>
        public const string F_TYPE_CLIENT_CERT_INFO = "01010004";

        /// <summary>
        /// データファイル形式(アクセスポイント情報ファイル形式)
        /// </summary>
        public const string F_TYPE_ACCESS_POINT_INFO = "01010005";

        /// <summary>
        /// データファイル形式(残高照会結果ファイル形式)
        /// </summary>
        public const string F_TYPE_BALANCE_INQUIRY_RESULT = "01020001";

        /// <summary>
        /// データファイル形式(入出金明細照会結果ファイル形式)
        /// </summary>
        public const string F_TYPE_BANKDEAL_RESULT = "01020002";

        /// <summary>
        /// データファイル形式(振込結果ファイル形式)
        /// </summary>
        public const string F_TYPE_FUNDTRANSFER = "01020003";

        /// <summary>
        /// データファイル形式(確認結果ファイル形式)
        /// </summary>
        public const string F_TYPE_CONFIRMATION_RESULT = "01020004";

        /// <summary>
        /// データファイル形式(固別情報ファイル形式)
        /// </summary>
        public const string F_TYPE_CONFIRMATION_INF_INFO = "01020005";

        /// <summary>
        /// データファイル形式(サービス情報ファイル形式)
        /// </summary>
        public const string F_TYPE_SERVICE_INFO = "01020006";

        /// <summary>
        /// データファイル形式(入力情報ファイル形式)
        /// </summary>
        public const string F_TYPE_INPUT_INFO = "01020007";

        /// <summary>
        /// データファイル形式(振込結果確認情報Aファイル形式)
        /// </summary>
        public const string F_TYPE_CHECK_POINT_A = "01020009";

        /// <summary>
        /// データファイル形式(銀行備考情報)
        /// </summary>
        public const string F_TYPE_CONFIRMATION_REMARK = "01020010";

        /// <summary>
        /// データファイル形式(銀行振込用ファイル(カンマ区切り))
        /// </summary>
        public const string F_TYPE_FUND_TRANSFER = "01021003";

        /// <summary>
        /// データファイル形式(銀行用一括振込依頼ファイル(カンマ区切り))
        /// </summary>
        public const string F_TYPE_MULTI_TRANSFER = "01021004";

        /// <summary>
        /// データファイル形式（一括ファイル作成画面出入情報ファイル形式）
        /// </summary>
        public const string F_TYPE_CONFIG_Z = "01030001";

        /// <summary>
        /// データファイル形式（発注内容ファイル形式）
        /// </summary>
        public const string F_TYPE_ORDER_Z = "01030002";

        /// <summary>
        /// データファイル形式（状態別情報ファイル形式）
        /// </summary>
        public const string F_TYPE_STATUS_Z = "01030003";

        /// <summary>
        /// データファイル形式（送信ファイル(データファイル)ファイル形式）
        /// </summary>
        public const string F_TYPE_DATAFILE_Z = "01030004";

        /// <summary>
        /// データファイル形式（チェックポイント操作画面出力情報ファイル形式）
        /// </summary>
        public const string F_TYPE_CHECK_POINT_Z = "01030005";

        /// <summary>
        /// データファイル形式（状態別結果情報ファイル形式）
        /// </summary>
        public const string F_TYPE_STATUS_RESULT_Z = "01030006";

        /// <summary>
        /// データファイル形式(送信ファイル(データファイル(XML式)))ファイル形式
        /// </summary>
        public const string F_TYPE_DATAFILE_Z_XML = "01030007";

        /// <summary>
        /// データファイル形式（利用可能銀行情報・WEB照会ファイル形式）
        /// </summary>
        public const string F_TYPE_AVAILABLE_BANK_INFO = "02010001";

        /// <summary>
        /// コンフィグファイル形式(USER_URI情報ファイル形式)
        /// </summary>
        public const string F_TYPE_URI_CONFIG = "02010002";

        /// <summary>
        /// コンフィグファイル形式(クライアント証明書名情報ファイル形式)
        /// </summary>
        public const string F_TYPE_CLIENT_CERT_CONFIG = "02010003";

        /// <summary>
        /// コンフィグファイル形式(目次情報ファイル形式)
        /// </summary>
        public const string F_TYPE_INDEX = "02010004";

        /// <summary>
        /// コンフィグファイル形式(一時利用ファイル形式)
        /// </summary>
        public const string F_TYPE_TEMPORARY = "02010006";

        /// <summary>
        /// コンフィグファイル形式(EBCONNECT環境情報ファイル形式)
        /// </summary>
        public const string F_TYPE_ENVIRONMENT = "02010007";

        /// <summary>
        /// コンフィグファイル形式(プロキシー情報ファイル形式)
        /// </summary>
        public const string F_TYPE_PROXY_INFO = "02010008";

        /// <summary>
        /// コンフィグファイル形式(ダウンロードファイル(添付ファイル)ファイル形式)
        /// </summary>
        public const string F_TYPE_ATTACHMENT = "02019001";

        /// <summary>
        /// コンフィグファイル形式(ダウンロードファイル(通常))ファイル形式)
        /// </summary>
        public const string F_TYPE_RESERVED = "02019002";

        /// <summary>
        /// コンフィグファイル形式(EBConnect取得銀行情報ファイル形式)
        /// </summary>
        public const string F_TYPE_BANKINFO = "02020001";

        /// <summary>
        /// コンフィグファイル形式(チェックポイントファイル(データファイル判定用)ＡＰ解釈用))ファイル形式
        /// </summary>
        public const string F_TYPE_CHECK_POINT_LIST_A = "02020002";

        /// <summary>
        /// コンフィグファイル形式（チェックポイントファイル（データファイル判定用）ＺＡＰ解釈用）ファイル形式）
        /// </summary>
        public const string F_TYPE_CHECK_POINT_LIST_Z = "02030001";

        /// <summary>
        /// コンフィグファイル形式（データファイル）ファイル形式
        /// </summary>
        public const string F_TYPE_SEND_DATAFILE_Z = "02030002";

        /// <summary>
        /// コンフィグファイル形式（データファイル(XML式)）ファイル形式
        /// </summary>
        public const string F_TYPE_SEND_DATAFILE_Z_XML = "02030003";

        /// <summary>
        /// 振込項目編修仕様情報ファイルフォーマットパターン(カンマ)
        /// </summary>
        public const string F_EDIT_COMMA  = ",";

        /// <summary>
        /// 振込項目編修仕様情報ファイルフォーマットパターン(ダブルコーテーション)
        /// </summary>
        public const string F_EDIT_DBL_QUOT = "\"";

        /// <summary>
        /// 振込項目編修仕様情報ファイルフォーマットパターン(ＴＡＢ)
        /// </summary>
        public const string F_EDIT_TAB = "\t";   


        /// <summary>
        ///リストフォーマットパターン改行(CR/LF)
        /// </summary>
        public const string F_EDIT_REC_DELIMITER = "\r\n";

        /// <summary>
        /// 区分項目編修仕様情報ファイルフォーマットパターン(TAB)
        /// </summary>
        public const char F_EDIT_CHAR_TAB = '\t';   


        
        /// <summary>
        /// ファイル出力モード（追加）
        /// </summary>
        public const short F_OUTPUT_MODE_APPEND = 1; 


        //------------------------
        // ファイル 
        //------------------------

        /// <summary>
        /// 整数初期値
        /// </summary>
        public const string INT_INIT_VALUE = "0";

      

        /// <summary>
        /// 一度に読み込む最大バイト数。
        /// </summary>
        public const int READ_MAX = 128 * 1024;

        /// <summary>
        /// 半角スペース
        /// </summary>
        public const char SINGLE_BYTE_SPACE = ' '; 

        /// <summary>
        /// EOF
        /// </summary>
        public const byte EOF_BYTE = 0x1A; 


        //------------------------
        // その他
        //------------------------

        /// <summary>
        /// 項目名称
        /// </summary>
        public const string ITEM_NAME = "項目名称";

        /// <summary>
        /// 属性情報
        /// </summary>
        public const string ITEM_ATTRIBUTE = "属性情報";
    
        /// <summary>
        /// 項目長
        /// </summary>
        public const string ITEM_LENGTH = "項目長";


        /// <summary>
        /// 珊路ＩＮＢ用（振込）振込ＡＰ用使用金融機関コード
        /// </summary>
        public const string INIT_BANK_CD_CPLA = "CPLA";


        /// <summary>
        /// 珊路ＩＮＢ用（一括）振込ＡＰ用使用金融機関コード
        /// </summary>
        public const string INIT_BANK_CD_CPLZ = "CPLZ";



        //======================================================
        // Public Read-Only Fields
        //======================================================


         /// <summary>
        /// 振込項目編修仕様情報ファイルフォーマットパターン（区切文字）一覧
        /// </summary>
        public static readonly ReadOnlyCollection<string> F_EDIT_DELIMITER =
                                                                Array.AsReadOnly(new string[] {
                                                                    F_EDIT_TAB , F_EDIT_COMMA });

        /// <summary>
        /// 振込項目編修仕様情報ファイルフォーマットパターン（括り文字）一覧
        /// </summary>
        public static readonly ReadOnlyCollection<string> F_EDIT_ENCLOSURE =
                                                                Array.AsReadOnly(new string[] {
                                                                    string.Empty , F_EDIT_DBL_QUOT });



    }
}
