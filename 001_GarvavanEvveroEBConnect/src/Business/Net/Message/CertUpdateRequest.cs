using Garvavan.Evvero.EBConnect;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
	/// <summary>
	/// 認証鍵生成更新要求メッセージです。
	/// </summary>
	internal class CertUpdateRequest : ICARequest
	{
		#region 定数
		/// <summary> 情報区分 </summary>
		private const string ITEM_CONTENTS_GROUP_CODE				= "CONTENTS_GROUP_CODE";
		/// <summary> リクエスト識別子 </summary>
		private const string ITEM_REQUEST_CODE						= "REQUEST_CODE";
		/// <summary> 処理要求分類 </summary>
		private const string ITEM_MODE								= "MODE";
		/// <summary> ソフトＩＤ </summary>
		private const string ITEM_SOFT_ID							= "SOFT_ID";
		/// <summary> 公開鍵 </summary>
		private const string ITEM_PUBLIC_KEY						= "PUBLIC_KEY";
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
			// Each property's getter and setter share one alias constant, so the mapping writes
			// and reads the same item name; changing only one side splits the key.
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
			// REQUEST_CODE is the same item name used by the response classes, so a request and
			// its response can be correlated on this key.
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
		// 処理要求分類
		//--------------------------------
		/// <summary>
		/// 処理要求分類を取得/設定します。
		/// </summary>
		/// <value>
		/// 処理要求分類を取得/設定します。
		/// </value>
		public string Mode
		{
			// The MODE item name is shared with the responses even though here it means processing
			// request classification.
			[MessageAlias(ITEM_MODE, AccessorType.Getter)]
			get { return this.mode; }
			[MessageAlias(ITEM_MODE, AccessorType.Setter)]
			set { this.mode = value; }
		}
		//--------------------------------
		// 処理要求分類
		//--------------------------------
		/// <summary>
		/// 処理要求分類
		/// </summary>
		private string mode;
		
		//--------------------------------
		// ソフトＩＤ
		//--------------------------------
		/// <summary>
		/// ソフトＩＤを取得/設定します。
		/// </summary>
		/// <value>
		/// ソフトＩＤを取得/設定します。
		/// </value>
		public string SoftID
		{
			// The soft ID is carried as an opaque string, and no format check is made on it here.
			[MessageAlias(ITEM_SOFT_ID, AccessorType.Getter)]
			get { return this.softID; }
			[MessageAlias(ITEM_SOFT_ID, AccessorType.Setter)]
			set { this.softID = value; }
		}
		//--------------------------------
		// ソフトＩＤ
		//--------------------------------
		/// <summary>
		/// ソフトＩＤ
		/// </summary>
		private string softID;
		
		//--------------------------------
		// 公開鍵
		//--------------------------------
		/// <summary>
		/// 公開鍵を取得/設定します。
		/// </summary>
		/// <value>
		/// 公開鍵を取得/設定します。
		/// </value>
		public string PublicKey
		{
			// The public key is sent as text; its encoding is whatever the caller assigns,
			// unchanged by this class.
			[MessageAlias(ITEM_PUBLIC_KEY, AccessorType.Getter)]
			get { return this.publicKey; }
			[MessageAlias(ITEM_PUBLIC_KEY, AccessorType.Setter)]
			set { this.publicKey = value; }
		}
		//--------------------------------
		// 公開鍵
		//--------------------------------
		/// <summary>
		/// 公開鍵
		/// </summary>
		private string publicKey;

		#endregion

	}
}
