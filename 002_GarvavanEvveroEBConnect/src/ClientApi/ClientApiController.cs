/*
 * Wraps an IClientApi so that each call runs its synchronous part and, when the API allows it,
 * starts its asynchronous part. Two process-wide counters track how many calls are in each phase.
 * Exec raises the sync counter for the whole call and raises the async counter before ExecAsync
 * starts; the callback or the failure path lowers it again. IsExecuting reads both counters, and
 * any failure leaves Exec as a FatalApplicationException.
 */
using System;
using System.Threading;

namespace Garvavan.Evvero.EBConnect.ClientApi {
    /// <summary>
    /// クライアントAPI実行用コントローラ
    /// </summary>
    internal class ClientApiController {

        #region フィールド
        private IClientApi clientApi;
        /// <summary>
        /// Static, so shared by every controller instance, and changed only through Interlocked.
        /// </summary>
        private static int syncExecCount = 0;
        private static int asyncExecCount = 0;
        #endregion

        #region コンストラクタ（ClientApiController）
        public ClientApiController(IClientApi clientApi) {
            try {
                // A null API is reported as an ArgumentNullException wrapped in
                // FatalApplicationException, the same exception type that Exec throws.
                if (clientApi == null) {
                    throw new ArgumentNullException();
                }
                this.clientApi = clientApi;
            } catch (Exception e) {
                throw new FatalApplicationException(e);
            }
        }
        #endregion

        #region プロパティ（IsExecuting）
        /// <summary>
        /// インスタンスの実行中の場合にtrue、実行していない場合にfalseを返却する
        /// </summary>
        public static bool IsExecuting {
            get {
                bool ret = false;
                // True while any controller has a synchronous call running or an asynchronous part
                // not yet called back; for example, one finished Exec with a pending async part
                // gives 0 + 1, which is true.
                if (0 < syncExecCount + asyncExecCount) {
                    ret = true;
                }
                return ret;
            }
        }
        #endregion

        #region 同期処理（Exec）
        /// <summary>
        /// 同期処理
        /// </summary>
        /// <param name="methodParameters">メソッド引数</param>
        /// <returns>処理結果</returns> 
        public object Exec(params object[] methodParameters) {

            object retObj = null;
            try {

                //同期処理
                Interlocked.Increment(ref syncExecCount);
                retObj = clientApi.Exec(methodParameters);

                //非同期処理
                if (clientApi.CanExecAsync) {
                    try {
                        // Raised before ExecAsync starts, so IsExecuting does not fall to false
                        // between the sync decrement in finally and the start of the async part.
                        Interlocked.Increment(ref asyncExecCount);
                        //コールバック処理
                        clientApi.ExecAsyncCallback += ExecAsyncCallback;
                        clientApi.ExecAsync();
                    }
                    //非同期処理呼び出しに失敗した場合、非同期実行の準備により行われていた前処理を取り消す。
                    catch (Exception e) {
                        //非同期実行中フラグの変更
                        Interlocked.Decrement(ref asyncExecCount);
                        //前処理を取消
                        clientApi.CancelExecAsync();
                        //例外の上位送出
                        throw e;
                    }
                }
            }

            catch (FatalApplicationException e) {
                // Exceptions that are already fatal pass through unchanged, while others are
                // wrapped once; in both cases finally still lowers the sync counter.
                throw e;
            } catch (Exception e) {
                throw new FatalApplicationException(e);
            } finally {
                //同期実行中フラグの変更
                Interlocked.Decrement(ref syncExecCount);
            }

            return retObj;
        }
        #endregion

        #region 非同期処理のコールバック処理（ExecAsyncCallback）
        /// <summary>
        /// 非同期処理のコールバック処理
        /// </summary>
        private static void ExecAsyncCallback(IAsyncResult ar) {
            //非同期実行中フラグの変更
            Interlocked.Decrement(ref asyncExecCount);
        }
        #endregion
    }
}
