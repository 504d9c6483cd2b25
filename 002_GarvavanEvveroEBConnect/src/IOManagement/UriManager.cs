/*
 * Keeps one shared list of connection endpoints and the access method read from an encrypted
 * settings file in the data directory. Each endpoint entry pairs a URL with a copy whose host is
 * replaced by an IP value. Initialize must run first: it creates the single manager, starts a
 * FileWatcher on the file, writes a default file if none exists, then reads it and builds the
 * list. GetUriData rereads the file only when the watcher's created and changed counts have grown
 * since the last read, while GetFileData rereads it every time. Reads and SaveToFile writes take
 * the same named mutex, waiting up to 60 seconds for it, and failures surface as
 * InternalFileAccessException, UnauthorizedUriConfigException or FatalApplicationException.
 */
using System;

using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Threading;


using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.IOManagement {
    /// <summary>
    /// The instance lives in the static manager field, and GetFileData, GetUriData and the private
    /// read and list helpers dereference it, so Initialize has to run before any of them.
    /// </summary>
    internal class UriManager {

        /// <summary>
        /// EBConnect方式へ移行フラグ(URIマネージャー制御用)
        /// </summary>
        private const String EBCONNECT_URI_UPDATE_FLG = "EBCONNECT_URI_UPDATE_FLG";

        /// <summary>
        /// タイムアウト時間(ミリ秒)
        /// </summary>
        private const int TIME_OUT = 60000;

        /// <summary>
        /// アクセス許可方法の初期値
        /// </summary>
        private const short INI_ACCESS_METHOD = 0;

        /// <summary>
        /// Appended directly to FileEnvironments.DirData, so that path has to end with a directory
        /// separator; the watcher filters on the same name.
        /// </summary>
        private const String F_NAME_URI_CONFIG = "URIInfo.txt";

        /// <summary>
        /// Used unless the environment file's Mode collection has TEST set to "1". The update and
        /// transfer CA constants hold the same string but still become separate entries.
        /// </summary>
        private const String EB_CENTER_URL = "https://eb-center.example/EBS2/ONLINE/ebsrv";
        private const String CA_CENTER_URL_NEW = "https://ca-issue.example/CA/ONLINE/casrv";
        private const String CA_CENTER_URL_UPDATE = "https://ca-change.example/CA/ONLINE/casrv";
        private const String CA_CENTER_URL_TRAN = "https://ca-change.example/CA/ONLINE/casrv";

        // 本番IPアドレス
        private const String EB_CENTER_IP = "0.0.0.0";
        /// <summary>
        /// SetUriList puts each IP value in place of the host of its matching URL; in test mode the
        /// EB_IP and CA_IP_* keys override them.
        /// </summary>
        private const String CA_CENTER_IP_NEW = "0.0.0.0";
        private const String CA_CENTER_IP_UPDATE = "0.0.0.0";
        private const String CA_CENTER_IP_TRAN = "0.0.0.0";

        /// <summary>
        /// Null until SetUriList runs; every rebuild assigns a new array instead of editing the old
        /// one.
        /// </summary>
        private UriData[] uriList = null;
        /// <summary>
        /// Watcher created-plus-changed total at the last successful read. For example, a read at
        /// counts 2 and 3 stores 5; a write that raises the changed count to 4 makes the next
        /// GetUriData see 6 &gt; 5 and reread.
        /// </summary>
        private int updatedCount = 0;
        private FileWatcher watcher;



        private static UriManager manager = null;
        private UriManager() {
            watcher = new FileWatcher(FileEnvironments.DirData, F_NAME_URI_CONFIG, NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.CreationTime);
            watcher.StartAsync();
            ActivationManager.AddExitedCallback(delegate() { ((IDisposable)watcher).Dispose(); });
        }

        /// <summary>
        /// URIマネージャ初期化
        /// </summary>
        /// <param name="fileData">環境ファイルデータ</param>
        /// <exception cref="InternalFileAccessException">UriInfoファイルアクセスエラー。リトライ可能</exception>
        /// <exception cref="FatalApplicationException">致命的なエラー。リトライ不可</exception>
        public static void Initialize(EnvironmentFileData fileData) {
            try {
                // The instance has to exist before GetUriFileData runs, because a successful read
                // stores the watcher counts in it.
                manager = new UriManager(); // constructor

                // A missing file is replaced by a default that holds access method 0, so the read
                // below has a file to decrypt.
                if (!File.Exists(FileEnvironments.DirData + F_NAME_URI_CONFIG)) {
                    // 環境設定情報を保持したファイルが無い場合デフォルトファイルを出力する
                    SaveToInitialFile();
                }

                UriFileData uriData = GetUriFileData();
                SetUriList(fileData, uriData.AccessMethod);

            } catch (InternalFileAccessException ex) {
                throw ex;
            } catch (FatalApplicationException ex) {
                throw ex;
            } catch (Exception ex) {
                throw new FatalApplicationException(ex);
            }
        }

        /// <summary>
        /// データをファイルに保存する
        /// </summary>
        /// <param name="fileData">URIファイルデータ</param>
        /// <exception cref="InternalFileAccessException">UriInfoファイルアクセスエラー。リトライ可能</exception>
        /// <exception cref="FatalApplicationException">致命的なエラー。リトライ不可</exception>
        /// <exception cref="UnauthorizedUriConfigException">URI管理ファイル書換し権限エラー。リトライ可能</exception>
        public static void SaveToFile(UriFileData fileData) {
            try {
                bool createdNew = false;
                // Named mutex shared with GetUriFileData. Initial ownership is granted only when
                // this call creates the mutex; otherwise createdNew is false and the call has to
                // wait.
                using (Mutex mutex = new Mutex(true, EBCONNECT_URI_UPDATE_FLG, out createdNew)) {
                    if (!createdNew) {
                        // Waits at most TIME_OUT (60,000 ms); false means another holder kept the
                        // mutex that long, and the save is abandoned.
                        createdNew = mutex.WaitOne(TIME_OUT, false);
                        if (!createdNew) {
                            // タイムアウト、取得失敗時
                            throw new UnauthorizedUriConfigException();
                        }
                    }
                    try {
                        SaveToUriConfigFile(fileData);
                    } finally {
                        // Runs only after ownership was obtained above, and runs even when the
                        // write fails.
                        mutex.ReleaseMutex();
                    }
                }
            } catch (UnauthorizedUriConfigException ex) {
                throw ex;
            } catch (InternalFileAccessException ex) {
                throw ex;
            } catch (FatalApplicationException ex) {
                throw ex;
            } catch (Exception ex) {
                throw new FatalApplicationException(ex);
            }
        }

        /// <summary>
        /// Rereads the file unconditionally and applies its access method to the current list, then
        /// returns the decrypted file data.
        /// </summary>
        public static UriFileData GetFileData() {

            UriFileData returnModel = null;

            try {
                returnModel = GetUriFileData();
                UpdateUriList(returnModel);
            } catch (InternalFileAccessException ex) {
                throw ex;
            } catch (UnauthorizedUriConfigException ex) {
                throw ex;
            } catch (FatalApplicationException ex) {
                throw ex;
            } catch (Exception ex) {
                throw new FatalApplicationException(ex);
            }

            return returnModel;
        }

        /// <summary>
        /// URIの設定内容の取得
        /// 環境設定ファイルのIP制限設定を反映する為、IP制限設定更新メソッド
        /// </summary>
        public static UriData GetUriData(AccessType accessType) {
            UriData returnModel = null;
            try {
                int updateCount = manager.watcher.CreatedCount + manager.watcher.ChangedCount;

                // A null list means nothing has been built yet; a larger count sum means the file
                // was created or changed after the last read.
                if (manager.uriList == null || manager.updatedCount < updateCount) {
                    UriFileData uriData = GetUriFileData();
                    UpdateUriList(uriData);

                }

                // The first entry whose code equals the enum value wins; with no match the method
                // returns null.
                foreach (UriData uri in manager.uriList) {
                    if (uri.AccessType == (int)accessType) {
                        returnModel = uri;
                        break;
                    }
                }
            } catch (InternalFileAccessException ex) {
                throw ex;
            } catch (UnauthorizedUriConfigException ex) {
                throw ex;
            } catch (FatalApplicationException ex) {
                throw ex;
            } catch (Exception ex) {
                throw new FatalApplicationException(ex);
            }
            return returnModel;
        }

        /// <summary>
        /// URIリストの更新
        /// </summary>
        /// <param name="fileData">URIファイルデータ</param>
        private static void UpdateUriList(UriFileData fileData) {
            List<UriData> resultList = new List<UriData>();

            // IP制限許可時はアクセスURI情報のプロトコルをhttpに変更する。
            // 判定は環境設定ファイルのアクセス許可方法：IP指定を元に変更する。
            short accessMethodInt = 0;
            // Empty means 0. Any other text has to parse as a short, otherwise the FormatException
            // reaches the caller's catch-all and becomes FatalApplicationException.
            if (!string.Empty.Equals(fileData.AccessMethod)) {
                accessMethodInt = short.Parse(fileData.AccessMethod);
            }

            // Each entry keeps its type, URL and IP URI but takes the new access method, so one
            // setting change reaches every entry.
            foreach (UriData uri in manager.uriList) {
                UriData resultUri = new UriData(uri.AccessType, accessMethodInt, uri.Url, uri.Ip);
                resultList.Add(resultUri);
            }

            // クローンしたリストをURIマネージャーに格納する。
            manager.uriList = resultList.ToArray();
        }


        /// <summary>
        /// URIリストの設定
        /// </summary>
        /// <param name="fileData">環境ファイルデータ</param>
        /// <param name="accessMethod">アクセス許可方法</param>
        private static void SetUriList(EnvironmentFileData fileData, String accessMethod) {
            // 接続先情報の初期値を設定する。 IPも同様に初期値を設定する。
            Uri ebURL = new Uri(EB_CENTER_URL);
            Uri caURLNew = new Uri(CA_CENTER_URL_NEW);
            Uri caURLUpd = new Uri(CA_CENTER_URL_UPDATE);
            Uri caURLTrn = new Uri(CA_CENTER_URL_TRAN);
            String ebIP = EB_CENTER_IP;
            String caIPNew = CA_CENTER_IP_NEW;
            String caIPUpd = CA_CENTER_IP_UPDATE;
            String caIPTrn = CA_CENTER_IP_TRAN;

            NameValueCollection customConfig = new NameValueCollection();
            // A null environment file or Mode collection leaves an empty collection, so the TEST
            // check is false and the constants stay in use.
            if (null != fileData && null != fileData.Mode) {
                customConfig = fileData.Mode;
            }
            // Test mode reads all eight keys; a missing or malformed URL makes the Uri constructor
            // throw, which Initialize reports as FatalApplicationException.
            if ("1".Equals(customConfig["TEST"])) {
                // テスト環境情報を設定する
                ebURL = new Uri(customConfig["EB_URL"]);
                caURLNew = new Uri(customConfig["CA_URL_NEW"]);
                caURLUpd = new Uri(customConfig["CA_URL_UPD"]);
                caURLTrn = new Uri(customConfig["CA_URL_TRN"]);
                ebIP = customConfig["EB_IP"];
                caIPNew = customConfig["CA_IP_NEW"];
                caIPUpd = customConfig["CA_IP_UPD"];
                caIPTrn = customConfig["CA_IP_TRN"];
            }

            // アクセス先URLのホスト名をIPアドレスに置換したドメインを生成する
            String ebIPUrl = ebURL.AbsoluteUri.Replace(ebURL.Host, ebIP);
            Uri ebIPURL = new Uri(ebIPUrl);
            String caIPUrlNew = caURLNew.AbsoluteUri.Replace(caURLNew.Host, caIPNew);
            Uri caIPURLNew = new Uri(caIPUrlNew);
            String caIPUrlUpd = caURLUpd.AbsoluteUri.Replace(caURLUpd.Host, caIPUpd);
            Uri caIPURLUpd = new Uri(caIPUrlUpd);
            String caIPUrlTrn = caURLTrn.AbsoluteUri.Replace(caURLTrn.Host, caIPTrn);
            Uri caIPURLTrn = new Uri(caIPUrlTrn);

            // IP制限許可時はアクセスURI情報のプロトコルをhttpに変更する。
            // 判定は環境設定ファイルのアクセス許可方法：IP指定を元に変更する。
            short accessMethodInt = 0;
            if (!string.Empty.Equals(accessMethod)) {
                accessMethodInt = short.Parse(accessMethod);
            }

            List<UriData> resultList = new List<UriData>();
            // These codes are what GetUriData compares with (int)accessType. The list order is the
            // EB entry first, then the three CA entries.
            UriData ebUri = new UriData(11, accessMethodInt, ebURL, ebIPURL);
            UriData caUriNew = new UriData(21, accessMethodInt, caURLNew, caIPURLNew);
            UriData caUriUpd = new UriData(22, accessMethodInt, caURLUpd, caIPURLUpd);
            UriData caUriTrn = new UriData(23, accessMethodInt, caURLTrn, caIPURLTrn);
            resultList.Add(ebUri);
            resultList.Add(caUriNew);
            resultList.Add(caUriUpd);
            resultList.Add(caUriTrn);

            // クローンしたリストをURIマネージャーに格納する。
            manager.uriList = resultList.ToArray();
        }


        /// <summary>
        /// 接続先URI設定ファイルの読込み
        /// </summary>
        /// <exception cref="InternalFileAccessException">UriInfoファイルアクセスエラー。リトライ可能</exception>
        /// <exception cref="FatalApplicationException">致命的なエラー。リトライ不可</exception>
        /// <exception cref="UnauthorizedUriConfigException">URI管理ファイル書換し権限エラー。リトライ可能</exception>
        private static UriFileData GetUriFileData() {
            UriFileData uriData = null;
            // Holds the original read error plus any error from rewriting the default file, so the
            // finally block can log the ones not thrown.
            ApplicationExceptionList logExList = null;

            try {
                // データ整合性のために一時的に共通ミューテックスを制御する。
                bool createdNew = false;
                using (Mutex mutex = new Mutex(true, EBCONNECT_URI_UPDATE_FLG, out createdNew)) {
                    if (!createdNew) {
                        createdNew = mutex.WaitOne(TIME_OUT, false);
                        if (!createdNew) {
                            // タイムアウト、取得失敗時
                            throw new UnauthorizedUriConfigException();
                        }
                    }

                    try {
                    // UriInfo ファイル情報(復号化指定)
                    Garvavan.Evvero.EBConnect.FileIO.Info.Common.UriFileInfo uriConfigInfo = new Garvavan.Evvero.EBConnect.FileIO.Info.Common.UriFileInfo();
                    uriConfigInfo.FileType = "02010002";
                    uriConfigInfo.FilePath = FileEnvironments.DirData + F_NAME_URI_CONFIG;
                    uriConfigInfo.CryptMethod = CryptMethod.Decrypt;

                    // URIファイルオブジェクトを取得
                    try {
                        uriData = (UriFileData)FileController.Load(uriConfigInfo);
                        // Recorded only after a successful load, so after a failed read the stored
                        // total stays low and the next GetUriData reads again.
                        manager.updatedCount = manager.watcher.CreatedCount + manager.watcher.ChangedCount;
                    } catch (FileIOException ex) {
                        switch (ex.ExceptionCd) {
                            // For these three codes the file is overwritten with the default and
                            // the error is still thrown, so this call fails but a later read can
                            // succeed.
                            case "FileCrypt":
                            case "FileFormat":
                            case "FileNotExist":
                                // ファイル復号化エラー,ファイルフォーマットエラー,ファイルが見つかりません
                                // 初期ファイルを出力する
                                logExList = new ApplicationExceptionList(ex);
                                // An error while writing the default is added to the list instead
                                // of replacing the original error.
                                try {
                                    SaveToInitialFile();
                                } catch (Exception logEx) {
                                    logExList.Add(logEx);
                                }
                                // Throws whichever entry ApplicationExceptionList.Current returns;
                                // the outer catch clauses then map it by type.
                                throw logExList.Current;
                            default:
                                // ファイル読込みエラー
                                throw ex;
                        }
                    }
                    } finally {
                        // Released before the outer catch and finally blocks run, so error mapping
                        // and logging happen outside the mutex.
                        mutex.ReleaseMutex();
                    }
                }

            } catch (UnauthorizedUriConfigException ex) {
                throw ex;
            } catch (InternalFileAccessException ex) {
                throw ex;
            } catch (FileNotExistException ex) {
                // Missing-file and read errors become the retryable InternalFileAccessException;
                // any other FileIOException becomes fatal and keeps its code and file type.
                throw new InternalFileAccessException(ex);
            } catch (FileReadException ex) {
                throw new InternalFileAccessException(ex);
            } catch (FileIOException ex) {
                throw new FatalApplicationException(ex.ExceptionCd, ex.FileType, ex);
            } catch (FatalApplicationException ex) {
                throw ex;
            } catch (Exception ex) {
                throw new FatalApplicationException(ex);
            } finally {
                // 例外内容の記録
                if (null != logExList && 0 < logExList.Count) {
                    logExList.Remove(logExList.Current);
                    foreach (BaseApplicationException ex in logExList) {
                        // エラーログに出力
                        LoggingService.ErrorLog(ex);
                    }
                }
            }

            return uriData;
        }


        /// <summary>
        /// URI情報をファイルに保管する
        /// </summary>
        /// 
        /// <param name="fileData">接続先URI</param>
        /// 
        /// <exception cref="InternalFileAccessException">UriInfoファイルアクセスエラー。リトライ可能</exception>
        /// <exception cref="FatalApplicationException">致命的なエラー。リトライ不可</exception>
        private static void SaveToUriConfigFile(UriFileData fileData) {

            try {
                Garvavan.Evvero.EBConnect.FileIO.Info.Common.UriFileInfo uriConfigInfo = new Garvavan.Evvero.EBConnect.FileIO.Info.Common.UriFileInfo();
                // Same file type and path that GetUriFileData decrypts, written with encryption. A
                // write error maps to InternalFileAccessException; crypt and other file errors
                // become FatalApplicationException.
                uriConfigInfo.FileType = "02010002";
                uriConfigInfo.FilePath = FileEnvironments.DirData + F_NAME_URI_CONFIG;
                uriConfigInfo.FileData = fileData;
                uriConfigInfo.CryptMethod = CryptMethod.Encrypt;

                FileController.Save(uriConfigInfo);
            } catch (FileWriteException ex) {
                throw new InternalFileAccessException(ex);
            } catch (FileCryptException ex) {
                throw new FatalApplicationException(ex.ExceptionCd, ex.FileType, ex);
            } catch (FileIOException ex) {
                throw new FatalApplicationException(ex.ExceptionCd, ex.FileType, ex);
            } catch (FatalApplicationException ex) {
                throw ex;
            } catch (Exception ex) {
                throw new FatalApplicationException(ex);
            }
        }

        /// <summary>
        /// URIファイルにイニシャルデータを出力する
        /// </summary>
        /// <exception cref="InternalFileAccessException">UriInfoファイルアクセスエラー。リトライ可能</exception>
        /// <exception cref="FatalApplicationException">致命的なエラー。リトライ不可</exception>
        private static void SaveToInitialFile() {
            try {
                UriFileData uriData;

                // The default file holds only the access method, the text "0" from
                // INI_ACCESS_METHOD. Exceptions of types other than the two rethrown ones pass out
                // unchanged.
                short accessMethodShort = INI_ACCESS_METHOD;
                uriData = new UriFileData(accessMethodShort.ToString());

                SaveToUriConfigFile(uriData);
            } catch (InternalFileAccessException ex) {
                throw ex;
            } catch (FatalApplicationException ex) {
                throw ex;
            }
        }
    }
}
