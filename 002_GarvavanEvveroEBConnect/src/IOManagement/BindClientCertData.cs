using System;
using System.Security.Cryptography.X509Certificates;

namespace Garvavan.Evvero.EBConnect.IOManagement {
	/// <summary>
	/// クライアント証明書、サーバー証明書の更新対象情報を表すクラスです。<br />
	/// </summary>
	internal class BindClientCertData {
		/// <summary>
		/// フィールド
		/// </summary>
		private string contentCd;
		/// <summary>
		/// All fields are set only in the constructor and exposed through read-only properties, so
		/// an instance does not change after creation.
		/// </summary>
		private string contentName;
		private string serialNo;
		/// <summary>
		/// The timing value is stored as given; this class neither checks nor interprets it.
		/// </summary>
		private short messageOutputTiming;
		private DateTime validityPeriod;
		/// <summary>
		/// Holds the server certificate expiry, kept apart from the client certificate expiry in
		/// validityPeriod.
		/// </summary>
		private DateTime serviceValidityPeriod;
		/// <summary>
		/// Holds the certificate reference as passed, with no copy made, so changes to the object
		/// are seen through X509Cert.
		/// </summary>
		private X509Certificate x509Cert;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="contentCd">取引種類コード</param>
		/// <param name="contentName">取引種類名</param>
		/// <param name="serialNo">証明書発行番号</param>
		/// <param name="messageOutputTiming">メッセージ出力タイミング</param>
		/// <param name="validityPeriod">有効期限(クライアント証明書)</param>
		/// <param name="serviceValidityPeriod">有効期限(サーバ証明書)</param>
		/// <param name="x509Cert">X.509V3証明書</param>
		public BindClientCertData(
			string contentCd, 
			string contentName, 
			string serialNo,	
			short messageOutputTiming,	
			DateTime validityPeriod,	
			DateTime serviceValidityPeriod, 
			X509Certificate x509Cert
		) {
			this.contentCd = contentCd;
			this.contentName = contentName;
			this.serialNo = serialNo;	
			this.messageOutputTiming = messageOutputTiming;	
			this.validityPeriod = validityPeriod;	
			this.serviceValidityPeriod = serviceValidityPeriod; 
			this.x509Cert = x509Cert;
		}

		/// プロパティ
		/// <summary>
		/// 取引種類コード
		/// </summary>
		public string ContentCd {
			get { return this.contentCd; }
		}

		/// <summary>
		/// 取引種類名
		/// </summary>
		public string ContentName {
			get { return this.contentName; }
		}

		/// <summary>
		/// 証明書発行番号
		/// </summary>
		public string SerialNo {
			get { return this.serialNo; }
		}

		/// <summary>
		/// メッセージ出力タイミング
		/// </summary>
		public short MessageOutputTiming {
			get { return this.messageOutputTiming; }
		}

		/// <summary>
		/// 有効期限（クライアント証明書）
		/// </summary>
		public DateTime ValidityPeriod {
			get { return this.validityPeriod; }
		}

		/// <summary>
		/// 有効期限（サーバー証明書）
		/// </summary>
		public DateTime ServiceValidityPeriod {
			get { return this.serviceValidityPeriod; }
		}

		/// <summary>
		/// X.509V3証明書
		/// </summary>
		public X509Certificate X509Cert {
			get { return this.x509Cert; }
		}
	}
}
