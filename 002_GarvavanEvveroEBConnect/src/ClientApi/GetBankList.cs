/*
 * Handles the bank-list request in two phases built on BaseClientApi. ExecService runs first: it
 * checks the client version, asks MethodPermission for entry and checks the online flags. It then
 * moves the online state on, resets the output properties, stores the parameters and calls
 * PrepareExecAsync. ExecServiceAsync validates properties and parameters and may cancel the prior
 * session. It runs the DL02 exchange only when AvailableBankInfoManager's last check date is not
 * today, then writes the stored bank list to the path in parameter 0. Outcomes reach the caller
 * only through SetResult or ExceptionHandler, and DoAsyncTermination clears the shared
 * CenterBusinessContext before the base termination runs.
 */
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Control.Download;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Utilities;
using System;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
	/// <summary>
	/// 全銀協参照方式_金融機関一覧取得要求(指定ディレクトリ)
	/// </summary>
	/// <remarks>
	/// この情報要求以外のトランザクションがアイドル状態にないためメソッドの実行を拒否されたとき、EntryPermission()はEntryDenied(-1)を返します。
	/// </remarks>
	class GetBankList : BaseClientApi
	{
		/// <summary>処理対象ファイルパスのパラメータインデックス</summary>
		public const int PARAM_IDX_FILEPATH = 0;
		/// <summary>処理対象ファイルパスのパラメータ名</summary>
		private const string PARAM_NAME_FILEPATH = "データ受取ファイル名";

		/// <summary>メソッドパラメータのチェッカー</summary>
		private GetBankListParamChecker paramChecker;
		/// <summary>プロパティのチェッカー</summary>
		private GetBankListPropChecker propChecker;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="properties">プロパティ</param>
		public GetBankList(Properties properties)
			: base(properties)
		{
			// The checker gets exactly one parameter name, which lines up with PARAM_IDX_FILEPATH
			// 0; the asynchronous phase later reads the output path from parameters[0].
			this.paramChecker = new GetBankListParamChecker(new string[] { 
				PARAM_NAME_FILEPATH
			});
			// Add Check 2013/03/18 Start
			this.propChecker = new GetBankListPropChecker();
			// Add Check 2013/03/18 End
			this.methodPermission = new MethodPermission(ClientApiMethod.GetBankList);
			// onlineInfo must exist here because ExecService assigns its Next value before the
			// asynchronous phase starts.
			this.onlineInfo = new OnlineInfo();
		}

		/// <summary>
		/// サービスの実行
		/// </summary>
		/// <param name="methodParameters">メソッドパラメータ</param>
		/// <returns>HTCサービスの戻り値</returns>
		protected override Object ExecService(Object[] methodParameters)
		{
			// Any exception in this synchronous phase goes to ExceptionHandler, and the method
			// still returns null, since results travel only through the properties.
			try {
				// パラメータをオブジェクト化
				Parameters parameters = new Parameters(methodParameters);

				// プロパティのチェック
				String messageId;
				// Only the client version is checked at this point, before MethodPermission is
				// consulted, so a missing version ends the call without ever reaching
				// EntryPermission.
				if (!this.propChecker.IsClientVersionNotNull(
						this.properties.External.ClientVersion,
						out messageId)) {
					this.SetResult(this.properties, messageId, null);
					return null;
				}

				// 実行可否の確認(拒否なら終了)
				if (!(this.methodPermission.EntryPermission()
						== MethodPermissionResults.Accept)) {
					// Any result other than Accept ends the call with result code 14000002, for
					// example EntryDenied (-1).
					this.SetResult(this.properties, "14000002", null);
					return null;
				}

				// メソッド終了処理委譲メソッドを指定
				this.syncTermination = new MethodTerminationDlg(this.DoSyncTermination);

				// オンライン状態のチェック
				String strParam;
				// The current online value must satisfy the combined mask Online1 | Online8;
				// otherwise the checker's message id becomes the result. syncTermination is
				// already assigned when this early return happens.
				bool res = this.propChecker.IsValidOnline(this.properties.External.Online,
						OnlineFlags.Online1 | OnlineFlags.Online8,
						out strParam);
				if (!res) {
					this.SetResult(this.properties, strParam, null);
					return null;
				}

				// オンラインに設定
				this.onlineInfo.Next = (int)OnlineFlags.Online1;
				// The states move on only after the online check passes: External.Online becomes
				// Online2, and onlineInfo.Next holds Online1.
				this.properties.External.Online = (int)OnlineFlags.Online2;

				// 準備処理実行前にHTCプロパティを初期化
				this.properties.External.ResultCd = "00000000";
				// Together with ResultCd set to 00000000 above, every output field the
				// asynchronous phase may fill is reset, so no value from an earlier request
				// survives; EndingReasonCd starts as three spaces rather than null.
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

				// 準備処理実行
				this.parameters = parameters;
				// parameters must be stored in the field before this call, because
				// ExecServiceAsync reads this.parameters, not the local.
				this.PrepareExecAsync();

				// メソッド終了処理委譲メソッドをクリア
				this.syncTermination = null;
			}
			catch (Exception e) {
				// 例外の場合ハンドラで終了処理を行い戻り値を返す
				ExceptionHandler.Exec(this.properties, e, ClientApiMethod.GetBankList);
			}

			// NULLを返却
			return null;
		}

		/// <summary>
		/// 非同期サービスの実行
		/// </summary>
		protected override void ExecServiceAsync()
		{
			try {
				// プロパティのチェック
				String messageId;
				// The full property check happens only here in the asynchronous phase; the
				// synchronous phase checked just the client version and online flags.
				if (!this.propChecker.Check(properties, out messageId)) {
					this.SetResult(this.properties, messageId, null);
					return;
				}

				// パラメータのチェック
				String messageId2;
				String messageArgument;
				// The parameter checker yields both a message id and an argument, and both are
				// passed on to SetResult.
				if (!this.paramChecker.Check(this.parameters, out messageId2, out messageArgument)) {
					this.SetResult(properties, messageId2, messageArgument);
					return;
				}
				// Add Check 2013/03/18 Start
				// セッション中断
				if (this.propChecker.IsValidLastReqTeleCd(this.properties)) {
					// When IsValidLastReqTeleCd holds, the session in Internal.SessionId is
					// cancelled with ST_TACIT_USER_CANCEL, and the shared context is cleared
					// before any new exchange starts.
					this.DoCancelBiz(this.properties,
							this.properties.Internal.SessionId,
							"1",
							Business.BusinessConstants.ST_TACIT_USER_CANCEL);

					// DB上の彼我の処理対象コンテキストをクリア
					this.properties.Internal.CenterBusinessContext.Clear();
				}
				// Add Check 2013/03/18 End

				// 金融機関一覧の電文送受信要否を判定
				DateTime strLastCheckDate = AvailableBankInfoManager.GetLastCheckDate(this.properties.External.ContentCd);
				// Only the date parts are compared. A check recorded earlier today skips DL02,
				// while one recorded at 23:59 yesterday triggers it.
				if (strLastCheckDate.Date != DateTime.Today) {
					// 電文送受信要求
					DownloadBizRequest bizRequest = new DownloadBizRequest(this.properties);
					DownloadBizResult bizResult = (DownloadBizResult)BusinessController.Exec("DL02", bizRequest);
					// セッション情報更新処理メソッド(取引中止入出力業務用)
					if (Business.BusinessConstants.ST_DOWNLOAD_NOT_REQUIRED.Equals(bizResult.StatusCd)) {
						// A DL02 result whose status is ST_DOWNLOAD_NOT_REQUIRED still has its
						// session cancelled, using that status code.
						this.DoCancelBiz(properties,
								bizResult.SessionId,
								"1",
								bizResult.StatusCd);
					}
					// 戻り値の判定
					if (!"00000000".Equals(bizResult.ResultCd)) {
						// A ResultCd other than 00000000 ends the method with the download's own
						// code and message, so no file is written.
						this.SetResult(properties, bizResult.ResultCd, bizResult.ResultMsg);
						return;
					}
				}

				// ファイル出力
				// 金融機関一覧の取得
				AvailableBankFileData fileData = AvailableBankInfoManager.GetFileData(this.properties.External.ContentCd);
				// ファイル出力情報を作成
				AvailableBankFileInfo fileInfo = new AvailableBankFileInfo() {
					FileType = "01010001",
					FilePath = this.parameters[0],
					FileData = fileData,
					Delimiter = this.properties.External.ItemDelimitter,
					DoubleQuotRequired = this.properties.External.DoubleQuotation,
					ItemNameRequired = this.properties.External.ItemTitle,
					ItemAttributeRequired = this.properties.External.ItemAttribute,
					ItemLengthRequired = this.properties.External.ItemLength
				};
				// ファイル出力
				ExternalIOManager.SaveToFile(fileInfo);

				// 結果
				this.SetResult(properties, "00000000", null);
			}
			catch (BaseApplicationException be) {
				// Application exceptions are wrapped in a list so DoCancelBizOnException can
				// cancel the current exception's session and update the list by reference before
				// the handler reports it.
				ApplicationExceptionList exceptionList = new ApplicationExceptionList(be);
				this.DoCancelBizOnException(this.properties, exceptionList.Current.SessionId, ref exceptionList);
				// 例外の場合ハンドラで処理
				ExceptionHandler.Exec(this.properties, exceptionList, ClientApiMethod.GetBankList);
			}
			catch (Exception e) {
				// 例外の場合ハンドラで処理
				ExceptionHandler.Exec(this.properties, e, ClientApiMethod.GetBankList);
			}
		}

		/// <summary>
		/// サービス非同期実行の終了処理
		/// </summary>
		protected override void DoAsyncTermination()
		{
			// DB上の彼我の処理対象コンテキストをクリア
			this.properties.Internal.CenterBusinessContext.Clear();

			// ベース側終了処理呼び出し(チェックポイント確保失敗時にセッション情報更新を行うため、基底クラスの方を後に実行する)
			base.DoAsyncTermination();
		}
	}
}
