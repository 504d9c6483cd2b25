using System;
using System.Collections.ObjectModel;

namespace Garvavan.Evvero.EBConnect.FileIO
{
	/// <summary>
	/// FileIOConstants の概要の説明です。
	/// </summary>
	internal static class FileIOConstants
	{
		#region ファイル種別
		///<summary>空口座情報ファイル</summary>
		public const  string			F_TYPE_S_AVAILABLE_BANK_INFO		 = "01010001";//!< 利用可能銀行情報ファイル

		///<summary>ファイル転送指定情報ファイル</summary>
		public const string				F_TYPE_URI_INFO						 = "01010002";//!< ファイル転送指定情報ファイル

		///<summary>クライアント証明書情報ファイル</summary>
		public const string				F_TYPE_CLIENT_CERT_LIST_INFO		 = "01010003";//!< クライアント証明書情報ファイル

		///<summary>クライアント証明書情報ファイル</summary>
		public const string				F_TYPE_CLIENT_CERT_INFO				 = "01010004";//!< クライアント証明書情報ファイル

		///<summary>アクセスポイント情報ファイル</summary>
		public const string				F_TYPE_ACCESS_POINT_INFO			 = "01010005";//!< アクセスポイント情報ファイル

		///<summary>成功照会結果受信ファイル</summary>
		public const string				F_TYPE_BALANCE_INQUIRY_RESULT		 = "01020001";//!< 成功照会結果受信ファイル

		///<summary>成功取引結果受信ファイル</summary>
		public const string				F_TYPE_BANKDEAL_RESULT				 = "01020002";//!< 成功取引結果受信ファイル

		///<summary>資金移動先指定情報ファイル</summary>
		public const string				F_TYPE_FUNDTRANSFER					 = "01020003";//!< 資金移動先指定情報ファイル

		///<summary>成功確認取引依頼結果受信ファイル</summary>
		public const string				F_TYPE_CONFIRMATION_RESULT			 = "01020004";//!< 成功確認取引依頼結果受信ファイル

		///<summary>成功確認情報ファイル</summary>
		public const string				F_TYPE_CONFIRMATION_INF_INFO 		 = "01020005";//!< 成功確認情報ファイル

		///<summary>取引別サービス情報ファイル</summary>
		public const string				F_TYPE_SERVICE_INFO					 = "01020006";//!< 取引別サービス情報ファイル

		///<summary>入力フォーム定義情報ファイル</summary>
		public const string				F_TYPE_INPUT_INFO					 = "01020007";//!< 入力フォーム定義情報ファイル

		///<summary>チェックポイント成功取引受信ファイル</summary>
		public const string				F_TYPE_CHECK_POINT_A				 = "01020009";//!< チェックポイント成功取引受信ファイル

		///<summary>成功確認取引依頼備考情報ファイル</summary>
		public const string				F_TYPE_CONFIRMATION_REMARK			 = "01020010";//!< 成功確認取引依頼備考情報ファイル

		///<summary>資金移動情報ファイル</summary>
		public const string				F_TYPE_FUND_TRANSFER					="01021003";//!< 資金移動情報ファイル

		///<summary>振込入力情報ファイル</summary>
		public const string				F_TYPE_MULTI_TRANSFER					="01021004";//!< 振込入力情報ファイル

		///<summary>取引定義情報ファイル</summary>
		public const string				F_TYPE_CONFIG_Z						 = "01030001";//!< 取引定義情報ファイル

		///<summary>取引指示情報ファイル</summary>
		public const string				F_TYPE_ORDER_Z						 = "01030002";//!< 取引指示情報ファイル

		///<summary>ファイル送受信状態情報ファイル</summary>
		public const string				F_TYPE_STATUS_Z						 = "01030003";//!< ファイル送受信状態情報ファイル

		///<summary>送信データファイル</summary>
		public const string				F_TYPE_DATAFILE_Z					 = "01030004";//!< 送信データファイル

		///<summary>チェックポイント発信ファイル</summary>
		public const string				F_TYPE_CHECK_POINT_Z					="01030005";//!< チェックポイント発信ファイル

		///<summary>チェックポイント状態ファイル </summary>
		public const string				F_TYPE_STATUS_RESULT_Z				 = "01030006";//!< チェックポイント状態ファイル 

		///<summary>送信データファイル XML</summary>
		public const string				F_TYPE_DATAFILE_Z_XML					="01030007";//!< 送信データファイル XML

		///<summary>利用可能銀行情報ファイル</summary>
		public const string				F_TYPE_AVAILABLE_BANK_INFO			 = "02010001";//!< 利用可能銀行情報ファイル

		///<summary>ファイル転送指定情報設定ファイル</summary>
		public const string				F_TYPE_URI_CONFIG					 = "02010002";//!< ファイル転送指定情報設定ファイル

		///<summary>クライアント証明書情報設定ファイル</summary>
		public const string				F_TYPE_CLIENT_CERT_CONFIG			 = "02010003";//!< クライアント証明書情報設定ファイル

		///<summary>インデックスファイル</summary>
		public const string				F_TYPE_INDEX						 = "02010004";//!< インデックスファイル

		///<summary>途中データファイル情報</summary>
		public const string				F_TYPE_TEMPORARY						="02010006";//!< 途中データファイル情報
		
		///<summary>環境設定ファイル情報</summary>
		public const string				F_TYPE_ENVIRONMENT					 = "02010007";//!< 環境設定ファイル情報

		///<summary>プロキシ認証用情報ファイル情報</summary>
		public const string				F_TYPE_PROXY_INFO					 = "02010008";//!< プロキシ認証用情報ファイル情報

		///<summary>受信ファイル情報</summary>
		public const string				F_TYPE_ATTACHMENT					 = "02019001";//!< 受信ファイル情報

		///<summary>テンポラリファイル</summary>
		public const string				F_TYPE_RESERVED						 = "02019002";//!< テンポラリファイル

		///<summary>銀行情報ファイル</summary>
		public const string				F_TYPE_BANKINFO						 = "02020001";//!< 銀行情報ファイル

		///<summary>チェックポイント成功取引管理ファイル</summary>
		public const string				F_TYPE_CHECK_POINT_LIST_A			 = "02020002";//!< チェックポイント成功取引管理ファイル

		///<summary>チェックポイント発信管理ファイル</summary>
		public const string				F_TYPE_CHECK_POINT_LIST_Z				="02030001";//!< チェックポイント発信管理ファイル

		///<summary>送信データファイル</summary>
		public const string				F_TYPE_SEND_DATAFILE_Z				 = "02030002";//!< 送信データファイル

		///<summary>送信データファイル XML</summary>
		public const string				F_TYPE_SEND_DATAFILE_Z_XML			 = "02030003";//!< 送信データファイル XML
		#endregion

		#region 設定値
		/// <summary>カンマ区切り</summary>
		public const string				F_EDIT_COMMA						 = ",";//!< カンマ区切り

		/// <summary>ダブルクォート</summary>
		public const string				F_EDIT_DBL_QUOT						 = "\"";//!< ダブルクォート

		/// <summary>区切り文字 タブ</summary>
		public static readonly ReadOnlyCollection<string> F_EDIT_DELIMITER		 = Array.AsReadOnly(new string[] {
																					"\t",
																					","});//!< 区切り文字 タブ
		
		///<summary>囲み文字 なし</summary>
		///<summary>囲み文字 ダブルクォート</summary>
		public static readonly ReadOnlyCollection<string> F_EDIT_ENCLOSURE		 = Array.AsReadOnly(new string[] {
																					 string.Empty,
																					"\""});// 囲み文字 ダブルクォート
		/// <summary>タブ</summary>
		public const string				F_EDIT_TAB							 = "\t";//!< タブ

		/// <summary>レコード区切り文字</summary>
		public const string				F_EDIT_REC_DELIMITER				 = "\r\n";//!< レコード区切り文字

		/// <summary>タブ</summary>
		public const char				F_EDIT_CHAR_TAB						 = '\t';//!< タブ

		/// <summary>追記</summary>
		public const short				F_OUTPUT_MODE_APPEND					= 1;//!< 追記

		/// <summary>半角スペース</summary>
		public const char				SINGLE_BYTE_SPACE					 = ' ';//!< 半角スペース

		/// <summary>EOF文字</summary>
		public const byte				EOF_BYTE							 = 26;//!< EOF文字

		/// <summary>初期値</summary>
		public const  string			INT_INIT_VALUE						 = "0";//!< 初期値

		/// <summary>128K分</summary>
		public const int				READ_MAX							 =(128*1024);//!< 128K分

		/// <summary>銀行コード初期値</summary>
		public const string				INIT_BANK_CD_CPLA					 = "CPLA";//!< 銀行コード初期値

		/// <summary>銀行コード初期値</summary>
		public const string				INIT_BANK_CD_CPLZ					 = "CPLZ";//!< 銀行コード初期値
		#endregion

		#region XMLタグ名
		/// <summary>項目名</summary>
		public const string				ITEM_NAME							 = "項目名称";//!< 項目名称

		/// <summary>属性情報</summary>
		public const string				ITEM_ATTRIBUTE						 = "属性情報";//!< 属性情報

		/// <summary>項目長</summary>
		public const string				ITEM_LENGTH							 = "項目長";//!< 項目長
		#endregion
	}
}
