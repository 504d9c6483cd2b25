/*
 * Counts running client API calls across all controller instances. Exec raises a synchronous count
 * for the length of the call. When the API continues asynchronously, Exec also raises an
 * asynchronous count that only the completion callback lowers. IsExecuting reports whether either
 * count is above zero.
 */
using System;
using System.Threading;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
	/// <summary>
	/// クライアントAPIの実行を管理する
	/// </summary>
	internal class ClientApiController
	{
		private static int syncExecCount;
		private static int asyncExecCount;

		private IClientApi clientApi;

		public ClientApiController(IClientApi clientApi)
		{
			try {
				if (clientApi == null) {
					throw new ArgumentNullException();
				}
				this.clientApi = clientApi;
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			}
		}

		public static bool IsExecuting
		{
			get {
				bool executing = false;
				if (0 < syncExecCount + asyncExecCount) {
					executing = true;
				}
				return executing;
			}
		}

		public object Exec(params object[] methodParameters)
		{
			object ret = null;
			try {
				try {
					Interlocked.Increment(ref syncExecCount);
					ret = clientApi.Exec(methodParameters);
					if (clientApi.CanExecAsync) {
						try {
							Interlocked.Increment(ref asyncExecCount);
							clientApi.ExecAsyncCallback += new AsyncCallback(ExecAsyncCallback);
							clientApi.ExecAsync();
						} catch (Exception e) {
							Interlocked.Decrement(ref asyncExecCount);
							clientApi.CancelExecAsync();
							throw e;
						}
					}
				} catch (FatalApplicationException e) {
					throw e;
				} catch (Exception e) {
					throw new FatalApplicationException(e);
				}
			} finally {
				// In finally, so the synchronous count drops even when the API throws.
				Interlocked.Decrement(ref syncExecCount);
			}
			return ret;
		}

		private static void ExecAsyncCallback(IAsyncResult ar)
		{
			Interlocked.Decrement(ref asyncExecCount);
		}
	}
}
