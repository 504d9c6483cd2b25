using Garvavan.Evvero.EBConnect;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
	/// <summary>
	/// 認証鍵生成更新応答（CA➔BC）メッセージです。
	/// </summary>
	internal class CertUpdateResponse : ICAResponse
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
			// This class carries the same nine item names as the issue response. A change to one
			// class's item list has to be mirrored in the other if both are mapped the same way.
			[MessageAlias(ITEM_CONTENTS_GROUP_CODE, AccessorType.Getter)]
			get { return this.contentsGroupCd; }
			[MessageAlias(ITEM_CONTENTS_GROUP_CODE, AccessorType.Setter)]
			set { this.contentsGroupCd = value; }
		}
		//--------------------------------
		// 情報区分
		//--------------------------------
		/// <summary>
		/// 情報区分
		/// </summary>
		private string contentsGroupCd;
		
		//--------------------------------
		// リクエスト識別子
		//--------------------------------
		/// <summary>
		/// リクエスト識別子を取得/設定します。
		/// </summary>
		/// <value>
		/// リクエスト識別子を取得/設定します。
		/// </value>
		public string RequestCd
		{
			// The request identifier echoed back under REQUEST_CODE lets the reply be tied to the
			// update request that used the same key.
			[MessageAlias(ITEM_REQUEST_CODE, AccessorType.Getter)]
			get { return this.requestCd; }
			[MessageAlias(ITEM_REQUEST_CODE, AccessorType.Setter)]
			set { this.requestCd = value; }
		}
		//--------------------------------
		// リクエスト識別子
		//--------------------------------
		/// <summary>
		/// リクエスト識別子
		/// </summary>
		private string requestCd;
		
		//--------------------------------
		// 認証モード識別子
		//--------------------------------
		/// <summary>
		/// 認証モード識別子を取得/設定します。
		/// </summary>
		/// <value>
		/// 認証モード識別子を取得/設定します。
		/// </value>
		public string Mode
		{
			// MODE is mapped under the same item name as in the update request.
			[MessageAlias(ITEM_MODE, AccessorType.Getter)]
			get { return this.mode; }
			[MessageAlias(ITEM_MODE, AccessorType.Setter)]
			set { this.mode = value; }
		}
		//--------------------------------
		// 認証モード識別子
		//--------------------------------
		/// <summary>
		/// 認証モード識別子
		/// </summary>
		private string mode;
		
		//--------------------------------
		// 応答コード
		//--------------------------------
		/// <summary>
		/// 応答コードを取得/設定します。
		/// </summary>
		/// <value>
		/// 応答コードを取得/設定します。
		/// </value>
		public string ReturnCd
		{
			// The return code stays a string, so callers compare text, not numbers; if the item is
			// missing, it is null.
			[MessageAlias(ITEM_RETURN_CODE, AccessorType.Getter)]
			get { return this.returnCd; }
			[MessageAlias(ITEM_RETURN_CODE, AccessorType.Setter)]
			set { this.returnCd = value; }
		}
		//--------------------------------
		// 応答コード
		//--------------------------------
		/// <summary>
		/// 応答コード
		/// </summary>
		private string returnCd;
		
		//--------------------------------
		// 詳細コード
		//--------------------------------
		/// <summary>
		/// 詳細コードを取得/設定します。
		/// </summary>
		/// <value>
		/// 詳細コードを取得/設定します。
		/// </value>
		public string DetailCd
		{
			// The detail code is independent of the return code, and either may be null.
			[MessageAlias(ITEM_DETAIL_CODE, AccessorType.Getter)]
			get { return this.detailCd; }
			[MessageAlias(ITEM_DETAIL_CODE, AccessorType.Setter)]
			set { this.detailCd = value; }
		}
		//--------------------------------
		// 詳細コード
		//--------------------------------
		/// <summary>
		/// 詳細コード
		/// </summary>
		private string detailCd;
		
		//--------------------------------
		// エラーメッセージ
		//--------------------------------
		/// <summary>
		/// エラーメッセージを取得/設定します。
		/// </summary>
		/// <value>エラーメッセージを取得/設定します。</value> 
		public string ErrorMessage
		{
			// The error message is a plain carried value with no link enforced to the return code.
			[MessageAlias(ITEM_ERROR_MESSAGE, AccessorType.Getter)]
			get { return this.errorMessage; }
			[MessageAlias(ITEM_ERROR_MESSAGE, AccessorType.Setter)]
			set { this.errorMessage = value; }
		}
		//--------------------------------
		// エラーメッセージ
		//--------------------------------
		/// <summary>
		/// エラーメッセージ
		/// </summary>
		private string errorMessage;
		
		//--------------------------------
		// 証明書シリアル番号
		//--------------------------------
		/// <summary>
		/// 証明書シリアル番号を取得/設定します。
		/// </summary>
		/// <value>
		/// 証明書シリアル番号を取得/設定します。
		/// </value>
		public string CertSerialNumber
		{
			// The serial number is kept verbatim as received text.
			[MessageAlias(ITEM_CERT_SERIAL_NUMBER, AccessorType.Getter)]
			get { return this.certSerialNumber; }
			[MessageAlias(ITEM_CERT_SERIAL_NUMBER, AccessorType.Setter)]
			set { this.certSerialNumber = value; }
		}
		//--------------------------------
		// 証明書シリアル番号
		//--------------------------------
		/// <summary>
		/// 証明書シリアル番号
		/// </summary>
		private string certSerialNumber;
		
		//--------------------------------
		// 証明書サブジェクト名
		//--------------------------------
		/// <summary>
		/// 証明書サブジェクト名を取得/設定します。
		/// </summary>
		/// <value>
		/// 証明書サブジェクト名を取得/設定します。
		/// </value>
		public string CertSubject
		{
			// The subject is stored unparsed.
			[MessageAlias(ITEM_CERT_SUBJECT, AccessorType.Getter)]
			get { return this.certSubject; }
			[MessageAlias(ITEM_CERT_SUBJECT, AccessorType.Setter)]
			set { this.certSubject = value; }
		}
		//--------------------------------
		// 証明書サブジェクト名
		//--------------------------------
		/// <summary>
		/// 証明書サブジェクト名
		/// </summary>
		private string certSubject;
		
		//--------------------------------
		// ＰＫＣＳ＃７証明書
		//--------------------------------
		/// <summary>
		/// ＰＫＣＳ＃７証明書を取得/設定します。
		/// </summary>
		/// <value>
		/// ＰＫＣＳ＃７証明書を取得/設定します。
		/// </value>
		public string CertPkcs7
		{
			// This holds the PKCS#7 text from the update reply, kept as an unaltered string.
			[MessageAlias(ITEM_CERT_PKCS7, AccessorType.Getter)]
			get { return this.certPkcs7; }
			[MessageAlias(ITEM_CERT_PKCS7, AccessorType.Setter)]
			set { this.certPkcs7 = value; }
		}
		//--------------------------------
		// ＰＫＣＳ＃７証明書
		//--------------------------------
		/// <summary>
		/// ＰＫＣＳ＃７証明書
		/// </summary>
		private string certPkcs7;
		#endregion
	}
}
