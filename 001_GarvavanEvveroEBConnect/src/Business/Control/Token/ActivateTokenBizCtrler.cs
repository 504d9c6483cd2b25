/*
 * Runs one step of token activation chosen by parameter 0: 3010 starts, 3020 and 3030 send the
 * first and second authentication requests, and any other value cancels. Each step builds its
 * request and sends it through a CAServiceProxy created with the request's certificate data. It
 * returns the combined return and detail codes with the error message as a TokenBizResult. Steps
 * share state through Properties: the activation ID saved by a successful 3010 is sent by every
 * later step, and TrAuth2dCode holds a decoded code or is cleared.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.Business.Net.Message;

namespace Garvavan.Evvero.EBConnect.Business.Control.Token
{
	/// <summary>
	/// トークンを有効化するビジネスクラスです。
	/// </summary>
	internal class ActivateTokenBizCtrler : IBizCtrler
	{
		/// <summary>
		/// 処理成功時の戻りコードです。
		/// </summary>
        private const string RETURN_CODE_SUCCESS = "0000";

		/// <summary>
		/// 処理継続時の戻りコードです。
		/// </summary>
		private const string RETURN_CODE_CONTINUE = "5751";

		/// <summary>
		/// トークンを有効化する処理を実行します。
		/// </summary>
		/// <param name="bizRequest">ビジネスリクエスト</param>
		/// <returns>ビジネスリザルト</returns>
		public IBizResult Exec(IBizRequest bizRequest)
		{
			TokenBizResult tokenBizResult = null;

			try
			{
				var tokenBizRequest = (TokenBizRequest)bizRequest;
                Properties properties = tokenBizRequest.Properties;
                Parameters parameters = tokenBizRequest.Parameters;

                // Parameter 0 is compared by calling Equals on the literal, so a null value
                // matches no code and falls through to the cancel branch.
                if ("3010".Equals(parameters[0]))
                {
                    ActivationStartRequest request = new ActivationStartRequest();
                    request.ContentsGroupCd = "JEC"; //コンテンツグループコード
                    request.RequestCd = parameters[0]; //リクエストコード
                    request.Mode = properties.External.Mode; //共通実行モード
                    request.SoftID = properties.External.ClientVersion; //ソフトウェアID

                    CAServiceProxy proxy = new CAServiceProxy(tokenBizRequest.CertData);
                    var response = (ActivationStartResponse)proxy.GetResponse(request);

                    // 有効化ID発行成功時
                    if (RETURN_CODE_SUCCESS.Equals(response.ReturnCd))
                    {
                        // Only a success code stores a new activation ID. On failure the previous
                        // ActivationId stays and only the code is cleared.
                        properties.Internal.ActivationId = response.ActvID;
                        // FromBase64String throws on a null or malformed value, and the last catch
                        // wraps that as FatalApplicationException.
                        properties.External.TrAuth2dCode = Convert.FromBase64String(response.TrActivation1TwodCd);
                    }
                    else
                    {
                        properties.External.TrAuth2dCode = null;
                    }

                    string resultCd = response.ReturnCd + response.DetailCd;
                    tokenBizResult = new TokenBizResult(resultCd, response.ErrorMessage);
                }
                else if ("3020".Equals(parameters[0]))
                {
                    // Sends the token serial from position 1 and the code from position 2 together
                    // with the ActivationId saved by 3010. If 3010 never succeeded, whatever
                    // ActivationId held before is sent.
                    Activation1CertRequest request = new Activation1CertRequest();
                    request.ContentsGroupCd = "JEC"; //コンテンツグループコード
                    request.RequestCd = parameters[0]; //リクエストコード
                    request.Mode = properties.External.Mode; //共通実行モード
                    request.SoftID = properties.External.ClientVersion; //ソフトウェアID
                    request.TokenSerialNumber = parameters[1]; //トークンシリアル番号
                    request.ActvID = properties.Internal.ActivationId; //有効化ID
                    request.TokenAuthCd = parameters[2]; //トークン認証解除コード

                    CAServiceProxy proxy = new CAServiceProxy(tokenBizRequest.CertData);
                    var response = (Activation1CertResponse)proxy.GetResponse(request);

                    // トークン認証解除コード_1が認証成功時
                    if (RETURN_CODE_SUCCESS.Equals(response.ReturnCd))
                    {
                        properties.External.TrAuth2dCode = Convert.FromBase64String(response.TrActivation2TwodCd);
                    }
                    //トークン認証解除コード_1が認証失敗時
                    else if (RETURN_CODE_CONTINUE.Equals(response.ReturnCd))
                    {
                        // On the continue code 5751 the first activation code from this response
                        // is decoded again rather than the second; any other code clears it.
                        properties.External.TrAuth2dCode = Convert.FromBase64String(response.TrActivation1TwodCd);
                    }
                    else
                    {
                        properties.External.TrAuth2dCode = null;
                    }

                    string resultCd = response.ReturnCd + response.DetailCd;
                    tokenBizResult = new TokenBizResult(resultCd, response.ErrorMessage);
                }
                else if ("3030".Equals(parameters[0]))
                {
                    Activation2CertRequest request = new Activation2CertRequest();
                    request.ContentsGroupCd = "JEC"; //コンテンツグループコード
                    request.RequestCd = parameters[0]; //リクエストコード
                    request.Mode = properties.External.Mode; //共通実行モード
                    request.SoftID = properties.External.ClientVersion; //ソフトウェアID
                    request.TokenSerialNumber = parameters[1]; //トークンシリアル番号
                    request.ActvID = properties.Internal.ActivationId; //有効化ID
                    // This step reads position 3, not position 2 as 3020 does.
                    request.AuthNumber = parameters[3]; //トークン認証解除コード_2

                    CAServiceProxy proxy = new CAServiceProxy(tokenBizRequest.CertData);
                    var response = (Activation2CertResponse)proxy.GetResponse(request);

                    // The code is cleared whatever the response's return code is.
                    properties.External.TrAuth2dCode = null;

                    string resultCd = response.ReturnCd + response.DetailCd;
                    tokenBizResult = new TokenBizResult(resultCd, response.ErrorMessage);
                }
                else
                {
                    // Every other request code, including null, sends a cancel with the saved
                    // activation ID and clears the code, while ActivationId itself is left
                    // unchanged.
                    ActivationCancelRequest request = new ActivationCancelRequest();
                    request.ContentsGroupCd = "JEC"; //コンテンツグループコード
                    request.RequestCd = parameters[0]; //リクエストコード
                    request.Mode = properties.External.Mode; //共通実行モード
                    request.SoftID = properties.External.ClientVersion; //ソフトウェアID
                    request.ActvID = properties.Internal.ActivationId; //有効化ID

                    CAServiceProxy proxy = new CAServiceProxy(tokenBizRequest.CertData);
                    var response = (ActivationCancelResponse)proxy.GetResponse(request);

                    properties.External.TrAuth2dCode = null;

                    string resultCd = response.ReturnCd + response.DetailCd;
                    tokenBizResult = new TokenBizResult(resultCd, response.ErrorMessage);
                }
            }
            catch (IllegalResponseException irex)
            {
                // Proxy and response exceptions are rethrown as they are. Others, including cast
                // and decoding failures, are wrapped as fatal.
                throw irex;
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
			return tokenBizResult;
		}
	}
}
