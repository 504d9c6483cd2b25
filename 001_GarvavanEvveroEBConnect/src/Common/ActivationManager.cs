/*
 * Guards against running the same activity twice by holding one named system mutex per
 * ActivationInfo in a single static instance. Enter creates the mutex and keeps it only if the
 * name was new. Exit closes the mutex, forgets it, and then invokes each callback registered
 * through AddExitedCallback a single time. The mutex table is accessed under lockObject, and Exit
 * runs the callbacks after leaving that lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.Common
{
    /// <summary>
    /// 多重起動制御を行うマネージャクラス
    /// </summary>
    internal class ActivationManager
    {
        private static ActivationManager manager;
        private static object lockObject;

        /// <summary>
        /// Keyed by ActivationInfo instance. Because that type keeps reference equality, Exit must
        /// receive the same object that was passed to Enter.
        /// </summary>
        private Dictionary<ActivationInfo, Mutex> mutexList;
        private List<ActivationCallbackDlg> exitedCallbackList;

        static ActivationManager()
        {
            manager = new ActivationManager();
            lockObject = new object();
        }

        private ActivationManager()
        {
            mutexList = new Dictionary<ActivationInfo, Mutex>();
            exitedCallbackList = new List<ActivationCallbackDlg>();
        }

        /// <summary>
        /// 多重起動制御情報を入力し、多重起動するかどうかを確認します
        /// </summary>
        /// <param name="actInfo">多重起動制御情報</param>
        /// <returns>多重起動するかどうか</returns>
        public static bool Enter(ActivationInfo actInfo)
        {
            bool createdFlag = false;

            lock (lockObject)
            {
                // An info that is already in the table makes Enter return false without touching
                // any mutex.
                if (!manager.mutexList.ContainsKey(actInfo))
                {
                    Mutex mutex = null;
                    try
                    {
                        // initiallyOwned is false, so nothing is acquired. createdFlag is true
                        // only when no mutex with this name existed before, which is what marks
                        // the activity as not yet running. The open handle keeps the name claimed
                        // until Exit closes it.
                        mutex = new Mutex(false, actInfo.Name, out createdFlag);
                        if (createdFlag)
                        {
                            manager.mutexList[actInfo] = mutex;
                        }
                    }
                    finally
                    {
                        // 初期化に失敗したら、Mutexを解放する
                        if (!createdFlag && mutex != null)
                        {
                            // When the name already existed, the handle just opened is closed so
                            // that this process does not keep the other holder's mutex open.
                            mutex.Close();
                            mutex = null;
                        }
                    }
                }
            }
            // True means this call claimed the name. False means the name was already claimed, by
            // this process or by another.
            return createdFlag;
        }

        /// <summary>
        /// 多重起動制御情報を入力し、多重起動制御を解除します
        /// </summary>
        /// <param name="actInfo">多重起動制御情報</param>
        public static void Exit(ActivationInfo actInfo)
        {
            bool findFlag = false;

            lock (lockObject)
            {
                if (manager.mutexList.ContainsKey(actInfo))
                {
                    Mutex mutex = manager.mutexList[actInfo];
                    if (mutex != null)
                    {
                        mutex.Close();
                        mutex = null;
                    }

                    manager.mutexList.Remove(actInfo);

                    findFlag = true;
                }
            }

            // Callbacks run only when the info was actually registered.
            if (findFlag)
            {
                // The callback list is cleared after this run, so a registration fires for one
                // Exit only; a caller must register again to be notified later.
                ApplicationExceptionList appExList = new ApplicationExceptionList();
                try
                {
                    // 多重起動されているアプリケーションに対して終了通知
                    foreach (ActivationCallbackDlg callback in manager.exitedCallbackList)
                    {
                        try
                        {
                            // A failing callback does not stop the others; its exception is
                            // collected.
                            callback();
                        }
                        catch (Exception ex)
                        {
                            appExList.Add(ex);
                        }
                    }

                    // コールバック関数リストのクリア
                    manager.exitedCallbackList.RemoveRange(0, manager.exitedCallbackList.Count);
                }
                catch (Exception ex)
                {
                    appExList.Add(ex);
                }
                finally
                {
                    // After all the callbacks have run, the exception the list exposes as Current
                    // is removed and rethrown, and each remaining one is only logged through
                    // LoggingService.
                    if (0 < appExList.Count)
                    {
                        BaseApplicationException ex = appExList.Current;
                        appExList.Remove(ex);

                        foreach (BaseApplicationException otherEx in appExList)
                        {
                            LoggingService.ErrorLog(otherEx);
                        }

                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// アプリケーションが終了したタイミングで呼び出されるメソッドを登録します。
        /// </summary>
        /// <param name="callback">アプリケーションが終了したタイミングで呼び出されるメソッド</param>
        public static void AddExitedCallback(ActivationCallbackDlg callback)
        {
            // A null callback is rejected before it is added, so Exit never invokes null.
            if (callback == null) throw new ArgumentNullException();

            manager.exitedCallbackList.Add(callback);
        }
    }
}
