/*
 * Binds three fixed assignment codes to client certificates in the current user's personal
 * certificate store. An encrypted settings file in the data directory holds one serial number and
 * one message output timing per assignment. Reads and writes of that file are serialized across
 * processes by a named mutex with a one-minute wait. Reading the file rebuilds a cached
 * BindClientCertData array by matching each serial against store certificates whose subject O
 * equals a fixed organization and whose OU starts with a fixed unit name. A file watcher counts
 * create and change events, so GetCert and GetAllCert reload only after the file changes.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Specialized;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Threading;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// Used as one static instance created by Initialize. The static methods reach its cache and
    /// watcher through manager.
    /// </summary>
    internal class ClientCertManager
    {
        #region 固定値
        /// <summary>
        /// Name of the mutex shared by SaveToFile and GetClientCertFileData. Because the mutex is
        /// named, it also excludes other processes that open the same name.
        /// </summary>
        private const string EBCONNECT_CLIENT_CERT_UPDATE_FLG = "EBCONNECT_CLIENT_CERT_UPDATE_FLG";
        private const Int32 IDX_NOT_EXIST = -1;
        /// <summary>
        /// Mutex wait limit in milliseconds: 1 × 60 × 1000 = 60000, one minute.
        /// </summary>
        private const Int32 TIME_OUT = 1 * 60 * 1000;
        /// <summary>
        /// −21 × 24 − 9 = −513 hours. For a NotAfter at 00:00 UTC, the service end is 15:00 UTC, 22
        /// calendar days earlier.
        /// </summary>
        private const Int32 OFFSET_SERVICE_END_HOUR = -21 * 24 - 9;  //有効期限から２１日と９時間前
        /// <summary>
        /// −52 × 24 − 9 = −1257 hours. Adding the one second from OFFSET_CERT_UPDATABLE_SEC, a
        /// NotAfter at 00:00 UTC gives 15:00:01 UTC, 53 calendar days earlier.
        /// </summary>
        private const Int32 OFFSET_CERT_UPDATABLE_HOUR = -52 * 24 - 9; //有効期限から５２日と９時間前
        private const Int32 OFFSET_CERT_UPDATABLE_SEC = 1; //文字列:yyyy/MM/dd HH:mm:ssの仕様分単位のため、秒を＋１秒
        /// <summary>
        /// A store certificate is listed or removed only if its subject O equals this value
        /// exactly.
        /// </summary>
        private const string ORGANIZATION_NAME = "NTT DATA CORPORATION";
        /// <summary>
        /// Prefix the subject OU must start with. This check and the O check apply in both
        /// GetCertStoreArray and RemoveCert.
        /// </summary>
        private const string ORGANIZATION_UNIT_NAME = "Payment Solutions Sector CA";
        /// <summary>
        /// Attribute keys looked up in the parsed certificate subject.
        /// </summary>
        private const string TITLE = "T";
        private const string ORGANIZATION_UNIT = "OU";
        private const string ORGANIZATION = "O";
        private const string COMMON_NAME = "CN";
        /// <summary>
        /// Separates attribute name from value when a subject is parsed; the pairs themselves are
        /// split on commas.
        /// </summary>
        private const string EQUAL = "=";
        private const string FORMAT_DATE = "yyyy/MM/dd HH:mm:ss";
        /// <summary>
        /// The common name is cut into a 12-character part at positions 0–11 (parentSerialNo) and
        /// an 8-character part at 13–20 (serialNo); position 12 is skipped. Example:
        /// "ABCDEFGHIJKL-12345678" gives "ABCDEFGHIJKL" and "12345678".
        /// </summary>
        private const Int32 IDX_GET_CORP_ID_START = 0;
        private const Int32 IDX_GET_CORP_ID_LENGTH = 12;
        private const Int32 IDX_GET_CERT_ID_START = 13;
        private const Int32 IDX_GET_CERT_ID_LENGTH = 8;
        /// <summary>
        /// Both substrings need at least 13 + 8 = 21 characters. Shorter common names leave both
        /// parts null in the record.
        /// </summary>
        private const Int32 IDX_COMMON_NAME_LENGTH = 21;
        /// <summary>
        /// Leading character removed from serial numbers when zero suppression is requested.
        /// </summary>
        private const Char PADDING_SERIAL_NO = '0';
        /// <summary>
        /// Joined directly to FileEnvironments.DirData with no separator added, so that directory
        /// string must end with one.
        /// </summary>
        private const string F_NAME_CLIENT_CERT_CONFIG = "CertInfo.txt";
        /// <summary>
        /// Timing written to every slot of a newly created settings file.
        /// </summary>
        private const Int16 INIT_MESSAGE_OUTPUT_TIMING = (Int16)0;
        /// <summary>
        /// Display names, paired by position with the assignment codes in UpdateClientCertDataList.
        /// </summary>
        private const string CONTENT_NAME_ANSER_SPC = "ANSER(SPC)";
        private const string CONTENT_NAME_ANSER_HT = "ANSER(HT)";
        private const string CONTENT_NAME_ZENGIN_FILE = "全銀ファイル伝送";
        #endregion

        #region 変数
        /// <summary>
        /// Cache rebuilt by UpdateClientCertDataList, one entry per file slot. It stays null until
        /// the first load, and a null value forces UpdateFlagCheckAndGetCert to read the file.
        /// </summary>
        private BindClientCertData[] bindClientCertDataList;
        /// <summary>
        /// Sum of the watcher's create and change counts, taken right after the last successful
        /// load. A larger current sum means the file has changed since that load.
        /// </summary>
        private Int32 updatedCount;
        /// <summary>
        /// Watches the settings file; its counters decide when the cache is reloaded.
        /// </summary>
        private FileWatcher watcher;
        #endregion

        #region インタフェース
        /// <summary>
        /// Set by Initialize. Every method that touches the cache or the watcher dereferences it,
        /// so those methods fail if called before Initialize.
        /// </summary>
        private static ClientCertManager manager;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// Starts watching the settings file for name, last-write and creation-time changes, and
        /// registers disposal of the watcher for application exit.
        /// </summary>
        private ClientCertManager()
        {
            this.watcher = new FileWatcher(FileEnvironments.DirData, F_NAME_CLIENT_CERT_CONFIG, (NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.CreationTime));
            this.watcher.StartAsync();
            ActivationManager.AddExitedCallback(delegate { this.watcher.Dispose(); });
        }
        #endregion

        #region 公開メソッド
        /// <summary>
        /// クライアント証明書ファイルを初期化処理を行います。
        /// </summary>
        /// <exception cref="InternalFileAccessException">
        /// クライアント証明書ファイルへのアクセスに失敗した場合、
        /// 本例外が発生します。
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// アプリケーションとして回復不可能なエラー時に、本例外が発生します。
        /// </exception>
        public static void Initialize()
        {
            // The shared instance is created before the file check, so the watcher exists when an
            // empty file may be written. A missing file is created with three empty serial slots,
            // and other exception types propagate unchanged.
            try
            {
                manager = new ClientCertManager();
                if (!File.Exists(FileEnvironments.DirData + F_NAME_CLIENT_CERT_CONFIG))
                {
                    // クライアント証明書ファイルが存在しない場合、空ファイルを作成する
                    SaveToInitialFile();
                }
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

        /// <summary>
        /// クライアント証明書情報ファイルにファイル出力します。
        /// </summary>
        /// <param name="fileData">ファイル出力するクライアント証明書情報ファイルデータを指定</param>
        /// <exception cref="InternalFileAccessException">
        /// クライアント証明書情報ファイルが存在しない
        /// ファイルのパーミッションが無い等のファイル操作失敗場合、
        /// 本例外が発生します。
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// アプリケーションとして回復不可能なエラー時に、本例外が発生します。
        /// </exception>
        public static void SaveToFile(ClientCertFileData fileData)
        {
            // Exceptions that the first two handlers don't catch are wrapped in
            // FatalApplicationException.
            try
            {
                bool mutexWaitFlg = false;
                // If this call creates the mutex with initial ownership, mutexWaitFlg comes back
                // true and the thread already owns it, so no wait is needed.
                using (Mutex mutexObj = new Mutex(true, EBCONNECT_CLIENT_CERT_UPDATE_FLG, out mutexWaitFlg))
                {
                    if (!mutexWaitFlg)
                    {
                        // The mutex already existed, so ownership must be acquired by waiting up
                        // to TIME_OUT. On timeout, UnauthorizedCertConfigException is thrown.
                        mutexWaitFlg = mutexObj.WaitOne(TIME_OUT, false);
                        if (!mutexWaitFlg)
                        {
                            throw new UnauthorizedCertConfigException();
                        }
                    }
                    try
                    {
                        SaveToClientCertFile(fileData);
                    }
                    finally
                    {
                        // Ownership was gained either at creation or by WaitOne before this try,
                        // so the release always comes from the owner, even when the save throws.
                        mutexObj.ReleaseMutex();
                    }
                }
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
        /// クライアント証明書情報ファイルの情報を取得します。
        /// </summary>
        /// <returns>証明書情報ファイルデータ</returns>
        /// <exception cref="UnauthorizedCertConfigException">
        /// クライアント証明書情報ファイルが更新中、
        /// 本例外が発生します。
        /// </exception>
        /// <exception cref="InternalFileAccessException">
        /// クライアント証明書情報ファイルが存在しない
        /// ファイルのパーミッションが無い等のファイル操作失敗場合、
        /// 本例外が発生します。
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// アプリケーションとして回復不可能なエラー時に、本例外が発生します。
        /// </exception>
        /// <exception cref="CertStoreLoadException">
        /// 証明書ストアの参照に失敗した場合、本例外が発生します。
        /// </exception>
        public static ClientCertFileData GetFileData()
        {
            ClientCertFileData clientCertFileData = null;
            try
            {
                // The file is read under the mutex, and the cache is then rebuilt from that same
                // data. The returned data therefore matches what GetCert uses, unless the store
                // read fails; in that case the old cache is kept.
                clientCertFileData = GetClientCertFileData();
                UpdateClientCertDataList(clientCertFileData);
            }
            catch (CertStoreLoadException e)
            {
                throw e;
            }
            catch (UnauthorizedCertConfigException e)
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

            return clientCertFileData;
        }

        /// <summary>
        /// 証明書情報ファイルデータを作成します。
        /// </summary>
        /// <param name="certArray">証明書ストアから抜き出したクライアント証明書のコレクション</param>
        /// <returns>証明書情報ファイルデータ</returns>
        /// <exception cref="FatalApplicationException">
        /// アプリケーションとして回復不可能なエラー時に、本例外が発生します。
        /// </exception>
        private static ClientCertListFileData CreateFileData(ArrayList certArray)
        {
            // Builds one record per certificate, in input order. Every element must be an
            // X509Certificate2. Any failure ends in FatalApplicationException with no partial
            // result, including a subject without CN, because certName is then null.
            ClientCertListFileData fileData = null;
            try
            {
                ArrayList recordList = new ArrayList();
                foreach (X509Certificate2 cert in certArray)
                {
                    // Missing attributes come back as null from Get, so title may be null.
                    NameValueCollection subject = DataUtilities.GetNameAndValue(cert.Subject, EQUAL, ",");
                    string title = subject.Get(TITLE);
                    string certName = subject.Get(COMMON_NAME);
                    string parentSerialNo = null;
                    string serialNo = null;

                    if (IDX_COMMON_NAME_LENGTH <= certName.Length)
                    {
                        parentSerialNo = certName.Substring(IDX_GET_CORP_ID_START, IDX_GET_CORP_ID_LENGTH);
                        serialNo = certName.Substring(IDX_GET_CERT_ID_START, IDX_GET_CERT_ID_LENGTH);
                    }

                    // Validity dates are converted to UTC before the offsets are applied, so every
                    // date string in the record is a UTC time.
                    DateTime validPeriodStart = cert.NotBefore.ToUniversalTime();
                    DateTime validPeriodEnd = cert.NotAfter.ToUniversalTime();
                    DateTime serviceEnd = validPeriodEnd.AddHours(OFFSET_SERVICE_END_HOUR);
                    DateTime updatableDate = validPeriodEnd.AddHours(OFFSET_CERT_UPDATABLE_HOUR);
                    updatableDate = updatableDate.AddSeconds(OFFSET_CERT_UPDATABLE_SEC);

                    // The serial is written uppercased with leading zeros trimmed. This is the
                    // same form CompareSerialNumber gives store serials, so a serial copied from a
                    // record matches again.
                    ClientCertListRecord record = new ClientCertListRecord(
                        title,
                        parentSerialNo,
                        serialNo,
                        FormatSerialNumber(cert.SerialNumber, true, true),
                        validPeriodStart.ToString(FORMAT_DATE),
                        validPeriodEnd.ToString(FORMAT_DATE),
                        serviceEnd.ToString(FORMAT_DATE),
                        updatableDate.ToString(FORMAT_DATE));
                    recordList.Add(record);
                }

                // An empty input list gives a zero-length typed array, not null.
                ClientCertListRecord[] recordArray = (ClientCertListRecord[])recordList.ToArray(typeof(ClientCertListRecord));
                fileData = new ClientCertListFileData(recordArray);
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }

            return fileData;
        }

        /// <summary>
        /// 証明書情報ファイルの情報から指定されたシリアル番号に合致した
        /// 証明書情報ファイルデータを作成して返します。
        /// </summary>
        /// <param name="serialNo">証明書のシリアル番号</param>
        /// <returns>証明書情報ファイルデータ</returns>
        /// <exception cref="CertStoreLoadException">
        /// 証明書ストアの参照に失敗した場合、本例外が発生します。
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// アプリケーションとして回復不可能なエラー時に、本例外が発生します。
        /// </exception>
        public static ClientCertListFileData GetCertStoreInfo(string serialNo)
        {
            ClientCertListFileData clientCertListFileData = null;
            try
            {
                ArrayList certArray = GetCertStoreArray();
                ArrayList filteredCertArray = new ArrayList();
                // Only the first store certificate whose serial matches is used; later duplicates
                // are ignored.
                int filteredIndex = IDX_NOT_EXIST;
                for (int idx = 0; idx < certArray.Count; idx++)
                {
                    X509Certificate2 cert = (X509Certificate2)certArray[idx];
                    if (CompareSerialNumber(serialNo, cert.SerialNumber))
                    {
                        filteredIndex = idx;
                        break;
                    }
                }
                // When nothing matches, the file data is built with a null record array rather
                // than an empty one.
                if (IDX_NOT_EXIST < filteredIndex)
                {
                    filteredCertArray.Add(certArray[filteredIndex]);
                    clientCertListFileData = CreateFileData(filteredCertArray);
                }
                else
                {
                    clientCertListFileData = new ClientCertListFileData(null);
                }
            }
            catch (CertStoreLoadException e)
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

            return clientCertListFileData;
        }

        /// <summary>
        /// 証明書ストアから対象となるクライアント証明書の
        /// 情報を取得します。
        /// </summary>
        /// <returns>証明書情報ファイルデータ</returns>
        /// <exception cref="CertStoreLoadException">
        /// 証明書ストアの参照に失敗した場合、本例外が発生します。
        /// </exception>
        public static ClientCertListFileData GetAllCertStoreInfo()
        {
            ClientCertListFileData clientCertListFileData = null;
            try
            {
                // Every filtered store certificate becomes a record. No matching certificates
                // gives a zero-length record array.
                ArrayList certArray = GetCertStoreArray();
                clientCertListFileData = CreateFileData(certArray);
            }
            catch (CertStoreLoadException e)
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

            return clientCertListFileData;
        }

        /// <summary>
        /// 指定されたシリアル番号で
        /// 証明書ストアから対象となるクライアント証明書を返します。
        /// </summary>
        /// <param name="serialNo"></param>
        /// <returns>クライアント証明書</returns>
        /// <exception cref="CertStoreLoadException">
        /// 証明書ストアの参照に失敗した場合、本例外が発生します。
        /// </exception>
        public static X509Certificate2 GetCertFromStore(string serialNo)
        {
            X509Certificate2 result = null;
            try
            {
                // Returns null when nothing matches, including when serialNo is null, because a
                // null target never equals a store serial.
                ArrayList certList = GetCertStoreArray();
                foreach (X509Certificate2 cert in certList)
                {
                    if (CompareSerialNumber(serialNo, cert.SerialNumber))
                    {
                        result = cert;
                        break;
                    }
                }
            }
            catch (CertStoreLoadException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
            return result;
        }
        
        /// <summary>
        /// 指定された割り当て先を利用する業務の
        /// クライアント証明書情報を取得します。
        /// </summary>
        /// <param name="contentCd">割り当て先コード</param>
        /// <returns>クライアント証明書情報</returns>
        /// <exception cref="UnauthorizedCertConfigException">
        /// クライアント証明書情報ファイルが更新中、
        /// 本例外が発生します。
        /// </exception>
        /// <exception cref="InternalFileAccessException">
        /// クライアント証明書情報ファイルが存在しない
        /// ファイルのパーミッションが無い等のファイル操作失敗場合、
        /// 本例外が発生します。
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// アプリケーションとして回復不可能なエラー時に、本例外が発生します。
        /// </exception>
        /// <exception cref="CertStoreLoadException">
        /// 証明書ストアの参照に失敗した場合、本例外が発生します。
        /// </exception>
        public static BindClientCertData GetCert(string contentCd)
        {
            BindClientCertData result = null;
            try
            {
                // Reloads the file and cache first if needed, then takes the first cached entry
                // whose ContentCd equals contentCd. The result is null when no entry matches or
                // contentCd is null.
                UpdateFlagCheckAndGetCert();
                foreach (BindClientCertData clientCertData in manager.bindClientCertDataList)
                {
                    if (clientCertData.ContentCd.Equals(contentCd))
                    {
                        result = clientCertData;
                        break;
                    }
                }
            }
            catch (CertStoreLoadException e)
            {
                throw e;
            }
            catch (UnauthorizedCertConfigException e)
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

            return result;
        }

        /// <summary>
        /// 全ての割り当て先を利用する業務の
        /// クライアント証明書情報を取得します。
        /// </summary>
        /// <returns>クライアント証明書情報リスト</returns>
        /// <exception cref="UnauthorizedCertConfigException">
        /// クライアント証明書情報リストが更新中、
        /// 本例外が発生します。
        /// </exception>
        /// <exception cref="InternalFileAccessException">
        /// クライアント証明書情報リストが存在しない
        /// リストのパーミッションが無い等のファイル操作失敗場合、
        /// 本例外が発生します。
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// アプリケーションとして回復不可能なエラー時に、本例外が発生します。
        /// </exception>
        /// <exception cref="CertStoreLoadException">
        /// 証明書ストアの参照に失敗した場合、本例外が発生します。
        /// </exception>
        public static BindClientCertData[] GetAllCert()
        {
            BindClientCertData[] result = null;
            try
            {
                UpdateFlagCheckAndGetCert();
                // Copies into a new array so callers cannot replace cache entries. The
                // BindClientCertData objects themselves are shared.
                result = new BindClientCertData[manager.bindClientCertDataList.Length];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = manager.bindClientCertDataList[i];
                }
            }
            catch (CertStoreLoadException e)
            {
                throw e;
            }
            catch (UnauthorizedCertConfigException e)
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

            return result;
        }

        /// <summary>
        /// 証明書ストアからクライアント証明書を
        /// 削除を行います。
        /// </summary>
        /// <param name="serialNo">シリアル番号</param>
        /// <exception cref="CertStoreLoadException">
        /// 証明書ストアの参照に失敗した場合、本例外が発生します。
        /// </exception>
        /// <exception cref="ClientCertDeleteException">
        /// クライアント証明書の削除が失敗した場合、本例外が発生します。
        /// </exception>
        public static void RemoveCert(string serialNo)
        {
            X509Store store = null;
            try
            {
                // A null serial does nothing and opens no store.
                if (serialNo != null)
                {
                    store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                    // MaxAllowed opens the store with the highest access the user has, which
                    // Remove needs.
                    store.Open(OpenFlags.MaxAllowed);
                    
                    X509Certificate2Enumerator certEnum = store.Certificates.GetEnumerator();
                    while (certEnum.MoveNext())
                    {
                        X509Certificate2 cert = certEnum.Current;
                        NameValueCollection subject = DataUtilities.GetNameAndValue(cert.Subject, EQUAL, ",");
                        string organization = subject.Get(ORGANIZATION);
                        string ouValue = subject.Get(ORGANIZATION_UNIT);
                        // Same O and OU filter as GetCertStoreArray, so only certificates this
                        // class lists can be removed. The first match is removed and the scan
                        // stops.
                        if (ORGANIZATION_NAME.Equals(organization) &&
                            ouValue != null && ouValue.StartsWith(ORGANIZATION_UNIT_NAME))
                        {
                            if (CompareSerialNumber(serialNo, cert.SerialNumber))
                            {
                                store.Remove(cert);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure, including opening the store, surfaces as
                // ClientCertDeleteException.
                throw new ClientCertDeleteException(e);
            }
            finally
            {
                // store is still null when serialNo was null, hence the check before Close.
                if (store != null)
                {
                    store.Close();
                }
            }
        }
        #endregion

        #region 非公開メソッド
        /// <summary>
        /// クライアント証明書情報ファイルの情報リストの更新チェックを行い、
        /// 更新されていた場合は、更新処理を実施、パラメータで指定した
        /// 割り当て先を利用する業務のクライアント証明書情報を返します。
        /// </summary>
        /// <exception cref="UnauthorizedCertConfigException">
        /// クライアント証明書情報リストが更新中、
        /// 本例外が発生します。
        /// </exception>
        /// <exception cref="InternalFileAccessException">
        /// クライアント証明書情報リストが存在しない
        /// ファイルのパーミッションが無い等のファイル操作失敗場合、
        /// 本例外が発生します。
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// アプリケーションとして回復不可能なエラー時に、本例外が発生します。
        /// </exception>
        private static void UpdateFlagCheckAndGetCert()
        {
            // Example: a load records 3; a later save raises the watcher sum to 4; 3 < 4 triggers
            // a reload. A null cache forces a load on the first call.
            int changeCount = manager.watcher.CreatedCount + manager.watcher.ChangedCount;
            if (null == manager.bindClientCertDataList || manager.updatedCount < changeCount)
            {
                ClientCertFileData fileData = GetClientCertFileData();
                UpdateClientCertDataList(fileData);
            }
        }

        /// <summary>
        /// 証明書ストアからクライアント証明書の
        /// 情報を取得します。
        /// </summary>
        /// <returns>クライアント証明書のコレクション</returns>
        /// <exception cref="CertStoreLoadException">
        /// 証明書ストアの参照に失敗した場合、本例外が発生します。
        /// </exception>
        private static ArrayList GetCertStoreArray()
        {
            ArrayList certArray = new ArrayList();
            // The store is constructed outside the try, so only failures after construction become
            // CertStoreLoadException. Close runs on every path.
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try
            {
                store.Open(OpenFlags.MaxAllowed);

                X509Certificate2Enumerator certEnum = store.Certificates.GetEnumerator();
                // Scans every certificate in the current user's personal store and keeps those
                // matching the O and OU rule, in enumeration order.
                while (certEnum.MoveNext())
                {
                    X509Certificate2 cert = certEnum.Current;
                    NameValueCollection subject = DataUtilities.GetNameAndValue(cert.Subject, EQUAL, ",");
                    string ouValue = subject.Get(ORGANIZATION_UNIT);
                    string organization = subject.Get(ORGANIZATION);

                    if (ORGANIZATION_NAME.Equals(organization) &&
                        ouValue != null && ouValue.StartsWith(ORGANIZATION_UNIT_NAME))
                    {
                        certArray.Add(cert);
                    }
                }
            }
            catch (Exception e)
            {
                throw new CertStoreLoadException(e);
            }
            finally
            {
                store.Close();
            }

            return certArray;
        }

        /// <summary>
        /// クライアント証明書情報ファイルからクライアント証明書情報リストを更新します。
        /// </summary>
        /// <param name="fileData">証明書情報ファイルデータ</param>
        /// <exception cref="CertStoreLoadException">
        /// 証明書ストアの参照に失敗した場合、本例外が発生します。
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// アプリケーションとして回復不可能なエラー時に、本例外が発生します。
        /// </exception>
        private static void UpdateClientCertDataList(ClientCertFileData fileData)
        {
            try
            {
                // 証明書ストア情報を取得
                ArrayList certArray = GetCertStoreArray();

                // 割り当て先コードと割り当て先名称から作る
                // 割り当て先定数リストと割り当て先コードと証明書情報リストを定義
                string[] contentCdList = { "00010001", "00010002", "00030001" };
                // File slot idx is bound to contentCdList[idx] and contentNameList[idx], so the
                // order of slots in the file decides which assignment each serial serves.
                string[] contentNameList = { CONTENT_NAME_ANSER_SPC, CONTENT_NAME_ANSER_HT, CONTENT_NAME_ZENGIN_FILE };
                List<BindClientCertData> bindClientCertDataList = new List<BindClientCertData>();

                // 割り当て先定数分の処理を行う
                for (Int32 idx = 0; idx < fileData.SerialNo.Length; idx++ )
                {
                    string serialNo = null;
                    // Empty slots always get timing 1, whatever the file holds for that slot.
                    short timing = 1;
                    DateTime validPeriodEnd = DateTime.MinValue;
                    DateTime updatableDate = DateTime.MinValue;
                    X509Certificate2 cert = null;

                    // 割り当て先に登録されているシリアル番号が無い場合は
                    // 各種プロパティにからの値などを設定
                    if (!string.Empty.Equals(fileData.SerialNo[idx]))
                    {
                        // 割り当て先に登録されているシリアル番号が有る場合は
                        // 証明書ストアに対象の証明書が有ったら各種プロパティに値を設定
                        serialNo = fileData.SerialNo[idx];
                        // A non-empty serial keeps its file timing even when no store certificate
                        // matches; both dates then stay MinValue and cert stays null.
                        timing = fileData.MessageOutputTiming[idx];
                        foreach (X509Certificate2 tempCert in certArray)
                        {
                            if (CompareSerialNumber(fileData.SerialNo[idx], tempCert.SerialNumber))
                            {
                                cert = tempCert;
                                break;
                            }
                        }
                        if (cert != null)
                        {
                            validPeriodEnd = cert.NotAfter.ToUniversalTime();
                            // This is NotAfter in UTC shifted by OFFSET_SERVICE_END_HOUR (−513
                            // hours), the same offset CreateFileData uses for its service end.
                            updatableDate = validPeriodEnd.AddHours(OFFSET_SERVICE_END_HOUR);
                        }
                    }

                    bindClientCertDataList.Add(new BindClientCertData(
                        contentCdList[idx],
                        contentNameList[idx],
                        serialNo,
                        timing,
                        validPeriodEnd,
                        updatableDate,
                        cert));
                }

                // The cache is replaced in one assignment at the end, so an exception part-way
                // through leaves the previous cache untouched.
                manager.bindClientCertDataList = bindClientCertDataList.ToArray();
            }
            catch (CertStoreLoadException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
        }

        /// <summary>
        /// クライアント証明書情報ファイルから
        /// クライアント証明書情報ファイルデータを取得します。
        /// </summary>
        /// <returns></returns>
        /// <exception cref="UnauthorizedCertConfigException">
        /// クライアント証明書情報ファイルが更新中、
        /// 本例外が発生します。
        /// </exception>
        /// <exception cref="InternalFileAccessException">
        /// クライアント証明書情報リストが存在しない
        /// ファイルのパーミッションが無い等のファイル操作失敗場合、
        /// 本例外が発生します。
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// アプリケーションとして回復不可能なエラー時に、本例外が発生します。
        /// </exception>
        private static ClientCertFileData GetClientCertFileData()
        {
            ClientCertFileData fileData = null;
            ApplicationExceptionList exceptionList = null;
            try
            {
                // クライアント証明書設定ファイル更新排他
                bool mutexWaitFlg = false;
                // Same mutex and one-minute wait as SaveToFile, so reads and saves made through
                // these methods never overlap.
                using (Mutex mutexObj = new Mutex(true, EBCONNECT_CLIENT_CERT_UPDATE_FLG, out mutexWaitFlg))
                {
                    if (!mutexWaitFlg)
                    {
                        mutexWaitFlg = mutexObj.WaitOne(TIME_OUT, false);
                        if (!mutexWaitFlg)
                        {
                            throw new UnauthorizedCertConfigException();
                        }
                    }

                    try
                    {
                    // Same file type code and path as SaveToClientCertFile, which writes with
                    // Encrypt; this read uses Decrypt.
                    ClientCertFileInfo info = new ClientCertFileInfo();
                    info.FileType = "02010003";
                    info.FilePath = FileEnvironments.DirData + F_NAME_CLIENT_CERT_CONFIG;
                    info.CryptMethod = CryptMethod.Decrypt;

                    try
                    {
                        fileData = (ClientCertFileData)FileController.Load(info);
                        // The snapshot is recorded only after a successful load, so a failed load
                        // leaves the old value in place.
                        manager.updatedCount = manager.watcher.CreatedCount + manager.watcher.ChangedCount;
                    }
                    catch (FileIOException e)
                    {
                        switch (e.ExceptionCd)
                        {
                            // A missing file is recreated with three empty slots, and the load
                            // error is still thrown. If recreating also fails, that error is added
                            // to the list.
                            case "FileNotExist":
                                exceptionList = new ApplicationExceptionList(e);
                                try
                                {
                                    SaveToInitialFile();
                                }
                                catch (Exception e2)
                                {
                                    exceptionList.Add(e2);
                                }
                                throw exceptionList.Current;

                            // Undecryptable or malformed content is handled like a missing file.
                            // The file is overwritten with empty slots, which discards any serials
                            // it held.
                            case "FileCrypt":
                            case "FileFormat":
                                exceptionList = new ApplicationExceptionList(e);
                                try
                                {
                                    SaveToInitialFile();
                                }
                                catch (Exception e2)
                                {
                                    exceptionList.Add(e2);
                                }
                                throw exceptionList.Current;

                            default:
                                // Other file errors propagate without the file being rewritten.
                                throw e;
                        }
                    }
                    }
                    finally
                    {
                        // The recovery rewrite above happens while the mutex is held.
                        // SaveToInitialFile takes no lock of its own, so there is no second wait.
                        mutexObj.ReleaseMutex();
                    }
                }
            }
            catch (UnauthorizedCertConfigException e)
            {
                throw e;
            }
            catch (InternalFileAccessException e)
            {
                throw e;
            }
            catch (FileNotExistException e)
            {
                // Missing and unreadable files become InternalFileAccessException. Other
                // FileIOException types become FatalApplicationException, carrying the error's
                // code and file type.
                throw new InternalFileAccessException(e);
            }
            catch (FileReadException e)
            {
                throw new InternalFileAccessException(e);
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
            finally
            {
                // Runs after whichever exception left the try. The entry that was thrown (Current)
                // is removed first, so only the secondary exceptions are logged.
                if (exceptionList != null && 0 < exceptionList.Count)
                {
                    exceptionList.Remove(exceptionList.Current);
                    foreach (BaseApplicationException e in exceptionList)
                    {
                        LoggingService.ErrorLog(e);
                    }
                }
            }
            return fileData;
        }

        /// <summary>
        /// 指定したシリアル番号によって証明書の比較を行います。
        /// </summary>
        /// <param name="targetSerialNo"></param>
        /// <param name="certSerialNo"></param>
        private static bool CompareSerialNumber(string targetSerialNo, string certSerialNo)
        {
            // The target is only uppercased, while the store serial is also stripped of leading
            // zeros, so the target must already be in trimmed form. Example: "1a2b" matches store
            // "001A2B", but "001A2B" does not. A null target never matches.
            bool result = false;
            string formatedTargetSerialNo = FormatSerialNumber(targetSerialNo, true, false);
            string formatedCertSerialNo = FormatSerialNumber(certSerialNo, true, true);
            if (string.Equals(formatedTargetSerialNo, formatedCertSerialNo))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// シリアルの文字列をゼロ抑制や、大文字や小文字に変換します
        /// </summary>
        /// <param name="serialNo">シリアル文字列</param>
        /// <param name="upperCase">大文字を指定する場合はtrue、小文字を指定する場合はfalse</param>
        /// <param name="zeroSuppress">HEX変換する場合はtrue、しない場合はfalse</param>
        /// <returns></returns>
        private static string FormatSerialNumber(string serialNo, bool upperCase, bool zeroSuppress)
        {
            // null passes through unchanged, and upperCase false leaves the case as it is.
            // Example: ("00ab12", true, true) gives "AB12".
            string result = serialNo;
            if (result != null)
            {
                if (upperCase)
                {
                    result = result.ToUpper();
                }
                if (zeroSuppress)
                {
                    result = result.TrimStart(PADDING_SERIAL_NO);
                }
            }
            return result;
        }

        /// <summary>
        /// クライアント証明書情報ファイルに
        /// クライアント証明書情報ファイルデータを保存します。
        /// </summary>
        /// <param name="fileData">クライアント証明書情報ファイルデータ</param>
        /// <exception cref="InternalFileAccessException">
        /// クライアント証明書情報ファイルが存在しない
        /// ファイルのパーミッションが無い等のファイル操作失敗場合、
        /// 本例外が発生します。
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// アプリケーションとして回復不可能なエラー時に、本例外が発生します。
        /// </exception>
        private static void SaveToClientCertFile(ClientCertFileData fileData)
        {
            try
            {
                // Rewrites the whole file in encrypted form at the fixed path. It takes no mutex
                // itself: SaveToFile holds the lock around it, while Initialize and the recovery
                // in GetClientCertFileData reach it through SaveToInitialFile.
                ClientCertFileInfo info = new ClientCertFileInfo();
                info.FileType = "02010003";
                info.FilePath = FileEnvironments.DirData + F_NAME_CLIENT_CERT_CONFIG;
                info.CryptMethod = CryptMethod.Encrypt;
                info.FileData = fileData;
                FileController.Save(info);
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
        /// クライアント証明書情報ファイルの初期データを作成し、保存します。
        /// </summary>
        /// <exception cref="InternalFileAccessException">
        /// クライアント証明書情報ファイルへのアクセスに失敗した場合、
        /// 本例外が発生します。
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// アプリケーションとして回復不可能なエラー時に、本例外が発生します。
        /// </exception>
        private static void SaveToInitialFile()
        {
            try
            {
                // Three empty serials with timing 0, one per assignment slot.
                // UpdateClientCertDataList turns each into an entry without a certificate.
                string[] serialNo = { string.Empty, string.Empty, string.Empty };
                short[] messageOutputTiming ={ INIT_MESSAGE_OUTPUT_TIMING, INIT_MESSAGE_OUTPUT_TIMING, INIT_MESSAGE_OUTPUT_TIMING };

                ClientCertFileData fileData = new ClientCertFileData(serialNo, messageOutputTiming);
                SaveToClientCertFile(fileData);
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
        #endregion
    }
}
