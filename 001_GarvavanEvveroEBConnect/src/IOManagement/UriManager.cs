/*
 * Keeps a table of access-target URIs for four access types, each entry holding a base URL, a
 * variant whose host is replaced by an IP string, and an access method read from an encrypted
 * settings file. Initialize must run first: it creates the single manager and its file watcher,
 * writes a file with access method 0 if none exists, reads it and builds the table. The table uses
 * built-in URLs or, in test mode, URLs from the environment settings. Later reads copy the
 * existing entries with only the access method replaced, whenever the watcher counts a new create
 * or change event or GetFileData is called. File access shares one named mutex, and unreadable or
 * missing files are reset to the initial content.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using System.Collections.Generic;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>URI データ クラス</summary>
    class UriData
    {
        /// <summary>アクセス先URI区分</summary>
        private int accessType;

        /// <summary>アクセス方法(書庫ファイル機能:0,API機能:1)</summary>
        private short accessMethod;

        /// <summary>URI</summary>
        private Uri url;

        /// <summary>URI(IP)</summary>
        private Uri ip;

        /// <summary>コンストラクタ</summary>
        /// <param name="accessType">アクセス先URI区分</param>
        /// <param name="accessMethod">アクセス方法(書庫ファイル機能:0,API機能:1)</param>
        /// <param name="url">URI</param>
        /// <param name="ip">URI(IP)</param>
        public UriData(int accessType, short accessMethod, Uri url, Uri ip)
        {
            // The fields are set only here and exposed through get-only properties, so an entry is
            // replaced as a whole rather than edited in place.
            this.accessType = accessType;
            this.accessMethod = accessMethod;
            this.url = url;
            this.ip = ip;
        }

        #region プロパティ
        /// <summary>
        /// Stored as an int so that GetUriData can match it against a cast AccessType enum value.
        /// </summary>
        public int AccessType
        {
            get { return accessType; }
        }

        /// <summary>
        /// Parsed from the settings file's AccessMethod string. An empty string gives 0.
        /// </summary>
        public short AccessMethod
        {
            get { return accessMethod; }
        }

        public Uri Url
        {
            get { return url; }
        }

        /// <summary>
        /// Holds the base URL with its host text replaced by the configured IP string, as built in
        /// SetUriList.
        /// </summary>
        public Uri Ip
        {
            get { return ip; }
        }
        #endregion
    }

    /// <summary>URI 管理クラス</summary>
    class UriManager
    {
        /// <summary>URI設定更新フラグ</summary>
        private const string EBCONNECT_URI_UPDATE_FLG = "EBCONNECT_URI_UPDATE_FLG";

        /// <summary>タイムアウト [単位:ミリ秒](60秒)</summary>
        private const int TIME_OUT = 60000;

        /// <summary>初期アクセス方法(処理方式:0)</summary>
        private const short INI_ACCESS_METHOD = 0;

        /// <summary>ファイル名→URI情報</summary>
        private const string F_NAME_URI_CONFIG = "URIInfo.txt";

        /// <summary>EB基本－URL</summary>
        private const string EB_CENTER_URL
            = "https://ebcenter.example/EBS2/ONLINE/ebsrv";

        /// <summary>CA申請－URL</summary>
        private const string CA_CENTER_URL_NEW
            = "https://ca-issue.example/CA/ONLINE/casrv";

        /// <summary>CA更新－URL</summary>
        private const string CA_CENTER_URL_UPDATE
            = "https://ca-change.example/CA/ONLINE/casrv";

        /// <summary>CA移行－URL</summary>
        private const string CA_CENTER_URL_TRAN
            = "https://ca-change.example/CA/ONLINE/casrv";

        /// <summary>EB基本－URL(IP)</summary>
        private const string EB_CENTER_IP
            = "0.0.0.0";

        /// <summary>CA申請－URL(IP)</summary>
        private const string CA_CENTER_IP_NEW
            = "0.0.0.0";

        /// <summary>CA更新－URL(IP)</summary>
        private const string CA_CENTER_IP_UPDATE
            = "0.0.0.0";

        /// <summary>CA移行－URL(IP)</summary>
        private const string CA_CENTER_IP_TRAN
            = "0.0.0.0";

        /// <summary>URI設定</summary>
        private UriData[] uriList;

        /// <summary>ファイル処理(更新)カウンタ(件数)</summary>
        private int updatedCount;

        /// <summary>URI設定ファイル監視処理</summary>
        private FileWatcher watcher;

        /// <summary>URI管理</summary>
        private static UriManager manager;

        /// <summary>コンストラクタ</summary>
        private UriManager()
        {
            // The watcher's CreatedCount and ChangedCount for URIInfo.txt are added together and
            // compared with updatedCount to detect a changed file. The filters cover rename,
            // overwrite and re-creation.
            watcher = new FileWatcher(FileEnvironments.DirData, 
                F_NAME_URI_CONFIG,             
                NotifyFilters.FileName
                    | NotifyFilters.LastWrite 
                    | NotifyFilters.CreationTime);
            // Watching begins before Initialize checks for the file or writes the initial file.
            watcher.StartAsync();
            // The watcher is disposed through the activation manager's exit callback, so it lives
            // as long as the application.
            ActivationCallbackDlg tmpDlg = () =>
            {
                watcher.Dispose();
            };
            ActivationManager.AddExitedCallback(tmpDlg);
        }

        #region publicメソッド
        /// <summary>初期化処理</summary>
        /// <param name="fileData">環境設定ファイル情報</param>
        public static void Initialize(EnvironmentFileData fileData)
        {
            // The order matters. The manager has to exist before GetUriFileData reads
            // manager.watcher, and SetUriList builds the table that UpdateUriList later copies.
            // The access method comes from the file and the URLs from fileData's Mode settings. A
            // null fileData or a null Mode falls back to the built-in URLs.
            try
            {
                // 初期設定
                manager = new UriManager();

                // URI設定ファイルが存在しない。
                if (!System.IO.File.Exists(FileEnvironments.DirData
                    + F_NAME_URI_CONFIG))
                {
                    // 初期ファイル作成。
                    SaveToInitialFile();
                }

                // URI設定を取得。
                UriFileData fileDataInitial = GetUriFileData();

                // UriオブジェクトのList作成
                SetUriList(fileData, fileDataInitial.AccessMethod);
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
                // Any exception that is not one of the two application types is wrapped as
                // FatalApplicationException. One example is a format error from parsing the access
                // method or building a Uri in SetUriList.
                throw new FatalApplicationException(e);
            }
        }

        /// <summary>ファイルに保存</summary>
        /// <param name="fileData">URI設定ファイルデータ</param>
        public static void SaveToFile(UriFileData fileData)
        {
            // Writes the given data encrypted while holding the shared mutex. The URI table is not
            // changed here; the new access method reaches it on the next GetUriData after the
            // watcher counts the write, or on the next GetFileData.
            try
            {
                // ミューテックスの取得を準備。
                bool mutexAquired = false;
                // Initial ownership is granted only when this call creates the named mutex, and
                // mutexAquired reports that. Otherwise the thread waits up to TIME_OUT (60000 ms)
                // for another holder to release it.
                using (Mutex m = new Mutex(true,
                    EBCONNECT_URI_UPDATE_FLG,
                    out mutexAquired))
                {
                    // 暗黙的に取得できなかった。
                    if (!mutexAquired)
                    {
                        // 指定した時間内にミューテックスが取得できなければ。
                        mutexAquired = m.WaitOne(TIME_OUT, false);
                        // A timed-out wait ends the save with UnauthorizedUriConfigException,
                        // which passes through the outer catch unchanged.
                        if (!mutexAquired)
                        {
                            // 排他エラーの例外。
                            throw new UnauthorizedUriConfigException();
                        }
                    }

                    try
                    {
                        // URI設定ファイルに保存。
                        SaveToUriConfigFile(fileData);
                    }
                    finally
                    {
                        // Released in finally, inside the using block, so a failed save never
                        // leaves the mutex owned.
                        m.ReleaseMutex();
                    }
                }
            }
            catch (UnauthorizedUriConfigException uce)
            {
                throw uce;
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

        /// <summary>URI設定ファイルデータ取得</summary>
        /// <returns>URI設定ファイルデータ</returns>
        public static UriFileData GetFileData()
        {
            // Rereads the file regardless of the watcher counts, then pushes its access method
            // into every table entry, so the returned data and the table agree.
            UriFileData rtnVal = null;
            try
            {
                // URI設定情報を取得する。
                rtnVal = GetUriFileData();

                // URIリストを更新する。
                UpdateUriList(rtnVal);
            }
            catch (InternalFileAccessException ife)
            {
                throw ife;
            }
            catch (UnauthorizedUriConfigException uce)
            {
                throw uce;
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

        /// <summary>アクセス先URIを取得</summary>
        /// <param name="accessType">アクセス先URI</param>
        /// <returns>UriDateインスタンス</returns>
        public static UriData GetUriData(AccessType accessType)
        {
            UriData rtnVal = null;
            try
            {
                // Example: the last load recorded 0 creates + 2 changes = 2. After one more change
                // the sum is 3, and because 2 < 3 the access method is refreshed from the file
                // before the lookup.
                int currentUpdatedCount = manager.watcher.CreatedCount 
                    + manager.watcher.ChangedCount;

                // 内包値を保有していないまたは更新回数が異なるとき。
                if ((manager.uriList == null) 
                    || (manager.updatedCount < currentUpdatedCount))
                {
                    UriFileData fileData = GetUriFileData();
                    UpdateUriList(fileData);                    
                }

                // Linear search that returns the first entry whose AccessType equals the requested
                // enum value. If the table holds no entry of that type, null is returned.
                foreach (var uriData in manager.uriList)
                {
                    if (uriData.AccessType == (int)accessType)
                    {
                        rtnVal = uriData;
                        break;
                    }
                }
            }
            catch (InternalFileAccessException ife)
            {
                throw ife;
            }
            catch (UnauthorizedUriConfigException uce)
            {
                throw uce;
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
        #endregion

        #region privateメソッド
        /// <summary>UriManager-UriDataリスト更新処理</summary>
        /// <param name="fileData">URI設定</param>
        private static void UpdateUriList(UriFileData fileData)
        {
            // Rebuilds the table from the current entries, keeping their types, URLs, IP URLs and
            // order, and replacing only the access method. For example, AccessMethod "1" gives 1
            // in all four entries, and an empty string gives 0.
            List<UriData> uris = new List<UriData>();
            short accessMethod = 0;
            if (!string.Empty.Equals(fileData.AccessMethod))
            {
                // A string that is not a valid Int16 makes Parse throw, and the public callers
                // wrap that as FatalApplicationException.
                accessMethod = Int16.Parse(fileData.AccessMethod);
            }
            foreach (var currentUri in manager.uriList)
            {
                UriData uri = new UriData(currentUri.AccessType,
                                accessMethod,
                                currentUri.Url, 
                                currentUri.Ip);
                uris.Add(uri);
            }
            // A new array replaces the old reference, so the table is never partly updated.
            manager.uriList = uris.ToArray();
        }

        /// <summary>UriManager-UriDataリスト設定処理</summary>
        /// <param name="fileData">環境設定ファイル情報</param>
        /// <param name="accessMethod">アクセス方法(書庫ファイル機能:0,API機能:1)</param>
        private static void SetUriList(EnvironmentFileData fileData,
            String accessMethod)
        {
            // The built-in URLs and IP strings are the defaults, used unless test mode is switched
            // on in the environment settings.
            Uri ebUrl = new Uri(EB_CENTER_URL);
            Uri caUrl = new Uri(CA_CENTER_URL_NEW);
            Uri caUrlUpdate = new Uri(CA_CENTER_URL_UPDATE);
            Uri caUrlTrn = new Uri(CA_CENTER_URL_TRAN);
            String ebIp = EB_CENTER_IP;
            String caIp = CA_CENTER_IP_NEW;
            String caIpUpdate = CA_CENTER_IP_UPDATE;
            String caIpTrn = CA_CENTER_IP_TRAN;

            // An empty collection makes forTest["TEST"] return null when no Mode is supplied, so
            // the test branch is skipped.
            NameValueCollection forTest = new NameValueCollection();

            if (fileData != null && fileData.Mode != null)
            {
                forTest = fileData.Mode;
            }

            // テストである。
            if ("1".Equals(forTest["TEST"]))
            {
                // Test mode reads all eight keys. A missing URL key passes null to the Uri
                // constructor, which throws, and Initialize reports that as
                // FatalApplicationException.
                ebUrl = new Uri(forTest["EB_URL"]);
                caUrl = new Uri(forTest["CA_URL_NEW"]);
                caUrlUpdate = new Uri(forTest["CA_URL_UPD"]);
                caUrlTrn = new Uri(forTest["CA_URL_TRN"]);
                ebIp = forTest["EB_IP"];
                caIp = forTest["CA_IP_NEW"];
                caIpUpdate = forTest["CA_IP_UPD"];
                caIpTrn = forTest["CA_IP_TRN"];
            }

            // EB基本アクセス先における規定のURIにIPアドレスを指定。
            String ebUrlIp
                = ebUrl.AbsoluteUri.Replace(ebUrl.Host, ebIp);
            Uri ebUrlIpUri = new Uri(ebUrlIp);

            // CA申請アクセス先におけるURIにIPアドレスを指定。
            String caUrlIp
                = caUrl.AbsoluteUri.Replace(caUrl.Host, caIp);
            Uri caUrlIpUri = new Uri(caUrlIp);

            // CA更新アクセス先におけるURIにIPアドレスを指定。
            String caUrlUpdateIp
                = caUrlUpdate.AbsoluteUri.Replace(caUrlUpdate.Host, caIpUpdate);
            Uri caUrlUpdateIpUri = new Uri(caUrlUpdateIp);
            // CA移行アクセス先におけるURIにIPアドレスを指定。
            String caUrlTrnIp
                = caUrlTrn.AbsoluteUri.Replace(caUrlTrn.Host, caIpTrn);
            Uri caUrlTrnIpUri = new Uri(caUrlTrnIp);

            // The file's access method applies to all four entries. An empty string leaves it at
            // 0.
            short accessMethodNum = 0;
            if (!string.Empty.Equals(accessMethod))
            {
                accessMethodNum = Int16.Parse(accessMethod);
            }
            List<UriData> uris = new List<UriData>();
            // The table always has four entries in this order: EB_Basic, CA_NEW, CA_UPDATE and
            // CA_TRAN. UpdateUriList keeps this order when it copies them.
            UriData uri1 = new UriData((int)AccessType.EB_Basic,
                            accessMethodNum,
                            ebUrl, 
                            ebUrlIpUri);
            UriData uri2 = new UriData((int)AccessType.CA_NEW,
                            accessMethodNum,
                            caUrl, 
                            caUrlIpUri);
            UriData uri3 = new UriData((int)AccessType.CA_UPDATE,
                            accessMethodNum,
                            caUrlUpdate, 
                            caUrlUpdateIpUri);
            UriData uri4 = new UriData((int)AccessType.CA_TRAN,
                            accessMethodNum,
                            caUrlTrn, 
                            caUrlTrnIpUri);
            uris.Add(uri1);
            uris.Add(uri2);
            uris.Add(uri3);
            uris.Add(uri4);
            // Sets the table that GetUriData searches and that UpdateUriList copies.
            manager.uriList = uris.ToArray();
        }

        /// <summary>URI設定ファイルデータ取得</summary>
        /// <returns>URI設定ファイルデータ</returns>
        /// <exception cref="InternalFileAccessException">内部ファイルアクセス例外</exception>
        /// <exception cref="FatalApplicationException">回復不可能なエラー例外</exception>
        private static UriFileData GetUriFileData()
        {
            // Loads and decrypts the URI settings file while holding the mutex. It returns the
            // data only on success, because every failure throws. aelist gathers the load error
            // and any reset error so that the extra ones can be logged in the outer finally.
            UriFileData fileData = null;
            ApplicationExceptionList aelist = null;
            try
            {
                bool mutexAquired;
                try
                {
                    // ミューテックスの取得を準備。
                    mutexAquired = false;
                    using (Mutex m = new Mutex(true,
                        EBCONNECT_URI_UPDATE_FLG,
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
                                throw new UnauthorizedUriConfigException();
                            }
                        }
                        // The inner finally releases the mutex on success, on reset and on every
                        // thrown error.
                        try
                        {
                        UriFileInfo fileInfo = new UriFileInfo();
                        // URI設定ファイル-ファイル区分
                        fileInfo.FileType = "02010002";
                        // URI設定ファイル-ファイルパス
                        fileInfo.FilePath = FileEnvironments.DirData
                            + F_NAME_URI_CONFIG;
                        // URI設定ファイル-暗復号区分
                        fileInfo.CryptMethod = CryptMethod.Decrypt;

                        // updatedCount moves up to the watcher's current sum only after Load
                        // succeeds, so a failed load is retried on the next GetUriData.
                        try
                        {
                            // ファイルアクセス(URI設定ファイルデータ取得)。
                            fileData = (UriFileData)FileController
                                .Load(fileInfo);

                            // ファイル更新カウンタ(件数)更新
                            manager.updatedCount = manager.watcher.CreatedCount 
                                + manager.watcher.ChangedCount;
                        }
                        catch (FileIOException fioe)
                        {
                            // 例外コード。
                            string exceptionCd = fioe.ExceptionCd;

                            // ファイル復号化エラー。
                            if ("FileCrypt".Equals(exceptionCd))
                            {
                                // After a decryption failure, the file is reset to the initial
                                // access method. A failure of that reset is added to the list
                                // instead of replacing the original error.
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
                                // After a format failure, the same reset and collection are done
                                // as for a decryption failure.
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
                                // After a missing-file failure, the same reset recreates the file
                                // before the error is thrown.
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
                                // Other codes are rethrown without a reset and mapped by type in
                                // the catches below.
                                throw fioe;
                            }
                            // Throws the list's Current entry. The outer finally removes that
                            // entry and logs every other one, so a single error reaches the
                            // caller.
                            throw aelist.Current;
                        }
                        }
                        finally
                        {
                            m.ReleaseMutex();
                        }
                    }
                }
                catch (UnauthorizedUriConfigException uce)
                {
                    throw uce;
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
                    // Example: a format error followed by a failed reset gives a list of two
                    // entries. The thrown Current entry is removed, and the other is logged.
                    aelist.Remove(aelist.Current);

                    foreach (BaseApplicationException ae in aelist)
                    {
                        LoggingService.ErrorLog(ae);
                    }
                }
            }
            return fileData;
        }

        /// <summary>URI設定ファイルに保存</summary>
        /// <param name="fileData">URI設定ファイルデータ</param>
        private static void SaveToUriConfigFile(UriFileData fileData)
        {
            // Uses the same type code and path as GetUriFileData, with Encrypt in place of
            // Decrypt. A write failure maps to InternalFileAccessException, and crypt and other
            // I/O failures map to FatalApplicationException. No mutex is taken here; SaveToFile
            // and GetUriFileData hold it around their calls.
            try
            {
                // URI設定ファイル情報
                UriFileInfo fileInfo = new UriFileInfo();
                // URI設定ファイル-ファイル区分
                fileInfo.FileType = "02010002";
                // URI設定ファイル-ファイルパス
                fileInfo.FilePath = FileEnvironments.DirData
                    + F_NAME_URI_CONFIG;
                // URI設定ファイル-ファイルデータ
                fileInfo.FileData = fileData;
                // URI設定ファイル-暗復号区分
                fileInfo.CryptMethod = CryptMethod.Encrypt;

                // ファイルアクセス(URI設定ファイル保存)。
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
            // Writes a file whose access method is INI_ACCESS_METHOD as text, "0", which
            // UpdateUriList and SetUriList parse back to 0. It runs without the mutex from
            // Initialize and with the mutex already held from GetUriFileData.
            try
            {
                // URL情報。
                UriFileData fileData;

                // 初期値で作成
                short accessMethod = INI_ACCESS_METHOD;

                // URL情報作成。
                fileData = new UriFileData(accessMethod.ToString());

                SaveToUriConfigFile(fileData);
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
