/*
 * Runs the bank information download as a loop of telegram exchanges over one EBServiceProxy,
 * steered by the telegram code of the last response stored in a BusinessContext. A check telegram
 * returns the server's file version. If that version differs from the one BankInfoManager holds
 * for the bank code and content code, a download telegram for that version follows, and its first
 * attachment is saved locally. If the versions match, only the last check date is recorded. Each
 * send is followed by storing connection state, session ID and request in the context, and
 * registering the context in the properties. Failures are recorded in the context and rethrown.
 */
using System;

using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.WebReferences;
using System.IO;

namespace Garvavan.Evvero.EBConnect.Business.Control.Download
{
	/// <summary>
	/// 金融機関情報ダウンロード処理 制御クラス
	/// </summary>
	internal class BankInfoDownloadBizCtrler : IBizCtrler
	{
		/// <summary>ダウンロード状態：更新中</summary>
		private const short DL_STATUS_UPDATING = 2;
		/// <summary>ダウンロード状態：更新なし</summary>
		private const short DL_STATUS_NOT_UPDATING = 0;

		#region IBizCtrler メンバ

		/// <summary>
		/// 金融機関情報ダウンロード処理を実行する
		/// </summary>
		/// <param name="bizRequest">Request</param>
		/// <returns>Response</returns>
		/// <exception cref="Garvavan.Evvero.EBConnect.Business.Control.NoAttachementException">添付ファイルなし</exception>
		/// <exception cref="Garvavan.Evvero.EBConnect.Business.Net.IllegalResponseException">電文異常</exception>
		/// <exception cref="Garvavan.Evvero.EBConnect.IOManagement.InternalFileAccessException">内部ファイルアクセス異常</exception>
		/// <exception cref="Garvavan.Evvero.EBConnect.Business.Net.ConnectionException">通信異常</exception>		
		/// <exception cref="Garvavan.Evvero.EBConnect.Business.Net.EBServiceProxyException">電文ＩＯ異常</exception>
		/// <exception cref="Garvavan.Evvero.EBConnect.BaseApplicationException">回復不能なエラーが発生</exception>
		/// <exception cref="Garvavan.Evvero.EBConnect.FatalApplicationException">その他の回復不能な例外</exception>
		public IBizResult Exec(IBizRequest bizRequest)
		{
			IBizResult result = null;
			DownloadRequest checkRequest = null;
			DownloadResponse checkResponse = null;
			// Despite its name, this holds the server file version. IsVersionChanged fills it in
			// the check step, and SaveDownloadFile reads it in the next pass.
			string date = null;
			// Keeps the check response's comInfo so that results built after later responses still
			// return it as optional data. It stays null if the first response is not a check
			// response.
			string checkResultMsgText = null;

			BusinessContext ctx = null;
			try
			{
				try
				{
					// データ受取
					DownloadBizRequest request = (DownloadBizRequest)bizRequest;
					Properties properties = request.Properties;
					ctx = new BusinessContext();

					// 共通プロキシ作成
					EBServiceProxy proxy = new EBServiceProxy();

					// 処理ループ
					while (ctx.IsContinuable)
					{
						// A normal run takes three passes: default builds and sends the check
						// request, TC_RES_D_CHECK builds and sends the download request, and
						// TC_RES_D_DOWNLOAD saves the file and stops. If the versions match, the
						// run stops after two passes.
						switch (ctx.LastResTeleCode)
						{
							case BusinessConstants.TC_RES_D_CHECK: // ダウンロード要求電文(参照)

								checkResultMsgText = checkResponse.com.comInfo;		// 「お知らせ」情報を変数に格納

								// The comparison uses string.Equals, so a missing local version
								// against any server version counts as changed and leads to a
								// download.
								if (IsVersionChanged(properties, checkResponse, out date))
								{
									checkRequest = CreateDownloadRequest(checkRequest, date);
									// This marker is set just before the download request is sent.
									// The finally block below resets it from 2 to 0 once that send
									// returns or throws, so it is only held while the download is
									// in flight.
									properties.External.FileDLStatus = DL_STATUS_UPDATING;
									ctx.IsFinalRequest = true;	// 最終リクエスト設定
								}
								else
								{
									//*----
									// この段階で最終取得日を更新
									//*----
									BankInfoManager.SetLastCheckDate(properties.External.BankCd, properties.External.ContentCd);

									// 成功（更新不要）
									result = new DownloadBizResult(checkResponse.com.resultCd, checkResponse.com.comInfo, ctx.SessionId, BusinessConstants.ST_DOWNLOAD_NOT_REQUIRED, checkResultMsgText);
									// Clearing this makes the loop break before another send, so
									// no download telegram goes out.
									ctx.IsContinuable = false;
								}
								break;

							case BusinessConstants.TC_RES_D_DOWNLOAD: // ダウンロード要求電文(実行)
								// 正常
								ctx.IsFinalResponse = true; // 最終リスポンス設定

								// ダウンロードファイルをローカルに保存
								SaveDownloadFile(properties, proxy, date);

								// At this point checkResponse holds the download response. The
								// result code and message therefore come from it, while the
								// optional data is the text saved at the check step.
								result = new DownloadBizResult(checkResponse.com.resultCd, checkResponse.com.comInfo, ctx.SessionId, BusinessConstants.ST_NORMAL_END, checkResultMsgText);

								ctx.IsContinuable = false;
								break;

							// This response ends the run with ST_ERROR_UNCONTINUABLE whether it
							// answers the check request or the download request.
							case BusinessConstants.TC_RES_D_ERR_UNCONTINUABLE:
								// 中継電文
								ctx.IsFinalResponse = true; // 最終リスポンス設定

								// 継続不能
								result = new DownloadBizResult(checkResponse.com.resultCd, checkResponse.com.comInfo, ctx.SessionId, BusinessConstants.ST_ERROR_UNCONTINUABLE, checkResultMsgText);
								ctx.IsContinuable = false;
								break;

							// Any code not matched above falls here and rebuilds the check
							// request, so the next send restarts from the version check.
							default:
								// ダウンロード要求電文(参照)データ作成
								checkRequest = CreateCheckRequest(properties);
								break;
						}

						// 1リクエスト/1リスポンスの間はループ
						if (!ctx.IsContinuable)
							break;
						// The finally block runs whether or not GetResponse throws, so the context
						// still records the attempt when the send fails.
						try
						{
							// リクエスト送信
							checkResponse = (DownloadResponse)proxy.GetResponse(checkRequest);

							// プロパティ値セット
							ctx.LastResTeleCode = checkResponse.com.telegramCd;
						}
						finally
						{
							// BusinessContextを保持
							ctx.SetRequestStatus(proxy.IsConnected, proxy.SessionId, checkRequest);
							// The context is registered under its session ID in the shared list,
							// so the state of this exchange can still be reached after an
							// exception escapes Exec.
							BusinessContext.AddToList(properties.Internal.CenterBusinessContext, ctx.SessionId, ctx);

							// ダウンロードの禁則事項リセット
							if (DL_STATUS_UPDATING.Equals(properties.External.FileDLStatus))
								properties.External.FileDLStatus = DL_STATUS_NOT_UPDATING;
						}

					}
				}
				catch (Exception ex)
				{
					// The failure is stored in the context first, then rethrown to the typed
					// handlers below.
					BusinessContext.SetProperties(ctx, ex);
					throw ex;
				}
			}
			catch (NoAttachementException ex)
			{
				// The listed application exceptions pass through unchanged; only other exception
				// types are wrapped further down.
				throw ex;
			}
			catch (IllegalResponseException ex)
			{
				throw ex;
			}
			catch (InternalFileAccessException ex)
			{
				throw ex;
			}
			catch (ConnectionException ex)
			{
				throw ex;
			}
			catch (EBServiceProxyException ex)
			{
				throw ex;
			}
			catch (FatalApplicationException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				// Any other exception, including a failed cast of bizRequest, is wrapped. The
				// wrapper is also stored in the context, after the inner catch has already stored
				// the original.
				FatalApplicationException e = new FatalApplicationException(ex);
				BusinessContext.SetProperties(ctx, e);
				throw e;
			}

			return result;
		}

		/// <summary>
		/// ダウンロード要求電文(参照)を作成する
		/// </summary>
		/// <param name="properties"></param>
		/// <returns></returns>
		protected DownloadRequest CreateCheckRequest(Properties properties)
		{
			// Builds the check request from the external properties with business ID "D0100", and
			// adds the bank code and access point number in anserMenuInput.
			DownloadRequest request = new DownloadRequest();
			request.com = new Com();
			request.com.telegramCd = BusinessConstants.TC_REQ_D_INFO_CHECK_BANK_INFO;
			request.com.bizID = "D0100";
			request.com.mode = properties.External.Mode;
			request.com.softwareID = properties.External.ClientVersion;
			request.com.contentCd = properties.External.ContentCd;
			request.bizCom3 = new BizCom3();
			request.bizCom3.ver = BusinessConstants.BIZCOM3_VERSION_DEFAULT; // このバージョンには下限値が入っていればOK
			request.anserMenuInput = new AnserMenuInput();
			request.anserMenuInput.bankCd = properties.External.BankCd;
			request.anserMenuInput.areaNo = properties.Internal.AccessPointNo;

			return request;
		}

		/// <summary>
		/// ダウンロード要求電文(実行)を作成する
		/// </summary>
		/// <param name="preRequest"></param>
		/// <param name="fileVersion"></param>
		/// <returns></returns>
		protected DownloadRequest CreateDownloadRequest(DownloadRequest preRequest, string fileVersion)
		{
			// Copies only the com fields of the check request and replaces the version with the
			// server's. No anserMenuInput is set on this request.
			DownloadRequest request = new DownloadRequest();
			request.com = new Com();
			request.com.telegramCd = BusinessConstants.TC_REQ_D_DOWNLOAD;
			request.com.bizID = preRequest.com.bizID;
			request.com.mode = preRequest.com.mode;
			request.com.softwareID = preRequest.com.softwareID;
			request.com.contentCd = preRequest.com.contentCd;
			request.bizCom3 = new BizCom3();
			request.bizCom3.ver = fileVersion;

			return request;
		}

		/// <summary>
		/// ダウンロードを行う必要があるかを取得します。
		/// </summary>
		/// <param name="properties">プロパティ</param>
		/// <param name="preResponse">参照電文のレスポンス</param>
		/// <param name="downloadVersion">サーバ側のファイルバージョン</param>
		/// <returns>バージョンが変わっていればtrue</returns>
		private bool IsVersionChanged(Properties properties, DownloadResponse preResponse, out string downloadVersion)
		{
			bool isVersionChanged = true;

			// For example, a local "3" against a server "4" gives true; "4" against "4" gives
			// false.
			string ourVersion = BankInfoManager.GetVersion(properties.External.BankCd, properties.External.ContentCd);
			string serverVersion = preResponse.bizCom3.ver;

			if (String.Equals(ourVersion, serverVersion))
			{
				isVersionChanged = false;
			}
			// The out value is always the server version, even when nothing changed.
			downloadVersion = serverVersion;
			return isVersionChanged;
		}

		/// <summary>
		/// ダウンロードファイル保存
		/// </summary>
		/// <param name="properties">プロパティ</param>
		/// <param name="proxy">共通プロキシ</param>
		/// <param name="fileVersion">ファイルバージョン</param>
		/// <exception cref="Garvavan.Evvero.EBConnect.Business.Control.NoAttachementException">添付ファイルなし</exception>
		/// <exception cref="Garvavan.Evvero.EBConnect.IOManagement.InternalFileAccessException">内部ファイルアクセス異常</exception>
		private void SaveDownloadFile(Properties properties, EBServiceProxy proxy, string fileVersion)
		{
			Stream stream = null;

			// Only the first attachment is read; any further attachments are ignored.
			if (0 < proxy.ResponseAttachments.Count)
			{
				stream = proxy.ResponseAttachments[0].Stream;
			}

			// 添付ファイルが無い場合、または長さが0の場合は添付ファイルなしのエラーとする
			if (stream != null && 0 < stream.Length)
			{
				// The single stream is saved under the bank code, content code and server version
				// taken from the check step.
				AttachmentFileData data = new AttachmentFileData(new System.IO.Stream[] { stream });
				BankInfoManager.SaveAttachmentsToFile(data, properties.External.BankCd, properties.External.ContentCd, fileVersion);
			}
			else
				throw new NoAttachementException(proxy.SessionId);
		}

		#endregion
	}
}
