/*
 * Handles the menu-info request in two phases on BaseClientApi. ExecService checks the client
 * version, entry permission and online flags, moves the online state on, sets a success result,
 * resets the outputs and passes the parameters to PrepareExecAsync. ExecServiceAsync validates the
 * request, may cancel a prior session and runs the DL01 exchange on every call, with no date test.
 * It writes service data to parameter 0 only when that parameter is a string. It then copies the
 * exchange's optional data and the bank's names and number types into the properties.
 */
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Control.Download;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Utilities;
using System;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
	/// <summary>
	/// ダウンロードファイル取得(指定ディレクトリ)
	/// </summary>
	/// <remarks>
	/// この情報要求以外のトランザクションがアイドル状態にないためメソッドの実行を拒否されたとき、EntryPermission()はEntryDenied(-1)を返します。
	/// </remarks>
	internal class GetMenuInfo : BaseClientApi
	{
		/// <summary>処理対象ファイルパスのパラメータインデックス</summary>
		public const int PARAM_IDX_FILEPATH = 0;

		/// <summary>処理対象ファイルパスのパラメータ名</summary>
		private const string PARAM_NAME_FILEPATH = "データ受取ファイル名";

		/// <summary>メソッドパラメータのチェッカー</summary>
		private GetMenuInfoParamChecker paramChecker;

		/// <summary>プロパティのチェッカー</summary>
		private GetMenuInfoPropChecker propChecker;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="properties">プロパティ</param>
		public GetMenuInfo(Properties properties)
			: base(properties)
		{
			// One parameter name is registered, matching PARAM_IDX_FILEPATH 0, which is read later
			// as the output path.
			this.paramChecker = new GetMenuInfoParamChecker(new string[] { 
				PARAM_NAME_FILEPATH
			});
			// Add Check 2013/03/18 Start
			this.propChecker = new GetMenuInfoPropChecker();
			// Add Check 2013/03/18 End
			this.methodPermission = new MethodPermission(ClientApiMethod.GetMenuInfo);
			// onlineInfo is required because its Next value is set before the asynchronous phase.
			this.onlineInfo = new OnlineInfo();
		}

		/// <summary>
		/// サービスの実行
		/// </summary>
		/// <param name="methodParameters">メソッドパラメータ</param>
		/// <returns>HTCサービスの戻り値</returns>
		protected override Object ExecService(Object[] methodParameters)
		{
			// Exceptions here go to ExceptionHandler, and the method returns null either way.
			try {
				// パラメータをオブジェクト化
				Parameters parameters = new Parameters(methodParameters);

				// プロパティのチェック
				String messageId;
				if (!this.propChecker.IsClientVersionNotNull(
						this.properties.External.ClientVersion,
						out messageId)) {
					this.SetResult(this.properties, messageId, null);
					return null;
				}

				// 実行可否の確認(拒否なら終了)
				if (!(this.methodPermission.EntryPermission()
						== MethodPermissionResults.Accept)) {
					// Any permission result other than Accept ends the call with 14000002.
					this.SetResult(this.properties, "14000002", null);
					return null;
				}

				// メソッド終了処理委譲メソッドを指定
				this.syncTermination = new MethodTerminationDlg(this.DoSyncTermination);

				// オンライン状態のチェック
				String strParam;
				// The online value must fit Online1 | Online8, or the checker's message id becomes
				// the result.
				bool res = this.propChecker.IsValidOnline(this.properties.External.Online,
						OnlineFlags.Online1 | OnlineFlags.Online8,
						out strParam);
				if (!res) {
					this.SetResult(this.properties, strParam, null);
					return null;
				}

				// オンラインに設定
				this.onlineInfo.Next = (int)OnlineFlags.Online1;
				// External.Online becomes Online2 and onlineInfo.Next holds Online1, only after
				// the checks pass.
				this.properties.External.Online = (int)OnlineFlags.Online2;

				// 準備処理実行前にHTCプロパティを初期化
				this.SetResult(this.properties, "00000000", null);
				// ResultCd and ResultMessage are not assigned directly here. Instead SetResult is
				// called with 00000000 and a null argument, and the remaining output fields are
				// then cleared.
				this.properties.External.ReceivedRecord = 0;
				this.properties.External.EndingMessage = null;
				this.properties.External.EndingReasonCd = "   ";
				this.properties.External.FileDLStatus = 0; // 対象ファイルなし
				// 振替結果日付は初期化
				this.properties.External.TransactionDate = null;
				// ガイダンス情報初期化
				this.properties.External.Guidance1 = null;
				this.properties.External.Guidance2 = null;
				// 口座変更案内情報初期化
				this.properties.External.AccountChange = null;
				this.properties.External.ToAccountChange = null;
				// DPLUSで使用するパラメータをクリアします
				this.properties.External.PRMessage = null;
				this.properties.External.TrAuth2dCode = null;

				// 準備処理実行
				this.parameters = parameters;
				// this.parameters must be set before this call, since the asynchronous phase reads
				// the field.
				this.PrepareExecAsync();
				// メソッド終了処理委譲メソッドをクリア
				this.syncTermination = null;
			}
			catch (Exception e) {
				// 例外の場合ハンドラで終了処理を行い戻り値を返す
				ExceptionHandler.Exec(this.properties, e, ClientApiMethod.GetMenuInfo);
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
				// The full property check takes place only in the asynchronous phase.
				bool res = this.propChecker.Check(properties, out messageId);
				if (!res) {
					this.SetResult(this.properties, messageId, null);
					return;
				}

				// パラメータのチェック
				String messageId2;
				String messageArgument;
				// Both the message id and the argument from the parameter checker reach SetResult.
				if (!this.paramChecker.Check(this.parameters, out messageId2, out messageArgument)) {
					this.SetResult(properties, messageId2, messageArgument);
					return;
				}
				// Add Check 2013/03/18 Start
				// セッション中断
				if (this.propChecker.IsValidLastReqTeleCd(this.properties)) {
					// When the last request code is valid, the current session is cancelled with
					// ST_TACIT_USER_CANCEL and the shared context is cleared before the exchange.
					this.DoCancelBiz(this.properties,
						this.properties.Internal.SessionId,
						"1",
						Business.BusinessConstants.ST_TACIT_USER_CANCEL);

					// DB上の彼我の処理対象コンテキストをクリア
					this.properties.Internal.CenterBusinessContext.Clear();
				}
				// Add Check 2013/03/18 End
				// 電文送受信要求
				DownloadBizRequest bizRequest = new DownloadBizRequest(this.properties);
				// Unlike GetBankList and GetInputItemList, DL01 runs on every call here; there is
				// no last-check-date test.
				DownloadBizResult bizResult = (DownloadBizResult)BusinessController.Exec("DL01", bizRequest);
				// セッション情報更新処理メソッド(取引中止入出力業務用)
				if (Business.BusinessConstants.ST_DOWNLOAD_NOT_REQUIRED.Equals(bizResult.StatusCd)) {
					// A status of ST_DOWNLOAD_NOT_REQUIRED still cancels the exchange's session,
					// using that status.
					this.DoCancelBiz(properties,
						bizResult.SessionId,
						"1",
						bizResult.StatusCd);
				}
				// 戻り値の判定
				if (!"00000000".Equals(bizResult.ResultCd)) {
					// A ResultCd other than 00000000 ends the method with the exchange's code and
					// message, so no file is written and no bank fields are set.
					this.SetResult(properties, bizResult.ResultCd, bizResult.ResultMsg);
					return;
				}

				// ファイル出力
				// 金融機関情報の取得
				BankInfoFileData bankInfo = BankInfoManager.GetFileData(
						this.properties.External.BankCd,
						this.properties.External.ContentCd);
				// parameters here is the stored field. The as-cast gives null for a null or
				// non-string value; the file step is then skipped and the method still goes on to
				// report success.
				String param0 = parameters[0] as String;
				if (param0 != null) {
					// The service data is looked up with the same bank and content codes as the
					// bank info read above.
					ServiceFileData fileData = BankInfoManager.GetServiceFileData(
							this.properties.External.BankCd,
							this.properties.External.ContentCd);
					// ファイル出力情報を作成
					ServiceFileInfo fileInfo = new ServiceFileInfo() {
						FileType = "01020006",
						FilePath = param0,
						FileData = fileData,
						Delimiter = this.properties.External.ItemDelimitter,
						DoubleQuotRequired = this.properties.External.DoubleQuotation,
						ItemNameRequired = this.properties.External.ItemTitle,
						ItemAttributeRequired = this.properties.External.ItemAttribute,
						ItemLengthRequired = this.properties.External.ItemLength
					};
					// ファイル出力
					ExternalIOManager.SaveToFile(fileInfo);
				}

				// オプショナルデータをPRメッセージにセット
				this.properties.External.PRMessage = bizResult.OptionalData;
				// 成功HTCプロパティセット(戻り値)
				this.SetResult(this.properties, "00000000", null);
				// 金融機関名取得
				BankDetailRecord bankInfoDetail = bankInfo.BankInfoRecord.DetailRecord;
				//2012 V4.0 対応 Modify Start
				// HTCプロパティ設定
				this.properties.External.BankName = bankInfoDetail.BankName;
				// These fields come from bankInfo, which was read before the optional file write,
				// and are set only after the success result.
				this.properties.External.BankServiceName = bankInfoDetail.ServiceName;
				// Both user types go through ConvertNoType before being stored as number types.
				this.properties.External.NoType = PropertyUtilities.ConvertNoType(bankInfoDetail.UserType);
				this.properties.External.MultiTransferNoType = PropertyUtilities.ConvertNoType(bankInfoDetail.UserTypeMultiTransfer);
				//2012 V4.0 対応 Modify End
			}
			catch (BaseApplicationException be) {
				// The current exception's session is cancelled, and the list may be updated by
				// reference before it is handed to the handler.
				ApplicationExceptionList exceptionList = new ApplicationExceptionList(be);
				// セッション中止
				this.DoCancelBizOnException(this.properties, exceptionList.Current.SessionId, ref exceptionList);
				// 例外の場合ハンドラで処理
				ExceptionHandler.Exec(this.properties, exceptionList, ClientApiMethod.GetMenuInfo);
			}
			catch (Exception e) {
				// 例外の場合ハンドラで処理
				ExceptionHandler.Exec(this.properties, e, ClientApiMethod.GetMenuInfo);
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
