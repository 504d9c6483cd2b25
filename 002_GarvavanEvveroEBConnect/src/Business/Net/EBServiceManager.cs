/*
 * Keeps a per-thread registry of service clients whose Timeout is -1, so that another thread can
 * abort a call that has no time limit. The calling thread registers its client with SetInfiniteSvc
 * and removes it with ReleaseInfiniteSvc. AbortInfiniteSvc, given the thread that registered,
 * aborts that thread's client. All access to the static dictionary goes through one lock object.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Web.Services.Protocols;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.WebReferences;

namespace Garvavan.Evvero.EBConnect.Business.Net
{
    internal class EBServiceManager
    {
        private static Dictionary<Thread, EbsrvService> infiniteSvcDictionay;
        private static object lockObj;

        static EBServiceManager()
        {
            infiniteSvcDictionay = new Dictionary<Thread, EbsrvService>();
            lockObj = new object();
        }

        #region Public Method

        public static void SetInfiniteSvc(EbsrvService svc)
        {
            // Only clients with a timeout of exactly -1 are tracked; a client with any other
            // timeout is ignored and cannot be aborted here.
            if (svc.Timeout == -1)
            {
                AddInfiniteSvc(Thread.CurrentThread, svc);
            }
        }

        public static void ReleaseInfiniteSvc()
        {
            RemoveInfiniteSvc(Thread.CurrentThread);
        }

        public static void AbortInfiniteSvc(Thread mainThread)
        {
            lock (lockObj)
            {
                if (infiniteSvcDictionay.ContainsKey(mainThread))
                {
                    AbortSvc(infiniteSvcDictionay[mainThread]);
                }
            }
        }

        #endregion

        #region Private Method

        private static void AddInfiniteSvc(Thread mainThread, EbsrvService svc)
        {
            lock (lockObj)
            {
                // Dictionary.Add throws if this thread already has an entry, so ReleaseInfiniteSvc
                // must run before the same thread registers another client.
                infiniteSvcDictionay.Add(mainThread, svc);
            }
        }

        private static void RemoveInfiniteSvc(Thread mainThread)
        {
            lock (lockObj)
            {
                // Removing a thread that has no entry does nothing, so calling release without an
                // earlier registration is harmless.
                infiniteSvcDictionay.Remove(mainThread);
            }
        }

        private static void AbortSvc(EbsrvService svc)
        {
            try
            {
                // Runs while the registry lock is held. A failure to abort is logged and not
                // passed back to the thread that asked for the abort.
                svc.Abort();
            }
            catch (Exception ex)
            {
                LoggingService.ErrorLog(ex);
            }
        }

        #endregion

    }
}
