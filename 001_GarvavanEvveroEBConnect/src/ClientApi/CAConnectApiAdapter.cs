/*
 * Runs a client API method in one of two modes chosen by the constructor. With a CAConnectAPI
 * target, Exec holds a lock shared by all instances, invokes the method by reflection on a pool
 * thread and waits. It then keeps any start and cancel delegates the call left in named thread
 * data slots. With a wrapped client API, Exec reads the callback from those same slots, runs the
 * API and, if the API can continue asynchronously, publishes its ExecAsync and CancelExecAsync
 * there. ExecAsync and CancelExecAsync later run the kept delegates.
 */
using System;
using System.Reflection;
using System.Threading;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
	/// <summary>
	/// クライアントAPI実行アダプタ
	/// </summary>
	internal class CAConnectApiAdapter : IClientApi
	{
		#region "members"

		private const string TH_LDSS_EXEC_ASYNC = "EXEC_ASYNC";
		private const string TH_LDSS_CANCEL_EXEC_ASYNC = "CANCEL_EXEC_ASYNC";
		private const string TH_LDSS_EXEC_ASYNC_CALLBACK = "EXEC_ASYNC_CALLBACK";

		private Properties properties;
		private CAConnectAPI caConnect;
		private MethodInfo execMethod;
		private SharedPropertiesBridge sharedPropsBridge;
		private IClientApi clientApi;
		private ThreadStart execAsyncMethod;
		private AsyncCallback execAsyncCallback;
		private ThreadStart cancelExecAsyncMethod;

		/// <summary>
		/// Static, so reflected executions from all adapter instances run one at a time.
		/// </summary>
		private static object lockObj = new object();

		#endregion "members"

		#region "constructors"

		public CAConnectApiAdapter(Properties properties, CAConnectAPI caConnect, MethodInfo execMethod, SharedPropertiesBridge sharedPropsBridge)
		{
			try {
				if (properties == null || caConnect == null || execMethod == null || sharedPropsBridge == null) {
					throw new ArgumentNullException();
				}
				this.properties = properties;
				this.caConnect = caConnect;
				this.execMethod = execMethod;
				this.sharedPropsBridge = sharedPropsBridge;
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			}
		}

		public CAConnectApiAdapter(Properties properties, BaseClientApi clientApi)
		{
			try {
				if (properties == null || clientApi == null) {
					throw new ArgumentNullException();
				}
				this.properties = properties;
				this.clientApi = clientApi;
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			}
		}

		#endregion "constructors"

		#region "public methods"

		public AsyncCallback ExecAsyncCallback
		{
			get {
				return execAsyncCallback;
			}

			set {
				execAsyncCallback = value;
			}
		}

		/// <summary>
		/// True only after a reflected Exec that left a start delegate, until ExecAsync or
		/// CancelExecAsync clears it; in the wrapped-API mode the field is never set, so this stays
		/// false.
		/// </summary>
		public bool CanExecAsync
		{
			get {
				bool canExec = false;
				if (execAsyncMethod != null) {
					canExec = true;
				}
				return canExec;
			}
		}

		public object Exec(params object[] methodParameters)
		{
			object ret = null;
			try {
				LocalDataStoreSlot ldssExecAsync = Thread.GetNamedDataSlot(TH_LDSS_EXEC_ASYNC);
				LocalDataStoreSlot ldssCancelExecAsync = Thread.GetNamedDataSlot(TH_LDSS_CANCEL_EXEC_ASYNC);
				LocalDataStoreSlot ldssExecAsyncCallback = Thread.GetNamedDataSlot(TH_LDSS_EXEC_ASYNC_CALLBACK);

				if (caConnect != null) {
					lock (lockObj) {
						// Local variable that hides the field; it reaches the field only after the
						// worker finishes without throwing.
						ThreadStart execAsyncMethod = null;
						sharedPropsBridge.SetAllExPropsToBridgeData();
						try {
							// 別スレッドでAPIを実行する
							ThreadStart execDlg = () => {
								try {
									// Named slots are per thread, so they are written and read on
									// the same worker thread that makes the reflected call.
									Thread.SetData(ldssExecAsyncCallback, new AsyncCallback(ExecAsyncCallbackAdapter));
									ret = execMethod.Invoke(caConnect, methodParameters);
									execAsyncMethod = Thread.GetData(ldssExecAsync) as ThreadStart;
									cancelExecAsyncMethod = Thread.GetData(ldssCancelExecAsync) as ThreadStart;
								} finally {
									Thread.SetData(ldssExecAsyncCallback, null);
									Thread.SetData(ldssExecAsync, null);
									Thread.SetData(ldssCancelExecAsync, null);
								}
							};
							// Runs the delegate on a pool thread and blocks until it finishes;
							// EndInvoke rethrows anything the delegate threw.
							IAsyncResult asyncResult = execDlg.BeginInvoke(null, null);
							asyncResult.AsyncWaitHandle.WaitOne();
							execDlg.EndInvoke(asyncResult);
						} finally {
							sharedPropsBridge.SetSyncBridgeDataToExProps();
						}
						this.execAsyncMethod = execAsyncMethod;
					}
				} else {
					try {
						AsyncCallback callback = Thread.GetData(ldssExecAsyncCallback) as AsyncCallback;
						clientApi.ExecAsyncCallback += callback;
						ret = clientApi.Exec(methodParameters);
						if (clientApi.CanExecAsync) {
							Thread.SetData(ldssExecAsync, new ThreadStart(clientApi.ExecAsync));
							Thread.SetData(ldssCancelExecAsync, new ThreadStart(clientApi.CancelExecAsync));
						}
					} catch (Exception e) {
						// If the call fails after the API became able to continue asynchronously,
						// that pending work is cancelled before the exception propagates.
						if (clientApi.CanExecAsync) {
							clientApi.CancelExecAsync();
						}
						throw e;
					}
				}
			} catch (FatalApplicationException e) {
				throw e;
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			}
			return ret;
		}

		public void ExecAsync()
		{
			if (execAsyncMethod != null) {
				try {
					// The delegate is cleared only after it returns; if it throws, it stays set.
					execAsyncMethod();
					execAsyncMethod = null;
				} catch (FatalApplicationException e) {
					throw e;
				} catch (Exception e) {
					throw new FatalApplicationException(e);
				}
			}
		}

		public void CancelExecAsync()
		{
			// Does nothing unless a start delegate is still pending, so cancelling after ExecAsync
			// has run has no effect.
			if (cancelExecAsyncMethod != null && execAsyncMethod != null) {
				try {
					try {
						cancelExecAsyncMethod();
						cancelExecAsyncMethod = null;
						execAsyncMethod = null;
					} catch (FatalApplicationException e) {
						throw e;
					} catch (Exception e) {
						throw new FatalApplicationException(e);
					}
				} finally {
					sharedPropsBridge.SetAsyncBridgeDataToExProps();
				}
			}
		}

		#endregion "public methods"

		#region "private methods"

		/// <summary>
		/// Placed in the callback slot for the reflected call; it ignores ar and calls the
		/// registered callback with null. Any failure is logged and reported as Online 1 and result
		/// code "14000999" rather than thrown.
		/// </summary>
		private void ExecAsyncCallbackAdapter(IAsyncResult ar)
		{
			try {
				if (execAsyncCallback != null) {
					execAsyncCallback(null);
				}
				sharedPropsBridge.SetAsyncBridgeDataToExProps();
			} catch (Exception e) {
				properties.External.Online = 1;
				properties.External.ResultCd = "14000999";
				properties.External.ResultMessage = null;
				LoggingService.ErrorLog(e);
			}
		}

		#endregion "private methods"
	}
}
