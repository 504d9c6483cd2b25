/*
 * Runs the GetResultZ client API, which starts a result collection against the centre and then
 * reports its progress, using CONFIG.BIZ and ORDER.BIZ under the GrB input search path.
 * ExecService reads the GrB block from the first argument and branches on its FunctionID. F5 loads
 * the config, takes the method mutexes, resets the external properties and starts
 * ExecServiceAsync. F6 and the running case copy the progress from properties.Internal.GrbData.
 * ExecServiceAsync loads the order file, calls the business controller once or twice, and writes
 * the outcome into the GrB through SetCurrentResult. The fields grb, configFileData, sessionId and
 * isReservation carry state between these steps, and HandleException reads isReservation to decide
 * whether a holding file is saved.
 */
using System;
using Garvavan.Evvero.EBConnect.Business;
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Control.Zengin;
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Zengin;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
	/// <summary>
	/// EBCON_GetResultZ の処理を行います。
	/// </summary>
	internal class GetResultZ : BaseClientApi
	{
		/// <summary>全銀伝送インタフェースに関するパラメータ領域のパラメータ 位置</summary>
		public const int PARAM_IDX_GRB_BLOCK = 0;

		/// <summary>ディレクトリ区切り文字</summary>
		private static readonly char DIR_SEPARATOR = System.IO.Path.DirectorySeparatorChar;

		/// <summary>パラメータチェック</summary>
		private GetResultZParamChecker paramChecker;

		/// <summary>プロパティチェック</summary>
		private GetResultZPropChecker propChecker;

		/// <summary>全銀伝送インタフェースに関するパラメータ格納域</summary>
		private GrbData grb;

		/// <summary>ファイル内容解析データ格納域(データ解析ファイル)</summary>
		private ZenginConfigFileData configFileData;

		/// <summary>ファイル内容解析データ格納域(発信ファイル)</summary>
		private ZenginOrderFileData orderFileData;

		/// <summary>手形センター処理中フラグ（予約発信の場合<c>true</c>、それ以外の場合<c>false</c>）</summary>
		private bool isReservation;

		/// <summary>セッションID</summary>
		private string sessionId;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="properties">プロパティ</param>
		public GetResultZ(Common.Properties properties)
			: base(properties)
		{
			// クラス内で使用する変数の初期化
			this.paramChecker = new GetResultZParamChecker(null);
			this.propChecker = new GetResultZPropChecker();
			this.methodPermission = new MethodPermission(ClientApiMethod.GetResultZ);
			this.onlineInfo = new OnlineInfo();
		}

		#region 各APIサービスの処理で参照/更新するメソッド

		/// <summary>
		/// APIサービス固有の処理。
		/// </summary>
		/// <param name="methodParameters">引数一覧</param>
		/// <returns>処理結果</returns>
		/// <remarks>
		/// APIを終了する場合は、<b>戻り値</b>もしくは<c>SetResult</c>のみで結果を返してください。
		/// 非同期処理が必要な場合、
		/// <c>syncTermination</c>に採集処理メソッドを格納し、非同期処理は
		/// <c>ExecServiceAsync</c>に記述する。
		/// </remarks>
		protected override object ExecService(params object[] methodParameters)
		{
			// Variable                                                                       Description
			// -----------------------------------------------------------------------------  -------------------------------------------
			int keepStat = 1;                                                               // 処理続行状態
			// addr is the value handed back to the caller. It stays 3 unless changed, becomes 0
			// for an F5 start, 2 for F6 and 1 when GetResultZ's own mutex name already exists;
			// e.g. an F5 call that passes the permission probe returns 0 even if a later check
			// fails, because those failures only set the result code in the GrB.
			int addr = 3;                                                                   // API処理続行情報

			try
			{
				// 引数のチェック
				if (!this.paramChecker.IsValidParameter(methodParameters))
				{
					// An argument error returns 3 before grb is built from the argument, so no
					// result block is touched.
					return addr;
				}
				// The GrB wraps the caller's byte block at PARAM_IDX_GRB_BLOCK, and its result
				// fields are reset to zero values before any check writes a code into them.
				this.grb = new GrbData((byte[])methodParameters[PARAM_IDX_GRB_BLOCK]);
				this.grb.SetResultValues(
					"0",
					"00",
					"00",
					"00000000",
					"00000",
					"00");

				// FunctionIDのチェック
				string retCd;
				// A FunctionID that IsValidFunctionId accepts but that is neither F5 nor F6 keeps
				// keepStat 1 and addr 3, so it takes the status-copy branch below.
				if (this.paramChecker.IsValidFunctionId(this.grb.FunctionID, out retCd))
				{
					if ("F5".Equals(this.grb.FunctionID))
					{
						keepStat = 0;
						addr = 0;
					}
					else if ("F6".Equals(this.grb.FunctionID))
					{
						keepStat = 1;
						addr = 2;
					}

					// 自分以外のメソッド処理中でないかチェックする
					MethodPermissionResults mpr = MethodPermission.IsProcessingMethod(ClientApiMethod.GetResultZ);
					// The probe only checks whether the shared name and the GetResultZ name exist.
					// ProcessingOther or Illegal stops here with addr already chosen, while
					// ProcessingSelf switches to the status-copy branch with addr 1, even for an
					// F5 call.
					if (mpr == MethodPermissionResults.ProcessingOther || mpr == MethodPermissionResults.Illegal)
					{
						// 他のメソッド処理中
						this.SetCurrentResult(this.grb, "14000002", null);
						return addr;
					}
					else if (mpr == MethodPermissionResults.ProcessingSelf)
					{
						// GetResultZ処理中
						keepStat = 1;
						addr = 1;
					}
				}
				else
				{
					// An invalid FunctionID reports the checker's code and returns addr 3.
					this.SetCurrentResult(this.grb, retCd, null);
					return addr;
				}

				switch (keepStat)
				{
					case 0:

						// F5での呼び出し
						// GrBの内容チェック
						string causeMessage;
						// F5 path: the GrB contents are checked before any file is read.
						if (!this.paramChecker.CheckGrbData(this.grb, out causeMessage))
						{
							this.SetCurrentResult(this.grb, causeMessage, null);
							return addr;
						}

						// Configファイル内容解析データ格納域を生成
						ZenginConfigFileInfo fileInfo = new ZenginConfigFileInfo();

						// ファイル解析属性
						fileInfo.FileType = "01030001";

						// ファイルパス
						fileInfo.FilePath = this.grb.InputFileSearchPath + DIR_SEPARATOR + "CONFIG.BIZ";

						// Configファイル内容解析データを読む(全銀協標準)
						ZenginConfigFileData cfd = (ZenginConfigFileData)ExternalIOManager.LoadFromFile(fileInfo);

						// Configファイル内容パラメータチェック
						if (!this.paramChecker.CheckConfigOutputFilePath(cfd, out causeMessage))
						{
							this.SetCurrentResult(this.grb, causeMessage, null);
							return addr;
						}
						// configFileData is stored before SaveZenginResultFile is put into
						// syncTermination, because that method builds the RSTATUS.BIZ path from
						// configFileData.OutputFilePath.
						this.configFileData = cfd;

						// 結果採集デリゲートに採集処理メソッドを登録
						this.syncTermination = new MethodTerminationDlg(this.SaveZenginResultFile);

						// プロパティチェック
						if (!this.propChecker.IsClientVersionNotNull(this.properties.External.ClientVersion, out causeMessage))
						{
							this.SetCurrentResult(this.grb, causeMessage, null);
							return addr;
						}

						// 二重起動防止チェック
						if (this.methodPermission.EntryPermission() != MethodPermissionResults.Accept)
						{
							// When EntryPermission refuses, the same code as the busy probe above
							// is reported and no handles are kept.
							this.SetCurrentResult(this.grb, "14000002", null);
							return addr;
						}
						// 結果採集デリゲートに採集処理メソッドを登録
						this.syncTermination += new MethodTerminationDlg(this.DoSyncTermination);

						// From here syncTermination holds SaveZenginResultFile followed by
						// DoSyncTermination, so for the early returns below both are in the
						// delegate in that order.
						if (!this.propChecker.IsValidOnline(
							this.properties.External.Online,
							OnlineFlags.Online1 | OnlineFlags.Online8,
							out causeMessage))
						{
							this.SetCurrentResult(this.grb, causeMessage, null);
							return addr;
						}

						// APIワーク領域初期化
						this.onlineInfo.Next = 1;
						// The work area is reset only after the entry and Online checks pass. Next
						// was set to 1 just above, Online becomes 2, and every reply field is
						// cleared so the async run starts from blank values.
						this.properties.External.Online = 2;
						this.properties.External.ResultCd = "00000000";
						this.properties.External.ResultMessage = null;
						this.properties.External.ReceivedRecord = 0;
						this.properties.External.EndingMessage = null;
						this.properties.External.EndingReasonCd = "   ";
						this.properties.External.Guidance1 = null;
						this.properties.External.Guidance2 = null;
						this.properties.External.AccountChange = null;
						this.properties.External.ToAccountChange = null;
						this.properties.External.TransactionDate = null;
						this.properties.External.PRMessage = null;
						this.properties.External.TrAuth2dCode = null;

						// 保存ファイルの存在チェック
						if (TemporaryManager.ExistsHoldingFile())
						{
							// A holding file, as saved by HandleException when isReservation is
							// set, blocks a new run; Next becomes 9 to match that state.
							this.onlineInfo.Next = 9;
							this.SetCurrentResult(this.grb, "14000000", null);
							return addr;
						}

						// GrBタイマーの値チェック
						if (!this.paramChecker.CheckGrbTimer(this.grb, out causeMessage))
						{
							this.SetCurrentResult(this.grb, causeMessage, null);
							return addr;
						}

						// GrBをプロパティに設定
						this.properties.Internal.GrbData = this.grb;
						this.properties.Internal.CenterBusinessContext.Clear();

						// 手形センターとのメッセージ交換前処理を非同期実行
						this.PrepareExecAsync();

						// The delegate is cleared once the async step has started, so the
						// registrations above are only in force for the early returns of this
						// branch.
						this.syncTermination = null;
						break;
					case 1:

						// プロパティチェック
						if (!this.propChecker.IsClientVersionNotNull(this.properties.External.ClientVersion, out causeMessage))
						{
							this.SetCurrentResult(this.grb, causeMessage, null);
							return addr;
						}

						// The polling path also admits OnlineFlags.Online2, matching the Online
						// value 2 set by an F5 start, so it can be called while a run is in
						// progress.
						if (!this.propChecker.IsValidOnline(
							this.properties.External.Online,
							OnlineFlags.Online1 | OnlineFlags.Online2 | OnlineFlags.Online8,
							out causeMessage))
						{
							this.SetCurrentResult(this.grb, causeMessage, null);
							return addr;
						}

						// GrBに現在の処理結果を設定する
						if (this.properties.Internal.GrbData != null)
						{
							// GetCurrent gives the current values of the shared GrB that the async
							// run updates; its status, record count and result codes are copied
							// into the caller's block. With no published GrB, zero values are
							// written instead.
							GrbData wkgrb = this.properties.Internal.GrbData.GetCurrent();
							this.grb.SetResultValues(wkgrb.StatusAction, wkgrb.StatusCondition, wkgrb.StatusError, wkgrb.RecordCount, null, wkgrb.ExceptionResultCd, wkgrb.GettingResultCd);
						}
						else
						{
							this.grb.SetResultValues("0", "00", "00", null, null, "00");
						}
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				// Next is reset to 1 only if this call had already set it, so an exception before
				// the work-area reset leaves OnlineInfo unchanged.
				if (this.onlineInfo.IsUpdated)
				{
					this.onlineInfo.Next = 1;
				}
				ExceptionHandler.Exec(this.grb, ex, ClientApiMethod.GetResultZ);
			}

			// Every path that does not return early, including the exception path, ends here with
			// the addr chosen above.
			return addr;
		}

		/// <summary>
		/// APIサービスの処理を非同期に実行する。
		/// </summary>
		protected override void ExecServiceAsync()
		{
			// Runs after PrepareExecAsync and relies on grb and configFileData from the F5 branch.
			// It has no return value, so every outcome goes through SetCurrentResult or
			// HandleException.
			try
			{
				// Configファイル内容パラメータチェック
				string causeMessage;
				bool success = this.paramChecker.CheckConfigFileParams(this.configFileData, out causeMessage);
				if (!success)
				{
					this.SetCurrentResult(this.grb, causeMessage, null);
					return;
				}
				ZenginOrderFileInfo fileInfo = new ZenginOrderFileInfo();

				// ファイル解析属性
				fileInfo.FileType = "01030002";

				// ファイルパス
				fileInfo.FilePath = this.grb.InputFileSearchPath + DIR_SEPARATOR + "ORDER.BIZ";

				// 発信ファイル内容解析データを読む(全銀協標準)
				ZenginOrderFileData data = (ZenginOrderFileData)ExternalIOManager.LoadFromFile(fileInfo);

				// Configファイル内容 と 発信ファイル内容の値の組み合わせチェック
				string retCd;
				string recLength;
				string serviceCd;
				// The order file is checked against both the GrB and the config data, and
				// recLength comes out of this check to be passed into the business request.
				success = this.paramChecker.CheckOrderFileParams(data, this.grb, this.configFileData, out retCd, out recLength);
				if (!success)
				{
					this.SetCurrentResult(this.grb, retCd, null);
					return;
				}
				// orderFileData is kept for the request below and for the hidden-file name written
				// on a reservation.
				this.orderFileData = data;

				// CONTENTSコードのチェック
				if (!this.propChecker.IsValidContentCd(this.properties.External.ContentCd, out causeMessage))
				{
					this.SetCurrentResult(this.grb, causeMessage, null);
					return;
				}

				// 前回取引の発行端末コードチェック
				if (this.propChecker.IsValidLastReqTeleCd(this.properties))
				{
					// 自動取消
					this.DoCancelBiz(this.properties, this.properties.Internal.SessionId, "1", "TacitUserCancel");
					// After the previous session is auto-cancelled, the business context is
					// cleared so the new request does not reuse it.
					this.properties.Internal.CenterBusinessContext.Clear();
				}

				// 業務コントローラを呼び出し、指定した業務クラスを作成させる
				serviceCd = "R" + this.orderFileData.ServiceCd;
				// The service code is R followed by the order file's ServiceCd, e.g. ServiceCd 01
				// gives R01. The first request tells the controller to stop once the result is
				// got.
				ResultGetBizRequest request = new ResultGetBizRequest(this.properties, this.configFileData, this.orderFileData, this.orderFileData.AcceptId, BizRequestCommand.StopWhenResultGot, this.grb, recLength, null);

				// 手形センター手順処理メソッドを呼び出す
				ZenginBizResult result = (ZenginBizResult)BusinessController.Exec(serviceCd, request);

				// 呼出し結果の取得
				this.sessionId = result.SessionId;
				// isReservation records whether the centre run left data temporarily saved;
				// HandleException can also set it if an exception follows.
				this.isReservation = result.IsTemporarySaved;

				// 待機状態であれば、状態ファイルを出力してもう一度呼ぶ
				if ("Waiting".Equals(result.StatusCd))
				{
					// 状態ファイルを外部I/Fのルールに即してファイル出力する
					this.SaveZenginStatusFile();

					// 手形センター手順処理メソッドを呼び出し(Request情報のCommandを変更し再利用)
					request = new ResultGetBizRequest(request.Properties, request.Config, request.Order, request.Order.AcceptId, BizRequestCommand.ResumeAfterResultGot, request.GrbData, request.RecLength, this.sessionId);
					// On a Waiting status, STATUS.BIZ is written first and the same inputs are
					// then sent again with ResumeAfterResultGot and the session id from the first
					// call. A second Waiting is not looped on and flows into the result handling
					// below.
					result = (ZenginBizResult)BusinessController.Exec(serviceCd, request);
				}

				// 取得した値をプロパティに戻す
				string resultCd = result.ResultCd;
				string resultMsg = result.ResultMsg;
				if (this.isReservation)
				{
					// 隠しファイル作成
					ExternalIOManager.SaveToFile(new TemporaryFileInfo { FileType = "02010006", FilePath = this.orderFileData.DataFileName });
					// The flag is cleared only after the hidden file named by DataFileName is
					// written. If SaveToFile throws, the flag stays set and HandleException sees
					// it.
					this.isReservation = false;
					if ("99999999".Equals(this.grb.RecordCount))
					{
						// On a reservation, a GrB record count of 99999999 replaces the business
						// result with 10000013 and no message.
						resultCd = "10000013";
						resultMsg = null;
					}
				}

				if ("00000000".Equals(resultCd))
				{
					// A message is only kept with a non-success code.
					resultMsg = null;
				}
				this.SetCurrentResult(this.grb, resultCd, resultMsg);
			}
			catch (Exception ex)
			{
				this.HandleException(ex);
			}
		}

		/// <summary>
		/// 引数のGrbに値を上書きします。
		/// 既存のGrbのロックを行います。
		/// </summary>
		/// <param name="grb">値を上書きするGrbの参照</param>
		/// <param name="resultCd">設定先の[採集_リターンコード]</param>
		/// <param name="resultMsg">設定先の[採集_リターンメッセージ]</param>
		private void SetCurrentResult(GrbData grb, string resultCd, string resultMsg)
		{
			try
			{
				// Only the getting-result code, the last of the seven values, and its message are
				// written, under the GrB lock, because the async run and the polling calls both
				// use this block.
				grb.Lock();
				grb.SetResultValuesWithoutLock(null, null, null, null, null, null, resultCd);
				grb.GettingResultMsg = resultMsg;
			}
			finally
			{
				grb.Unlock();
			}
		}

		/// <summary>
		/// 発信ファイル状態ファイル作成
		/// </summary>
		private void SaveZenginStatusFile()
		{
			try
			{
				// The status file copies the GrB's current status, counts and result fields into
				// STATUS.BIZ under the config output path.
				ZenginStatusFileData statusData = new ZenginStatusFileData(grb.StatusAction, grb.StatusCondition, grb.StatusError, grb.RecordCount, grb.TextCount, grb.ExceptionResultCd, grb.ResultCd, grb.ResultMessage);
				ExternalIOManager.SaveToFile(new ZenginStatusFileInfo
				{
					FileType = "01030003",
					FilePath = this.configFileData.OutputFilePath + DIR_SEPARATOR + "STATUS.BIZ",
					FileData = statusData
				});
			}
			catch (ExternalFileSaveException)
			{
				// 内部ファイルフォーマットチェックエラーはスローする
				throw;
			}
			catch (FatalApplicationException)
			{
				// 回復不能なシステムエラーはスローする
				throw;
			}
			catch (Exception ex)
			{
				// Other failures are wrapped as FatalApplicationException, while an
				// ExternalFileSaveException passes through unchanged; HandleException compares its
				// detail code with 01030003, the FileType used here.
				throw new FatalApplicationException(ex);
			}
		}

		/// <summary>
		/// 結果ファイル（<c>RSTATUS.BIZ</c>）を出力し、アプリケーションが
		/// 採集する結果を通知します。
		/// </summary>
		private void SaveZenginResultFile()
		{
			// Errors are handed to ExceptionHandler and not rethrown, so a failed write does not
			// stop DoAsyncTermination from reaching base.DoAsyncTermination.
			try
			{
				ZenginResultFileData resultData = new ZenginResultFileData(this.grb.GettingResultCd, this.grb.GettingResultMsg);
				ExternalIOManager.SaveToFile(new ZenginResultFileInfo
				{
					FileType = "01030006",
					FilePath = this.configFileData.OutputFilePath + DIR_SEPARATOR + "RSTATUS.BIZ",
					FileData = resultData
				});
			}
			catch (Exception ex)
			{
				// ここではエラーハンドルのみ行う
				ExceptionHandler.Exec(this.grb, ex, ClientApiMethod.GetResultZ);
			}
		}

		/// <summary>
		/// 関連（通信）処理を、非同期に終了します。
		/// </summary>
		protected override void DoAsyncTermination()
		{
			// 手形センターとの業務コンテキストをクリアする
			this.properties.Internal.CenterBusinessContext.Clear();

			// 非同期終了時のファイル出力
			SaveZenginResultFile();

			// 非同期終了時の共通処理
			base.DoAsyncTermination();
		}

		#endregion

		#region フレームワーク中から使用される内部メソッド

		/// <summary>
		/// 各サービスの処理中に発生した例外へのハンドリングを行う。
		/// </summary>
		/// <param name="exception">発生した例外</param>
		private void HandleException(Exception exception)
		{
			// デフォルトとして異常発生時は「送信要求状態」に復帰
			this.onlineInfo.Next = 1;

			// Failures in the cleanup below are added to this list rather than thrown, and the
			// whole list goes to ExceptionHandler in the finally block.
			ApplicationExceptionList exList = new ApplicationExceptionList(exception);
			try
			{
				// 発生した例外の種類により処理を分岐させる
				BusinessContext bc = this.properties.Internal.CenterBusinessContext[exList.Current.SessionId];
				// A temporarily saved business context for the failing session marks the run as a
				// reservation, so a holding file is saved below unless the status-file case clears
				// the flag.
				if (bc != null && bc.IsTemporarySaved)
				{
					this.isReservation = true;
				}

				if ("ExternalFileSave".Equals(exList.Current.ExceptionCd))
				{
					// 01030003 is the FileType of STATUS.BIZ in SaveZenginStatusFile. A failure
					// there deletes the temporary file and clears the flag, so no holding file is
					// saved; 02010006, the hidden-file type, sets the flag instead.
					if ("01030003".Equals(exList.Current.DetailCd))
					{
						// 状態ファイルの生成エラー発生時には保存中ファイルを削除
						try
						{
							Garvavan.Evvero.EBConnect.IOManagement.TemporaryManager.DeleteFile();
							this.isReservation = false;
						}
						catch (Exception ex)
						{
							exList.Add(ex);
						}
					}
					else if ("02010006".Equals(exList.Current.DetailCd))
					{
						// 「予約発信かどうか」は隠しファイルの有無を根拠にしているので、作成に
						// 失敗した場合はtrue
						this.isReservation = true;
					}
				}

				// 発生した例外別に処理を分ける
				if (exList.Current.SessionId != null)
				{
					this.sessionId = exList.Current.SessionId;
				}
				// The session id carried by the exception, when present, replaces the one stored
				// from the business result before the cancel is attempted.
				this.DoCancelBizOnException(this.properties, this.sessionId, ref exList);

				// When isReservation ends up true, the holding file is saved and Next becomes 9,
				// the same value ExecService sets when ExistsHoldingFile finds such a file at the
				// next F5 start.
				if (this.isReservation)
				{
					// 保存中ファイルを作成
					try
					{
						TemporaryManager.SaveToHoldingFile();
					}
					catch (Exception ex)
					{
						exList.Add(ex);
					}
					this.onlineInfo.Next = 9;
				}
			}
			catch (Exception ex)
			{
				exList.Add(ex);
			}
			finally
			{
				// ExceptionHandler runs even when the handling above throws.
				ExceptionHandler.Exec(this.grb, exList, ClientApiMethod.GetResultZ);
			}
		}

		/// <summary>
		/// その他の例外時の共通処理を実行する。
		/// </summary>
		/// <param name="ex">発生した例外</param>
		protected override void HandleOtherException(Exception ex)
		{
			// When a GrB exists, the fixed code 14000999 is set with no message; before the GrB is
			// built, only the log entry is written.
			LoggingService.ErrorLog(ex);

			if (this.grb != null)
			{
				try
				{
					this.grb.Lock();
					this.grb.SetResultValuesWithoutLock(null, null, null, null, null, null, "14000999");
					this.grb.GettingResultMsg = null;
				}
				finally
				{
					this.grb.Unlock();
				}
			}
		}
		#endregion
	}
}
