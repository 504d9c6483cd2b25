/*
 * Base for client API methods that run a synchronous validation step followed by an optional
 * asynchronous service step. Exec calls the subclass's ExecService, then runs the sync termination
 * delegate and copies the prepared flag into canExecAsync, so ExecAsync starts work only after an
 * Exec whose ExecService called PrepareExecAsync. ExecAsync runs ExecServiceAsync through a
 * delegate's BeginInvoke, and the completion callback runs async termination, which by default
 * applies the pending Online value and releases the method permission. Errors are logged and
 * written as result codes into properties.External; failures in the surrounding steps are rethrown
 * as FatalApplicationException.
 */
using Garvavan.Evvero.EBConnect.ClientApi;

using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;

using Garvavan.Evvero.EBConnect.ClientApi.Utilities;

using Garvavan.Evvero.EBConnect.Common;

using Garvavan.Evvero.EBConnect.Services;

using System;






namespace Garvavan.Evvero.EBConnect.ClientApi
{
    internal abstract class BaseClientApi : IClientApi
    {
        protected Garvavan.Evvero.EBConnect.Common.Properties properties;
        protected Garvavan.Evvero.EBConnect.Common.Parameters parameters;
        protected Garvavan.Evvero.EBConnect.ClientApi.Utilities.MethodPermission methodPermission;
        protected Garvavan.Evvero.EBConnect.ClientApi.Utilities.OnlineInfo onlineInfo;
        protected BaseClientApi.MethodTerminationDlg syncTermination;
        protected BaseClientApi.MethodTerminationDlg asyncTermination;
        private System.AsyncCallback execAsyncCallback;
        private bool canExecAsync;
        private bool isExecAsyncPrepared;
        private bool isExecAsyncCanceled;
        
        
        /// <summary>
        /// Subclass hook for the synchronous step; its return value becomes Exec's result, and any
        /// exception it throws is logged by Exec instead of reaching the caller.
        /// </summary>
        protected abstract object ExecService(params object[] methodParameters);
        
        #region ƒRƒ“ƒXƒgƒ‰ƒNƒ^
        /// <summary>
        /// Every failure, including a null properties argument, is rethrown wrapped in
        /// FatalApplicationException. The async termination delegate is bound here, but the sync
        /// one is left for a subclass to set.
        /// </summary>
        public BaseClientApi(Garvavan.Evvero.EBConnect.Common.Properties properties)
        {
            try
            {
                if (properties == null)
                {
                    throw new System.ArgumentNullException();
                }
                
                this.properties = properties;
                this.asyncTermination = new BaseClientApi.MethodTerminationDlg(this.DoAsyncTermination);
            }
            catch (System.Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
        }
        #endregion
        
        
        #region O•”ƒAƒNƒZƒXƒvƒƒpƒeƒB
        /// <summary>
        /// The caller's callback is combined after ExecAsyncCallbackDefault, so it runs once the
        /// default callback has finished its termination; it may be null.
        /// </summary>
        public System.AsyncCallback ExecAsyncCallback
        {
            get
            {
                return this.execAsyncCallback;
            }
            set
            {
                this.execAsyncCallback = value;
            }
        }
        
        public bool CanExecAsync
        {
            get
            {
                return this.canExecAsync;
            }
        }
        #endregion
        
        #region O•”ƒƒ\ƒbƒh
        
        public object Exec(params object[] methodParameters)
        {
            object methodResult = null;
            System.Exception ex;
            try
            {
                // ExecService exceptions are logged and turned into a result code rather than
                // rethrown, so the caller reads the outcome from properties.External.
                try
                {
                    methodResult = this.ExecService(methodParameters);
                }
                catch (System.Exception e)
                {
                    ex = e;
                    HandleOtherException(ex);
                }
                finally
                {
                    // Combine with a single delegate returns that delegate, so this only reads the
                    // current value; termination runs only when a subclass has left
                    // syncTermination set.
                    this.syncTermination = (BaseClientApi.MethodTerminationDlg)System.Delegate.Combine(this.syncTermination);
                    if (null != this.syncTermination) {
                        this.syncTermination();
                    }
                    // canExecAsync follows the prepared flag on every Exec, including when
                    // ExecService threw.
                    this.canExecAsync = this.isExecAsyncPrepared;
                }
            }
            catch (FatalApplicationException result)
            {
                // Fatal exceptions pass through unwrapped so they are not wrapped twice; any other
                // exception from the handler or the finally block is wrapped below.
                throw result;
            }
            catch (System.Exception ex2)
            {
                ex = ex2;
                throw new FatalApplicationException(ex);
            }
            
            return methodResult;
        }
        
        protected void PrepareExecAsync()
        {
            this.isExecAsyncPrepared = true;
        }
        
        /// <summary>
        /// Does nothing unless the last Exec enabled async work. BeginInvoke runs ExecServiceAsync
        /// on a thread-pool thread and passes the delegate itself as state so the callback can call
        /// EndInvoke on it.
        /// </summary>
        public void ExecAsync()
        {
            if (this.canExecAsync)
            {
                try
                {
                    BaseClientApi.ExecServiceAsyncDlg execService = new BaseClientApi.ExecServiceAsyncDlg(this.ExecServiceAsync);
                    execService.BeginInvoke((System.AsyncCallback)System.Delegate.Combine(new System.AsyncCallback(this.ExecAsyncCallbackDefault), this.execAsyncCallback), execService);
                    // Cleared only after BeginInvoke succeeds, so a repeated ExecAsync does not
                    // start the work again.
                    this.canExecAsync = false;
                }
                catch (System.Exception ex)
                {
                    // If starting fails, async termination still runs. If that also fails, Online
                    // is set to 1, the start error is logged, and the termination error becomes
                    // the one wrapped and thrown.
                    System.Exception inner = ex;
                    try
                    {
                        this.InvokeAsyncTermination();
                    }
                    catch (System.Exception innerException)
                    {
                        this.properties.External.Online = 1;
                        this.HandleOtherException(inner);
                        inner = innerException;
                    }
                    throw new FatalApplicationException(inner);
                }
            }
        }
        
        /// <summary>
        /// Runs when the async work ends: EndInvoke rethrows any ExecServiceAsync exception, which
        /// is logged as a result code, and async termination runs in every case. Errors from
        /// termination are logged with Online set to 1 instead of escaping this thread.
        /// </summary>
        private void ExecAsyncCallbackDefault(System.IAsyncResult ar)
        {
            System.Exception ex;
            try
            {
                try
                {
                    BaseClientApi.ExecServiceAsyncDlg execServiceAsyncDlg = (BaseClientApi.ExecServiceAsyncDlg)ar.AsyncState;
                    execServiceAsyncDlg.EndInvoke(ar);
                }
                catch (System.Exception e)
                {
                    ex = e;
                    HandleOtherException(ex);
                }
                finally
                {
                    this.InvokeAsyncTermination();
                }
            }
            catch (System.Exception ex2)
            {
                ex = ex2;
                this.properties.External.Online = 1;
                this.HandleOtherException(ex);
            }
        }
        
        /// <summary>
        /// Empty by default; a subclass that calls PrepareExecAsync overrides this with the
        /// deferred work.
        /// </summary>
        protected virtual void ExecServiceAsync()
        {
        }
        
        /// <summary>
        /// Uses the same single-delegate Combine as Exec; if a subclass sets asyncTermination to
        /// null, termination is skipped.
        /// </summary>
        private void InvokeAsyncTermination()
        {
            this.asyncTermination = (BaseClientApi.MethodTerminationDlg)System.Delegate.Combine(this.asyncTermination);
            if (null != this.asyncTermination) {
                this.asyncTermination();
            }
        }
        
        /// <summary>
        /// Acts only when work was prepared but not started or already cancelled. It runs async
        /// termination in place of the work and blocks ExecAsync; isExecAsyncCanceled stays true,
        /// so later cancels do nothing.
        /// </summary>
        public void CancelExecAsync()
        {
            if (!this.isExecAsyncCanceled && this.canExecAsync)
            {
                try
                {
                    this.InvokeAsyncTermination();
                    this.canExecAsync = false;
                    this.isExecAsyncCanceled = true;
                }
                catch (System.Exception e) {
                    this.properties.External.Online = 1;
                    this.properties.External.ResultCd = "14000999";
                    this.properties.External.ResultMessage = null;
                    throw new FatalApplicationException(e);
                }
            }
        }
        
        protected virtual void DoSyncTermination() {
            this.DoDefaultTermination();
        }
        
        protected virtual void DoAsyncTermination()
        {
            this.DoDefaultTermination();
        }

        /// <summary>
        /// Applies the Online value recorded in onlineInfo only when it is marked updated, then
        /// releases the method permission; each step is skipped when its object is null.
        /// </summary>
        private void DoDefaultTermination()
        {
            if (null != this.onlineInfo && this.onlineInfo.IsUpdated)
            {
                this.properties.External.Online = this.onlineInfo.Next;
            }
            if (null != this.methodPermission)
            {
                this.methodPermission.ReleasePermission();
            }
        }
        #endregion
        
        #region —™—p“•”ƒƒ\ƒbƒh
        protected void SetResult(Garvavan.Evvero.EBConnect.Common.Properties properties, string resultCd, string resultMsg) {
            properties.External.ResultCd = resultCd;
            properties.External.ResultMessage = resultMsg;
        }
        
        /// <summary>
        /// Logs the exception, then sets the generic code 14000999 and clears the message;
        /// subclasses may override this.
        /// </summary>
        protected virtual void HandleOtherException(System.Exception ex)
        {
            LoggingService.ErrorLog(ex);


            this.properties.External.ResultCd = "14000999";

            this.properties.External.ResultMessage = null;
        }


        #endregion
        
        #region ƒfƒŠƒQ[ƒg
        private delegate void ExecServiceAsyncDlg();
        
        protected delegate void MethodTerminationDlg();
        #endregion
    }
}
