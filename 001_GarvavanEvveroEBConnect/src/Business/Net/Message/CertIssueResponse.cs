using Garvavan.Evvero.EBConnect;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
	/// <summary>
	/// 証明書発行応答（CA➔BC）メッセージです。
	/// </summary>
	internal class CertIssueResponse : ICAResponse
	{
		#region 定数
		/// <summary> 情報区分 </summary>
		private const string ITEM_CONTENTS_GROUP_CODE				= "CONTENTS_GROUP_CODE";
		/// <summary> リクエスト識別子 </summary>
		private const string ITEM_REQUEST_CODE						= "REQUEST_CODE";
		/// <summary> 認証モード識別子 </summary>
		private const string ITEM_MODE								= "MODE";
		/// <summary> 応答コード </summary>
		private const string ITEM_RETURN_CODE						= "RETURN_CODE";
		/// <summary> 詳細コード </summary>
		private const string ITEM_DETAIL_CODE						= "DETAIL_CODE";
		/// <summary> エラーメッセージ </summary>
		private const string ITEM_ERROR_MESSAGE						= "ERROR_MESSAGE";
		/// <summary> 証明書シリアル番号 </summary>
		private const string ITEM_CERT_SERIAL_NUMBER				= "CERT_SERIAL_NUMBER";
		/// <summary> 証明書サブジェクト名 </summary>
		private const string ITEM_CERT_SUBJECT						= "CERT_SUBJECT";
		/// <summary> ＰＫＣＳ＃７証明書 </summary>
		private const string ITEM_CERT_PKCS7						= "CERT_PKCS7";
		#endregion

		#region プロパティ

		//--------------------------------
		// 情報区分
		//--------------------------------
		/// <summary> 
		/// 情報区分を取得/設定します。
		/// </summary>
		/// <value> 
		/// 情報区分を取得/設定します。
		/// </value>
		public string ContentsGroupCd
		{
			// The Getter and Setter aliases must carry the same item name so the message mapping
			// reads and writes this field under one key; renaming the constant changes the item
			// name the response is matched on.
			[MessageAlias(ITEM_CONTENTS_GROUP_CODE, AccessorType.Getter)]
			get { return this.contentsGroupCd; }
			[MessageAlias(ITEM_CONTENTS_GROUP_CODE, AccessorType.Setter)]
			set { this.contentsGroupCd = value; }
		}

		//--------------------------------
		// 情報区分
		//--------------------------------
		/// <summary> 情報区分 </summary>
		private string contentsGroupCd;

		//--------------------------------
		// リクエスト識別子
		//--------------------------------
		/// <summary> 
		/// リクエスト識別子を取得/設定します。
		/// </summary>
		/// <value> リクエスト識別子を取得/設定します。</value>
		public string RequestCd
		{
			// The request identifier is aliased under REQUEST_CODE, the same item name the request
			// messages use, so both directions agree on the key.
			[MessageAlias(ITEM_REQUEST_CODE, AccessorType.Getter)]
			get { return this.requestCd; }
			[MessageAlias(ITEM_REQUEST_CODE, AccessorType.Setter)]
			set { this.requestCd = value; }
		}

		//--------------------------------
		// リクエスト識別子
		//--------------------------------
		/// <summary> リクエスト識別子 </summary>
		private string requestCd;

		//--------------------------------
		// 認証モード識別子
		//--------------------------------
		/// <summary> 
		/// 認証モード識別子を取得/設定します。
		/// </summary>
		/// <value> 認証モード識別子を取得/設定します。</value>
		public string Mode
		{
			// MODE is aliased here under the same item name the request's processing
			// classification uses, though this class treats it as the authentication mode
			// identifier.
			[MessageAlias(ITEM_MODE, AccessorType.Getter)]
			get { return this.mode; }
			[MessageAlias(ITEM_MODE, AccessorType.Setter)]
			set { this.mode = value; }
		}

		//--------------------------------
		// 認証モード識別子
		//--------------------------------
		/// <summary> 認証モード識別子 </summary>
		private string mode;

		//--------------------------------
		// 応答コード
		//--------------------------------
		/// <summary> 
		/// 応答コードを取得/設定します。
		/// </summary>
		/// <value> 応答コードを取得/設定します。</value>
		public string ReturnCd
		{
			// The return code is kept as a string, so no numeric conversion or range check happens
			// on this side; an absent item leaves it null.
			[MessageAlias(ITEM_RETURN_CODE, AccessorType.Getter)]
			get { return this.returnCd; }
			[MessageAlias(ITEM_RETURN_CODE, AccessorType.Setter)]
			set { this.returnCd = value; }
		}

		//--------------------------------
		// 応答コード
		//--------------------------------
		/// <summary> 応答コード </summary>
		private string returnCd;

		//--------------------------------
		// 詳細コード
		//--------------------------------
		/// <summary> 
		/// 詳細コードを取得/設定します。
		/// </summary>
		/// <value> 詳細コードを取得/設定します。</value>
		public string DetailCd
		{
			// The detail code is aliased independently of the return code; both are plain strings
			// and may be set without the other.
			[MessageAlias(ITEM_DETAIL_CODE, AccessorType.Getter)]
			get { return this.detailCd; }
			[MessageAlias(ITEM_DETAIL_CODE, AccessorType.Setter)]
			set { this.detailCd = value; }
		}

		//--------------------------------
		// 詳細コード
		//--------------------------------
		/// <summary> 詳細コード </summary>
		private string detailCd;

		//--------------------------------
		// エラーメッセージ
		//--------------------------------
		/// <summary> 
		/// エラーメッセージを取得/設定します。
		/// </summary>
		/// <value> エラーメッセージを取得/設定します。</value> 
		public string ErrorMessage
		{
			// The error message is only a carried string. Nothing here ties its presence to a
			// particular return code.
			[MessageAlias(ITEM_ERROR_MESSAGE, AccessorType.Getter)]
			get { return this.errorMessage; }
			[MessageAlias(ITEM_ERROR_MESSAGE, AccessorType.Setter)]
			set { this.errorMessage = value; }
		}

		//--------------------------------
		// エラーメッセージ
		//--------------------------------
		/// <summary> エラーメッセージ </summary>
		private string errorMessage;

		//--------------------------------
		// 証明書シリアル番号
		//--------------------------------
		/// <summary> 
		/// 証明書シリアル番号を取得/設定します。
		/// </summary>
		/// <value> 証明書シリアル番号を取得/設定します。</value>
		public string CertSerialNumber
		{
			// The serial number stays text as received, so any leading zeros or formatting are
			// preserved as-is.
			[MessageAlias(ITEM_CERT_SERIAL_NUMBER, AccessorType.Getter)]
			get { return this.certSerialNumber; }
			[MessageAlias(ITEM_CERT_SERIAL_NUMBER, AccessorType.Setter)]
			set { this.certSerialNumber = value; }
		}

		//--------------------------------
		// 証明書シリアル番号
		//--------------------------------
		/// <summary> 証明書シリアル番号 </summary>
		private string certSerialNumber;

		//--------------------------------
		// 証明書サブジェクト名
		//--------------------------------
		/// <summary> 
		/// 証明書サブジェクト名を取得/設定します。
		/// </summary>
		/// <value> 証明書サブジェクト名を取得/設定します。</value>
		public string CertSubject
		{
			// The subject name is stored unparsed; no distinguished-name validation happens in
			// this class.
			[MessageAlias(ITEM_CERT_SUBJECT, AccessorType.Getter)]
			get { return this.certSubject; }
			[MessageAlias(ITEM_CERT_SUBJECT, AccessorType.Setter)]
			set { this.certSubject = value; }
		}

		//--------------------------------
		// 証明書サブジェクト名
		//--------------------------------
		/// <summary> 証明書サブジェクト名 </summary>
		private string certSubject;

		//--------------------------------
		// ＰＫＣＳ＃７証明書
		//--------------------------------
		/// <summary> 
		/// ＰＫＣＳ＃７証明書を取得/設定します。
		/// </summary>
		/// <value> ＰＫＣＳ＃７証明書を取得/設定します。</value>
		public string CertPkcs7
		{
			// This holds the PKCS#7 text from the response. It is the value that would be passed
			// on to the certificate import.
			[MessageAlias(ITEM_CERT_PKCS7, AccessorType.Getter)]
			get { return this.certPkcs7; }
			[MessageAlias(ITEM_CERT_PKCS7, AccessorType.Setter)]
			set { this.certPkcs7 = value; }
		}

		//--------------------------------
		// ＰＫＣＳ＃７証明書
		//--------------------------------
		/// <summary> ＰＫＣＳ＃７証明書 </summary>
		private string certPkcs7;

		#endregion
	}
}
