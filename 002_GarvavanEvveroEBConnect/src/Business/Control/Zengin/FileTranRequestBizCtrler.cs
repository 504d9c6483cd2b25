/*
 * Sends an order's data file as an attachment through a loop of request and response telegrams on
 * a single EBServiceProxy, and saves a returned result file when the service code is "Z610". Each
 * pass chooses the next request from the telegram code of the last response, sends it, and stores
 * the new code on the ZenginBizContext. The order is: opening request, transfer request with the
 * data attachment and a checkpoint entry, result start request, and then, on a successful 202211
 * result, checkpoint release and the end request. lastReq and lastRes carry data between passes,
 * and exceptions are handled the same way as in the inquiry controller.
 */
using System;
using System.IO.Compression;
using Garvavan.Evvero.EBConnect.WebReferences;
using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.FileIO.Info.Zengin;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.Business.Net.Message.Attachments;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.Business.Control.Zengin
{
	internal class FileTranRequestBizCtrler : FileTranBaseBizCtrler, IBizCtrler
	{
		#region 定数定義

		/// <summary>
		/// Set on the proxy only after the transfer request and the end request are built.
		/// </summary>
		private const int TIMEOUT_SECOND = 60000;

		/// <summary>
		/// When the order's RecId equals this value, the opening request leaves recLength and block
		/// unset.
		/// </summary>
		private const string ORD_REC_ID_VARIABLE = "0";
		private const int ORD_FILENAME_TYPE_IDX = 10;
		private const byte ORD_FILENAME_TYPE_CHECK_BYTE = 0xF1;

		private const string ORD_PROTOCOL_TYPE_CPU = "0";

		private const string CONTENT_TYPE_TEXT_PLANE = "text/plane";

		/// <summary>
		/// Start index used to cut tcb.RecordCount for recNum. For example, "00000123" becomes
		/// "000123".
		/// </summary>
		private const int REC_CNT_ST_IDX = 2;

		#endregion

		#region パブリックメソッド

		/// <summary>
		/// Returns the result set by the case that ends the loop, an AbnormalEnd result from the
		/// 202211 branch, or NormalEnd when the context treats the exception as ignorable.
		/// </summary>
		public IBizResult Exec(IBizRequest bizRequest)
		{
			ZenginBizResult result = null;
			ZenginBizContext ctx = null;

			try
			{
				try
				{
					FileTranBizRequest req = (FileTranBizRequest)bizRequest;
					Garvavan.Evvero.EBConnect.Common.Properties prop = req.Properties;
					TcbData tcb = req.TcbData;
					ZenginConfigFileData conf = req.Config;
					ZenginOrderFileData ord = req.Order;
					// Only DataRecord[0] of this data file is ever attached.
					ZenginAttachmentFileData data = req.DataFile;
					FileTransmitRequest lastReq = null;			// 直近の送信電文
					FileTransmitResponse lastRes = null;		// 直近の受信電文

					// 振込キューの入力データ送信パターンを識別
					ctx = new ZenginBizContext(tcb);
					// "2" selects the data-sending flow, where the inquiry controller passes "1".
					ctx.PresetStatusAction("2");

					EBServiceProxy proxy = new EBServiceProxy();

					// 内部に設けたWhile文
					while (ctx.IsContinuable)
					{
						// 受信電文の解析
						switch (ctx.LastResTeleCode)
						{
							// データ送信要求(電統⇒公開鍵認証局)
							case "201210":
								ctx.PresetStatusCondition("52", "53");

								// 自装置⇒電統サーバへのリクエスト
								lastReq = CreateTransferRequest(lastReq, lastRes);

								// The first data stream is added to the proxy's RequestAttachments
								// before the transfer request is sent on this same pass.
								using (System.IO.Stream stream = data.DataRecord[0])
								{
									Attachment attach = new Attachment(stream);
									proxy.RequestAttachments.Add(attach);
								}

								// チェックポイントファイルへ記録
								CheckPointZenginRecord zenRecord = new CheckPointZenginRecord(ord.BankCd, tcb.CenterCd, ord.ServiceCd, lastRes.bizCom2.acceptID, conf.AccessPointTel, conf.AccessPointAddress, ord.RecId, ord.RecLength);
								CheckPointZenginFileData checkZenginFile = new CheckPointZenginFileData(new CheckPointZenginRecord[] { zenRecord });
								CheckPointZenginManager.EntryCheckPoint(checkZenginFile);

								// タイムアウト時間を変更
								proxy.Timeout = TIMEOUT_SECOND;
								break;
							// データ送信応答(公開鍵認証局⇒電統)
							case "201220":
								// The session id is cleared on both the proxy and the context
								// before the result start request is built.
								proxy.SessionId = null;
								ctx.SessionId = null;

								lastReq = CreateResultStartRequest(prop, conf, ord, lastReq);
								break;
							// データ送受信結果報告(何方でもない⇒電統)
							case "202210":
								// lastReq is unchanged, so after DoInterval the same request is
								// sent again.
								SetTcbDataInfoUnContinuable(tcb, lastRes);
								DoInterval();
								break;

							// データ送受信結果報告(VAN/ISDN⇒電統)
							case "202211":
								ctx.IsFinalResponse = true;

								// 戻り電文（！正常受信時のみ）を保存する
								prop.Internal.SessionId = ctx.SessionId;

								SetTcbDataInfoContinuable(tcb, lastRes);


								// 応答OKでかつ有効なレスポンスと添付ファイルの有無を確認
								if ("00000000".Equals(lastRes.fileTransmitResult.orgResultCd) ||
									"a0000001".Equals(lastRes.fileTransmitResult.orgResultCd))
								{
									// Only "Z610" requires a response attachment and saves it.
									// Other service codes on success go straight to checkpoint
									// release and never read attachments.
									if ("Z610".Equals(ord.ServiceCd))
									{
										// 添付ファイルがない場合もエラー
										if (0 < proxy.ResponseAttachments.Count)
										{
											//送受信結果報告が正常応答の場合、内国為替系結果データファイルが格納されていること
											//ファイル格納セクション作成
											ZenginAttachmentFileData zenDataFile = new ZenginAttachmentFileData(new System.IO.Stream[] { proxy.ResponseAttachments[0].Stream });

											ZenginAttachmentFileInfo info = new ZenginAttachmentFileInfo();
											info.FileType = "01030007";
											info.FileData = zenDataFile;
											info.RecordID = ord.RecId;
											// The record count comes from the request's RecLength,
											// while the checkpoint record uses the order's
											// RecLength.
											info.RecordCount = req.RecLength;
											info.BlockData = tcb;
											TemporaryManager.SaveToFile(info);

											ctx.IsTemporarySaved = true;
										}
										else
										{
											//送受信結果報告が正常応答の場合、添付ファイルがないときは異常終了
											throw new NoAttachementException(proxy.SessionId);
										}
									}

									// チェックポイントファイル削除
									try
									{
										// A failure to release the checkpoint is swallowed so the
										// end request still goes out.
										CheckPointZenginManager.ReleaseCheckPoint(ord.BankCd, tcb.CenterCd);
									}
									catch { }


									//情報配信センタと接続を切断
									lastReq = CreateResultEndRequest(lastReq);
									proxy.Timeout = TIMEOUT_SECOND;
									ctx.PresetStatusCondition("54", "54");
									// After this, a 201290 or 202290 response counts as NormalEnd
									// instead of ErrorUncontinuable.
									ctx.IsFinalRequest = true;
								}
								else
								{
									ZenginBizResult abResult = new ZenginBizResult(lastRes.fileTransmitResult.orgResultCd, lastRes.fileTransmitResult.orgComInfo, ctx.SessionId, "AbnormalEnd");
									return abResult;
								}

								break;

							// 受信電文エラー
							case "202200":
								ctx.IsFinalResponse = true;
								result = new ZenginBizResult(lastRes.com.resultCd, lastRes.com.comInfo, ctx.SessionId, "NormalEnd", ctx.IsTemporarySaved);
								ctx.IsContinuable = false;
								break;

							// 受信返送不能エラー
							case "201290":
							case "202290":
								ctx.IsFinalResponse = true;
								if (ctx.IsFinalRequest == false)
								{
									result = new ZenginBizResult(lastRes.com.resultCd, lastRes.com.comInfo, ctx.SessionId, "ErrorUncontinuable", ctx.IsTemporarySaved);
								}
								else
								{
									result = new ZenginBizResult("00000000", null, ctx.SessionId, "NormalEnd", ctx.IsTemporarySaved);
								}
								ctx.IsContinuable = false;
								break;

							// 電文送信要求処理(最初のコネクション接続要求)
							default:
								// Any code not matched above, including the loop's first pass,
								// builds the opening request here.
								lastReq = CreateStartRequest(prop, tcb, conf, ord, req.RecLength);
								ctx.PresetStatusCondition("51", "51");
								break;
						}

						//内部に設けたWhile文からの抜け土方
						if (ctx.IsContinuable == false)
						{
							break;
						}

						// 公開鍵認証局と情報配信センタの接続処理
						try
						{
							// The finally block records the request status and registers the
							// context even if GetResponse throws.
							ctx.SetCurrentBlockStatus();

							lastRes = (FileTransmitResponse)proxy.GetResponse(lastReq);
							ctx.LastResTeleCode = lastRes.com.telegramCd;

							ctx.SetNextBlockStatus();
						}
						finally
						{
							ctx.SetRequestStatus(proxy.IsConnected, proxy.SessionId, lastReq);
							BusinessContext.AddToList(prop.Internal.CenterBusinessContext, ctx.SessionId, ctx);
						}
					}
				}
				catch (Exception ex)
				{
					// An ignorable exception becomes NormalEnd with code "00000000".
					if (ctx != null && ctx.IsExceptionIgnored(ex))
					{
						result = new ZenginBizResult("00000000", null, ctx.SessionId, "NormalEnd", ctx.IsTemporarySaved);
					}
					else
					{
						BusinessContext.SetProperties(ctx, ex);
						throw ex;
					}
				}
			}
			catch (ConnectionException ex)
			{
				throw ex;
			}
			catch (IllegalResponseException ex)
			{
				throw ex;
			}
			catch (EBServiceProxyException ex)
			{
				throw ex;
			}
			catch (NoAttachementException ex)
			{
				throw ex;
			}
			catch (InternalFileAccessException ex)
			{
				throw ex;
			}
			catch (FatalApplicationException ex)
			{
				throw ex;
			}
			catch (CheckPointEntryException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				// Unlisted exception types are wrapped in FatalApplicationException after the
				// context's properties are set.
				FatalApplicationException ex2 = new FatalApplicationException(ex);
				BusinessContext.SetProperties(ctx, ex2);
				throw ex2;
			}

			// 接続解除指示の成功を返す
			return result;
		}

		#endregion

		#region プライベートメソッド

		#region V5.0.1(265番対応)で変更
		/// <summary>
		/// 転送要求電文作成メソッド
		/// </summary>
		/// <remarks>作成日：20060118 更新日：20060331</remarks>
		/// <param name="conf"></param>
		/// <param name="order"></param>
		/// <returns></returns>
		private FileTransmitRequest CreateStartRequest(
			Garvavan.Evvero.EBConnect.Common.Properties properties,
			TcbData tcb,
			ZenginConfigFileData config,
			ZenginOrderFileData order,
			string recLength)
		{
			// Builds telegram 201110. Unlike the inquiry version, it adds block, recNum and
			// blockLength and sends no resend fields. Any exception is rethrown as
			// FatalApplicationException.
			FileTransmitRequest req = new FileTransmitRequest();
			try
			{
				req.com = new Com();
				req.com.telegramCd = "201110";
				req.com.bizID = MappingService.GetProperty(MappingCategory.BizId, order.ServiceCd);
				req.com.mode = properties.External.Mode;
				req.com.softwareID = properties.External.ClientVersion;
				req.com.contentCd = properties.External.ContentCd;

				req.bizCom2 = new BizCom2();
				req.bizCom2.toTelNo = config.AccessPointTel;
				req.bizCom2.toAddress = DataUtilities.FormatIpAddressString(config.AccessPointAddress);

				req.fileTransmitInput = new FileTransmitInput();
				req.fileTransmitInput.centerCd = tcb.CenterCd;
				req.fileTransmitInput.toCenterCd = tcb.ToCenterCd;
				req.fileTransmitInput.pwd = tcb.TransmissionPwd;
				req.fileTransmitInput.fileName = order.FileName;
				req.fileTransmitInput.fileKey = tcb.FileAccessKey;
				req.fileTransmitInput.recID = order.RecId;
				if (!ORD_REC_ID_VARIABLE.Equals(order.RecId))
				{
					req.fileTransmitInput.recLength = recLength;
					req.fileTransmitInput.block = order.Block;
				}
				// A RecordCount shorter than two characters makes Substring throw, and that
				// exception is wrapped below.
				req.fileTransmitInput.recNum = tcb.RecordCount.Substring(REC_CNT_ST_IDX);
				req.fileTransmitInput.blockLength = order.BlockLength;
				req.fileTransmitInput.compressID = order.CompressId;
				req.fileTransmitInput.protocolType = order.ProtocolType;
				// fileInfo is sent only for ProtocolType "0" with FileName[10] equal to 0xF1.
				// FileName is not indexed for other protocol types.
				if (ORD_PROTOCOL_TYPE_CPU.Equals(order.ProtocolType) && ORD_FILENAME_TYPE_CHECK_BYTE == order.FileName[ORD_FILENAME_TYPE_IDX])
				{
					// CPUに流す電文にのみファイル情報を付与
					req.fileTransmitInput.fileInfo = order.FileInfo;
				}
				req.fileTransmitInput.commitType = order.CommitType;
				req.fileTransmitInput.retryType = order.RetryType;
			}
			catch (MappingServiceException ex) {
				throw new FatalApplicationException(ex);
			}
			catch (Exception ex) {
				throw new FatalApplicationException(ex);
			}

			return req;
		}

		#endregion

		/// <summary>
		/// 転送依頼要求電文作成メソッド
		/// </summary>
		/// <remarks>作成日：20060118 更新日：20060327</remarks>
		/// <param name="lastRequest"></param>
		/// <param name="lastResponse"></param>
		/// <returns></returns>
		private FileTransmitRequest CreateTransferRequest(FileTransmitRequest lastRequest, FileTransmitResponse lastResponse)
		{
			// Builds telegram 201120 from the previous request's com and bizCom2 fields plus the
			// last response's acceptID. It sets no fileTransmitInput.
			FileTransmitRequest req = new FileTransmitRequest();
			req.com = new Com();
			req.com.telegramCd = "201120";
			req.com.bizID = lastRequest.com.bizID;
			req.com.mode = lastRequest.com.mode;
			req.com.softwareID = lastRequest.com.softwareID;
			req.com.contentCd = lastRequest.com.contentCd;
			req.bizCom2 = new BizCom2();
			req.bizCom2.toTelNo = lastRequest.bizCom2.toTelNo;
			req.bizCom2.toAddress = lastRequest.bizCom2.toAddress;
			req.bizCom2.acceptID = lastResponse.bizCom2.acceptID;

			return req;
		}

		#endregion
	}
}
