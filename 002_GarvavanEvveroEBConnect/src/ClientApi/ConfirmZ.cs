/*
 * Runs the two-stage confirm request over the Zengin link in two phases. ExecService checks the
 * caller's communication control block (TCB) and function ID. A start demand is then checked
 * further, resets the external result properties, publishes the TCB in properties.Internal.TcbData
 * and calls PrepareExecAsync. A status check, or a start demand while ConfirmZ is already running,
 * only copies the published TCB's status back to the caller. ExecServiceAsync reads the centerCd,
 * orderFileData and configFileData fields that only the start-demand branch fills, sends a
 * ResumeAfterConfirm business request and records the outcome through SetResult, while
 * DoAsyncTermination ends the TCB, writes the status file and keeps or clears the session data.
 */
using System;
using System.Text.RegularExpressions;
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Control.Zengin;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.Business;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Zengin;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.IOManagement;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
	/// <summary>
	/// EBClient Operation API [全銀簡単接続][２段階]確認依頼．
	/// </summary>
	internal class ConfirmZ : BaseClientApi
	{
		/// <summary>
		/// 通信制御ブロックの引数インデックス
		/// </summary>
		public const int PARAM_IDX_TCB_BLOCK = 0;

		/// <summary>
		/// 選択肢番号の引数インデックス
		/// </summary>
		public const int PARAM_IDX_CHOICES_NO = 1;

		/// <summary>
		/// トランザクション認証番号の引数インデックス
		/// </summary>
		public const int PARAM_IDX_TRN_NO = 2;

		/// <summary>
		/// 通信制御ブロックの引数名
		/// </summary>
		private const string PARAM_NAME_TCB_BLOCK = "通信制御ブロック";
		
		/// <summary>
		/// 入金予約メッセージ選択肢番号の引数名
		/// </summary>
		private const string PARAM_NAME_CHOICES_NO = "選択肢番号";

		/// <summary>
		/// トランザクション認証番号の引数名
		/// </summary>
		private const string PARAM_NAME_TRN_NO = "トランザクション認証番号";

		/// <summary>
		/// 利用者コードチェック
		/// </summary>
		private const string PATTERN_CLIENT_CODE = "^[1]\\d{7}$";

		/// <summary>
		/// 一括振込（進捗状況）結果ファイル名
		/// </summary>
		private const string RSLT_MULTI_TRANSFER_XML_NAME = "pain002";
		
		/// <summary>
		/// Z611レコード区分
		/// </summary>
		private const string ORD_REC_ID_FIXED = "1";

		/// <summary>
		/// Z611レコード長 デフォルト値
		/// </summary>
		private const string ORD_REC_LENGTH_DEF_1 = "00120";

		/// <summary>
		/// Z611レコード長
		/// </summary>
		private const string ORD_REC_LENGTH_DEFAULT = "     ";

		/// <summary>
		/// ディレクトリ区切り文字
		/// </summary>
		private static readonly char DIR_SEPARATOR = System.IO.Path.DirectorySeparatorChar;

		/// <summary>
		/// プロパティチェッカ
		/// </summary>
		private ConfirmZPropChecker propChecker;

		/// <summary>
		/// 引数チェッカ
		/// </summary>
		private ConfirmZParamChecker paramChecker;

		/// <summary>
		/// プロパティ
		/// </summary>
		/// <value>TCB</value>
		private TcbData tcb;

		/// <value>中継システムコード</value>
		private byte[] centerCd;

		/// <value>発信ファイルデータ</value>
		private ZenginOrderFileData orderFileData;

		/// <value>設定ファイルデータ</value>
		private ZenginConfigFileData configFileData;

		/// <value>ロック用オブジェクト</value>
		private object lockObject;

		/// <value>予約フラグ</value>
		private bool isReservation;
		
		/// <value>確認依頼応答待ちフラグ</value>
		private bool isWaitingConfirmZ;
		
		/// <summary>
		/// 2009年度データフォーマット対応：コンストラクタ。
		/// </summary>
		/// <param name="properties">プロパティ</param>
		public ConfirmZ(Properties properties)
			: base(properties)
		{
			// The checker receives the three argument names in index order, matching the PARAM_IDX
			// constants 0, 1 and 2.
			this.propChecker = new ConfirmZPropChecker();
			this.paramChecker = new ConfirmZParamChecker(new[] { PARAM_NAME_TCB_BLOCK, PARAM_NAME_CHOICES_NO, PARAM_NAME_TRN_NO });
			// This instance is used for EntryPermission on the asynchronous path; the concurrency
			// check in ExecService calls the static MethodPermission.IsProcessingMethod instead.
			this.methodPermission = new MethodPermission(ClientApiMethod.ConfirmZ);
			this.onlineInfo = new OnlineInfo();
			this.lockObject = new object();
		}
		
		/// <summary>
		/// 全銀簡単接続処理を行う。
		/// </summary>
		/// <param name="methodParameters">呼出し引数</param>
		/// <returns></returns>
		/// <exception cref="FatalApplicationException">全銀簡単接続実行中に予期しない例外が発生した</exception>
		protected override object ExecService(params object[] methodParameters)
		{
			// errRet starts as RTN_NG and is changed by the branch chosen (RTN_OK for a start
			// demand, RTN_WARNING for a status check), so the value returned shows the branch
			// taken rather than whether a later check passed; failures are reported in the TCB
			// through SetResult.
			int errRet = BaseClientApi.RTN_NG;
			int syncValue = SYNCHRONOUS;

			try
			{
				//1-1. [引数チェック]
				if (!this.paramChecker.IsValidTcbBlock(methodParameters))
				{
					// An invalid TCB block argument returns before this.tcb is replaced, so no
					// result is written to any block.
					return errRet;
				}

				//1-1-1.通信制御ブロック準備
				this.tcb = new TcbData((byte[])methodParameters[PARAM_IDX_TCB_BLOCK]);

				//通信制御ブロック初期化
				this.tcb.SetResultValues(BlockDataConstants.OPE_MODE_PREPARING, BlockDataConstants.ST_MODE_PREPARING,
				  BlockDataConstants.ERR_CD_DEFAULT, "00000000", "00000", BlockDataConstants.EXR_CD_DEFAULT);
				//1-1-2.引数チェック：機能ＩＤ　　[先に引数の機能ＩＤをチェックする]
				string validationMessage;

				// The wrapped parameters are stored in this.parameters only on the asynchronous
				// path, where ExecServiceAsync passes them into the business request.
				Parameters parameters = new Parameters(methodParameters);
				if (this.paramChecker.IsValidFunctionId(this.tcb.FunctionID, out validationMessage))
                {
					// A valid function ID that is neither a start demand nor a status check keeps
					// SYNCHRONOUS and RTN_NG and goes straight on to the concurrency check.
					if (BlockDataConstants.FUNC_ID_START_DEMAND.Equals(this.tcb.FunctionID))
					{
						syncValue = ASYNCHRONOUS;
						errRet = BaseClientApi.RTN_OK;
						//1-3. [状態チェック]
						bool validOnline = this.propChecker.IsValidOnline(this.properties.External.Online, OnlineFlags.Online4,
						  out validationMessage);
						// A start demand is accepted only in Online4; on rejection the checker's
						// message string is passed to SetResult as the result code.
						if (!validOnline)
						{
							//通信制御ブロックのステータスを設定する
							tcb.SetResultValues(null, BlockDataConstants.ST_MODE_PREPARING, null, null, null, null);

							SetResult(tcb, validationMessage, null);

							return errRet;
						}
						//プロパティから処理データを取得する
						centerCd = properties.Internal.CenterCd;
						orderFileData = properties.Internal.OrderFileData;
						configFileData = properties.Internal.ConfigFileData;

                        //[引数が正常の場合のみステータス情報ファイルを出力する。]
                        syncTermination = OutputResultFile;
					}
					else if (BlockDataConstants.FUNC_ID_STATUS_CHECK.Equals(this.tcb.FunctionID))
					{
						syncValue = SYNCHRONOUS;
						errRet = BaseClientApi.RTN_WARNING;

						//チェック前提条件セット
						bool validOnline = this.propChecker.IsValidOnline(this.properties.External.Online, OnlineFlags.Online1
						  | OnlineFlags.Online2 | OnlineFlags.Online4, out validationMessage);
						// A status check is allowed in Online1, Online2 or Online4.
						if (!validOnline)
						{
							//通信制御ブロックのステータスを設定する
							tcb.SetResultValues(null, BlockDataConstants.ST_MODE_PREPARING, null, null, null, null);

							SetResult(tcb, validationMessage, null);

							return errRet;
						}
					}
					//1-2. [連動制御チェック]
					MethodPermissionResults methodResult = MethodPermission.IsProcessingMethod(ClientApiMethod.ConfirmZ);
					// If another API is running or the state is illegal, the call is rejected with
					// the fixed code 14000002 in the TCB.
					if (methodResult == MethodPermissionResults.ProcessingOther
					  || methodResult == MethodPermissionResults.Illegal)
					{
						//通信制御ブロックのステータスを設定する
						tcb.SetResultValues(null, BlockDataConstants.ST_MODE_PREPARING, null, null, null, null);

						SetResult(tcb, "14000002", null);

						return errRet;
					}
					else if (methodResult == MethodPermissionResults.ProcessingSelf)
					{
						// If ConfirmZ itself is already running, even a start demand becomes a
						// synchronous status read that returns 1, so this method does not start a
						// second asynchronous run.
						syncValue = SYNCHRONOUS; //同期処理
						errRet = 1;
					}

				}
				else
				{
					// An invalid function ID is recorded in the TCB and always returns RTN_NG.
					tcb.SetResultValues(null, BlockDataConstants.ST_MODE_PREPARING, null, null, null, null);
					SetResult(tcb, validationMessage, null);

					errRet = BaseClientApi.RTN_NG;
					return errRet;
				}

				//1-4. [引数チェック]
				if (ASYNCHRONOUS.Equals(syncValue))
				{
					// The choice number and transaction authentication number arguments are
					// checked only for an asynchronous start; a status read ignores them.
					bool validInputValue = this.paramChecker.IsValidInputParameter(methodParameters, out validationMessage);	//引数からチェック
					if (!validInputValue)
					{
						tcb.SetResultValues(null, BlockDataConstants.ST_MODE_PREPARING, null, null, null, null);
						SetResult(tcb, validationMessage, null);

						return errRet;
					}
				}
				//1-9. [必須項目チェック]
				bool existsClientVerson = this.propChecker.IsClientVersionNotNull(this.properties.External.ClientVersion,
				  out validationMessage);
				// The client version property is required on both paths.
				if (!existsClientVerson)
				{
					tcb.SetResultValues(null, BlockDataConstants.ST_MODE_PREPARING, null, null, null, null);

					SetResult(tcb, validationMessage, null);

					return errRet;
				}

				//共通処理
				switch (syncValue)
				{
					// Only a start demand for which ConfirmZ was not already running reaches this
					// case.
					case ASYNCHRONOUS:
						//非同期処理ここから
						MethodPermissionResults returnCode = this.methodPermission.EntryPermission();
						// EntryPermission is asked for this run, and any answer other than Accept
						// rejects the call with 14000002.
						if (returnCode != MethodPermissionResults.Accept)
						{
							//ライブラリ起動中
							//通信制御ブロックのステータスを設定する
							tcb.SetResultValues(null, BlockDataConstants.ST_MODE_PREPARING, null, null, null, null);

							SetResult(tcb, "14000002", null);

							return errRet;
						}

						//異常処理	正常終了はDoAsyncTerminationで処理する。
						syncTermination += DoSyncTermination;

						//状態設定
						this.properties.External.Online = (int)OnlineFlags.Online2;
						// External.Online becomes Online2 for the run, and onlineInfo.Next is set
						// to Online1, the same value the catch block and HandleException use.
						this.onlineInfo.Next = (int)OnlineFlags.Online1;

						//プロパティの初期化
						this.properties.External.ResultCd = Properties.RC_SUCCESS;
						// Every external result field is reset before the run so none still holds
						// a value from before this call; EndingReasonCd is reset to three spaces,
						// not null.
						this.properties.External.ResultMessage = null;
						this.properties.External.ReceivedRecord = 0;
						this.properties.External.EndingMessage = null;
						this.properties.External.EndingReasonCd = "   ";
						this.properties.External.TransactionDate = null;
						this.properties.External.Guidance1 = null;
						this.properties.External.Guidance2 = null;
						this.properties.External.AccountChange = null;
						this.properties.External.ToAccountChange = null;
						this.properties.External.PRMessage = null;
						this.properties.External.TrAuth2dCode = null;

						// The TCB goes back to the preparing state and is then published in
						// properties.Internal.TcbData, which the synchronous branch below reads
						// when a later status check arrives.
						this.tcb.SetResultValues(BlockDataConstants.OPE_MODE_PREPARING, BlockDataConstants.ST_MODE_PREPARING,
						  BlockDataConstants.ERR_CD_DEFAULT, null, null, BlockDataConstants.EXR_CD_DEFAULT);
						this.properties.Internal.TcbData = this.tcb;
						this.parameters = parameters;

						// PrepareExecAsync is called only after the TCB, parameters and properties
						// are in place, because the asynchronous phase reads them.
						PrepareExecAsync();

						// The chain built above is dropped once the asynchronous phase is
						// prepared, so OutputResultFile and DoSyncTermination stay in
						// syncTermination only on the early returns.
						syncTermination = null;
						break;
					default:
						//同期処理ここから
						if (this.properties.Internal.TcbData != null)
						{
							// The caller's block receives the status of the TCB published by the
							// asynchronous run, taken as a snapshot from GetCurrent; if nothing
							// was published, it reports default mode and end status.
							TcbData currentTcb = this.properties.Internal.TcbData.GetCurrent();
							this.tcb.SetResultValues(currentTcb.StatusAction, currentTcb.StatusCondition, currentTcb.StatusError,
							  currentTcb.RecordCount, null, currentTcb.ExceptionResultCd);
						}
						else
						{
							// 処理中以外だったら、処理未完了にする
							this.tcb.SetResultValues(BlockDataConstants.OPE_MODE_DEFAULT, BlockDataConstants.ST_MODE_END,
							  BlockDataConstants.ERR_CD_DEFAULT, null, null, BlockDataConstants.EXR_CD_DEFAULT);
						}
						break;
				}

				//デリゲートに処理を設定
				syncTermination = SetTcbEndStatusAction;
			}
			catch (Exception exception)
			{
				// Online1 is set as the next state only if the online state was already changed
				// during this call. ExceptionHandler.Exec chooses its handler from the runtime
				// type of this.tcb, so a null tcb makes the factory throw
				// FatalApplicationException out of this method.
				if (onlineInfo.IsUpdated)
				{
					//オンライン更新が発生した場合は、入力待ちでオンラインチェックを有効にする
					onlineInfo.Next = (int)OnlineFlags.Online1;
				}
				ExceptionHandler.Exec(this.tcb, exception, ClientApiMethod.ConfirmZ);
			}

			return errRet;
		}

		/// <summary>
		/// 全銀簡単接続非同期実行処理．
		/// </summary>
		protected override void ExecServiceAsync()
		{
			try
			{
				//セッションIDの存在を確認
				string message;
				// Without a session ID the run stops here: the message goes into the TCB and the
				// wait flag is cleared, so DoAsyncTermination clears the session data.
				bool isValidSessionId = this.propChecker.ExistsSessionId(this.properties, out message);
				if (!isValidSessionId)
				{
					this.tcb.SetResultValues(null, BlockDataConstants.ST_MODE_PREPARING, null, null, null, null);
					SetResult(this.tcb, message, null);
					this.isWaitingConfirmZ = false;
					return ;
				}

				//異常終了の場合、クライアント送信用のファイルを削除する
				this.asyncTermination = new MethodTerminationDlg(DeleteSendingFile) + this.asyncTermination;
				//Z611の場合のレコード長はデフォルト値を利用する
				string recLength = this.orderFileData.RecLength;
				// For the multi-transfer XML service with record ID 1 and a blank five-space
				// record length, the default is used; for example, five spaces become 00120, while
				// any other length or service is passed through unchanged.
				if (Properties.SC_Z_MULTI_TRANSFER_XML_TRN.Equals(this.orderFileData.ServiceCd)
				  && ORD_REC_ID_FIXED.Equals(this.orderFileData.RecId)
				  && ORD_REC_LENGTH_DEFAULT.Equals(recLength))
				{
					recLength = ORD_REC_LENGTH_DEF_1;
				}

				// The request carries the fields captured by ExecService and the command
				// ResumeAfterConfirm; BusinessController.Exec selects the business by the order
				// file's service code, and the result is cast to ZenginBizResult.
				FileTranBizRequest bizRequest = new FileTranBizRequest(this.properties, this.configFileData, this.orderFileData,
				  this.tcb, recLength, this.parameters, this.centerCd, BizRequestCommand.ResumeAfterConfirm);

				// A continuable-error status sets isWaitingConfirmZ, which makes
				// DoAsyncTermination set ONLINE_4 and keep the session data instead of clearing
				// it.
				ZenginBizResult result = (ZenginBizResult)BusinessController.Exec(this.orderFileData.ServiceCd, bizRequest);
				// 2段階時の確認依頼応答待ち処理
				if (BusinessConstants.ST_ERROR_CONTINUABLE.Equals(result.StatusCd))
				{
					// 確認依頼応答待ちフラグを立てる
					this.isWaitingConfirmZ = true;
				}
				else if (BusinessConstants.ST_ABNORMAL_END.Equals(result.StatusCd)
				  || BusinessConstants.ST_USER_CANCEL.Equals(result.StatusCd))
				{
					//異常終了時か中断の場合はビジネスのキャンセル処理を行う
					//再送メッセージコードは"1"を設定する
					DoCancelBiz(properties, result.SessionId, "1", result.StatusCd);
				}

				// When the business layer saved a temporary result, a temporary-type file is
				// written at the order file's data path, with pain002 appended directly (no
				// separator) for the multi-transfer XML service. The flag is then cleared again.
				this.isReservation = result.IsTemporarySaved;

				string resultCd = result.ResultCd;
				string resultMsg = result.ResultMsg;

				if (this.isReservation)
				{
					//結果ファイル格納フォルダへの結果ファイル出力
					TemporaryFileInfo fileInfo = new TemporaryFileInfo();
					fileInfo.FileType = FileIOConstants.F_TYPE_TEMPORARY;
					fileInfo.FilePath = this.orderFileData.DataFileName;

					//一括の場合
					if (Properties.SC_Z_MULTI_TRANSFER_XML_TRN.Equals(this.orderFileData.ServiceCd))
					{
						//Xml結果
						fileInfo.FilePath += RSLT_MULTI_TRANSFER_XML_NAME;
					}

					ExternalIOManager.SaveToFile(fileInfo);
					this.isReservation = false;
				}

				//デフォルトの場合は通信制御ブロックの値で回復する
				if (Properties.RC_SUCCESS.Equals(resultCd))
				{
					// A success code from the business result is replaced by the TCB's own code
					// and message when the TCB already holds RC_A0000001; otherwise the success
					// code is kept and the message is dropped.
					if (Properties.RC_A0000001.Equals(tcb.ResultCd))
					{
						resultCd = tcb.ResultCd;
						resultMsg = tcb.ResultMessage;
					}
					else
					{
						resultMsg = null;
					}
				}

				//結果コードまたはクライアントが返却した結果コードと結果メッセージの設定
				SetResult(tcb, resultCd, resultMsg);
			}
			catch (Exception exception)
			{
				// Clearing the wait flag before handling makes DoAsyncTermination discard the
				// session data after a failure.
				this.isWaitingConfirmZ = false;
				HandleException(exception);
			}
		}

		/// <summary>
		/// 結果コードと結果メッセージを設定
		/// </summary>
		/// <param name="tcb">通信制御ブロック</param>
		/// <param name="resultCd">結果コード</param>
		/// <param name="resultMsg">結果メッセージ</param>
		private void SetResult(TcbData tcb, string resultCd, string resultMsg)
		{
			// statusCondition stays null for success and client-style codes, so only center codes
			// change the status condition. PATTERN_CLIENT_CODE accepts eight digits beginning with
			// 1, so 12345678 goes to ConvertClientResultCd and 23456789 does not match. resultCd
			// must not be null, because Regex.IsMatch throws ArgumentNullException on null input.
			string statusCondition = null;
			string errorCd = null;
			string exResultCd = null;
			//成功時もしくはクライアント返却値で回復する場合
			if (Properties.RC_SUCCESS.Equals(resultCd)
			  || Regex.IsMatch(resultCd, PATTERN_CLIENT_CODE))
			{
				//クライアント返却値を設定
				BlockDataUtilities.ConvertClientResultCd(resultCd, ref errorCd, ref exResultCd);
			}
			else
			{
				//変換が必要な場合
				BlockDataUtilities.ConvertCenterResultCd(resultCd, ref statusCondition, ref errorCd, ref exResultCd);
			}

			try
			{
				// The status fields and ResultCd/ResultMessage are written under one lock so a
				// reader holding the lock sees them together; Unlock in finally releases the lock
				// even if a setter throws.
				tcb.Lock();
				//ステータスのみ取得できるはずなのでLock中にセットする
				tcb.SetResultValuesWithoutLock(null,
				  statusCondition, errorCd, null, null, exResultCd);
				tcb.ResultCd = resultCd;
				tcb.ResultMessage = resultMsg;
			}
			finally
			{
				tcb.Unlock();
			}
		}

		/// <summary>
		/// 結果出力ファイル
		/// </summary>
		private void OutputResultFile()
		{
			// Any failure while building or saving the status file is routed to ExceptionHandler
			// instead of being thrown, though a FatalApplicationException from the handler still
			// escapes.
			try
			{
				//ステータス情報ファイル
				ZenginStatusFileData statusData = new ZenginStatusFileData(this.tcb.StatusAction,
				  this.tcb.StatusCondition, this.tcb.StatusError, this.tcb.RecordCount, this.tcb.TextCount,
				  this.tcb.ExceptionResultCd, this.tcb.ResultCd, this.tcb.ResultMessage);

				ZenginStatusFileInfo info = new ZenginStatusFileInfo();
				info.FileType = FileIOConstants.F_TYPE_STATUS_Z;
				// The status file is FILE_NAME_STATUS joined to the configured output folder with
				// the platform's directory separator.
				info.FilePath = this.configFileData.OutputFilePath + DIR_SEPARATOR + ClientApiConstants.FILE_NAME_STATUS;
				info.FileData = statusData;

				ExternalIOManager.SaveToFile(info);
			}
			catch (Exception exception)
			{
				ExceptionHandler.Exec(this.tcb, exception, ClientApiMethod.ConfirmZ);
			}
		}

		/// <summary>
		/// 通信制御ブロックの終了状態を設定する
		/// </summary>
		private void SetTcbEndStatusAction()
		{
			// The null check covers calls made before any TCB was created; only the action mode is
			// set to OPE_MODE_END, and every other field is passed as null.
			if (this.tcb != null)
			{
				this.tcb.SetResultValues(BlockDataConstants.OPE_MODE_END, null, null, null, null, null);
			}
		}

		/// <summary>
		/// 送信用ファイルを削除する。
		/// </summary>
		private void DeleteSendingFile()
		{
			try
			{
				// ExecServiceAsync puts this method at the front of asyncTermination, and
				// HandleException removes it when files are kept for a reservation, so they are
				// not deleted.
				TemporaryManager.DeleteFile();
			}
			catch (Exception)
			{
				//処理終了時のため、発生した例外は通知しない
			}
		}

		#region 非同期処理終了処理
		/// <summary>
		/// 正常終了時処理を行う
		/// </summary>
		protected override void DoAsyncTermination()
		{
			//通信制御ブロックの終了状態を設定する
			SetTcbEndStatusAction();
			//結果ファイルの出力
			OutputResultFile();

			// 確認依頼応答待ちフラグによる処理分岐
			if(isWaitingConfirmZ)
			{
				//状態確認ボタンを押下できるようにする
				this.onlineInfo.Next = Properties.ONLINE_4;
			}
			else
			{
				//プロパティの破棄
				this.properties.Internal.SessionId = null;
				// The end status is set before the status file is written, so the file already
				// shows the ended action. When no further confirm is awaited, the session ID,
				// business contexts, center code and order and config data are cleared after
				// OutputResultFile has read configFileData through the field.
				this.properties.Internal.CenterBusinessContext.Clear();
				this.properties.Internal.CenterCd = null;
				this.properties.Internal.OrderFileData = null;
				this.properties.Internal.ConfigFileData = null;
			}
			
			//デフォルトの処理
			base.DoAsyncTermination();
		}

		#endregion

		/// <summary>
		/// 例外処理を行う。
		/// </summary>
		/// <param name="exception">例外</param>
		private void HandleException(Exception exception)
		{
			//例外が発生した場合は、入力待ちでオンラインチェックを有効にする
			this.onlineInfo.Next = (int)OnlineFlags.Online1;

			// The list starts from the thrown exception. The loop walks the cause chain through
			// CauseException for BaseApplicationException and InnerException otherwise, and stops
			// at the first ThreadAbortException or at the end of the chain.
			ApplicationExceptionList exList = new ApplicationExceptionList(exception);
			try
			{
				//処理可能で中断方法の取得
				#region 中断方法の取得
				Exception exInnerException = exception;
				while (exInnerException != null)
				{
					// A thread abort anywhere in the chain is cancelled with ResetAbort, and the
					// list's current entry is replaced by a ThreadAbortedException that wraps the
					// outer exception.
					if (exInnerException is System.Threading.ThreadAbortException)
					{
						//EBClient側で中断を変換した場合も、ThreadAbortedExceptionで通知する。
						System.Threading.Thread.ResetAbort();
						exList.Remove(exList.Current);
						exList.Add(new ThreadAbortedException(exception));
						break;
					}
					BaseApplicationException baseApplicationException = exInnerException as BaseApplicationException;
					if (baseApplicationException != null)
					{
						//自身で発生した場合は、CauseExceptionから取得する。
						exInnerException = baseApplicationException.CauseException;
					}
					else
					{
						//独自の例外の場合は、InnerExceptionから取得する。
						exInnerException = exInnerException.InnerException;
					}
				}
				//セッションの初期化
				//中継系で予約処理をサポートしているか
				BusinessContext businessContext = properties.Internal.CenterBusinessContext[exList.Current.SessionId];
				// A reservation is assumed when the business context for the failing session was
				// saved temporarily, or when the current exception carries
				// ExternalFileSaveException's code; a null context is checked before use.
				if ((businessContext != null && businessContext.IsTemporarySaved)
				  || (ExternalFileSaveException.EXCEPTION_CD.Equals(exList.Current.ExceptionCd)))
				{
					//処理中断で予約の場合
					isReservation = true;
				}
				//ビジネスのキャンセル処理を行い
				//業務セッション、プロパティ、シーケンス制御をこのメソッド内で初期化する
				DoCancelBizOnException(properties, exList.Current.SessionId, ref exList);
				#endregion

				//予約処理
				//クライアント側の情報保存をエラー処理前に行う
				if (isReservation)
				{
					// DeleteSendingFile is removed from asyncTermination before SaveToHoldingFile,
					// so the files held for the reservation survive termination. A save failure is
					// added to the list rather than thrown, and ONLINE_9 is set either way.
					try
					{
						//TEMPフォルダ消去ファイルへの登録解除
						asyncTermination -= DeleteSendingFile;
						//入金予約
						TemporaryManager.SaveToHoldingFile();
					}
					catch (Exception ex)
					{
						exList.Add(ex);
					}

					onlineInfo.Next = Properties.ONLINE_9;
				}
			}
			catch (Exception ex)
			{
				// Any failure during this handling is appended to the list, and the finally block
				// always passes the whole list to ExceptionHandler, which applies the list's
				// current entry to the TCB.
				exList.Add(ex);
			}
			finally
			{
				//全銀簡単接続向けに例外を変換し、通信制御ブロック、ApplicationExceptionハンドリングを行う
				ExceptionHandler.Exec(this.tcb, exList, ClientApiMethod.ConfirmZ);
			}
		}

		/// <summary>
		/// その他の例外のハンドリングを行う。
		/// </summary>
		/// <param name="ex">その他の例外</param>
		protected override void HandleOtherException(Exception ex)
		{
			// Logs the exception, then forces the TCB into the ended state under its lock. The TCB
			// gets an error status derived from its current status condition, the "others" error
			// and extended codes, RC_FATAL and no message.
			LoggingService.ErrorLog(ex);

			//通信制御ブロックのステータスを設定する
			if (this.tcb != null)
			{
				try
				{
					this.tcb.Lock();
					string statusCondition = BlockDataUtilities.ConvertToErrorStatusCondition(this.tcb.StatusCondition);
					this.tcb.SetResultValuesWithoutLock(BlockDataConstants.OPE_MODE_END, statusCondition,
					  BlockDataConstants.ERR_CD_OTHERS, null, null, BlockDataConstants.EXR_CD_OTHERS);

					this.tcb.ResultCd = Properties.RC_FATAL;
					this.tcb.ResultMessage = null;
				}
				finally
				{
					//安全にアンロック
					this.tcb.Unlock();
				}
			}
		}
	}
}
