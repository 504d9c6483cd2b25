/*
 * Tracks which client API method is running by means of named system mutexes that are created but
 * never owned. Only whether a mutex with a given name exists carries meaning. The name ending in 0
 * marks that some method is in progress, and the name ending in a method's code marks that method.
 * EntryPermission creates both mutexes and keeps their handles in this instance's MutexList until
 * ReleasePermission closes them. The static IsProcessingMethod and GetCurrentMethodCode probe the
 * same names by opening a temporary mutex and reading whether it was newly created. Errors are
 * collected in a list; all but one are logged and that one is rethrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.ClientApi;

namespace Garvavan.Evvero.EBConnect.ClientApi.Utilities
{
    /// <summary>
    /// メソッド機能権限操作クラス
    /// </summary>
    internal class MethodPermission
    {
        /// <summary>
        /// 相互排他用Mutex書式
        /// </summary>
        private const string EBCONNECT_METHOD_PROCESS = "EBCONNECT_METHOD_PROCESS_";
        /// <summary>
        /// 処理可能判定用Mutexの添字
        /// </summary>
        private const int IDX_PROCESSABLE = 0;
        /// <summary>
        /// 現在実行中メソッド機能なし
        /// </summary>
        private const int CURRENT_METHOD_NONE = -1;
        /// <summary>
        /// メソッド機能権限情報リリースにて、相互排他用Mutex取得不能エラー
        /// </summary>
        private const int CANNOT_GET_PROCESSABLE_CD = 1;
        /// <summary>
        /// メソッド機能権限情報リリースにて、指定メソッド機能の相互排他用Mutex取得不能エラー
        /// </summary>
        private const int CANNOT_GET_SPECIFIED_CD = 2;
        /// <summary>
        /// The method code doubles as the key into MutexList and as the suffix of the
        /// method-specific mutex name.
        /// </summary>
        private ClientApiMethod code;
        /// <summary>
        /// Holds only handles that this instance opened. A handle stays here until a release closes
        /// it.
        /// </summary>
        private MutexList permissionMutexes;
        /// <summary>
        /// 新規インスタンスを生成します。
        /// </summary>
        /// <param name="code">メソッド機能識別番号</param>
        public MethodPermission(ClientApiMethod code)
        {
            // メソッド機能識別番号
            this.code = code;
            // 相互排他用Mutex
            permissionMutexes = new MutexList();
        }
        /// <summary>
        /// 現在実行中のメソッド機能識別番号の判定結果を取得します。
        /// </summary>
        public static ClientApiMethod CurrentMethodCode
        {
            get
            {
                // Probes the mutexes again on every read, so two reads can give different answers.
                ClientApiMethod currentMethodCode = GetCurrentMethodCode();
                return currentMethodCode;
            }
        }
        /// <summary>
        /// メソッド機能権限操作として機能権限をエントリします。
        /// </summary>
        /// <returns>メソッド機能権限判定結果</returns>
        public MethodPermissionResults EntryPermission()
        {
            // The result starts as Accept and collects flags. ProcessingOther marks the shared
            // mutex, and Illegal marks the method-specific one.
            MethodPermissionResults result = MethodPermissionResults.Accept;
            int indexCode = (int)code;
            // Every exception caught during entry or release is collected here, so the finally
            // block can report them together.
            ApplicationExceptionList exList = new ApplicationExceptionList();
            try
            {
                // 処理可能判定用Mutexを取得
                if (permissionMutexes[IDX_PROCESSABLE] == null)
                {
                    // Mutexの名称を生成（クライアントアプリケーション）
                    string name = EBCONNECT_METHOD_PROCESS + IDX_PROCESSABLE.ToString();
                    // クライアント多重起動そのものを抑止している場合はそもそもここまでこないのでエラーは考えなくてよい
                    bool isGetSucceed;
                    // With initiallyOwned false nothing is locked. createdNew is false when a
                    // mutex with this name already exists anywhere on the system, so another entry
                    // is already in progress.
                    permissionMutexes[IDX_PROCESSABLE] = new Mutex(false, name, out isGetSucceed);
                    // 取得できなかった（ほかでEntryPermissionが行われた）
                    if (!isGetSucceed)
                    {
                        // A handle is still stored even when the mutex already existed, so a later
                        // release closes it too.
                        result |= MethodPermissionResults.ProcessingOther;
                    }
                }
                else
                {
                    // すでにエントリしている（多重呼出）
                    result |= MethodPermissionResults.ProcessingOther;
                }
                // 指定されたメソッド機能識別番号毎の判定用Mutexを取得
                if (permissionMutexes[indexCode] == null)
                {
                    // Mutexの名称を生成（クライアントアプリケーション）
                    string name = EBCONNECT_METHOD_PROCESS + indexCode.ToString();
                    bool isGetSucceed;
                    // Same probe for the method-specific name, for example the prefix followed by
                    // the numeric ClientApiMethod value.
                    permissionMutexes[indexCode] = new Mutex(false, name, out isGetSucceed);
                    // 取得できなかったら：何らかのメソッド機能が同時に呼出された
                    if (!isGetSucceed)
                    {
                        // The method-specific mutex already existing means the same method is
                        // running elsewhere.
                        result |= MethodPermissionResults.Illegal;
                    }
                }
                else
                {
                    // すでにエントリしている（多重呼出）
                    result |= MethodPermissionResults.Illegal;
                }
                // 不当アクセス判定があれば
                if (result == MethodPermissionResults.Illegal)
                {
                    // This is thrown only when the collected flags equal Illegal exactly. Other
                    // combinations are returned to the caller instead.
                    throw new IllegalMethodPermissionException();
                }
            }
            catch (IllegalMethodPermissionException e)
            {
                // 不当アクセスのアプリケーション例外の追加
                exList.Add(e);
            }
            catch (Exception e)
            {
                // 分類不能なエラーのアプリケーション例外の追加
                result = MethodPermissionResults.Unknown;
                // Any unexpected error replaces the collected flags with Unknown, so the finally
                // block releases the handles.
                exList.Add(e);
            }
            finally
            {
                // Every result other than Accept closes both handles this instance opened, so a
                // refused caller leaves no mutexes behind.
                if (result != MethodPermissionResults.Accept)
                {
                    // 処理可能判定用Mutexを解放
                    ReleasePermission(indexCode, ref exList);
                }
                // 処理可能判定用Mutex類の解放に失敗した場合は下位から発生したアプリケーション例外を上位に伝播させる
                if (exList.Count > 0)
                {
                    // Every collected exception except the last is logged, and the list's Current
                    // is then thrown. With a single entry nothing is logged.
                    for (int i = 0; i<(exList.Count - 1); i++)
                    {
                        LoggingService.ErrorLog(exList[i]);
                    }
                    throw exList.Current;
                }
            }
            return result;
        }
        /// <summary>
        /// メソッド機能権限操作として機能権限を解放します。
        /// </summary>
        public void ReleasePermission()
        {
            // Releases the shared mutex and this instance's method mutex, then reports any close
            // failures in the same way as EntryPermission.
            ApplicationExceptionList exList = new ApplicationExceptionList();
            // 処理可能判定用Mutexを解放
            ReleasePermission((int)code, ref exList);
            // 処理可能判定用Mutex類の解放に失敗した場合は下位から発生したアプリケーション例外を上位に伝播させる
            if (exList.Count > 0)
            {
                for (int i = 0; i < (exList.Count - 1); i++)
                {
                    LoggingService.ErrorLog(exList[i]);
                }
                throw exList.Current;
            }
        }
        /// <summary>
        /// メソッド機能権限操作として機能権限をエントリしているかを判定します。
        /// </summary>
        /// <param name="code">メソッド機能識別番号</param>
        /// <returns>メソッド機能権限判定結果</returns>
        public static MethodPermissionResults IsProcessingMethod(ClientApiMethod code)
        {
            MethodPermissionResults result = MethodPermissionResults.Accept;
            int indexCode = (int)code;
            // 処理可能判定用Mutexの名称を生成（クライアントアプリケーション）
            string processableName = EBCONNECT_METHOD_PROCESS + IDX_PROCESSABLE.ToString();
            bool isGetSucceed;
            // The temporary mutex is disposed at once. If this probe created it, closing the last
            // handle removes it again, so the check does not leave the name in use.
            using (Mutex processableMutex = new Mutex(false, processableName, out isGetSucceed))
            {
                // 取得できなかったらほかでメソッド機能呼出中
                if (!isGetSucceed)
                {
                    result |= MethodPermissionResults.ProcessingOther;
                }
            }
            // 指定されたメソッド機能識別番号毎の判定用Mutexの名称を生成（クライアントアプリケーション）
            string name = EBCONNECT_METHOD_PROCESS + indexCode.ToString();
            using (Mutex mutex = new Mutex(false, name, out isGetSucceed))
            {
                // 取得できなかったら：同一プロセスでのメソッド機能混在呼出
                if (!isGetSucceed)
                {
                    // The method-specific probe sets Illegal, so the result can carry
                    // ProcessingOther, Illegal or both.
                    result |= MethodPermissionResults.Illegal;
                }
            }
            return result;
        }
        /// <summary>
        /// メソッド機能権限操作として機能権限を解放します。
        /// </summary>
        /// <param name="idxCode">解放メソッド機能識別番号</param>
        /// <param name="exList">アプリケーション例外リスト</param>
        private void ReleasePermission(int idxCode, ref ApplicationExceptionList exList)
        {
            Exception e;
            // 処理可能判定用Mutex
            if (permissionMutexes[IDX_PROCESSABLE] != null)
            {
                try
                {
                    // Close comes before Remove. If Close throws, the entry stays in the list, the
                    // error is recorded and the method-specific mutex is still attempted.
                    permissionMutexes[IDX_PROCESSABLE].Close();
                    permissionMutexes.Remove(IDX_PROCESSABLE);
                }
                catch (Exception ex)
                {
                    e = ex;
                    exList.Add(e);
                }
            }
            // 指定されたメソッド機能識別番号毎の判定用Mutex
            if (permissionMutexes[idxCode] != null)
            {
                try
                {
                    permissionMutexes[idxCode].Close();
                    permissionMutexes.Remove(idxCode);
                }
                catch (Exception ex)
                {
                    e = ex;
                    exList.Add(e);
                }
            }
        }
        /// <summary>
        /// 現在実行中のメソッド機能識別番号の判定結果を取得します。
        /// </summary>
        /// <returns>メソッド機能識別番号</returns>
        private static ClientApiMethod GetCurrentMethodCode()
        {
            // メソッド機能なし
            int currentMethod = CURRENT_METHOD_NONE;
            // 処理可能判定用Mutexの名称を生成（クライアントアプリケーション）
            string processableName = EBCONNECT_METHOD_PROCESS + IDX_PROCESSABLE.ToString();
            bool isGetSucceed;
            // The empty using block only records whether the shared name already existed.
            using (Mutex processableMutex = new Mutex(false, processableName, out isGetSucceed))
            {
            }
            // 取得できなかったらメソッド機能実行中
            if (!isGetSucceed)
            {
                // メソッド機能呼出中のメソッド機能を判定
                foreach (ClientApiMethod item in Enum.GetValues(typeof(ClientApiMethod)))
                {
                    // Method codes are probed in enum order, and the first whose mutex already
                    // exists is returned. Without a shared mutex no method is probed.
                    int mutexIndex = (int)item;
                    // 指定されたメソッド機能識別番号毎の判定用Mutexの名称を生成（クライアントアプリケーション）
                    string name = EBCONNECT_METHOD_PROCESS + mutexIndex.ToString();
                    using (Mutex mutex = new Mutex(false, name, out isGetSucceed))
                    {
                        // 取得できなかったら該当のメソッド機能が実行中
                        if (!isGetSucceed)
                        {
                            // 現在実行中である指定メソッド機能にセット
                            currentMethod = mutexIndex;
                            break;
                        }
                    }
                }
            }
            // When nothing is running, CURRENT_METHOD_NONE (-1) is cast to ClientApiMethod and
            // returned.
            return (ClientApiMethod)currentMethod;
        }
        /// <summary>
        /// 相互排他用Mutexリストクラス
        /// </summary>
        private class MutexList
        {
            /// <summary>
            /// A Hashtable keyed by boxed ints. Boxed ints with equal values match as keys, so the
            /// same index finds the same handle.
            /// </summary>
            private Hashtable mutexList;
            /// <summary>
            /// 新規インスタンスを生成します。
            /// </summary>
            public MutexList()
            {
                mutexList = new Hashtable();
            }
            /// <summary>
            /// インデクサ
            /// </summary>
            /// <param name="key">インデックス</param>
            /// <returns>相互排他用Mutex</returns>
            public Mutex this[object key]
            {
                set
                {
                    // Assigning to an existing key replaces the handle stored there.
                    mutexList[key] = value;
                }
                get
                {
                    // A missing key returns null, which the null checks in EntryPermission and
                    // ReleasePermission depend on.
                    return (Mutex)mutexList[key];
                }
            }
            /// <summary>
            /// 指定したキーを持つリスト要素を削除します。
            /// </summary>
            /// <param name="key">リスト要素を特定するキー</param>
            public void Remove(object key)
            {
                // Removing a key that is not present does nothing.
                mutexList.Remove(key);
            }
        }
    }
}
