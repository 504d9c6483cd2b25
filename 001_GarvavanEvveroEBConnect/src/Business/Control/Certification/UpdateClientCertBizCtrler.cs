/*
 * Updates a client certificate. It builds a CertUpdateRequest from the request code, mode,
 * software ID and certificate data, and sends it through a CAServiceProxy constructed with
 * parameter 6. The combined code, message, PKCS7 data and serial number come back as a
 * CertificationBizResult.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.Business.Net.Message;

namespace Garvavan.Evvero.EBConnect.Business.Control.Certification
{
	/// <summary>
	/// 証明書を更新するビジネスクラスです。
	/// </summary>
	internal class UpdateClientCertBizCtrler : IBizCtrler
	{
		/// <summary>
		/// 証明書を更新する処理を実行します。
		/// </summary>
		/// <param name="bizRequest">ビジネスリクエスト</param>
		/// <returns>ビジネスリザルト</returns>
		public IBizResult Exec(IBizRequest bizRequest)
		{
			CertificationBizResult certificationBizResult = null;

			try
			{
				var certificationBizRequest = (CertificationBizRequest)bizRequest;
                Properties properties = certificationBizRequest.Properties;
                Parameters parameters = certificationBizRequest.Parameters;

                // Unlike issuing, no corporate ID, certificate ID, password or phrase is sent, and
                // positions 1 to 5 are not read.
                CertUpdateRequest certUpdateRequest = new CertUpdateRequest();
                certUpdateRequest.ContentsGroupCd = "JEC"; //コンテンツグループコード
                certUpdateRequest.RequestCd = parameters[0]; //リクエストコード
                certUpdateRequest.Mode = properties.External.Mode; //共通実行モード
                certUpdateRequest.SoftID = properties.External.ClientVersion; //ソフトウェアID
                certUpdateRequest.PublicKey = certificationBizRequest.CertData; //証明書発行要求鍵

                // Parameter 6 goes to the proxy constructor, whereas the issue controller uses the
                // parameterless one.
                CAServiceProxy caServiceProxy = new CAServiceProxy(parameters[6]);

                var certUpdateResponse = (CertUpdateResponse)caServiceProxy.GetResponse(certUpdateRequest);

                // Same layout as issuing: return code then detail code, with the serial number in
                // OptionalData.
                string resultCd = certUpdateResponse.ReturnCd + certUpdateResponse.DetailCd;
				certificationBizResult = new CertificationBizResult(resultCd, certUpdateResponse.ErrorMessage, certUpdateResponse.CertPkcs7, certUpdateResponse.CertSerialNumber);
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
