/*
 * Carries the properties, positional parameters and certificate data that the token activation and
 * sharing controllers read. The certificate data is passed to each CAServiceProxy those
 * controllers create.
 */
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.Business.Control.Token
{
	/// <summary>
	/// トークン共有、及びトークン有効化ビジネスクラスのリクエストクラスです。
	/// </summary>
	internal class TokenBizRequest : IBizRequest
	{
        private Properties properties;
        private Parameters parameters;
		private string certData;
	
		/// <summary>
		/// トークン共有、及びトークン有効化ビジネスリクエストのインスタンスを生成します。
		/// </summary>
        /// <param name="properties">プロパティ</param>
		/// <param name="parameters">パラメータ</param>
		/// <param name="certData">証明書</param>
		public TokenBizRequest(Properties properties, Parameters parameters, string certData)
		{
            // Values are stored without checks. The controllers cast to this type and index the
            // parameters directly, so missing positions fail there rather than here.
            this.properties = properties;
            this.parameters = parameters;
			this.certData = certData;
		}

		/// <summary>
		/// プロパティを取得するプロパティです。
		/// </summary>
        public Properties Properties
        {
            get { return this.properties; }
        }

		/// <summary>
		/// パラメータを取得するプロパティです。
		/// </summary>
        public Parameters Parameters
        {
            get { return this.parameters; }
        }

		/// <summary>
		/// 証明書を取得するプロパティです。
		/// </summary>
		public string CertData
		{
			get { return this.certData; }
		}
	}
}
