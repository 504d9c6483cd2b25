using System;
using System.Security.Cryptography.X509Certificates;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
	/// <summary>
    /// クライアント認証用証明書情報レコードを保持するためのデータクラスです。
	/// </summary>
	class BindClientCertData
	{

		/// <summary>
		/// プロパティ：コンテンツコード
		/// </summary>
        private string contentCd;

		/// <summary>
		/// プロパティ：コンテンツ名
		/// </summary>
        private string contentName;

		/// <summary>
		/// プロパティ：シリアル番号
		/// </summary>
        private string serialNo;

		/// <summary>
		/// プロパティ：通知文章の出力タイミング
		/// </summary>
        private short messageOutputTiming;

		/// <summary>
		/// プロパティ：証明書有効期限
		/// </summary>
        private DateTime validityPeriod;

		/// <summary>
		/// プロパティ：サービス有効期限
		/// </summary>
        private DateTime serviceValidityPeriod;

		/// <summary>
		/// プロパティ：クライアント認証用証明書
		/// </summary>
        private X509Certificate x509Cert;

		/// <summary>
		/// クライアント認証用証明書情報レコードを保持するためのデータコンストラクタです。
		/// </summary>
		/// <param name="contentCd">コンテンツコード</param>
		/// <param name="contentName">コンテンツ名</param>
		/// <param name="serialNo">シリアル番号</param>
		/// <param name="messageOutputTiming">通知文章の出力タイミング</param>
		/// <param name="validityPeriod">証明書有効期限</param>
		/// <param name="serviceValidityPeriod">サービス有効期限</param>
		/// <param name="x509Cert">クライアント認証用証明書</param>
		public BindClientCertData(string contentCd, string contentName, string serialNo, short messageOutputTiming, DateTime validityPeriod, DateTime serviceValidityPeriod, X509Certificate x509Cert)
		{
			// Every value is fixed at construction, and the class offers no setters.
			this.contentCd = contentCd;
			this.contentName = contentName;
			this.serialNo = serialNo;
			this.messageOutputTiming = messageOutputTiming;
			this.validityPeriod = validityPeriod;
			this.serviceValidityPeriod = serviceValidityPeriod;
			// The certificate reference is stored as given, so whoever created it is responsible
			// for disposing of it.
			this.x509Cert = x509Cert;
		}

		/// <summary>
		/// プロパティ：コンテンツコード を取得します
		/// </summary>
        public string ContentCd
		{
			get 
			{
				return contentCd;
			}
		}

		/// <summary>
		/// プロパティ：コンテンツ名 を取得します
		/// </summary>
        public string ContentName
		{
			get 
			{
				return contentName;
			}
		}

		/// <summary>
		/// プロパティ：シリアル番号 を取得します
		/// </summary>
        public string SerialNo
		{
			get 
			{
				return serialNo;
			}
		}

		/// <summary>
		/// プロパティ：通知文章の出力タイミング を取得します
		/// </summary>
        public short MessageOutputTiming
		{
			get 
			{
				// Holds one serial number's entry for the timing column that ClientCertFileSaver
				// writes next to it.
				return messageOutputTiming;
			}
		}

		/// <summary>
		/// プロパティ：証明書有効期限 を取得します
		/// </summary>
        public DateTime ValidityPeriod
		{
			get 
			{
				return validityPeriod;
			}
		}

		/// <summary>
		/// プロパティ：サービス有効期限 を取得します
		/// </summary>
        public DateTime ServiceValidityPeriod
		{
			get 
			{
				return serviceValidityPeriod;
			}
		}

		/// <summary>
		/// プロパティ：クライアント認証用証明書 を取得します
		/// </summary>
        public X509Certificate X509Cert
		{
			get 
			{
				return x509Cert;
			}
		}
	}
}
