/*
 * Runs the GetServiceList client API, which writes the bank's service list to the file named by
 * the first argument. ExecService checks the client version, takes the method mutexes, resets the
 * external properties and starts ExecServiceAsync. It returns null in every case and reports
 * results through SetResult on the properties rather than a GrB. ExecServiceAsync checks the
 * properties and parameters and may cancel the previous session. It runs the DL01 download
 * business when the bank data was not checked today, then writes the service file and copies the
 * bank details into the properties.
 */
using System;
using Garvavan.Evvero.EBConnect.Business;
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Control.Download;
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
	/// <summary>
	/// EBCON_GetServiceList の処理を行います。
	/// </summary>
	internal class GetServiceList : BaseClientApi
	{
		/// <summary>パラメータ位置：データ受取ファイル名</summary>
		public const int PARAM_IDX_FILEPATH = 0;

		/// <summary>パラメータ名称：データ受取ファイル名</summary>
		private const string PARAM_NAME_FILEPATH = "データ受取ファイル名";

		/// <summary>パラメータチェック</summary>
		private GetServiceListParamChecker paramChecker;

		/// <summary>プロパティチェック</summary>
		private GetServiceListPropChecker propChecker;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="properties">プロパティ</param>
		public GetServiceList(Common.Properties properties)
			: base(properties)
		{
			// クラス内で使用する変数の初期化
			this.paramChecker = new GetServiceListParamChecker(new string[] { PARAM_NAME_FILEPATH });
			this.propChecker = new GetServiceListPropChecker();
			this.methodPermission = new MethodPermission(ClientApiMethod.GetServiceList);
			this.onlineInfo = new OnlineInfo();
		}

		#region 各APIサービスの処理で参照/更新するメソッド

		/// <summary>
		/// APIサービス固有の処理を行う。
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
			try
			{
				// パラメータ数チェック
				Parameters wkParameters = new Parameters(methodParameters);
				// プロパティチェック
				string causeMessage;
				// The client version is checked before the mutexes are taken, so this failure
				// leaves no handles held.
				if (!this.propChecker.IsClientVersionNotNull(this.properties.External.ClientVersion, out causeMessage))
				{
					this.SetResult(this.properties, causeMessage, null);
					return null;
				}

				// 二重起動防止チェック
				if (this.methodPermission.EntryPermission() != MethodPermissionResults.Accept)
				{
					this.SetResult(this.properties, "14000002", null);
					return null;
				}

				// 結果採集デリゲートに採集処理メソッドを登録
				this.syncTermination = new MethodTerminationDlg(this.DoSyncTermination);

				// DoSyncTermination enters the delegate only after EntryPermission accepts, so it
				// is registered for the Online failure below but not for the refusals above.
				if (!this.propChecker.IsValidOnline(
					this.properties.External.Online,
					OnlineFlags.Online1 | OnlineFlags.Online8,
					out causeMessage))
				{
					this.SetResult(this.properties, causeMessage, null);
					return null;
				}

				// APIワーク領域初期化
				this.onlineInfo.Next = 1;
				// Besides the fields GetResultZ resets, this API also clears FileDLStatus.
				this.properties.External.Online = 2;
				this.properties.External.ResultCd = "00000000";
				this.properties.External.ResultMessage = null;
				this.properties.External.ReceivedRecord = 0;
				this.properties.External.EndingMessage = null;
				this.properties.External.EndingReasonCd = "   ";
				this.properties.External.FileDLStatus = 0;
				this.properties.External.Guidance1 = null;
				this.properties.External.Guidance2 = null;
				this.properties.External.AccountChange = null;
				this.properties.External.ToAccountChange = null;
				this.properties.External.TransactionDate = null;
				this.properties.External.PRMessage = null;
				this.properties.External.TrAuth2dCode = null;

				// 手形センターとのメッセージ交換前処理を非同期実行
				this.parameters = wkParameters;
				// parameters must be stored before PrepareExecAsync, because ExecServiceAsync
				// reads them, including the output path at PARAM_IDX_FILEPATH.
				this.PrepareExecAsync();

				// Cleared after the async start, so the registration above only covers the early
				// return for the Online check.
				this.syncTermination = null;
			}
			catch (Exception ex)
			{
				ExceptionHandler.Exec(this.properties, ex, ClientApiMethod.GetServiceList);
			}

			// Always null; the caller reads the outcome from the properties.
			return null;
		}

		/// <summary>
		/// APIサービス固有の処理。
		/// </summary>
		protected override void ExecServiceAsync()
		{
			try
			{
				// プロパティチェック
				string causeMessage;
				if (!this.propChecker.Check(this.properties, out causeMessage))
				{
					this.SetResult(this.properties, causeMessage, null);
					return;
				}

				// パラメータチェック
				string retCd;
				string param;
				// Properties are checked before parameters, and a parameter failure passes the
				// checker's second output as the result message.
				if (!this.paramChecker.Check(this.parameters, out retCd, out param))
				{
					this.SetResult(this.properties, retCd, param);
					return;
				}
				// クライアント証明書情報取得 + 前回取引の発行端末コードチェック
				if (this.propChecker.IsValidLastReqTeleCd(this.properties))
				{
					// The client certificate for ContentCd is only fetched when the
					// previous-request terminal check passes, and MustChangeSession decides from
					// it whether the old session is auto-cancelled.
					BindClientCertData cert = ClientCertManager.GetCert(this.properties.External.ContentCd);

					// 前回取引の発行端末コードチェック
					if (this.propChecker.MustChangeSession(this.properties, cert))
					{
						// 自動取消
						this.DoCancelBiz(this.properties, this.properties.Internal.SessionId, "1", "TacitUserCancel");
						this.properties.Internal.CenterBusinessContext.Clear();
					}
				}

				// 取引日付チェック
				DateTime checkDate = BankInfoManager.GetLastCheckDate(
					this.properties.External.BankCd,
					this.properties.External.ContentCd);

				// DL01 runs only when IsValidLastReqTeleCd is false and the last check date is not
				// today; e.g. a last check yesterday runs DL01, while one earlier today goes
				// straight to reading the bank files.
				if (!this.propChecker.IsValidLastReqTeleCd(this.properties) &&
					checkDate.Date != DateTime.Today)
				{
					// 業務コントローラを呼び出し、指定した業務クラスを作成させる
					DownloadBizRequest request = new DownloadBizRequest(this.properties);
					DownloadBizResult result
						= (DownloadBizResult)BusinessController.Exec("DL01", request);

					// DownloadNotRequired cancels the session opened by DL01, using that status as
					// the reason, and the run still continues when the result code is 00000000.
					if ("DownloadNotRequired".Equals(result.StatusCd))
					{
						// 取消
						this.DoCancelBiz(
							this.properties,
							result.SessionId,
							"1",
							result.StatusCd);
					}

					// Result情報チェック
					if (!"00000000".Equals(result.ResultCd))
					{
						// Any non-success code from DL01 ends the run with that code and message.
						this.SetResult(this.properties, result.ResultCd, result.ResultMsg);
						return;
					}
				}

				// 銀行情報ファイルデータを取得
				BankInfoFileData bif = BankInfoManager.GetFileData(
					this.properties.External.BankCd,
					this.properties.External.ContentCd);

				// サービス情報ファイルデータを取得
				ServiceFileData sf = BankInfoManager.GetServiceFileData(
					this.properties.External.BankCd,
					this.properties.External.ContentCd);

				// サービス情報ファイル出力
				ExternalIOManager.SaveToFile(new ServiceFileInfo
				{
					FileType = "01020006",
					FilePath = this.parameters[PARAM_IDX_FILEPATH],
					FileData = sf,
					Delimiter = this.properties.External.ItemDelimitter,
					DoubleQuotRequired = this.properties.External.DoubleQuotation,
					ItemNameRequired = this.properties.External.ItemTitle,
					ItemAttributeRequired = this.properties.External.ItemAttribute,
					ItemLengthRequired = this.properties.External.ItemLength
				});

				// 正常
				this.SetResult(this.properties, "00000000", null);

				// 銀行情報を控える
				BankDetailRecord bdr = bif.BankInfoRecord.DetailRecord;
				// After the service file is written, the bank name and service name come from the
				// bank info detail record, and both user types go through ConvertNoType.
				this.properties.External.BankName = bdr.BankName;
				this.properties.External.BankServiceName = bdr.ServiceName;
				this.properties.External.NoType = PropertyUtilities.ConvertNoType(bdr.UserType);
				this.properties.External.MultiTransferNoType = PropertyUtilities.ConvertNoType(bdr.UserTypeMultiTransfer);
			}
			catch (BaseApplicationException ex)
			{
				// For application exceptions, the session id from the exception list is used to
				// cancel the centre business before reporting; other exceptions are reported
				// without a cancel.
				ApplicationExceptionList exList = new ApplicationExceptionList(ex);
				// 発生した例外別に処理を分ける
				this.DoCancelBizOnException(this.properties, exList.Current.SessionId, ref exList);

				ExceptionHandler.Exec(this.properties, exList, ClientApiMethod.GetServiceList);
			}
			catch (Exception ex)
			{
				ExceptionHandler.Exec(this.properties, ex, ClientApiMethod.GetServiceList);
			}
		}

		/// <summary>
		/// 関連（通信）処理を、非同期に終了します。
		/// </summary>
		protected override void DoAsyncTermination()
		{
			// 手形センターとの業務コンテキストをクリアする
			this.properties.Internal.CenterBusinessContext.Clear();

			// 非同期終了時の共通処理
			base.DoAsyncTermination();
		}

		#endregion
	}
}
