/*
 * Issues a client certificate. It casts the request to CertificationBizRequest and fills a
 * CertIssueRequest from the properties and parameter positions 0 to 5. The request goes through a
 * CAServiceProxy built with no argument, and the response becomes a CertificationBizResult.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.Business.Net.Message;

namespace Garvavan.Evvero.EBConnect.Business.Control.Certification
{
	/// <summary>
	/// 証明書を発行するビジネスクラスです。
	/// </summary>
	internal class GetClientCertBizCtrler : IBizCtrler
	{
		/// <summary>
		/// 証明書を発行する処理を実行します。
		/// </summary>
		/// <param name="bizRequest">ビジネスリクエスト</param>
		/// <returns>ビジネスリザルト</returns>
		public IBizResult Exec(IBizRequest bizRequest)
		{
			CertificationBizResult certificationBizResult = null;

			try
			{
				// A request of any other type fails this cast, and the last catch wraps the
				// failure as FatalApplicationException.
				var certificationBizRequest = (CertificationBizRequest)bizRequest;
                Properties properties = certificationBizRequest.Properties;
                Parameters parameters = certificationBizRequest.Parameters;

                CertIssueRequest certIssueRequest = new CertIssueRequest();
                certIssueRequest.ContentsGroupCd  = "JEC"; //コンテンツグループコード
                // Parameter positions read here: 0 is the request code, 1 the nickname, 2 the
                // corporate ID, 3 the certificate ID, 4 the password and 5 the phrase.
                certIssueRequest.RequestCd        = parameters[0]; //リクエストコード
                certIssueRequest.Mode             = properties.External.Mode; //共通実行モード
                certIssueRequest.SoftID           = properties.External.ClientVersion;  //ソフトウェアID
                certIssueRequest.CorpID           = parameters[2]; //契約者ID
                certIssueRequest.CertID           = parameters[3];
                certIssueRequest.CertPwd          = parameters[4]; //証明書初期化パスワード
                certIssueRequest.PassPhrase       = parameters[5]; //証明書発行フレーズ
                certIssueRequest.Nickname         = parameters[1]; //証明書名称
                certIssueRequest.PublicKey        = certificationBizRequest.CertData; //証明書発行要求鍵

                CAServiceProxy caServiceProxy = new CAServiceProxy();
                var certIssueResponse = (CertIssueResponse)caServiceProxy.GetResponse(certIssueRequest);
		
                // The result code is the return code directly followed by the detail code, with no
                // separator.
                string resultCd = certIssueResponse.ReturnCd + certIssueResponse.DetailCd;
				// The serial number of the issued certificate is carried in the result's
				// OptionalData slot.
				certificationBizResult = new CertificationBizResult(resultCd, certIssueResponse.ErrorMessage, certIssueResponse.CertPkcs7, certIssueResponse.CertSerialNumber);
			}
			catch (IllegalResponseException sdex)
			{
				throw sdex;
			}
			catch (ConnectionException eex)
			{
				throw eex;
			}
			catch (CAServiceProxyException sxex)
			{
				throw sxex;
			}
			catch (Exception ex)
			{
				throw new FatalApplicationException(ex);
			}
			return certificationBizResult;
		}
	}
}
