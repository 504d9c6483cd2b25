/*
 * Runs one step of token sharing chosen by parameter 0. 3040 starts sharing for the token serial
 * in position 1, and any other value sends the code from position 2 for that serial. Both steps
 * use a CAServiceProxy built from the request's certificate data and return the return and detail
 * codes with the error message. Each step decodes TrAuthTwodCd into TrAuth2dCode on one specific
 * return code and clears it on any other.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.Business.Net.Message;

namespace Garvavan.Evvero.EBConnect.Business.Control.Token
{
	/// <summary>
	/// トークンを共有するビジネスクラスです。
	/// </summary>
	internal class ShareTokenBizCtrler : IBizCtrler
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
		/// トークンを共有する処理を実行します。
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

                // A null parameter 0 goes to the else branch, since the literal's Equals returns
                // false.
                if ("3040".Equals(parameters[0]))
                {
                    TokenSharedStartRequest request = new TokenSharedStartRequest();
                    request.ContentsGroupCd = "JEC"; //コンテンツグループコード
                    request.RequestCd = parameters[0]; //リクエストコード
                    request.Mode = properties.External.Mode; //共通実行モード
                    request.SoftID = properties.External.ClientVersion; //ソフトウェアID
                    request.TrTokenSerialNumber = parameters[1]; //トークンシリアル番号

                    CAServiceProxy proxy = new CAServiceProxy(tokenBizRequest.CertData);
                    var response = (TokenSharedStartResponse)proxy.GetResponse(request);

                    // On the start step only the success code 0000 keeps a decoded code.
                    if (RETURN_CODE_SUCCESS.Equals(response.ReturnCd))
                    {
                        // A null or malformed Base64 value throws here, and the last catch wraps
                        // it as FatalApplicationException.
                        properties.External.TrAuth2dCode = Convert.FromBase64String(response.TrAuthTwodCd);
                    }
                    else
                    {
                        properties.External.TrAuth2dCode = null;
                    }

                    string resultCd = response.ReturnCd + response.DetailCd;
                    tokenBizResult = new TokenBizResult(resultCd, response.ErrorMessage);
                }
                else
                {
                    TokenSharedCertRequest request = new TokenSharedCertRequest();
                    request.ContentsGroupCd = "JEC"; //コンテンツグループコード
                    request.RequestCd = parameters[0]; //リクエストコード
                    request.Mode = properties.External.Mode; //共通実行モード
                    request.SoftID = properties.External.ClientVersion; //ソフトウェアID
                    request.TrTokenSerialNumber = parameters[1]; //トークンシリアル番号
                    request.TrAuthNumber = parameters[2]; //トークン認証解除コード

                    CAServiceProxy proxy = new CAServiceProxy(tokenBizRequest.CertData);
                    var response = (TokenSharedCertResponse)proxy.GetResponse(request);

                    // Here the continue code 5751, not success, keeps a decoded code, and a
                    // success response clears it. Example: ReturnCd 5751 stores the decoded bytes,
                    // while ReturnCd 0000 sets null.
                    if (RETURN_CODE_CONTINUE.Equals(response.ReturnCd))
                    {
                        properties.External.TrAuth2dCode = Convert.FromBase64String(response.TrAuthTwodCd);
                    }
                    else
                    {
                        properties.External.TrAuth2dCode = null;
                    }

                    string resultCd = response.ReturnCd + response.DetailCd;
                    tokenBizResult = new TokenBizResult(resultCd, response.ErrorMessage);
                }
            }
            catch (IllegalResponseException irex)
            {
                // Proxy and response exceptions are rethrown unchanged; everything else becomes
                // FatalApplicationException.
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
