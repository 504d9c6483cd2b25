/*
 * Handles the input-item request in two phases on BaseClientApi. ExecService checks the client
 * version, entry permission and online flags, moves the online state on, resets the outputs and
 * hands the stored parameters to PrepareExecAsync. ExecServiceAsync validates the request and
 * cancels the prior session only when the client certificate calls for it. It runs DL01 only when
 * no last request code applies and the bank's last check date is not today. It then looks up the
 * input items for the service, bank and content codes and writes them to parameter 0. On success
 * it also copies bank names and number types into the properties.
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
	/// 入力項目取得(指定ディレクトリ)
	/// </summary>
	/// <remarks>
	/// この情報要求以外のトランザクションがアイドル状態にないためメソッドの実行を拒否されたとき、EntryPermission()はEntryDenied(-1)を返します。
	/// </remarks>
	class GetInputItemList : BaseClientApi
	{

		/// <summary>処理対象ファイルパスのパラメータインデックス</summary>
		public const int PARAM_IDX_FILEPATH = 0;

		/// <summary>処理対象ファイルパスのパラメータ名</summary>
		private const string PARAM_NAME_FILEPATH = "データ受取ファイル名";

		/// <summary>メソッドパラメータのチェッカー</summary>
		private GetInputItemListParamChecker paramChecker;

		/// <summary>プロパティのチェッカー</summary>
		private GetInputItemListPropChecker propChecker;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="properties">プロパティ</param>
		public GetInputItemList(Properties properties)
			: base(properties)
		{
			// The single registered name matches PARAM_IDX_FILEPATH 0, the index the asynchronous
			// phase reads the output path from.
			this.paramChecker = new GetInputItemListParamChecker(new string[] { 
				PARAM_NAME_FILEPATH
			});
			// Add Check 2013/03/18 Start
			this.propChecker = new GetInputItemListPropChecker();
			// Add Check 2013/03/18 End
			this.methodPermission = new MethodPermission(ClientApiMethod.GetInputItemList);
			// onlineInfo is needed because ExecService sets its Next value before the asynchronous
			// phase.
			this.onlineInfo = new OnlineInfo();
		}

		/// <summary>
		/// サービスの実行
		/// </summary>
		/// <param name="methodParameters">メソッドパラメータ</param>
		/// <returns>HTCサービスの戻り値</returns>
		protected override Object ExecService(Object[] methodParameters)
		{
			// Exceptions in the synchronous phase go to ExceptionHandler; null is returned on
			// every path.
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
					// Any permission result other than Accept, such as EntryDenied (-1), ends the
					// call with 14000002.
					this.SetResult(this.properties, "14000002", null);
					return null;
				}

				// メソッド終了処理委譲メソッドを指定
				this.syncTermination = new MethodTerminationDlg(this.DoSyncTermination);

				// オンライン状態のチェック
				String strParam;
				// The online value must fit the mask Online1 | Online8, or the checker's message
				// id is reported.
				bool res = this.propChecker.IsValidOnline(this.properties.External.Online,
						OnlineFlags.Online1 | OnlineFlags.Online8,
						out strParam);
				if (!res) {
					this.SetResult(this.properties, strParam, null);
					return null;
				}

				// オンラインに設定
				this.onlineInfo.Next = (int)OnlineFlags.Online1;
				// The online states are changed only after every synchronous check has passed:
				// External.Online becomes Online2 and onlineInfo.Next holds Online1.
				this.properties.External.Online = (int)OnlineFlags.Online2;

				// 準備処理実行前にHTCプロパティを初期化
				this.properties.External.ResultCd = "00000000";
				// With ResultCd set to 00000000 above, the output fields are cleared so the
				// asynchronous phase starts from known values. BankName and the number-type fields
				// are not reset here.
				this.properties.External.ResultMessage = null;
				this.properties.External.ReceivedRecord = 0;
				this.properties.External.EndingMessage = null;
				this.properties.External.EndingReasonCd = "   ";
				this.properties.External.FileDLStatus = 0; // 対象ファイルなし
				// ガイダンス情報初期化
				this.properties.External.Guidance1 = null;
				this.properties.External.Guidance2 = null;
				// 口座変更案内情報初期化
				this.properties.External.AccountChange = null;
				this.properties.External.ToAccountChange = null;
				// 振替結果日付は初期化
				this.properties.External.TransactionDate = null;
				// DPLUSで使用するパラメータをクリアします
				this.properties.External.PRMessage = null;
				this.properties.External.TrAuth2dCode = null;

				// 準備処理実行
				this.parameters = parameters;
				// The field must hold the parameters before this call, because ExecServiceAsync
				// reads this.parameters.
				this.PrepareExecAsync();

				// メソッド終了処理委譲メソッドをクリア
				this.syncTermination = null;
			}
			catch (Exception e) {
				// 例外の場合ハンドラで終了処理を行い戻り値を返す
				ExceptionHandler.Exec(this.properties, e, ClientApiMethod.GetInputItemList);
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
				// Full property validation runs only in the asynchronous phase.
				bool res = this.propChecker.Check(properties, out messageId);
				if (!res) {
					this.SetResult(this.properties, messageId, null);
					return;
				}

				// パラメータのチェック
				String messageId2;
				String messageArgument;
				if (!this.paramChecker.Check(this.parameters, out messageId2, out messageArgument)) {
					this.SetResult(properties, messageId2, messageArgument);
					return;
				}
				// Add Check 2013/03/18 Start
				// セッション中断要否判定
				if (this.propChecker.IsValidLastReqTeleCd(this.properties)) {
					// クライアント証明書情報を取得
					BindClientCertData certData = ClientCertManager.GetCert(properties.External.ContentCd);

					// A valid last request code alone does not cancel the session here.
					// MustChangeSession must also agree, given the client certificate stored for
					// the content code.
					if (this.propChecker.MustChangeSession(this.properties, certData)) {
						// セッション中断
						this.DoCancelBiz(this.properties,
								this.properties.Internal.SessionId,
								"1",
								Business.BusinessConstants.ST_TACIT_USER_CANCEL);

						// DB上の彼我の処理対象コンテキストをクリア
						this.properties.Internal.CenterBusinessContext.Clear();
					}
				}
				// Add Check 2013/03/18 End

				// 金融機関情報(当日分)の電文送受信要否を判定
				DateTime lastCheckDate = BankInfoManager.GetLastCheckDate(
						this.properties.External.BankCd,
						this.properties.External.ContentCd);
				// IsValidLastReqTeleCd is asked again. When it holds, DL01 is skipped even if the
				// last check was on an earlier day, and only stored bank data is used.
				if (!this.propChecker.IsValidLastReqTeleCd(this.properties)
						&& (lastCheckDate.Date != DateTime.Today)) {
					// 電文送受信要求
					DownloadBizRequest bizRequest = new DownloadBizRequest(this.properties);
					// The DL01 exchange receives a request built from the same properties object,
					// so it works from the values reset in ExecService.
					DownloadBizResult bizResult = (DownloadBizResult)BusinessController.Exec("DL01", bizRequest);
					// セッション情報更新処理メソッド(取引中止入出力業務用)
					if (Business.BusinessConstants.ST_DOWNLOAD_NOT_REQUIRED.Equals(bizResult.StatusCd)) {
						// A status of ST_DOWNLOAD_NOT_REQUIRED still cancels the exchange's
						// session, using that status code.
						this.DoCancelBiz(properties,
								bizResult.SessionId,
								"1",
								bizResult.StatusCd);
					}
					// 戻り値の判定
					if (!"00000000".Equals(bizResult.ResultCd)) {
						// A non-success ResultCd ends the method with the exchange's own code and
						// message, before any bank data is read.
						this.SetResult(properties, bizResult.ResultCd, bizResult.ResultMsg);
						return;
					}
				}

				// ファイル出力
				// 金融機関情報の取得
				BankInfoFileData bankInfo = BankInfoManager.GetFileData(
						this.properties.External.BankCd,
						this.properties.External.ContentCd);
				// 入力項目情報の取得
				// 取得できない場合、「指定の取引、科目」が設定されていない事を示す伝文となるため後続処理は行わない
				bool matching;
				// The lookup uses three codes: service, bank and content. When matching is false,
				// the method ends with 14900001 before any file is written, and the bank fields
				// below keep their previous values.
				InputItemFileData inputItemInfo = BankInfoManager.GetInputItemInfo(
						this.properties.External.ServiceCd,
						this.properties.External.BankCd,
						this.properties.External.ContentCd,
						out matching);
				if (!matching) {
					this.SetResult(this.properties, "14900001", null);
					return;
				}
				// ファイル出力情報を作成
				InputItemFileInfo fileInfo = new InputItemFileInfo() {
					FileType = "01020007",
					FilePath = parameters[0],
					FileData = inputItemInfo,
					Delimiter = this.properties.External.ItemDelimitter,
					DoubleQuotRequired = this.properties.External.DoubleQuotation,
					ItemNameRequired = this.properties.External.ItemTitle,
					ItemAttributeRequired = this.properties.External.ItemAttribute,
					ItemLengthRequired = this.properties.External.ItemLength
				};
				// ファイル出力
				ExternalIOManager.SaveToFile(fileInfo);
				// 金融機関情報の取得
				BankDetailRecord bankInfoDetail = bankInfo.BankInfoRecord.DetailRecord;
				//2012 V4.0 対応 Modify Start
				// HTCプロパティ設定
				this.SetResult(this.properties, "00000000", null);
				// The success result is set first, then the bank and service names are copied from
				// the bank info read before the file write; these fields are set only on this
				// path.
				this.properties.External.BankName = bankInfoDetail.BankName;
				this.properties.External.BankServiceName = bankInfoDetail.ServiceName;
				// Both the general and the multi-transfer user types go through the same
				// ConvertNoType conversion before being stored.
				this.properties.External.NoType = PropertyUtilities.ConvertNoType(bankInfoDetail.UserType);
				this.properties.External.MultiTransferNoType = PropertyUtilities.ConvertNoType(bankInfoDetail.UserTypeMultiTransfer);
				//2012 V4.0 対応 Modify End
			}
			catch (BaseApplicationException be) {
				// The current exception's session is cancelled, and the list may be updated by
				// reference before the handler reports it.
				ApplicationExceptionList exceptionList = new ApplicationExceptionList(be);
				this.DoCancelBizOnException(this.properties, exceptionList.Current.SessionId, ref exceptionList);
				// 例外の場合ハンドラで処理
				ExceptionHandler.Exec(this.properties, exceptionList, ClientApiMethod.GetInputItemList);
			}
			catch (Exception e) {
				// 例外の場合ハンドラで処理
				ExceptionHandler.Exec(this.properties, e, ClientApiMethod.GetInputItemList);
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
