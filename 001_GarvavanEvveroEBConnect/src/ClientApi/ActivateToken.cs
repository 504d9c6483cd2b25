/*
 * Runs a token request in two stages: a synchronous check stage, then a deferred business stage.
 * ExecService checks the client version, the four parameters, the method permission and the online
 * state, and stops at the first failure with that failure's result code written to properties. If
 * all checks pass, it resets the external result fields, stores the parameters in the base class
 * field and calls PrepareExecAsync. ExecServiceAsync later reads those stored parameters, picks a
 * client certificate serial number and passes the request to BusinessController under a name built
 * from the request code. Exceptions in either stage go to ExceptionHandler, not to the caller.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Control.Token;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
	/// <summary>
	/// トランザクション認証トークンの利用開始
	/// </summary>
	internal class ActivateToken : BaseClientApi
	{
		/// <summary>
		/// Positions of each value in the method parameter array; ExecServiceAsync reads entries by
		/// these indexes, so they must follow the order of the names given to the parameter
		/// checker.
		/// </summary>
		public const int PARAM_IDX_REQUEST_CD = 0;
		public const int PARAM_IDX_TOKEN_SERIAL_NUM = 1;
		public const int PARAM_IDX_TOKEN_AUTH_CD = 2;
		public const int PARAM_IDX_AUTH_NUM = 3;

		private const string PARAM_NAME_REQUEST_CD = "リクエストコード";
		private const string PARAM_NAME_TOKEN_SERIAL_NUM = "トランザクション認証トークン製造番号";
		private const string PARAM_NAME_TOKEN_AUTH_CD = "トランザクション認証トークン認証コード";
		private const string PARAM_NAME_AUTH_NUM = "トランザクション認証番号";

		private ActivateTokenParamChecker paramChecker;
		private ActivateTokenPropChecker propChecker;

		public ActivateToken(Properties properties) : base(properties)
		{
			paramChecker = new ActivateTokenParamChecker(new string[] { PARAM_NAME_REQUEST_CD, PARAM_NAME_TOKEN_SERIAL_NUM, PARAM_NAME_TOKEN_AUTH_CD, PARAM_NAME_AUTH_NUM });
			propChecker = new ActivateTokenPropChecker();
			methodPermission = new MethodPermission(ClientApiMethod.ActivateToken);
			onlineInfo = new OnlineInfo();
		}

		/// <summary>
		/// Returns null on every path; outcomes reach the caller only through the result
		/// properties. The permission entry happens before the online check, so a failed online
		/// check still follows a granted entry.
		/// </summary>
		protected override object ExecService(params object[] methodParameters)
		{
			try {
				Parameters inParams = new Parameters(methodParameters);

				// クライアントバージョンチェック
				string versionResultCd;
				bool versionValid = propChecker.IsClientVersionNotNull(properties.External.ClientVersion, out versionResultCd);
				if (!versionValid) {
					SetResult(properties, versionResultCd, null);
					return null;
				}

				// パラメータチェック
				string paramResultCd, paramResultMsg;
				if (!paramChecker.Check(inParams, out paramResultCd, out paramResultMsg)) {
					SetResult(properties, paramResultCd, paramResultMsg);
					return null;
				}

				// 実行許可チェック
				if (methodPermission.EntryPermission() != MethodPermissionResults.Accept) {
					SetResult(properties, "14000002", null);
					return null;
				}
				syncTermination = new MethodTerminationDlg(DoSyncTermination);

				// オンライン状態チェック
				string onlineResultCd;
				bool onlineValid = propChecker.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8, out onlineResultCd);
				if (!onlineValid) {
					SetResult(properties, onlineResultCd, null);
					return null;
				}

				// Clears every result field, so values from an earlier call cannot show through
				// before the asynchronous stage writes its own result.
				onlineInfo.Next = 1;
				properties.External.Online = 2;
				properties.External.ResultCd = "00000000";
				properties.External.ResultMessage = null;
				properties.External.ReceivedRecord = 0;
				properties.External.EndingMessage = null;
				properties.External.EndingReasonCd = "   ";
				properties.External.TransactionDate = null;
				properties.External.Guidance1 = null;
				properties.External.Guidance2 = null;
				properties.External.AccountChange = null;
				properties.External.ToAccountChange = null;
				properties.External.PRMessage = null;
				properties.External.TrAuth2dCode = null;

				parameters = inParams;
				PrepareExecAsync();
				syncTermination = null;
			} catch (Exception e) {
				ExceptionHandler.Exec(properties, e, ClientApiMethod.ActivateToken);
			}
			return null;
		}

		protected override void ExecServiceAsync()
		{
			try {
				string requestCd = parameters[PARAM_IDX_REQUEST_CD];
				string activationResultCd;
				bool activationValid;
				// Request code "3010" clears any stored activation ID instead of requiring one;
				// every other code stops with the checker's result code when no activation ID is
				// present.
				if ("3010".Equals(requestCd)) {
					properties.Internal.ActivationId = null;
				} else {
					activationValid = propChecker.IsActivationIdNotNull(properties.Internal.ActivationId, out activationResultCd);
					if (!activationValid) {
						SetResult(properties, activationResultCd, null);
						return;
					}
				}

				// クライアント証明書のシリアル番号を取得する
				ClientCertFileData clientCertFileData = ClientCertManager.GetFileData();
				string serialNo = null;
				// Scans from index 1 upward and stops at the first non-null, non-empty entry;
				// index 0 is never read. With an array of length 0 or 1, serialNo stays null. If
				// no entry qualifies, it holds the last entry examined, which is null or empty.
				int index = 1;
				for (; index < clientCertFileData.SerialNo.Length; index++) {
					serialNo = clientCertFileData.SerialNo[index];
					if (serialNo != null && serialNo.Length != 0) {
						break;
					}
				}

				// For example, request code "3010" selects the business operation "CA3010".
				string bizName = "CA" + parameters[PARAM_IDX_REQUEST_CD];
				TokenBizRequest bizRequest = new TokenBizRequest(properties, parameters, serialNo);
				TokenBizResult bizResult = (TokenBizResult)BusinessController.Exec(bizName, bizRequest);
				string resultCd = bizResult.ResultCd;
				string resultMsg = bizResult.ResultMsg;
				// Any code other than "00000000" is copied to properties together with the
				// business message, and the run ends there.
				if (!"00000000".Equals(resultCd)) {
					SetResult(properties, resultCd, resultMsg);
					return;
				}

				// Otherwise "00000000" is stored with a null message, dropping any message the
				// business result carried.
				resultCd = "00000000";
				resultMsg = null;
				SetResult(properties, resultCd, resultMsg);
			} catch (Exception e) {
				ExceptionHandler.Exec(properties, e, ClientApiMethod.ActivateToken);
			}
		}
	}
}
