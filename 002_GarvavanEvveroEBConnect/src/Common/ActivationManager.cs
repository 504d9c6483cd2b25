using System;
using System.Collections.Generic;
using System.Threading;
using Garvavan.Evvero.EBConnect.Services;
namespace Garvavan.Evvero.EBConnect.Common
{
    /**
     * <summary>
     * Provides a mechanism to control concurrent access to a synchronization primitive across multiple processes.
     * -Factory class for process control objects-
     * </summary>
     */
    internal class ActivationManager
    {
        /// <summary>
        /// This is the single shared instance. All state goes through the static methods.
        /// </summary>
        private static ActivationManager manager;               /* Process activation manager */
        /// <summary>
        /// Guards mutexList. The callback list is changed outside this lock.
        /// </summary>
        private static Object lockObject;                       /* Resource exclusion control object  */

        /// <summary>
        /// The key is the ActivationInfo reference. ActivationInfo does not override equality, so
        /// two instances with the same name are separate keys.
        /// </summary>
        private Dictionary<ActivationInfo, Mutex> mutexList;    /* Manage Mutex */
        private List<ActivationCallbackDlg> exitedCallbackList = new List<ActivationCallbackDlg>(); /* Process Exit Event list */


        /* ===========================================================================
         * Static Constructor
         * Method:     <<Constructor>> ActivationManager
         * Class:      ActivationManager
         * Param:      void
         * Description:Constructor
         * ===========================================================================
         */
        static ActivationManager()
        {
            // Both are created in the static constructor, before any static method can run.
            manager = new ActivationManager();
            lockObject = new Object();
        }

        /* ===========================================================================
         * Constructor /Destructor
         * Method:     <<Constructor>> ActivationManager
         * Class:      ActivationManager
         * Param:      void
         * Description:Constructor
         * ===========================================================================
         */
        private ActivationManager()
        {
            mutexList = new Dictionary<ActivationInfo, Mutex>();
        }

        /* ===========================================================================
         * Method:      Enter
         * Class:       ActivationManager
         * Param:       ActivationInfo actInfo
         * Return Type: bool
         * Accesslevel: public
         * Description: Register the process
         * ===========================================================================
         */
        public static bool Enter(ActivationInfo actInfo)
        {
            // Stays false when this actInfo is already registered. Calling Enter a second time
            // with the same instance returns false.
            bool isActivated = false;

            lock (lockObject)
            {
                if (!manager.mutexList.ContainsKey(actInfo))
                {
                    Mutex mutex = null;
                    try
                    {
                        // isActivated is true only when this call created the named mutex. If
                        // another process, or another ActivationInfo with the same name, holds it,
                        // the result is false.
                        mutex = new Mutex(false, actInfo.Name, out isActivated);
                        if (isActivated)
                        {
                            manager.mutexList[actInfo] = mutex;
                        }
                    }
                    finally
                    {
                        // A handle to a mutex that already existed is closed here, so only handles
                        // this process created are kept in the list.
                        if (!isActivated && mutex != null)
                        {
                            mutex.Close();
                            mutex = null;
                        }
                    }
                }
            }

            return isActivated;
        }


        /* ===========================================================================
         * Method:      Exit
         * Class:       ActivationManager
         * Param:       ActivationInfo     actInfo
         * Return Type: void
         * Accesslevel: public
         * Description: Exit process
         * ===========================================================================
         */
        public static void Exit(ActivationInfo actInfo)
        {
            bool executedExitedEvent = false;

            lock (lockObject)
            {
                // Exit on an actInfo that was never entered does nothing and runs no callbacks.
                if (manager.mutexList.ContainsKey(actInfo))
                {
                    Mutex mutex = manager.mutexList[actInfo];
                    if (mutex != null)
                    {
                        mutex.Close();
                        mutex = null;
                    }
                    manager.mutexList.Remove(actInfo);
                    // Callbacks run after the lock is released, so a callback may call Enter or
                    // Exit without blocking.
                    executedExitedEvent = true;
                }
            }

            if (executedExitedEvent)
            {
                ApplicationExceptionList apExLst = new ApplicationExceptionList();
                try
                {
                    // Every callback runs even if an earlier one throws. Each failure is collected
                    // in the list.
                    foreach (ActivationCallbackDlg callback in manager.exitedCallbackList)
                    {
                        try
                        {
                            callback.Invoke();
                        }
                        catch (System.Exception e)
                        {
                            apExLst.Add(e);
                        }
                    }
                    // The list is cleared only after all callbacks have run. It is also cleared
                    // after a callback fails, because each call has its own catch.
                    manager.exitedCallbackList.RemoveRange(0, manager.exitedCallbackList.Count);
                }
                catch (System.Exception e)
                {
                    apExLst.Add(e);
                }
                finally
                {
                    // One exception is rethrown and the rest are only logged. This throw happens
                    // after the mutex has already been released.
                    if (0 < apExLst.Count)
                    {
                        /* Process the first application exception of the exception list by rethrow */
                        BaseApplicationException exception = apExLst.Current;
                        apExLst.Remove(exception);
                        foreach (BaseApplicationException e in apExLst)
                        {
                            LoggingService.ErrorLog(e);
                        }
                        throw exception;
                    }
                }
            }
        }


        /* ===========================================================================
         * Method:      AddExitedCallback
         * Class:       ActivationManager
         * Param:       ActivationCallbackDlg callback
         * Return Type: void
         * Accesslevel: public
         * Description: Add process end event
         * ===========================================================================
         */
        public static void AddExitedCallback(ActivationCallbackDlg callback)
        {
            // A null callback is rejected, so Exit never invokes null.
            if (callback == null)
            {
                throw new ArgumentNullException();
            }

            // This add does not take lockObject.
            manager.exitedCallbackList.Add(callback);
        }
    }
}
