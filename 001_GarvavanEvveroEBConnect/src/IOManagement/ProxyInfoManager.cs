/*
 * Keeps one in-memory copy of the proxy server settings, which are stored encrypted in a file in
 * the data directory, and rereads the file only after a file watcher has counted a new create or
 * change event on it. Initialize must run before any other public method, because it creates the
 * single manager that every static method uses. It starts the watcher, writes an initial file if
 * none exists and loads the settings. File reads and writes hold one named mutex for up to sixty
 * seconds of waiting. A load that fails on decryption, format or a missing file resets the file to
 * initial settings and then throws.
 */
using System;
using System.IO;
using System.Threading;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>代理サーバ設定アクセスマネージャクラス</summary>
    class ProxyInfoManager
    {
        /// <summary>プロキシ情報更新フラグ</summary>
        private const string EBCONNECT_PROXY_UPDATE_FLG
            = "EBCONNECT_PROXY_UPDATE_FLG";

        /// <summary>タイムアウト [単位:ミリ秒](60秒)</summary>
        private const int TIME_OUT = 60000;

        /// <summary>初期アクセス方法(処理方式:0)</summary>
        private const short INI_ACCESS_METHOD = 0;

        /// <summary>ファイル名→プロキシ情報</summary>
        private const String F_NAME_PROXY_INFO = "ProxyInfo.txt";

        /// <summary>代理サーバ設定（内包値）</summary>
        private ProxyInfoFileData innerProxyInfo;

        /// <summary>ファイル処理(更新)カウンタ(件数)</summary>
        private int updatedCount;

        /// <summary>代理サーバ設定ファイル監視処理</summary>
        private FileWatcher watcher;

        /// <summary>代理サーバ設定アクセスマネージャ</summary>
        private static ProxyInfoManager manager;

        /// <summary>コンストラクタ</summary>
        private ProxyInfoManager()
        {
            // The watcher's CreatedCount and ChangedCount for ProxyInfo.txt are later added
            // together and compared with updatedCount to decide whether the cached settings are
            // stale. The filters cover a rename, an overwrite and a re-creation of the file.
            watcher = new FileWatcher(FileEnvironments.DirData,
                F_NAME_PROXY_INFO,
                NotifyFilters.FileName
                    | NotifyFilters.LastWrite
                    | NotifyFilters.CreationTime);
            // Watching begins before Initialize checks for the file or writes it.
            watcher.StartAsync();
            // Disposing the watcher is tied to the activation manager's exit callback, so the
            // watcher stays alive for the life of the application and is not disposed anywhere
            // else here.
            ActivationCallbackDlg tmpDlg = () =>
            {
                watcher.Dispose();
            };
            ActivationManager.AddExitedCallback(tmpDlg);
        }

        #region publicメソッド
        /// <summary>初期化処理</summary>
        public static void Initialize()
        {
            // The manager is assigned first because GetProxyInfoFileData reads manager.watcher and
            // manager.innerProxyInfo. Since innerProxyInfo is still null at that point, the loaded
            // data is always cached, whatever its UserName.
            try
            {
                // 初期設定
                manager = new ProxyInfoManager();

                // 代理サーバ設定ファイルが存在しない。
                if (!System.IO.File.Exists(FileEnvironments.DirData
                    + F_NAME_PROXY_INFO))
                {
                    // 初期ファイル作成。
                    SaveToInitialFile();
                }

                // 代理サーバ設定を取得。
                ProxyInfoFileData fileData = GetProxyInfoFileData();

                // 取得した代理サーバ設定を内包値に格納。
                manager.innerProxyInfo = fileData;
            }
            catch (InternalFileAccessException ife)
            {
                throw ife;
            }
            catch (FatalApplicationException fae)
            {
                throw fae;
            }
            catch (Exception e)
            {
                // Every exception except the two application types above is wrapped, so callers
                // only ever see InternalFileAccessException or FatalApplicationException from
                // Initialize.
                throw new FatalApplicationException(e);
            }
        }

        /// <summary>ファイルに保存</summary>
        /// <param name="fileData">代理サーバ設定ファイルデータ</param>
        public static void SaveToFile(ProxyInfoFileData fileData)
        {
            // Writes the given settings encrypted while holding the shared mutex. The cache is not
            // changed here; it picks up the new content only after the watcher counts the write
            // and the next read reloads it, or after UpdateInnerProxyInfo is called.
            try
            {
                // ミューテックスの取得を準備。
                bool mutexAquired = false;
                // With initiallyOwned set to true, the thread owns the mutex at once only when
                // this call creates the named mutex, and mutexAquired reports that. Otherwise the
                // mutex already exists, in this process or another, and ownership has to be waited
                // for.
                using (Mutex m = new Mutex(true,
                    EBCONNECT_PROXY_UPDATE_FLG,
                    out mutexAquired))
                {
                    // 暗黙的に取得できなかった。
                    if (!mutexAquired)
                    {
                        // 指定した時間内にミューテックスが取得できなければ。
                        mutexAquired = m.WaitOne(TIME_OUT, false);
                        // If the wait runs past TIME_OUT (60000 ms), the save gives up with
                        // UnauthorizedProxyInfoException. The outer catch passes that exception
                        // through unchanged.
                        if (!mutexAquired)
                        {
                            // 排他エラーの例外。
                            throw new UnauthorizedProxyInfoException();
                        }
                    }

                    try
                    {
                        // 代理サーバ設定ファイルに保存。
                        SaveToProxyInfoFile(fileData);
                    }
                    finally
                    {
                        // Releasing in finally keeps a failed save from leaving the mutex owned.
                        // It runs inside the using block, so release happens before the handle is
                        // disposed.
                        m.ReleaseMutex();
                    }
                }
            }
            catch (UnauthorizedProxyInfoException upe)
            {
                throw upe;
            }
            catch (InternalFileAccessException ife)
            {
                throw ife;
            }
            catch (FatalApplicationException fae)
            {
                throw fae;
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
        }

        /// <summary>代理サーバ設定ファイルデータ取得</summary>
        /// <returns>代理サーバ設定ファイルデータ</returns>
        public static ProxyInfoFileData GetProxyInfoFileData()
        {
            ProxyInfoFileData rtnVal = null;
            try
            {
                // Sums both watcher counters. For example, if the last load recorded 1 create + 3
                // changes = 4, one more change makes this 5. Because 4 < 5, the file is reloaded.
                int currentUpdatedCount = manager.watcher.CreatedCount
                    + manager.watcher.ChangedCount;

                // 内包値を保有していないまたは更新回数が異なるとき。
                if ((manager.innerProxyInfo == null)
                    || (manager.updatedCount < currentUpdatedCount))
                {
                    ProxyInfoFileData proxyFileData = GetProxyFileData();

                    // A reload replaces the cache only when nothing is cached yet or the reloaded
                    // UserName is non-empty; otherwise the previous cache is returned.
                    // updatedCount has still advanced, so that file content is not read again
                    // until the watcher counts another event.
                    if ((manager.innerProxyInfo == null)
                        || (0 < proxyFileData.UserName.Length))
                    {
                        manager.innerProxyInfo = proxyFileData;
                    }
                }

                // 内包値を代理サーバ情報ファイルデータに格納。
                rtnVal = manager.innerProxyInfo;
            }
            catch (UnauthorizedProxyInfoException upe)
            {
                throw upe;
            }
            catch (InternalFileAccessException ife)
            {
                throw ife;
            }
            catch (FatalApplicationException fae)
            {
                throw fae;
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
            return rtnVal;
        }

        /// <summary>代理サーバ設定内包値の更新</summary>
        /// <param name="fileData">代理サーバ設定ファイルデータ</param>
        public static void UpdateInnerProxyInfo(ProxyInfoFileData fileData)
        {
            // Sets the cache directly, without writing the file or changing updatedCount. The next
            // watcher-detected change can replace this value, subject to the UserName rule in
            // GetProxyInfoFileData.
            manager.innerProxyInfo = fileData;
        }
        #endregion

        #region privateメソッド
        /// <summary>代理サーバ設定を取得</summary>
        /// <returns>代理サーバ設定ファイルデータ</returns>
        private static ProxyInfoFileData GetProxyFileData()
        {
            // Loads and decrypts the file while holding the mutex and returns the data only on
            // success, because every failure path throws. aelist collects the load error and any
            // error raised while resetting the file, so that the extra errors can be logged in the
            // outer finally.
            ProxyInfoFileData fileData = null;
            ApplicationExceptionList aelist = null;
            try
            {
                bool mutexAquired;
                try
                {
                    // ミューテックスの取得を準備。
                    mutexAquired = false;
                    using (Mutex m = new Mutex(true,
                        EBCONNECT_PROXY_UPDATE_FLG,
                        out mutexAquired))
                    {
                        // 暗黙的に取得できなかった。
                        if (!mutexAquired)
                        {
                            // 指定した時間内にミューテックスが取得できなければ。
                            mutexAquired = m.WaitOne(TIME_OUT, false);
                            if (!mutexAquired)
                            {
                                // 排他エラーの例外。
                                throw new UnauthorizedProxyInfoException();
                            }
                        }
                        // The mutex is released in this finally whether the load succeeds,
                        // triggers a reset or throws.
                        try
                        {
                        // 代理サーバ設定ファイル情報
                        ProxyInfoFileInfo fileInfo
                            = new ProxyInfoFileInfo();
                        // 代理サーバ設定ファイル-ファイル区分
                        fileInfo.FileType
                            = "02010008";
                        // 代理サーバ設定ファイル-ファイルパス
                        fileInfo.FilePath
                            = FileEnvironments.DirData
                                + F_NAME_PROXY_INFO;
                        // 代理サーバ設定ファイル-暗復号区分
                        fileInfo.CryptMethod
                            = CryptMethod.Decrypt;

                        // updatedCount is recorded only after a successful Load. A failed load
                        // leaves it behind the watcher counts, so the next read tries again.
                        try
                        {
                            // ファイルアクセス(代理サーバ設定ファイルデータ取得)。
                            fileData = (ProxyInfoFileData)FileController
                                .Load(fileInfo);

                            // ファイル更新カウンタ(件数)更新
                            manager.updatedCount
                                = manager.watcher.CreatedCount
                                    + manager.watcher.ChangedCount;
                        }
                        catch (FileIOException fioe)
                        {
                            // 例外コード。
                            string exceptionCd = fioe.ExceptionCd;

                            // ファイル復号化エラー。
                            if ("FileCrypt".Equals(exceptionCd))
                            {
                                // After a decryption failure, the file is overwritten with initial
                                // settings. Any error from that reset is added to the list instead
                                // of being thrown, so the load error is not lost.
                                aelist = new ApplicationExceptionList(fioe);
                                try
                                {
                                    // システム初期状態に戻す。
                                    SaveToInitialFile();
                                }
                                catch (Exception e)
                                {
                                    aelist.Add(e);
                                }
                            }
                            // ファイル内容エラー。
                            else if ("FileFormat".Equals(
                                         exceptionCd))
                            {
                                aelist = new ApplicationExceptionList(fioe);
                                try
                                {
                                    // システム初期状態に戻す。
                                    SaveToInitialFile();
                                }
                                catch (Exception e)
                                {
                                    aelist.Add(e);
                                }
                            }
                            // ファイル不在エラーの場合。
                            else if ("FileNotExist".Equals(
                                         exceptionCd))
                            {
                                aelist = new ApplicationExceptionList(fioe);
                                try
                                {
                                    // システム初期状態に戻す。
                                    SaveToInitialFile();
                                }
                                catch (Exception e)
                                {
                                    aelist.Add(e);
                                }
                            }
                            else
                            {
                                // Any other FileIOException code is rethrown with no reset. The
                                // catches below then map it by type.
                                throw fioe;
                            }
                            // Throws the list's Current entry. The outer finally removes that same
                            // entry and logs the rest, so one error reaches the caller and any
                            // others go to the error log.
                            throw aelist.Current;
                        }
                        }
                        finally
                        {
                            m.ReleaseMutex();
                        }
                    }
                }
                catch (UnauthorizedProxyInfoException upe)
                {
                    throw upe;
                }
                catch (InternalFileAccessException ife)
                {
                    throw ife;
                }
                catch (FileNotExistException fne)
                {
                    // A missing or unreadable file becomes InternalFileAccessException, and any
                    // other FileIOException becomes FatalApplicationException carrying its code
                    // and file type.
                    throw new InternalFileAccessException(fne);
                }
                catch (FileReadException fre)
                {
                    throw new InternalFileAccessException(fre);
                }
                catch (FileIOException fioe)
                {
                    throw new FatalApplicationException(
                        fioe.ExceptionCd,
                        fioe.FileType,
                        fioe);
                }
                catch (FatalApplicationException fae)
                {
                    throw fae;
                }
                catch (Exception e)
                {
                    throw new FatalApplicationException(e);
                }
            }
            finally
            {
                // 例外リストが生成されている。
                if (aelist != null && 0 < aelist.Count)
                {
                    // Example: a decryption error followed by a failed reset gives a list of two
                    // entries. The thrown Current entry is removed, and the remaining one is
                    // logged.
                    aelist.Remove(aelist.Current);

                    foreach (BaseApplicationException ae in aelist)
                    {
                        LoggingService.ErrorLog(ae);
                    }
                }
            }
            return fileData;
        }

        /// <summary>代理サーバ情報ファイルに保存</summary>
        /// <param name="fileData">代理サーバ情報ファイルデータ</param>
        private static void SaveToProxyInfoFile(ProxyInfoFileData fileData)
        {
            // Builds the same file type code and path as the load, with Encrypt in place of
            // Decrypt. A write failure maps to InternalFileAccessException, and crypt and other
            // I/O failures map to FatalApplicationException. No mutex is taken here, so callers
            // decide whether to lock.
            try
            {
                // 代理サーバ設定ファイル情報
                ProxyInfoFileInfo fileInfo
                    = new ProxyInfoFileInfo();
                // 代理サーバ設定ファイル-ファイル区分
                fileInfo.FileType
                    = "02010008";
                // 代理サーバ設定ファイル-ファイルパス
                fileInfo.FilePath
                    = FileEnvironments.DirData
                        + F_NAME_PROXY_INFO;
                // 代理サーバ設定ファイル-ファイルデータ
                fileInfo.FileData = fileData;
                // 代理サーバ設定ファイル-暗復号区分
                fileInfo.CryptMethod
                    = CryptMethod.Encrypt;

                // ファイルアクセス(代理サーバ設定ファイル保存)。
                FileController.Save(fileInfo);
            }
            catch (FileWriteException fwe)
            {
                throw new InternalFileAccessException(fwe);
            }
            catch (FileCryptException fce)
            {
                throw new FatalApplicationException(
                    fce.ExceptionCd,
                    fce.FileType,
                    fce);
            }
            catch (FileIOException fioe)
            {
                throw new FatalApplicationException(
                    fioe.ExceptionCd,
                    fioe.FileType,
                    fioe);
            }
            catch (FatalApplicationException fae)
            {
                throw fae;
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
        }

        /// <summary>初期ファイル作成処理</summary>
        private static void SaveToInitialFile()
        {
            try
            {
                // The initial settings are built from two nulls. When this runs from
                // GetProxyFileData, the caller already holds the mutex; when it runs from
                // Initialize, no mutex is held.
                ProxyInfoFileData fileData
                    = new ProxyInfoFileData(null, null);

                SaveToProxyInfoFile(fileData);
            }
            catch (InternalFileAccessException ife)
            {
                throw ife;
            }
            catch (FatalApplicationException fae)
            {
                throw fae;
            }
        }
        #endregion
    }
}
