/*
 * Runs the confirmation step of a center transaction in two phases. ExecService checks state,
 * marks the online state as in progress and stores the arguments. ExecServiceAsync then validates
 * the choice and input data, resumes the business request and writes the results into properties.
 * The fields isWaitingConfirm and isReservation carry outcomes to DoAsyncTermination and
 * HandleException. A retryable error sets the next online state to ONLINE_3, while a pending
 * temporary save writes the temporary file, or on an exception a holding file with next state
 * ONLINE_9.
 */
using Garvavan.Evvero.EBConnect.Business;
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Control.Anser;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using System;

namespace Garvavan.Evvero.EBConnect.ClientApi {
    /// <summary>
    /// 電文応答の選択肢APIのクラスです。
    /// </summary>
    internal class Confirm : BaseClientApi {

        #region メソッドのパラメータ(定数定義)
        /// <summary>
        /// Argument positions; the names passed to ConfirmParamChecker in the constructor follow
        /// the same order.
        /// </summary>
        public const int PARAM_IDX_FILEPATH = 0;
        public const int PARAM_IDX_CHOICES_NO = 1;
        public const int PARAM_IDX_INPUT_DATA_1 = 2;
        public const int PARAM_IDX_INPUT_DATA_2 = 3;
        public const int PARAM_IDX_INPUT_DATA_3 = 4;
        private const string PARAM_NAME_FILEPATH = "データ受取ファイル名";
        private const string PARAM_NAME_CHOICES_NO = "選択肢番号";
        private const string PARAM_NAME_INPUT_DATA_1 = "入力データ1";
        private const string PARAM_NAME_INPUT_DATA_2 = "入力データ2";
        private const string PARAM_NAME_INPUT_DATA_3 = "入力データ3";
        #endregion

        #region プロパティチェッカー、パラメータチェッカーの宣言
        private ConfirmParamChecker paramChecker;
        private ConfirmPropChecker propChecker;
        #endregion

        #region プロパティ
        /// <summary>
        /// Set from the business result, or by HandleException, when a temporary save is pending;
        /// the normal path resets it after writing the file.
        /// </summary>
        private bool isReservation = false;
        /// <summary>
        /// True when the error still allows another confirmation; DoAsyncTermination then sets the
        /// next online state to ONLINE_3 instead of clearing the control information.
        /// </summary>
        private bool isWaitingConfirm = false;
        #endregion

        #region コンストラクタ
        public Confirm(Common.Properties properties)
            : base(properties) {
            this.paramChecker = new ConfirmParamChecker(new string[] {
													PARAM_NAME_FILEPATH
                                                 ,  PARAM_NAME_CHOICES_NO
                                                 ,  PARAM_NAME_INPUT_DATA_1
                                                 ,  PARAM_NAME_INPUT_DATA_2
                                                 ,  PARAM_NAME_INPUT_DATA_3
												});
            this.propChecker = new ConfirmPropChecker();
            this.methodPermission = new MethodPermission(ClientApiMethod.Confirm);
            this.onlineInfo = new OnlineInfo();
        }
        #endregion


        #region 同期処理の実行(ExecSync)
        /// <summary>
        /// 同期処理
        /// </summary>
        protected override object ExecService(params object[] methodParameters) {
            try {
                //------------------------------
                //引数のラップ
                //------------------------------
                Parameters wkParameters = new Parameters(methodParameters);

                //------------------------------
                //実行前チェック
                //------------------------------
                //APIクライアントバージョン
                string wkResultCd = null;
                // Checked before the permission is taken, so this early return holds no
                // permission.
                if (!propChecker.IsClientVersionNotNull(properties.External.ClientVersion, out wkResultCd)) {
                    SetResult(properties, wkResultCd, null);
                    return null;
                }

                //マルチスレッド対策(他メソッドの実行中チェック)
                if (MethodPermissionResults.Accept != methodPermission.EntryPermission()) {
                    SetResult(properties, "14000002", null);
                    return null;
                }

                //処理終了処理
                this.syncTermination = new BaseClientApi.MethodTerminationDlg(this.DoSyncTermination);

                //オンライン状態値
                if (!propChecker.IsValidOnline(properties.External.Online, OnlineFlags.Online3, out wkResultCd)) {
                    // Only a call made in the state named by OnlineFlags.Online3 passes this
                    // check; on failure the online state is left as it was.
                    SetResult(properties, wkResultCd, null);
                    return null;
                }

                //------------------------------
                //実行前処理
                //------------------------------
                //前処理
                onlineInfo.Next = Properties.ONLINE_1;

                //処理中のオンライン状態値
                properties.External.Online = Properties.ONLINE_2;

                //入力項目の初期化
                properties.External.ResultCd = "00000000";
                // From here Online reads ONLINE_2 for the whole run, and Next defaults to ONLINE_1
                // unless DoAsyncTermination or HandleException changes it. Result fields are reset
                // before the async part, so until it finishes they read as a success with no
                // guidance.
                properties.External.ResultMessage = null;
                properties.External.ReceivedRecord = 0;
                properties.External.Guidance1 = null;
                properties.External.Guidance2 = null;
                properties.External.AccountChange = null;
                // The transaction date set next is local time formatted yyyyMMddHHmm, twelve
                // digits down to the minute, and it is fixed in the sync phase rather than when
                // the center answers.
                properties.External.ToAccountChange = null;

                //取引日時
                properties.External.TransactionDate = System.DateTime.Now.ToString("yyyyMMddHHmm");

                //------------------------------
                //非同期処理の準備
                //------------------------------
                //引数保持
                parameters = wkParameters;
                //非同期メソッド
                this.PrepareExecAsync();
                // Clears the delegate registered above once the async part is prepared, so
                // finishing this run is left to the async termination; a return before this point
                // leaves DoSyncTermination registered.
                syncTermination = null;

            }
            // 例外処理(エラーハンドリング) 
            catch (Exception e) {
                // An exception here, including one from PrepareExecAsync, goes to ExceptionHandler
                // and the method returns null.
                ExceptionHandler.Exec(properties, e, ClientApiMethod.Confirm);
            }
            return null;
        }
        #endregion


        #region 非同期処理の実行(ExecAsync)
        /// <summary>
        /// 非同期処理部分の実行(ExecAsync)
        /// </summary>
        protected override void ExecServiceAsync() {
            try {
                //------------------------------
                //引数チェック
                //------------------------------
                string wkResultCd;
                string wkMessage;
                // Argument errors keep the confirmation open for another try, because
                // isWaitingConfirm makes DoAsyncTermination return to ONLINE_3.
                if (!paramChecker.Check(parameters, out wkResultCd, out wkMessage)) {
                    isWaitingConfirm = true;
                    SetResult(properties, wkResultCd, wkMessage);
                    return;
                }

                //金融機関情報
                BankInfoFileData bankInfoFileData =
                        BankInfoManager.GetFileData(
                                                properties.External.BankCd,
                                                properties.External.ContentCd
                                            );

                //入力データチェック
                if (!paramChecker.IsValidInputParam(properties, parameters, bankInfoFileData, out wkResultCd, out wkMessage)) {
                    // Input data is checked against the bank information for BankCd and ContentCd,
                    // and a failure here is also retryable.
                    isWaitingConfirm = true;
                    SetResult(properties, wkResultCd, wkMessage);
                    return;
                }
                //セッションＩＤ存在チェック
                if (!propChecker.ExistsSessionId(properties, out wkResultCd)) {
                    // A missing session id is not retryable, so isWaitingConfirm is not set here
                    // and the control information is cleared at termination unless an earlier run
                    // left it true.
                    SetResult(properties, wkResultCd, null);
                    return;
                }

                //取引認証２次元コード
                properties.External.TrAuth2dCode = null;

                //------------------------------
                //実行BizRequest
                //------------------------------
                AnserBizRequest bizRequest =
                    new AnserBizRequest(
                                    properties,
                                    parameters,
                                    BizRequestCommand.ResumeAfterConfirm
                                );
                // The business controller chosen by ServiceCd resumes the transaction with the
                // stored arguments.
                AnserBizResult bizResult =
                    (AnserBizResult)BusinessController.Exec(properties.External.ServiceCd, bizRequest);

                // 仮受取予約の有無
                isReservation = bizResult.IsTemporarySaved;

                // 継続可能エラーの判定
                if ("ErrorContinuable".Equals(bizResult.StatusCd)) {
                    // ErrorContinuable keeps the confirmation open; other status codes leave
                    // isWaitingConfirm as it was.
                    isWaitingConfirm = true;
                }

                // 仮受取予約がある場合
                if (isReservation) {
                    // 外部ファイル出力
                    ExternalIOManager.SaveToFile(new TemporaryFileInfo {
                        FileType = FileIOConstants.F_TYPE_TEMPORARY,
                        FilePath = parameters[0]
                    });
                    // The reservation is cleared only after the temporary file is written to the
                    // path at PARAM_IDX_FILEPATH. If SaveToFile throws, the flag stays true and
                    // HandleException saves a holding file instead.
                    isReservation = false;
                }

                // 処理結果設定
                if ("00000000".Equals(bizResult.ResultCd)) {
                    // Success is reported without a message; any other code is reported with the
                    // center's message.
                    SetResult(properties, "00000000", null);
                } else {
                    SetResult(properties, bizResult.ResultCd, bizResult.ResultMsg);
                }

                // 処理結果設定
                if ("NormalEnd".Equals(bizResult.StatusCd) || "ErrorContinuable".Equals(bizResult.StatusCd)) {
                    // ReceivedRecord becomes 1 only for NormalEnd and ErrorContinuable; other
                    // statuses leave the 0 set in ExecService.
                    properties.External.ReceivedRecord = 1;
                }
                properties.External.EndingMessage = bizResult.EndingMessage;
                properties.External.EndingReasonCd = bizResult.EndingReasonCode;

            }
            //例外処理
            catch (Exception e) {
                // After an exception the confirmation is not kept open, so termination clears the
                // control information.
                isWaitingConfirm = false;
                HandleException(e);
            }
        }
        #endregion

        #region 非同期処理の終了(DoAsyncTermination)
        /// <summary>
        /// 非同期処理の終了
        /// </summary>
        protected override void DoAsyncTermination() {

            if (isWaitingConfirm) {
                // The next online state returns to waiting for confirmation, and the session
                // control information is kept for the next Confirm call.
                onlineInfo.Next = Properties.ONLINE_3;
            } else {
                //実行制御情報のクリア
                properties.Internal.CancelFlag = false;
                properties.Internal.CustomerCd = null;
                properties.Internal.NoType = null;
                properties.Internal.SessionId = null;
                properties.Internal.CenterBusinessContext.Clear();
            }

            // The base termination runs only after Next has been chosen here.
            base.DoAsyncTermination();
        }
        #endregion

        #region 例外発生/エラー結果 共通ハンドル(HandleException)
        /// <summary>
        /// 例外発生/エラー結果 共通ハンドル(HandleException)
        /// </summary>
        /// <param name="exception">例外オブジェクト</param>
        private void HandleException(Exception exception) {

            // The incoming exception becomes Current; exceptions raised later in this method are
            // appended to the list rather than thrown.
            ApplicationExceptionList wkExList = new ApplicationExceptionList(exception);
            BusinessContext wkBusinessContext;
            string wkSessionId;

            try {
                //------------------------------
                // 仮受取予約の有無チェック
                //------------------------------
                wkBusinessContext = properties.Internal.CenterBusinessContext[wkExList.Current.SessionId];
                // A pending temporary save is assumed when the session's business context was
                // temporarily saved or the exception code is ExternalFileSave.
                if ((wkBusinessContext != null && wkBusinessContext.IsTemporarySaved)
                        || ("ExternalFileSave".Equals(wkExList.Current.ExceptionCd))) {

                    isReservation = true;
                }

                //------------------------------
                // 事後処理
                //------------------------------
                //最初の例外のセッションＩＤを取得
                wkSessionId = wkExList.Current.SessionId;
                // Falls back to the session id in the internal properties when the exception
                // carries none.
                if (wkSessionId == null) {
                    wkSessionId = properties.Internal.SessionId;
                }
                //業務処理結果による取消操作
                DoCancelBizOnException(properties, wkSessionId, ref wkExList);

                // With a temporary save pending, the data is kept as a holding file and the next
                // online state is set to ONLINE_9. A save failure is added to the list, but Next
                // is still changed.
                if (isReservation) {

                    //仮保存ファイルの保存
                    try {
                        TemporaryManager.SaveToHoldingFile();
                    } catch (Exception ioEx) {
                        wkExList.Add(ioEx);
                    }

                    onlineInfo.Next = Properties.ONLINE_9;
                }

            } catch (Exception ex) {
                wkExList.Add(ex);
            } finally {

                // Runs even if the steps above fail, so every collected exception is reported once
                // with the Confirm method identity.
                ExceptionHandler.Exec(properties, wkExList, ClientApiMethod.Confirm);
            }
        }
        #endregion
    }
}
