/*
 * Keeps one process-wide cached copy of the proxy record that is stored encrypted in ProxyInfo.txt
 * under the data directory, and coordinates reads and writes of that file across processes through
 * a named mutex. Initialize must run first: it builds the singleton, whose constructor starts a
 * FileWatcher on the file, writes an initial record if the file is missing, and loads the cache.
 * GetProxyInfoFileData returns the cache and rereads the file only when the watcher has counted
 * more create or change events than it had at the last successful load. SaveToFile and
 * GetProxyFileData hold the mutex around their file access, and the public methods map file-layer
 * errors to InternalFileAccessException or FatalApplicationException.
 */
using System;
using System.IO;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Services;
using System.Threading;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// プロキシ情報管理クラス
    /// </summary>
    /// <remarks>
    /// <para>Version     : 1.0.0</para>
    /// <para>Since       : 1.0.0</para>
    /// <para>Date        : 2012/09/21</para>
    /// </remarks>
    internal class ProxyInfoManager
    {
        /// <summary>
        /// Mutex名：EbConnect起動フラグ
        /// </summary>
        private const string EBCONNECT_PROXY_UPDATE_FLG = "EBCONNECT_PROXY_UPDATE_FLG";

        /// <summary>
        /// 最大時間(ミリ秒)
        /// </summary>
        private const int TIME_OUT = 60000;

        /// <summary>
        /// 初期化時のアクセス方法
        /// </summary>
        private const short INI_ACCESS_METHOD = 0;

        /// <summary>
        /// テンポラリファイル名：プロキシ情報
        /// </summary>
        private const string F_NAME_PROXY_INFO = "ProxyInfo.txt";

        /// <summary>
        /// インナープロキシ情報データ
        /// </summary>
        private ProxyInfoFileData innerProxyInfo;

        /// <summary>
        /// 更新回数
        /// </summary>
        private int updatedCount;
        
        /// <summary>
        /// ファイル監視
        /// </summary>
        private FileWatcher watcher;

        /// <summary>
        /// プロキシ情報
        /// </summary>
        private static ProxyInfoManager manager;

        /// <summary>
        /// プロキシ情報管理クラスのコンストラクタです。
        /// </summary>
        private ProxyInfoManager()
        {
            // ファイルの監視開始
            watcher = new FileWatcher(
                FileEnvironments.DirData, 
                F_NAME_PROXY_INFO, 
                NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.CreationTime);

            // The watcher's CreatedCount and ChangedCount are what GetProxyInfoFileData compares
            // with updatedCount to decide whether the cached record is stale.
            watcher.StartAsync();

            // The watcher is disposed only through this exit callback, so it keeps counting events
            // for as long as the process runs.
            ActivationManager.AddExitedCallback(() =>
            {
                watcher.Dispose();
            });

        }

        /// <summary> 
        /// プロキシ情報管理を初期化します。
        /// </summary>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでファイル操作に失敗した場合発生します。 
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// 初期化でアプリレベルでの致命的な問題が発生した場合に発生します。
        /// </exception>
        public static void Initialize()
        {
            try
            {
                // The singleton has to exist before the load below, because GetProxyInfoFileData
                // dereferences manager and its watcher. Calling Initialize again replaces the
                // singleton and starts another watcher.
                manager = new ProxyInfoManager();
                //テンポラリファイルの存在チェック

                if (!File.Exists(FileEnvironments.DirData + F_NAME_PROXY_INFO))
                {
                   // A missing file is replaced with an initial record holding a null user name
                   // and password, so the load that follows has something to read on first start.
                   SaveToInitialFile();
                }
                //プロキシ情報ファイルから初期値の取得
                ProxyInfoFileData fileData = GetProxyInfoFileData();
                // The fresh manager's cache was null, so the call above read the file; its result
                // becomes the cache.
                manager.innerProxyInfo = fileData;
                
            }
            catch (InternalFileAccessException e)
            {
                // Exceptions already in the application's own types pass through, and any other
                // exception is wrapped in FatalApplicationException by the last catch.
                throw e;
            }
            catch (FatalApplicationException e)
            {
                throw e;

            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
        }

        /// <summary>
        /// プロキシ情報ファイルにプロキシ情報を登録します。
        /// </summary>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでファイル操作に失敗した場合発生します。 
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// ファイル参照でアプリレベルでの致命的な問題が発生した場合に発生します。
        /// </exception>
        public static void SaveToFile(ProxyInfoFileData fileData)
        {
            try
            {
                bool createdNew = false;
                // The named mutex is shared by every process that opens the same name.
                // initiallyOwned grants ownership only when this call creates it; when it already
                // existed, createdNew comes back false and ownership has to be taken with WaitOne.
                using (Mutex mutex = new Mutex(initiallyOwned: true, name: EBCONNECT_PROXY_UPDATE_FLG, createdNew: out createdNew))
                {
                    if (!createdNew)
                    {
                        // Waits up to TIME_OUT, 60000 ms, and a timeout becomes
                        // UnauthorizedProxyInfoException. An abandoned mutex makes WaitOne throw
                        // AbandonedMutexException, which reaches the last catch and becomes
                        // FatalApplicationException.
                        createdNew = mutex.WaitOne(TIME_OUT, false);
                        if (!createdNew)
                        {
                            throw new UnauthorizedProxyInfoException();
                        }
                    }
                    //プロキシ情報ファイルに保存する。(ロック確保時間が許容限界属性情報ファイルにプロキシ情報を登録します。)
                    try
                    {
                        // Writing the watched file raises its change count, so once the watcher
                        // has counted the write, the next GetProxyInfoFileData rereads the file
                        // instead of returning the old cache.
                        SaveToProxyInfoFile(fileData);
                    }
                    finally
                    {
                        // Releasing in finally keeps the lock from staying held when the save
                        // throws; this point is reached only after ownership was gained by
                        // creating the mutex or by WaitOne.
                        mutex.ReleaseMutex();
                    }
                }
            }
            catch (UnauthorizedProxyInfoException e)
            {
                throw e;
            }
            catch (InternalFileAccessException e)
            {
                throw e;
            }
            catch (FatalApplicationException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
        }
        /// <summary>
        /// プロキシ情報を情報を取得して返却します。
        /// なお、プロキシ情報ファイルが存在し、かつ、ファイル情報が読み取れない場合は、 プロキシ情報ファイルを初期化します。
        /// </summary>
        /// <exception cref="InternalFileAccessException">
		/// (共通仕様書通りに実装します。)
        /// </exception>
        /// <exception cref="FatalApplicationException">
		/// (共通仕様書通りに実装します。)
        /// </exception>
        public static ProxyInfoFileData GetProxyInfoFileData()
        {
            ProxyInfoFileData proxyInfoFileData = null;
            try
            {
                // This is the sum of create and change events seen so far, and GetProxyFileData
                // stores the same sum in updatedCount after each successful load. Example:
                // CreatedCount 1 and ChangedCount 2 give 3, and with updatedCount at 2 the file is
                // read again.
                int currentUpdateCount = manager.watcher.CreatedCount + manager.watcher.ChangedCount;

                if (manager.innerProxyInfo == null || manager.updatedCount < currentUpdateCount)
                {
                    //プロキシ情報ファイル
                    ProxyInfoFileData retFileData = GetProxyFileData();
                    // A reloaded record replaces the cache only when there is no cache yet or its
                    // user name has at least one character. A reload with an empty user name
                    // leaves the previous record in use, while updatedCount has still moved
                    // forward, so the same events do not cause another read.
                    if (manager.innerProxyInfo == null || 0 < retFileData.UserName.Length)
                    {
                        //インナー変数
                        manager.innerProxyInfo = retFileData;
                    }
                    
                }

                proxyInfoFileData = manager.innerProxyInfo;
            }
            catch (UnauthorizedProxyInfoException e)
            {
                throw e;
            }
            catch (InternalFileAccessException e)
            {
                throw e;
            }
            catch (FatalApplicationException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
            return proxyInfoFileData;
        }

        /// <summary>
        /// プロキシ情報管理クラスのインナープロキシ情報を更新します。
        /// </summary>
        /// <param name="fileData">ファイルデータ</param>
        public static void UpdateInnerProxyInfo(ProxyInfoFileData fileData)
        {
            // Sets the cache directly without touching updatedCount, so a watcher event counted
            // after the last load still makes the next GetProxyInfoFileData read the file, which
            // may replace this value.
            manager.innerProxyInfo = fileData;
        }

        /// <summary>
        /// プロキシ情報ファイルの情報を取得して返却します。
        /// なお、プロキシ情報ファイルが存在し、かつ、ファイル情報が読み取れない場合は、プロキシ情報ファイルを初期化します。
        /// </summary>
        /// <exception cref="InternalFileAccessException">
		/// (共通仕様書通りに実装します。)
        /// </exception>
        /// <exception cref="FatalApplicationException">
		/// (共通仕様書通りに実装します。)
        /// </exception>
        private static ProxyInfoFileData GetProxyFileData()
        {
            ProxyInfoFileData proxyInfoFileData = null;
            ApplicationExceptionList exceptionList = null;
            try
            {
                bool createdNew = false;
                // Same cross-process locking as SaveToFile: an existing mutex is waited on for up
                // to TIME_OUT before the file is read.
                using (Mutex mutex = new Mutex(initiallyOwned: true, name: EBCONNECT_PROXY_UPDATE_FLG, createdNew: out createdNew))
                {
                    if (!createdNew)
                    {
                        createdNew = mutex.WaitOne(TIME_OUT, false);
                        if (!createdNew)
                        {
                            throw new UnauthorizedProxyInfoException();
                        }
                    }

                    try
                    {
                    ProxyInfoFileInfo fileInfo = new ProxyInfoFileInfo();
                    fileInfo.FileType = "02010008";
                    fileInfo.FilePath = FileEnvironments.DirData + F_NAME_PROXY_INFO;
                    fileInfo.CryptMethod = CryptMethod.Decrypt;

                    try
                    {
                        // Reads and decrypts ProxyInfo.txt. updatedCount is set only after a
                        // successful load, so a failed read leaves the cache counted as stale and
                        // the next call tries again.
                        proxyInfoFileData = (ProxyInfoFileData)FileController.Load(fileInfo);
                        manager.updatedCount = manager.watcher.CreatedCount + manager.watcher.ChangedCount;
                    }
                    catch (FileIOException e)
                    {
                        switch (e.ExceptionCd)
                        {
                            // For a file that cannot be decrypted, parsed or found, the file is
                            // rewritten with the initial record and the load error is still
                            // thrown; an error from that rewrite is added to the list so it is not
                            // lost.
                            case "FileCrypt":
                            case "FileFormat":
                            case "FileNotExist":
                                exceptionList = new ApplicationExceptionList(e);
                                try
                                {
                                    SaveToInitialFile();
                                }
                                catch (Exception ex)
                                {
                                    exceptionList.Add(ex);
                                }

                                // The entry that Current names is thrown, and the finally block
                                // below removes that entry from the list and logs every other
                                // entry, so a failed rewrite is recorded.
                                throw exceptionList.Current;

                            default:
                                throw e;
                        }
                    }
                    }
                    finally
                    {
                        mutex.ReleaseMutex();
                    }

                    
                }

            }
            catch (UnauthorizedProxyInfoException e)
            {
                throw e;
            }
            catch (InternalFileAccessException e)
            {
                throw e;
            }
            catch (FileNotExistException e)
            {
                throw new InternalFileAccessException(e);
            }
            catch (FileReadException e)
            {
                throw new InternalFileAccessException(e);

            }
            catch (FileIOException e)
            {
                // Any FileIOException not mapped above ends as FatalApplicationException carrying
                // its exception code and file type.
                throw new FatalApplicationException(e.ExceptionCd, e.FileType, e);
            }
            catch (FatalApplicationException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
            finally
            {
                if (exceptionList != null && 0 < exceptionList.Count)
                {
                    exceptionList.Remove(exceptionList.Current);
                    foreach (BaseApplicationException e in exceptionList)
                    {
                        LoggingService.ErrorLog(e);
                    }
                }
            }
            return proxyInfoFileData;
        }

        /// <summary>
        /// プロキシ情報ファイルにプロキシ情報を登録します。
        /// </summary>
        /// <exception cref="InternalFileAccessException">
		/// (共通仕様書通りに実装します。)
        /// </exception>
        /// <exception cref="FatalApplicationException">
		/// (共通仕様書通りに実装します。)
        /// </exception>
        private static void SaveToProxyInfoFile(ProxyInfoFileData fileData)
        {
            try
            {
                // Writes the record encrypted, using the same path and file type code that
                // GetProxyFileData reads with Decrypt. No mutex is taken here: SaveToFile and the
                // recovery in GetProxyFileData call this while holding it, and Initialize reaches
                // it through SaveToInitialFile without it.
                FileController.Save(new ProxyInfoFileInfo()
                {
                    FileType = "02010008",
                    FilePath = FileEnvironments.DirData + F_NAME_PROXY_INFO,
                    FileData = fileData,
                    CryptMethod = CryptMethod.Encrypt
                });
            }
            catch (FileWriteException e)
            {
                throw new InternalFileAccessException(e);

            }
            catch (FileCryptException e)
            {
                throw new FatalApplicationException(e.ExceptionCd, e.FileType, e);
            }
            catch (FileIOException e)
            {
                throw new FatalApplicationException(e.ExceptionCd, e.FileType, e);

            }
            catch (FatalApplicationException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
        }

        /// <summary>
        /// プロキシ情報ファイルに初期値を登録します。
        /// </summary>
        /// <exception cref="InternalFileAccessException">
		/// (共通仕様書通りに実装します。)
        /// </exception>
        /// <exception cref="FatalApplicationException">
		/// (共通仕様書通りに実装します。)
        /// </exception>
        private static void SaveToInitialFile()
        {
            try
            {
                // A null user name and a null password form the initial record written for a
                // missing or unreadable file.
                ProxyInfoFileData fileData = new ProxyInfoFileData(null, null);
                // SaveToProxyInfoFile turns every failure into one of the two types caught below,
                // so these catches cover whatever the save can throw.
                SaveToProxyInfoFile(fileData);
            }
            catch (InternalFileAccessException e)
            {
                throw e;
            }
            catch (FatalApplicationException e)
            {
                throw e;
            }
        }
    }
}
