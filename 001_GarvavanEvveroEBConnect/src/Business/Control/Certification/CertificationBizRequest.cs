/*
 * Holds the inputs for the certificate issue and update controllers: the properties, the
 * positional parameters and the certificate data, which both controllers send as the request's
 * public key.
 */
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.Business.Control.Certification
{
	/// <summary>
	/// 証明書発行、及び証明書更新ビジネスクラスのリクエストクラスです。
	/// </summary>
	internal class CertificationBizRequest : IBizRequest
	{
        private Properties properties;
        private Parameters parameters;
        private string certData;

		/// <summary>
		/// 証明書発行、及び証明書更新ビジネスリクエストのインスタンスを生成します。
		/// </summary>
        /// <param name="properties">プロパティ</param>
		/// <param name="parameters">パラメータ</param>
		/// <param name="certData">証明書</param>
        public CertificationBizRequest(Properties properties, Parameters parameters, string certData)
        {
            // Values are stored as given, without null checks. The controllers cast to this type
            // and read the parameters by position.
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
