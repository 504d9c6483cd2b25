/*
 * Adapts a client API call for two cases chosen by the constructor: a reflected method on a
 * CAConnectAPI object, or a BaseClientApi instance. In the first case Exec runs the method on a
 * pool thread under a static lock, copying external properties into the shared bridge before and
 * back after. Named thread data slots carry a completion callback in and the async start and
 * cancel delegates back out. In the second case Exec runs the client API and publishes its
 * ExecAsync and CancelExecAsync through those same slots. ExecAsync and CancelExecAsync later call
 * whatever delegates were captured.
 */
using System;
using System.Reflection;
using System.Threading;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.ClientApi;
using Garvavan.Evvero.EBConnect.Business.Control;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
	//-----------------------------------------------------------------
	//  官公庁API用アダプタクラス(引数取得用)
	//-----------------------------------------------------------------
	internal class CAConnectApiAdapter : IClientApi
	{
		// 非同期メソッド実行Slot名
		private const string TH_LDSS_EXEC_ASYNC = "EXEC_ASYNC";
		// 非同期処理キャンセルSlot名
		private const string TH_LDSS_CANCEL_EXEC_ASYNC = "CANCEL_EXEC_ASYNC";
		// 非同期メソッド実行コールバックメソッドSlot名
		private const string TH_LDSS_EXEC_ASYNC_CALLBACK = "EXEC_ASYNC_CALLBACK";


		// プロパティ(ライブラリ全体で共有する値を保持)
		private Garvavan.Evvero.EBConnect.Common.Properties properties;
		// CAConnect
		private CAConnectAPI caConnect;
		// 呼び出し用メソッドオブジェクト
		private MethodInfo execMethod;
		// 共有プロパティブリッジクラス
		private Garvavan.Evvero.EBConnect.Common.SharedPropertiesBridge sharedPropsBridge;
		// CAConnectApiAdapterのリファレンス用
		private Garvavan.Evvero.EBConnect.ClientApi.IClientApi clientApi;

		// 非同期メソッド実行デリゲート
		private ThreadStart execAsyncMethod;
		// 非同期メソッド実行コールバックメソッド
		private AsyncCallback execAsyncCallback;
		// 非同期メソッドキャンセルデリゲート
		private ThreadStart cancelExecAsyncMethod;


		// 他スレッドでの共有データ保護用のロックオブジェクト
		static private object lockObj = new object();


		//=========================================================
		//  コンストラクタ
		//=========================================================
		public CAConnectApiAdapter(Garvavan.Evvero.EBConnect.Common.Properties properties, CAConnectAPI caConnect, MethodInfo execMethod, Garvavan.Evvero.EBConnect.Common.SharedPropertiesBridge sharedPropsBridge)
		{
			try
			{
				// All four are required for the CAConnectAPI case; a missing one reaches the
				// caller as FatalApplicationException.
				if (properties == null || caConnect == null || execMethod == null || sharedPropsBridge == null)
				{
					throw new ArgumentNullException();
				}

				this.properties = properties;
				this.caConnect = caConnect;
				this.execMethod = execMethod;
				this.sharedPropsBridge = sharedPropsBridge;
			}
			catch (Exception ex)
			{
				throw new FatalApplicationException(ex);
			}
		}


		//=========================================================
		//  コンストラクタ
		//=========================================================
		public CAConnectApiAdapter(Garvavan.Evvero.EBConnect.Common.Properties properties, Garvavan.Evvero.EBConnect.ClientApi.BaseClientApi clientApi)
		{
			try
			{
				// Here caConnect stays null, which sends Exec down the clientApi branch.
				if (properties == null || clientApi == null)
				{
					throw new ArgumentNullException();
				}

				this.properties = properties;
				this.clientApi = clientApi;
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
		//  同期メソッドの対応する非同期メソッドが存在するかどうか
		//=========================================================
		public bool CanExecAsync
		{
			get
			{
				// Only the CAConnectAPI branch sets execAsyncMethod, and ExecAsync or
				// CancelExecAsync clear it, so this reports whether an async step is still
				// pending.
				bool ret = false;

				// execAsyncMethodがnullでなければ非同期メソッドが存在する
				if (execAsyncMethod != null)
				{
					ret = true;
				}

				return ret;
			}
		}


		//=========================================================
		//  同期メソッド
		//=========================================================
		public object Exec(params object[] methodParameters)
		{
			// 戻り値
			object ret = null;

			try
			{
				// スレッドローカル記憶域取得
				LocalDataStoreSlot ldssExecAsync = Thread.GetNamedDataSlot(TH_LDSS_EXEC_ASYNC);
				LocalDataStoreSlot ldssCancelExecAsync = Thread.GetNamedDataSlot(TH_LDSS_CANCEL_EXEC_ASYNC);
				LocalDataStoreSlot ldssExecAsyncCallback = Thread.GetNamedDataSlot(TH_LDSS_EXEC_ASYNC_CALLBACK);

				if (caConnect != null)
				{
					// CAConnectの場合

					bool lockTaken = false;
					object lockTarget = null;

					try
					{
						// The lock is static, so calls through every adapter instance run one at a
						// time; lockTaken makes Exit run only if Enter succeeded.
						Monitor.Enter(lockTarget = lockObj, ref lockTaken);

						// 他スレッドを使用しCAConnectを実行する
						ThreadStart executor = null;

						// データ共有
						sharedPropsBridge.SetAllExPropsToBridgeData();
						// External properties go to the bridge before the call and are copied back
						// in the finally below even when the call fails.
						try
						{
							// 他スレッドのデリゲートを作成
							executor = delegate
								{
									try
									{
										// 他スレッドのローカル記憶域にコールバックメソッドを格納
										Thread.SetData(ldssExecAsyncCallback, new AsyncCallback(this.ExecAsyncCallbackAdapter));
										// 同期メソッド実行
										ret = execMethod.Invoke(caConnect, methodParameters);
										// 非同期メソッドが存在する場合は非同期メソッド/非同期処理キャンセルデリゲートを取得する
										execAsyncMethod = Thread.GetData(ldssExecAsync) as ThreadStart;
										// Read from this worker thread's slots, where code running
										// the clientApi branch on the same thread stores them;
										// they stay null if nothing was stored.
										cancelExecAsyncMethod = Thread.GetData(ldssCancelExecAsync) as ThreadStart;
									}
									finally
									{
										// 他スレッドのローカル記憶域を解放
										Thread.SetData(ldssExecAsyncCallback, null);
										// Clearing the slots keeps a pooled worker thread from
										// passing stale delegates or the callback on to later
										// work.
										Thread.SetData(ldssExecAsync, null);
										Thread.SetData(ldssCancelExecAsync, null);
									}

									return;
								};

							// 他スレッドのデリゲートを実行し、終了を待つ
							IAsyncResult ar = executor.BeginInvoke(null, null);
							// The caller blocks until the worker finishes. EndInvoke rethrows any
							// worker exception, such as the TargetInvocationException that
							// MethodInfo.Invoke wraps errors in, and it is then wrapped below.
							ar.AsyncWaitHandle.WaitOne();
							executor.EndInvoke(ar);
						}
						finally
						{
							// 共有データの設定を行う
							sharedPropsBridge.SetSyncBridgeDataToExProps();
						}
					}
					finally
					{	
						if (lockTaken) Monitor.Exit(lockTarget);
					} // lock(lockObj) (JIT最適化の影響を跳ね返す)
				}
				else if (clientApi != null)
				{
					// 非CAConnectの場合

					try
					{
						// 内部のコールバックメソッドを取得
						AsyncCallback execAsyncCallbackInner = Thread.GetData(ldssExecAsyncCallback) as AsyncCallback;
						// 非同期メソッド実行終了時に内部のコールバックメソッドが必ず実行されるようにする
						clientApi.ExecAsyncCallback += execAsyncCallbackInner;
						// 同期メソッド実行
						ret = clientApi.Exec(methodParameters);
						// 非同期メソッドが存在する場合は非同期メソッド/非同期処理キャンセルデリゲートをスレッドローカル記憶域に格納
						if (clientApi.CanExecAsync)
						{
							// Only this thread's slots receive the delegates; the adapter's own
							// execAsyncMethod stays null in this branch.
							Thread.SetData(ldssExecAsync, new ThreadStart(clientApi.ExecAsync));
							Thread.SetData(ldssCancelExecAsync, new ThreadStart(clientApi.CancelExecAsync));
						}
					}
					catch (Exception ex)
					{
						// 非同期処理が残っていればキャンセルする
						if (clientApi.CanExecAsync)
						{
							// A prepared async run is cancelled before rethrowing so its
							// termination, such as releasing the method permission, still happens.
							clientApi.CancelExecAsync();
						}

						throw ex;
					}
				}
			}
			catch (FatalApplicationException ex)
			{
				// FatalApplicationException passes through; other exceptions are wrapped once.
				throw ex;
			}			
			catch (Exception ex)
			{
				throw new FatalApplicationException(ex);
			}

			return ret;
		}
		

		//=========================================================
		//  非同期メソッド
		//=========================================================
		public void ExecAsync()
		{
			if (execAsyncMethod != null)
			{
				try
				{
					// Cleared after a successful call so a second ExecAsync does nothing.
					execAsyncMethod();
					execAsyncMethod = null;
				}
				catch (FatalApplicationException ex)
				{
					throw ex;
				}
				catch(Exception ex)
				{
					throw new FatalApplicationException(ex);
				}
			}
		}


		//=========================================================
		//  非同期処理キャンセル
		//=========================================================
		public void CancelExecAsync()
		{
			// Cancel needs both delegates, so it does nothing once ExecAsync has run. The async
			// bridge data is copied into the external properties even if cancelling fails.
			if (cancelExecAsyncMethod != null && execAsyncMethod != null)
			{
				try
				{
					cancelExecAsyncMethod();
					cancelExecAsyncMethod = null;
					execAsyncMethod = null;
				}
				catch (FatalApplicationException ex)
				{
					throw ex;
				}
				catch (Exception ex)
				{
					throw new FatalApplicationException(ex);
				}
				finally
				{
					// データ共有
					sharedPropsBridge.SetAsyncBridgeDataToExProps();
				}
			}
		}


		//=========================================================
		//  内部のコールバックメソッド
		//=========================================================
		private void ExecAsyncCallbackAdapter(IAsyncResult ar)
		{
			try
			{
				// Registered through the callback slot for the inner async run; the caller's
				// callback receives a null IAsyncResult rather than the inner one.
				if (execAsyncCallback != null)
				{
					// コールバックメソッド呼び出し
					execAsyncCallback(null);
				}

				// データ共有
				sharedPropsBridge.SetAsyncBridgeDataToExProps();
			} 
			catch (Exception ex)
			{
				// リターンコード及びエラーメッセージの設定
				properties.External.Online = 1;
				// Errors are written into the result properties and logged rather than thrown out
				// of the callback.
				properties.External.ResultCd = "14000999";
				properties.External.ResultMessage = null;

				// その他のエラーログ出力
				Garvavan.Evvero.EBConnect.Services.LoggingService.ErrorLog(ex);
			}
		}
	}
}
