/*
 * Provides the shared run cycle for the client API operations. Exec calls the subclass's
 * ExecService and turns any exception that escapes it into result properties. It then runs the
 * stored sync termination and decides whether a follow-up ExecAsync is allowed. ExecAsync runs
 * ExecServiceAsync on a pool thread through delegate BeginInvoke, and its completion or
 * CancelExecAsync runs the async termination instead. Both terminations default to copying the
 * pending online state into properties and releasing the method permission. It also offers helpers
 * that send a business cancel request through BusinessController.
 */
using System;
using System.Collections.Specialized;

using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.Business.Net;
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Control.Common;

namespace Garvavan.Evvero.EBConnect.ClientApi
{

	//-----------------------------------------------------------------
	//  基底クライアント処理インタフェース
	//-----------------------------------------------------------------
	internal abstract class BaseClientApi : IClientApi
	{
		// 全銀簡単接続メソッドの戻り値と処理区分(ClientApiConstants の値)
		public const int RTN_OK = ClientApiConstants.RETURN_CODE_RECEIVED;
		public const int RTN_WARNING = ClientApiConstants.RETURN_CODE_SUCCESS_ERR_END;
		public const int RTN_NG = ClientApiConstants.RETURN_CODE_FUNC_ID_FAULT;
		protected const int ASYNCHRONOUS = ClientApiConstants.PROCESS_CODE_START_REQUEST;
		protected const int SYNCHRONOUS = ClientApiConstants.PROCESS_CODE_STATUS_CHECK;

		// プロパティクラス
		protected Garvavan.Evvero.EBConnect.Common.Properties properties;
		// メソッドパラメータクラス
		protected Parameters parameters;
		// メソッド実行権限チェッククラス
		protected Utilities.MethodPermission methodPermission;
		// オンライン処理情報クラス
		protected Utilities.OnlineInfo onlineInfo;


		// 同期メソッド実行終了時処理デリゲート
		protected delegate void MethodTerminationDlg();
		// 同期メソッド実行終了時処理デリゲート格納変数(テンプレートメソッド)
		protected MethodTerminationDlg syncTermination;
		// 非同期メソッド実行終了時処理デリゲート格納変数(テンプレートメソッド)
		protected MethodTerminationDlg asyncTermination;

		// 非同期メソッド実行デリゲート
		private delegate void ExecServiceAsyncDlg();


		// 非同期実行コールバックメソッド格納変数
		private AsyncCallback execAsyncCallback;
		// 非同期メソッド実行フラグ
		private bool canExecAsync;
		// 非同期メソッド実行準備フラグ
		private bool isExecAsyncPrepared;
		// 非同期メソッドキャンセルフラグ
		private bool isExecAsyncCanceled;


		// 同期メソッドテンプレート(立替金振込メソッドなどでオーバライド)
		protected abstract object ExecService(params object[] methodParameters);


		//=========================================================
		//  コンストラクタ
		//=========================================================
		public BaseClientApi(Garvavan.Evvero.EBConnect.Common.Properties properties)
		{
			try
			{
				if (properties == null)
				{
					throw new ArgumentNullException();
				}

				// asyncTermination is bound here for every instance, since the async paths end
				// without ExecService. syncTermination stays null until a subclass assigns it, and
				// Exec then skips it.
				this.properties = properties;

				// 非同期メソッド実行終了時処理の格納
				asyncTermination = DoAsyncTermination;
			}
			catch (Exception ex)
			{
				throw new FatalApplicationException(ex);
			}
		}


		//=========================================================
		//  非同期メソッド実行時のコールバックメソッドを取得/設定するプロパティ
		//=========================================================
		public AsyncCallback ExecAsyncCallback
		{
			get
			{
				return execAsyncCallback;
			}
			set
			{
				execAsyncCallback = value;
			}
		}


		//=========================================================
		//  同期メソッドの対応する非同期メソッドが実行可能かどうか
		//=========================================================
		public bool CanExecAsync
		{
			get
			{
				return canExecAsync;
			}
		}


		//=========================================================
		//  同期メソッド
		//=========================================================
		public object Exec(params object[] methodParameters)
		{
			object ret = null;

			try
			{
				try
				{
					// Exceptions from ExecService are logged and turned into the error result code
					// by HandleOtherException instead of propagating, so Exec returns null after
					// such a failure.
					ret = ExecService(methodParameters);
				}
				catch (Exception ex)
				{
					HandleOtherException(ex);
				}
				finally
				{
					// 同期メソッド実行終了時処理
					if (syncTermination != null)
					{
						// Runs even when ExecService returned early or failed. The subclasses
						// shown assign it only after their permission is granted.
						syncTermination();
					}

					// 非同期メソッドの実行可否を設定
					canExecAsync = isExecAsyncPrepared;
				}
			}
			catch (FatalApplicationException ex)
			{
				// FatalApplicationException passes through unchanged; anything else, such as an
				// exception from the termination or handler, is wrapped once.
				throw ex;
			}
			catch (Exception ex)
			{
				throw new FatalApplicationException(ex);
			}

			return ret;
		}


		//=========================================================
		//  非同期メソッド実行準備
		//=========================================================
		protected void PrepareExecAsync()
		{
			// Called by a subclass during ExecService; Exec copies this flag into canExecAsync
			// afterwards, and only then can ExecAsync and CancelExecAsync act.
			isExecAsyncPrepared = true;
		}


		//=========================================================
		//  非同期メソッド
		//=========================================================
		public void ExecAsync()
		{
			// Does nothing unless the last Exec prepared an async run; canExecAsync is cleared
			// once the run starts, so a repeated call starts nothing.
			if (canExecAsync)
			{
				try
				{
					ExecServiceAsyncDlg execServiceAsync = ExecServiceAsync;
					// The default callback runs first, ending the invocation and running the async
					// termination, then the caller's callback. A null ExecAsyncCallback leaves
					// only the default.
					AsyncCallback callback = ExecAsyncCallbackDefault;
					callback += execAsyncCallback;
					// Passing the delegate as the async state lets ExecAsyncCallbackDefault call
					// EndInvoke on the same delegate instance.
					execServiceAsync.BeginInvoke(callback, execServiceAsync);
					canExecAsync = false;
				}
				catch (Exception ex)
				{
					// If starting fails, the async termination still runs so the permission is
					// released. If that also fails, Online is set to 1, the first error is logged
					// and the termination error becomes the wrapped cause.
					Exception cause = ex;
					try
					{
						InvokeAsyncTermination();
					}
					catch (Exception terminationEx)
					{
						properties.External.Online = 1;
						HandleOtherException(cause);
						cause = terminationEx;
					}

					throw new FatalApplicationException(cause);
				}
			}
		}


		//=========================================================
		//  非同期メソッド実行終了時のデフォルトコールバックメソッド
		//=========================================================
		private void ExecAsyncCallbackDefault(IAsyncResult ar)
		{
			try
			{
				try
				{
					// EndInvoke rethrows whatever ExecServiceAsync threw on the pool thread, which
					// is then logged and recorded as the error result; the termination runs
					// afterwards in either case.
					ExecServiceAsyncDlg execServiceAsync = (ExecServiceAsyncDlg)ar.AsyncState;
					execServiceAsync.EndInvoke(ar);
				}
				catch (Exception ex)
				{
					HandleOtherException(ex);
				}
				finally
				{
					InvokeAsyncTermination();
				}
			}
			catch (Exception ex)
			{
				// A failure in the termination or in the handler above sets Online to 1 and goes
				// through HandleOtherException again instead of leaving the callback directly.
				properties.External.Online = 1;
				HandleOtherException(ex);
			}
		}


		//=========================================================
		//  非同期メソッドテンプレート
		//=========================================================
		protected virtual void ExecServiceAsync()
		{
		}


		//=========================================================
		//  非同期メソッド実行終了時処理の呼び出し
		//=========================================================
		private void InvokeAsyncTermination()
		{
			if (asyncTermination != null)
			{
				asyncTermination();
			}
		}


		//=========================================================
		//  非同期処理キャンセル
		//=========================================================
		public void CancelExecAsync()
		{
			// Only a prepared, not yet started async run is cancelled: the async termination runs
			// in its place, and the two flags block a later ExecAsync or a second cancel.
			if (!isExecAsyncCanceled && canExecAsync)
			{
				try
				{
					InvokeAsyncTermination();
					canExecAsync = false;
					isExecAsyncCanceled = true;
				}
				catch (Exception ex)
				{
					// The same result fields HandleOtherException sets are written here directly,
					// without logging, before the wrapped rethrow.
					properties.External.Online = 1;
					properties.External.ResultCd = "14000999";
					properties.External.ResultMessage = null;

					throw new FatalApplicationException(ex);
				}
			}
		}


		//=========================================================
		//  同期メソッド実行終了時
		//=========================================================
		protected virtual void DoSyncTermination()
		{
			DoDefaultTermination();
		}


		//=========================================================
		//  非同期メソッド実行終了時
		//=========================================================
		protected virtual void DoAsyncTermination()
		{
			DoDefaultTermination();
		}


		//=========================================================
		//  メソッド実行終了時のデフォルト処理
		//=========================================================
		private void DoDefaultTermination()
		{
			// オンライン処理情報が設定されていればオンラインフラグを更新
			if (onlineInfo != null && onlineInfo.IsUpdated)
			{
				// Copied only when IsUpdated is true, so an operation whose onlineInfo was not
				// updated leaves Online as it is.
				properties.External.Online = onlineInfo.Next;
			}

			// メソッド実行権限解除
			if (methodPermission != null)
			{
				// Null for operations that never create a MethodPermission, such as Cancel, so
				// nothing is released for them.
				methodPermission.ReleasePermission();
			}
		}


		//=========================================================
		//  リターンコード及びエラーメッセージの設定
		//=========================================================
		protected void SetResult(Garvavan.Evvero.EBConnect.Common.Properties properties, string resultCd, string resultMsg)
		{
			properties.External.ResultCd = resultCd;
			properties.External.ResultMessage = resultMsg;
		}


		//=========================================================
		//  その他の例外が発生した時の処理
		//=========================================================
		protected virtual void HandleOtherException(Exception ex)
		{
			// エラーログの出力
			LoggingService.ErrorLog(ex);

			// リターンコード及びエラーメッセージの設定
			properties.External.ResultCd = "14000999";
			// Every unexpected exception yields this same result code with no message; the details
			// go only to the error log.
			properties.External.ResultMessage = null;
		}


		//=========================================================
		//  業務取消要求実行
		//=========================================================
		protected CommonBizResult DoCancelBiz(Garvavan.Evvero.EBConnect.Common.Properties properties, string sessionId, string cancelCd, string statusCd)
		{
			// Network and fatal exceptions from CancelBiz are rethrown as they are so callers can
			// tell them apart; any other exception is wrapped in FatalApplicationException.
			CommonBizResult ret = null;
			try
			{
				ret = CancelBiz(properties, sessionId, cancelCd, statusCd);
			}
			catch (Garvavan.Evvero.EBConnect.Business.Net.IllegalResponseException ex)
			{
				throw ex;
			}
			catch (Garvavan.Evvero.EBConnect.Business.Net.ConnectionException ex)
			{
				throw ex;
			}
			catch (Garvavan.Evvero.EBConnect.Business.Net.EBServiceProxyException ex)
			{
				throw ex;
			}
			catch (FatalApplicationException ex)
			{
				throw ex;
			}
			catch (Exception ex)
			{
				throw new FatalApplicationException(ex);
			}


			return ret;
		}


		//=========================================================
		//  業務取消要求実行(その他エラーが発生した場合はリターンコード及びエラーメッセージを設定)
		//  (業務中かつ中断未送信の状態で解索要求/データ受信/立替金振込/マルチ取引/指示入力の間に発生したエラーを対象)
		//  (これらの要求以外は業務取消要求を送信しない)
		//=========================================================
		protected CommonBizResult DoCancelBizOnException(Garvavan.Evvero.EBConnect.Common.Properties properties, string sessionId, ref ApplicationExceptionList exList)
		{
			CommonBizResult ret = null;
			try
			{
				// A null list is replaced before throwing because the catch below adds to exList,
				// so the caller always gets a list back.
				if (properties == null || exList == null)
				{
					if (exList == null)
					{
						exList = new ApplicationExceptionList();
					}

					throw new ArgumentNullException();
				}

				// A cancel request is sent only while the session is in business and the current
				// exception code is one of the five listed; otherwise ret stays null.
				BusinessContext businessContext = properties.Internal.CenterBusinessContext[sessionId];
				if (businessContext != null && businessContext.IsInBusiness)
				{
					// 業務中
					string[] targetExceptionCd = { "IllegalResponse", "NoAttachement", "ExternalFileSave", "InternalFileAccess", "BadBizResult" };
					// Array.IndexOf returns -1 when the code is absent, so 0 or more means a
					// match, e.g. BadBizResult gives 4.
					if (0 <= Array.IndexOf(targetExceptionCd, exList.Current.ExceptionCd))
					{
						// 対象の例外
						ret = CancelBiz(properties, sessionId, "9", "AbnormalEnd");
					}
				}
			}
			catch (Exception ex)
			{
				// Errors from the cancel request itself are appended to exList instead of thrown,
				// and null is returned.
				exList.Add(ex);
			}

			return ret;
		}


		//=========================================================
		//  業務取消要求実行
		//=========================================================
		private CommonBizResult CancelBiz(Garvavan.Evvero.EBConnect.Common.Properties properties, string sessionId, string cancelCd, string statusCd)
		{
			// 業務取消要求
			StringCollection cancelReqParams = new StringCollection();
			cancelReqParams.Add(sessionId);
			cancelReqParams.Add(cancelCd);
			cancelReqParams.Add(statusCd);
			CommonBizRequest cancelReq = new CommonBizRequest(properties, cancelReqParams);
			// The request carries session ID, cancel code and status code in that order and runs
			// under the "C001" key; the result is cast to CommonBizResult.
			CommonBizResult cancelRes = (CommonBizResult)BusinessController.Exec("C001", cancelReq);

			return cancelRes;
		}
	}
}
