/*
 * Runs the contract download as a loop of telegram exchanges over one EBServiceProxy, steered by
 * the last response's telegram code held in a BusinessContext. A check telegram returns the server
 * file version. That version is compared with the one AvailableBankInfoManager keeps for the
 * content code alone. If they differ, a download telegram for that version is sent and its first
 * attachment is saved. If they match, only the last check date is updated. After each send, the
 * context is updated and registered in the properties. Results carry no optional data here, and
 * errors are recorded in the context before being rethrown or wrapped.
 */
using System;

using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.WebReferences;

namespace Garvavan.Evvero.EBConnect.Business.Control.Download
{
	/// <summary>
	/// 契約ダウンロード処理 制御クラス
	/// </summary>
	internal class DownloadBizCtrler : IBizCtrler
	{
		/// <summary>ダウンロード状態：更新中</summary>
		private const short DL_STATUS_UPDATING = 6;
		/// <summary>ダウンロード状態：更新なし</summary>
		private const short DL_STATUS_NOT_UPDATING = 0;

		#region IBizCtrler メンバ

		/// <summary>
		/// 契約ダウンロード処理を実行する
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
			// Carries the server version from the check step to SaveDownloadFile in the following
			// pass.
			string date = null;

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
						// Expected order: default sends the check request, TC_RES_D_CHECK sends
						// the download request when versions differ, and TC_RES_D_DOWNLOAD saves
						// and ends. With equal versions the run ends at the check step.
						switch (ctx.LastResTeleCode)
						{
							case BusinessConstants.TC_RES_D_CHECK: // ダウンロード要求電文(参照)
								// string.Equals compares the local and server versions, so a null
								// local version against any server version triggers a download.
								if (IsVersionChanged(properties, checkResponse, out date))
								{
									checkRequest = CreateDownloadRequest(checkRequest, date);
									// The marker value 6 lasts only for the download send; the
									// finally block sets it back to 0 once that send returns or
									// throws.
									properties.External.FileDLStatus = DL_STATUS_UPDATING;
									ctx.IsFinalRequest = true;	// 最終リクエスト設定
								}
								else
								{
									//*----
									// この段階で最終取得日を更新
									//*----
									AvailableBankInfoManager.SetLastCheckDate(properties.External.ContentCd);

									// 成功（更新不要）
									result = new DownloadBizResult(checkResponse.com.resultCd, checkResponse.com.comInfo, ctx.SessionId, BusinessConstants.ST_DOWNLOAD_NOT_REQUIRED);
									// Ends the loop before any further request, so no download
									// telegram is sent when the versions match.
									ctx.IsContinuable = false;
								}
								break;

							case BusinessConstants.TC_RES_D_DOWNLOAD: // ダウンロード要求電文(実行)
								// 正常
								ctx.IsFinalResponse = true; // 最終リスポンス設定
								SaveDownloadFile(properties, proxy, date);
								// checkResponse now holds the download response, so its result
								// code and comInfo form the result.
								result = new DownloadBizResult(checkResponse.com.resultCd, checkResponse.com.comInfo, ctx.SessionId, BusinessConstants.ST_NORMAL_END);

								ctx.IsContinuable = false;
								break;

							// This ends the run with ST_ERROR_UNCONTINUABLE at either step.
							case BusinessConstants.TC_RES_D_ERR_UNCONTINUABLE:
								// 中継電文
								ctx.IsFinalResponse = true; // 最終リスポンス設定

								// 継続不能
								result = new DownloadBizResult(checkResponse.com.resultCd, checkResponse.com.comInfo, ctx.SessionId, BusinessConstants.ST_ERROR_UNCONTINUABLE);
								ctx.IsContinuable = false;
								break;

							// Any unmatched telegram code rebuilds the check request, so the next
							// send starts over with the version check.
							default:
								// ダウンロード要求電文(参照)データ作成
								checkRequest = CreateCheckRequest(properties);
								break;
						}

						// 1リクエスト/1リスポンスの間はループ
						if (!ctx.IsContinuable)
							break;
						// The finally block runs even when GetResponse throws, so the context
						// still records the attempt and is registered.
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
							// Registers the context under its session ID in the list held by the
							// internal properties.
							BusinessContext.AddToList(properties.Internal.CenterBusinessContext, ctx.SessionId, ctx);

							// ダウンロードの禁則事項リセット
							if (DL_STATUS_UPDATING.Equals(properties.External.FileDLStatus))
								properties.External.FileDLStatus = DL_STATUS_NOT_UPDATING;
						}

					}
				}
				catch (Exception ex)
				{
					// The failure is stored in the context before the typed handlers below see it.
					BusinessContext.SetProperties(ctx, ex);
					throw ex;
				}
			}
			catch (NoAttachementException ex)
			{
				// The listed exception types are rethrown as they are.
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
				// Every other exception type is wrapped in FatalApplicationException, and the
				// wrapper is stored in the context as well.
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
			DownloadRequest request = new DownloadRequest();
			request.com = new Com();
			request.com.telegramCd = BusinessConstants.TC_REQ_D_INFO_CHECK;
			// Business ID "D0200" marks this request. Unlike the bank information check, no bank
			// code or access point is sent, and the default version is used.
			request.com.bizID = "D0200";
			request.com.mode = properties.External.Mode;
			request.com.softwareID = properties.External.ClientVersion;
			request.com.contentCd = properties.External.ContentCd;
			request.bizCom3 = new BizCom3();
			request.bizCom3.ver = BusinessConstants.BIZCOM3_VERSION_DEFAULT;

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
			// The download request reuses the check request's com fields and asks for the server
			// version found at the check step.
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
		/// <param name="fileVersion">サーバ側のファイルバージョン</param>
		/// <returns>バージョンが変わっていればtrue</returns>
		private bool IsVersionChanged(Properties properties, DownloadResponse preResponse, out string fileVersion)
		{
			bool isVersionChanged = true;

			// The local version is looked up by content code only.
			string ourVersion = AvailableBankInfoManager.GetVersion(properties.External.ContentCd);
			string serverVersion = preResponse.bizCom3.ver;

			if (String.Equals(ourVersion, serverVersion))
			{
				isVersionChanged = false;
			}
			// The out value is set to the server version in both outcomes.
			fileVersion = serverVersion;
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
			// Only the attachment count is checked; an empty first stream is still passed on to be
			// saved.
			if (0 < proxy.ResponseAttachments.Count)
			{
				// Only the first attachment is saved, under the content code and the server
				// version from the check step.
				AttachmentFileData data = new AttachmentFileData(new System.IO.Stream[] { proxy.ResponseAttachments[0].Stream });
				AvailableBankInfoManager.SaveAttachmentsToFile(data, properties.External.ContentCd, fileVersion);
			}
			else
				throw new NoAttachementException(proxy.SessionId);
		}

		#endregion
	}
}
