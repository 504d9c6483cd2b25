/*
 * Runs one inquiry exchange as a loop of request and response telegrams through a single
 * EBServiceProxy, and saves the returned result file as a temporary file. Each pass chooses the
 * next request from the telegram code of the last response, sends it, and stores the new code on
 * the ZenginBizContext for the next pass. The order is: opening request, transfer request with a
 * checkpoint entry, result start request, and then, on a successful 202211 result, the attachment
 * is saved and the end request is sent. lastReq and lastRes carry data from one pass to the next.
 * The codes 202200, 201290 and 202290 end the loop with a result, and exceptions are either turned
 * into a normal end or rethrown as a known exception type.
 */
using System;
using System.IO.Compression;
using Garvavan.Evvero.EBConnect.WebReferences;
using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.FileIO.Info.Zengin;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Business.Net.Message.Attachments;

namespace Garvavan.Evvero.EBConnect.Business.Control.Zengin
{
	internal class FileTranInquiryBizCtrler : FileTranBaseBizCtrler, IBizCtrler
	{
		#region 定数定義

		/// <summary>
		/// Set on the proxy only after the transfer request and the end request are built, so
		/// earlier telegrams use the proxy's starting timeout.
		/// </summary>
		private const int TIMEOUT_SECOND = 60000;

		/// <summary>
		/// When the order's RecId equals this value, CreateStartRequest leaves recLength unset.
		/// </summary>
		private const string ORD_REC_ID_VARIABLE = "0";
		/// <summary>
		/// Index into order.FileName whose element is compared with ORD_FILENAME_TYPE_CHECK_BYTE,
		/// together with the protocol type, to decide whether fileInfo is sent.
		/// </summary>
		private const int ORD_FILENAME_TYPE_IDX = 10;
		private const byte ORD_FILENAME_TYPE_CHECK_BYTE = 0xF1;

		private const string ORD_PROTOCOL_TYPE_CPU = "0";
		/// <summary>
		/// resendPoint is copied into the opening request only when ResendType equals this value.
		/// </summary>
		private const string ORD_RESEND_TYPE_EXEC = "1";

		#endregion

		#region パブリックメソッド

		/// <summary>
		/// Returns one of three things: the result set by the case that ends the loop, an
		/// AbnormalEnd result returned directly from the 202211 branch, or a NormalEnd result when
		/// the context reports the exception as ignored.
		/// </summary>
		public IBizResult Exec(IBizRequest bizRequest)
		{
			ZenginBizResult	result = null;
			ZenginBizContext ctx = null;
			try
			{
				try
				{
					// A request of another type fails this cast, and the outer catch wraps that
					// failure in FatalApplicationException.
					FileTranBizRequest	req		= (FileTranBizRequest)bizRequest;
					Garvavan.Evvero.EBConnect.Common.Properties prop = req.Properties;
					TcbData				tcb		= req.TcbData;
					ZenginConfigFileData conf	= req.Config;
					ZenginOrderFileData order	= req.Order;
					// Both variables live across loop passes, and CreateTransferRequest reads the
					// previous pass's request and response.
					FileTransmitRequest	lastReq = null;	// 直近の送信電文
					FileTransmitResponse lastRes = null;	// 直近の受信電文

					// 内国為替の完了確認パターンを識別
					ctx = new ZenginBizContext(tcb);
					// The request controller passes "2" here, so this value separates the inquiry
					// flow from the data-sending flow.
					ctx.PresetStatusAction("1");

					// This one proxy serves the whole exchange, so its session id, timeout and
					// response attachments carry over between passes.
					EBServiceProxy proxy = new EBServiceProxy();

					// 内部に設けた Whileループ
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

								// チェックポイントファシルへ記録
								CheckPointZenginRecord zenRecord = new CheckPointZenginRecord(order.BankCd, tcb.CenterCd, order.ServiceCd, lastRes.bizCom2.acceptID, conf.AccessPointTel, conf.AccessPointAddress, order.RecId, order.RecLength);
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

								lastReq = CreateResultStartRequest(prop, conf, order, lastReq);
								break;

							// データ送受信結果報告(何方でもない⇒電統)
							case "202210":
								// lastReq is not replaced here, so after DoInterval the next pass
								// sends the same request again.
								SetTcbDataInfoUnContinuable(tcb, lastRes);
								DoInterval();
								break;

							// データ送受信結果報告(VAN/ISDN⇒電統)
							case "202211":
								ctx.IsFinalResponse = true;

								// 戻り電文（！正常受信時のみ）を保存する
								prop.Internal.SessionId = ctx.SessionId;

								SetTcbDataInfoContinuable(tcb, lastRes);
								// Only these two result codes count as success; any other code
								// returns AbnormalEnd at once, without an end request and without
								// releasing the checkpoint.
								if ("00000000".Equals(lastRes.fileTransmitResult.orgResultCd) ||
									"a0000001".Equals(lastRes.fileTransmitResult.orgResultCd))
								{
									// 添付ファイルがない場合もエラー
									if (0 < proxy.ResponseAttachments.Count)
									{
										//送受信結果報告が正常応答の場合、内国為替系結果データファイルが格納されていること
										//ファイル格納セクション作成
										ZenginAttachmentFileData attachData = new ZenginAttachmentFileData(new System.IO.Stream[] { proxy.ResponseAttachments[0].Stream });

										ZenginAttachmentFileInfo info = new ZenginAttachmentFileInfo();
										// For example, ServiceCd "Z510" or "Z520" saves the file
										// as type "01030007", and every other service code saves
										// it as "01030004".
										if ("Z510".Equals(order.ServiceCd) || "Z520".Equals(order.ServiceCd))
										{
											//為替レートの場合
											info.FileType = "01030007";
										}
										else
										{
											//照会結果の場合
											info.FileType = "01030004";
										}
										info.FileData = attachData;
										info.RecordID = order.RecId;
										// The record count comes from the request's RecLength,
										// while the checkpoint record above uses the order's
										// RecLength.
										info.RecordCount = req.RecLength;
										info.ReceivedRecordSeparator = order.ReceiveRecordSeparater;
										info.ReceivedRecordEof = order.ReceiveFileEof;
										info.BlockData = tcb;
										TemporaryManager.SaveToFile(info);

										// 一時ファイルを作成したので、途中終了でも処理済みの添付ファイルを転送する
										ctx.IsTemporarySaved = true;
									}
									else
									{
										//送受信結果報告が正常応答の場合、添付ファイルがないときは異常終了
										throw new NoAttachementException(proxy.SessionId);
									}

									// チェックポイントファイル削除
									try
									{
										CheckPointZenginManager.ReleaseCheckPoint(order.BankCd, tcb.CenterCd);
									}
									catch { }


									//情報配信センタと接続を切断
									lastReq = CreateResultEndRequest(lastReq);
									proxy.Timeout = TIMEOUT_SECOND;
									ctx.PresetStatusCondition("54", "54");
									// Once this is true, a following 201290 or 202290 response
									// ends the exchange as NormalEnd instead of
									// ErrorUncontinuable.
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
								// This code ends the loop as NormalEnd but carries the response's
								// own resultCd and comInfo.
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
								// Any code not matched above falls through to here, and the loop
								// uses it to send the opening request.
								lastReq = CreateStartRequest(prop, tcb, conf, order, req.RecLength);
								ctx.PresetStatusCondition("51", "51");
								break;
						}

						// 内部に設けたWhileループからの抜け、ループ終了
						if (ctx.IsContinuable == false)
						{
							break;
						}

						// 公開鍵認証局と情報配信センタの接続処理
						try
						{
							// SetNextBlockStatus runs only when a response comes back, while the
							// finally block records the request status and registers the context
							// even when GetResponse throws.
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
					// Exceptions the context treats as ignorable become a NormalEnd result with
					// code "00000000" and keep the temporary-saved flag.
					if (ctx != null && ctx.IsExceptionIgnored(ex))
					{
						result = new ZenginBizResult("00000000", null, ctx.SessionId, "NormalEnd", ctx.IsTemporarySaved);
					}
					else
					{
						// The context's properties are set before the rethrow, and the outer
						// catches then pass the listed exception types through unchanged.
						BusinessContext.SetProperties(ctx, ex);
						throw ex;
					}
				}
			}
			catch (NoAttachementException ex)
			{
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
			catch (CheckPointEntryException ex)
			{
				throw ex;
			}
			catch (FatalApplicationException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				// Any exception type not listed above is wrapped in FatalApplicationException, and
				// the context's properties are set on the wrapper.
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
			// Builds the opening telegram 201110. Any exception, including a failed business ID
			// mapping or a short FileName index, is rethrown as FatalApplicationException.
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
				// For example, a RecId of "0" sends no recLength, while any other RecId sends the
				// recLength argument.
				if (!ORD_REC_ID_VARIABLE.Equals(order.RecId))
				{
					req.fileTransmitInput.recLength = recLength;
				}
				req.fileTransmitInput.compressID = order.CompressId;
				req.fileTransmitInput.protocolType = order.ProtocolType;
				// With ProtocolType "0" and FileName[10] equal to 0xF1, fileInfo is sent. With any
				// other ProtocolType, FileName is never indexed because && short-circuits.
				if (ORD_PROTOCOL_TYPE_CPU.Equals(order.ProtocolType) && ORD_FILENAME_TYPE_CHECK_BYTE == order.FileName[ORD_FILENAME_TYPE_IDX])
				{
					// CPUに流す電文にのみファイル情報を付与
					req.fileTransmitInput.fileInfo = order.FileInfo;
				}
				req.fileTransmitInput.commitType = order.CommitType;
				req.fileTransmitInput.resendType = order.ResendType;
				if (ORD_RESEND_TYPE_EXEC.Equals(order.ResendType))
				{
					req.fileTransmitInput.resendPoint = order.ResendPoint;
				}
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
			// Builds telegram 201120 by copying the com and bizCom2 fields of the previous request
			// and adding the acceptID from the last response. It sets no fileTransmitInput.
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
