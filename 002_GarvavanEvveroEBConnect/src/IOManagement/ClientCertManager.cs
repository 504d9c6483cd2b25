/*
 * Binds three fixed content codes to client certificates held in the current user's personal
 * certificate store. It uses an encrypted link file, CertInfo.txt in the data directory, which
 * stores one serial number and one message-output timing per slot. Initialize must run before any
 * other call: it creates the singleton, starts a FileWatcher on the link file and writes an
 * all-empty file when none exists. Every load and save of the link file goes through a named mutex
 * with a 60-second wait, so threads and processes that use the same name take turns. GetCert and
 * GetAllCert rebuild the cached bind list only when the watcher has counted more file creations
 * and changes than were recorded at the last load. The store queries and RemoveCert keep only
 * certificates whose subject O equals a fixed name and whose OU starts with a fixed prefix.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.IO;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// 暗号通信で使用するクライアント証明書の管理を行います
    /// </summary>
    internal class ClientCertManager
    {
        // １．ロック可能とする業務のコンテンツを変更することで、クライアント証明書の申請・発行と業務操作を排他制御します。
        // ＜クライアント証明書の申請・発行＞－－－－－－－－－－－－－－－－－－
        // Mutexを使用しています。変更禁止です。【対象オブジェクト：無名Mutex】
        // コンテンツの変更に伴い、Mutexのロック取得時の操作方法が変更になります。
        // その場合の動作確認範囲：クライアント証明書の発行処理一式
        const string EBCONNECT_CLIENT_CERT_UPDATE_FLG = "EBCONNECT_CLIENT_CERT_UPDATE_FLG";

        // 無効なindex値
        private const int IDX_NOT_EXIST = -1;

        // ロック取得時のTimeOut
        private const int TIME_OUT = 60000; //ms

        /// <summary>
        /// サーバー切り替え時間オフセット(セキュリティ対応版)：UTC-08:33
        /// </summary>
        // [root-ca-crl-original-description-v1.0.pdf]-P5
        // 各サーバーへの切り替えは毎サービス日終了時刻の08:33（日本時間）から開始されます。
        // ２．ＵＴＣ(サービス日終了時刻+0833(時分表現)）つまり1833UTC。 => -513
        private const int OFFSET_SERVICE_END_HOUR = -513;

        /// <summary>
        /// ルート証明書切り替え時間オフセット(セキュリティ対応版)：UTC-24:27[+1日]
        /// </summary>
        // [root-ca-crl-original-description-v1.0.pdf]-P9
        // 本オプションセットのルート証明書及びＣＲＬは、毎サービス日終了時刻の24:27（日本時間／JST）から有効になります。
        // ２．ＵＴＣ（サービス日終了時刻 -2433時分表現)）。つまり -2403UTC。　=> -1257
        private const int OFFSET_CERT_UPDATABLE_HOUR = -1257;

        /// <summary>
        /// ルート証明書切り替え時間のオフセット値（セキュリティ対応版）：UTC-24:27[+1日]
        /// </summary>
        // 上記の時間のルート証明書切り替え処理を、正しく行うため加算している。
        private const int OFFSET_CERT_UPDATABLE_SEC = 1;

        /// <summary>
        /// 証明書の所有者O
        /// </summary>
        private const string ORGANIZATION_NAME = "NTT DATA CORPORATION";

        /// <summary>
        /// 証明書の所有者OU
        /// </summary>
        private const string ORGANIZATION_UNIT_NAME = "Payment Solutions Sector CA";

        /// <summary>
        /// 証明書のT
        /// </summary>
        private const string TITLE = "T";

        /// <summary>
        /// 証明書のOU
        /// </summary>
        private const string ORGANIZATION_UNIT = "OU";

        /// <summary>
        /// 証明書のO
        /// </summary>
        private const string ORGANIZATION = "O";

        /// <summary>
        /// 証明書のCN
        /// </summary>
        private const string COMMON_NAME = "CN";

        /// <summary>
        /// 証明書のO,CN等の区切文字
        /// </summary>
        private const string EQUAL = "=";

        /// <summary>
        /// 証明書の申請日、/失効期限の日付書式
        /// </summary>
        private const string FORMAT_DATE = "yyyy/MM/dd HH:mm:ss";

        /// <summary>
        /// 証明書のCNから加盟店番号を取得する場合の開始文字数
        /// </summary>
        private const int IDX_GET_CORP_ID_START = 0;

        /// <summary>
        /// 証明書のCNから加盟店番号を取得する場合の文字数
        /// </summary>
        private const int IDX_GET_CORP_ID_LENGTH = 12;

        /// <summary>
        /// 証明書のCNから証明書IDを取得する場合の開始文字数
        /// </summary>
        private const int IDX_GET_CERT_ID_START = 13;

        /// <summary>
        /// 証明書のCNから証明書IDを取得する場合の文字数
        /// </summary>
        private const int IDX_GET_CERT_ID_LENGTH = 8;

        /// <summary>
        /// 証明書のCNの文字数
        /// </summary>
        private const int IDX_COMMON_NAME_LENGTH = 21;

        /// <summary>
        /// 証明書の0埋め
        /// </summary>
        private const char PADDING_SERIAL_NO = '0';

        /// <summary>
        /// 証明書連携ファイル名
        /// </summary>
        private const string F_NAME_CLIENT_CERT_CONFIG = "CertInfo.txt";

        /// <summary>
        /// 出力タイミング区分の初期値.
        /// </summary>
        private const short INIT_MESSAGE_OUTPUT_TIMING = 0;

        /// <summary>
        /// コンテンツ名：規約通信
        /// </summary>
        private const string CONTENT_NAME_ANSER_SPC = "ANSER(SPC)";

        /// <summary>
        /// コンテンツ名：健診結果通信パッケージ
        /// </summary>
        private const string CONTENT_NAME_ANSER_HT = "ANSER(HT)";

        /// <summary>
        /// コンテンツ名：全銀ファイル伝送
        /// </summary>
        private const string CONTENT_NAME_ZENGIN_FILE = "全銀ファイル伝送";

        /// <summary>
        /// バインド用クライアント証明書をリストで保持しておく
        /// </summary>
        private BindClientCertData[] bindClientCertDataList;

        /// <summary>
        /// バインド用クライアント証明書リストの更新回数
        /// </summary>
        private int updatedCount;

        /// <summary>
        /// クライアント証明書連携ファイルの監視クラスの宣言
        /// </summary>
        private FileWatcher watcher;

        /// <summary>
        /// シングルトン
        /// </summary>
        private static ClientCertManager manager;

        #region [コンストラクタ]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private ClientCertManager()
            : base()
        {
            // The watcher covers name, write and creation-time changes to the link file only. Its
            // CreatedCount and ChangedCount are what UpdateFlagCheckAndGetCert compares against
            // updatedCount to decide when to reload.
            this.watcher = new FileWatcher(FileEnvironments.DirData, F_NAME_CLIENT_CERT_CONFIG, NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.CreationTime);
            // 監視スレッドの開始
            this.watcher.StartAsync();
            // お作法対応
            ActivationManager.AddExitedCallback(
                delegate
                {
                    // The exit callback captures this instance, so the watcher started above is
                    // disposed when the application exits.
                    this.watcher.Dispose();
                }
            );
        }
        #endregion

        #region [メソッド「Initialize」外部参照]
        /// <summary>
        /// 初期化処理
        /// </summary>
        public static void Initialize()
        {
            try
            {
                // The static manager is assigned before the existence check, so the watcher is
                // already running even if writing the initial file then throws. Every other static
                // member dereferences manager and fails with a null reference until this line has
                // run.
                manager = new ClientCertManager();
                // Only a missing file is handled here. A file that exists but cannot be decrypted
                // or parsed is replaced later, when GetClientCertFileData loads it.
                if (File.Exists(FileEnvironments.DirData + F_NAME_CLIENT_CERT_CONFIG) == false)
                {
                    // ファイルが存在しない場合は初期データでファイル作成
                    SaveToInitialFile();
                }
            }
            catch (InternalFileAccessException ex)
            {
                // Only these two exception types are caught. Any other exception leaves Initialize
                // unwrapped.
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
        }
        #endregion

        #region [メソッド「SaveToFile」外部参照]
        /// <summary>
        /// 指定されたファイルのデータを無名Mutexロックを掛け、クライアント証明書ファイルへ保存する。
        /// </summary>
        /// <param name="fileData">クライアント証明書</param>
        public static void SaveToFile(ClientCertFileData fileData)
        {
            try
            {
                bool mutexFlg = false;

                // GetClientCertFileData opens a mutex with this same name, so a save and a load
                // never run at the same time. The createdNew result written to mutexFlg is not
                // used, because WaitOne overwrites it below.
                using (Mutex mutex = new Mutex(false, EBCONNECT_CLIENT_CERT_UPDATE_FLG, out mutexFlg))
                {
                    // Ownership is taken with WaitOne whether or not this call created the mutex,
                    // and is released once the file has been saved.
                    // After 60000 ms without the lock the save is abandoned with
                    // UnauthorizedCertConfigException, which the general catch below then
                    // wraps as FatalApplicationException.
                    mutexFlg = mutex.WaitOne(TIME_OUT);
                    if (mutexFlg == false)
                    {
                        throw new UnauthorizedCertConfigException();
                    }

                    try
                    {
                        // ファイルの保存処理
                        SaveToClientCertFile(fileData);
                    }
                    finally
                    {
                        // The release sits in a finally block so that a failed save still gives up
                        // ownership. It is reached only after WaitOne has succeeded, because the
                        // timeout throw comes before this try.
                        mutex.ReleaseMutex();
                    }
                }
            }
            catch (InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Any other exception is wrapped as FatalApplicationException. If WaitOne throws
                // AbandonedMutexException because another holder exited without releasing, it ends
                // up wrapped here too.
                throw new FatalApplicationException(ex);
            }
        }
        #endregion

        #region [メソッド「GetFileData」外部参照]
        /// <summary>
        /// 指定されたファイルのデータを取得する
        /// </summary>
        public static ClientCertFileData GetFileData()
        {
            ClientCertFileData fileData = null;

            try
            {
                // Unlike GetCert, this call always reloads the file and rebuilds the cache.
                // Because the reload also resets updatedCount, the next GetCert reuses this result
                // unless the file changes again.
                fileData = GetClientCertFileData();
                UpdateClientCertDataList(fileData);
            }
            catch (CertStoreLoadException ex)
            {
                throw ex;
            }
            catch (UnauthorizedCertConfigException ex)
            {
                throw ex;
            }
            catch (InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            return fileData;
        }
        #endregion

        #region [メソッド「GetCertStoreInfo」外部参照]
        /// <summary>
        /// バインドに使用するクライアント証明書情報を取得する
        /// </summary>
        /// <param name="serialNo">バインドに使用するシリアル番号</param>
        /// <returns>クライアント証明書表示用情報</returns>
        public static ClientCertListFileData GetCertStoreInfo(string serialNo)
        {
            ClientCertListFileData clientCertListFileData = null;

            try
            {
                // The array holds only certificates that pass the subject O and OU filter in
                // GetCertStoreArray.
                ArrayList certArray = GetCertStoreArray();

                ArrayList refinedCertArray = new ArrayList();

                int listIdx = IDX_NOT_EXIST;
                // The loop stops at the first match, in store enumeration order. Any later
                // certificate with the same normalized serial is ignored.
                for (int i = 0; i < certArray.Count; i++)
                {
                    X509Certificate2 cert = (X509Certificate2)certArray[i];
                    // 指定された証明書は存在するか
                    if (CompareSerialNumber(serialNo, cert.SerialNumber))
                    {
                        listIdx = i;
                        break;
                    }
                }

                // When nothing matches, callers get a ClientCertListFileData built from null
                // rather than a null reference.
                if (IDX_NOT_EXIST < listIdx)
                {
                    refinedCertArray.Add(certArray[listIdx]);
                    clientCertListFileData = CreateFileData(refinedCertArray);
                }
                else
                {
                    // Callers must be ready for whatever ClientCertListFileData does with a null
                    // record array.
                    clientCertListFileData = new ClientCertListFileData(null);
                }
            }
            catch (CertStoreLoadException ex)
            {
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
            return clientCertListFileData;
        }
        #endregion

        #region [メソッド「GetAllCertStoreInfo」外部参照]
        /// <summary>
        /// バインドに使用するクライアント証明書情報を取得する
        /// </summary>
        /// <returns>クライアント証明書表示用情報</returns>
        public static ClientCertListFileData GetAllCertStoreInfo()
        {
            ClientCertListFileData clientCertListFileData = null;

            try
            {
                ArrayList certArray = GetCertStoreArray();

                // Every filtered certificate becomes one record, in store order. An empty result
                // still produces file data with a zero-length record array.
                clientCertListFileData = CreateFileData(certArray);
            }
            catch (CertStoreLoadException ex)
            {
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
            return clientCertListFileData;
        }
        #endregion

        #region [メソッド「GetCertFromStore」外部参照]
        /// <summary>
        /// 指定されたクライアント証明書を取得する
        /// </summary>
        /// <param name="serialNo">証明書のシリアル番号</param>
        /// <returns>クライアント証明書</returns>
        public static X509Certificate2 GetCertFromStore(string serialNo)
        {
            X509Certificate2 clientCert = null;
            try
            {
                ArrayList certArray = GetCertStoreArray();
                // The first certificate whose normalized serial matches is returned; when nothing
                // matches the result is null. The store has already been closed by
                // GetCertStoreArray before this loop runs.
                foreach (X509Certificate2 cert in certArray)
                {
                    if (CompareSerialNumber(serialNo, cert.SerialNumber))
                    {
                        clientCert = cert;
                        break;
                    }
                }
            }
            catch (CertStoreLoadException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
            return clientCert;
        }
        #endregion

        #region [メソッド「GetCert」外部参照]
        /// <summary>
        /// 指定されたコンテンツコードの証明書が存在すれば、その情報を返却
        /// </summary>
        /// <param name="contentCd">コンテンツコード</param>
        /// <returns>クライアント証明書情報クラス</returns>
        public static BindClientCertData GetCert(string contentCd)
        {
            BindClientCertData bindClientCertData = null;

            try
            {
                // The cache is refreshed first, so a change written to the link file by another
                // process is picked up here.
                UpdateFlagCheckAndGetCert();

                // 指定されたコンテンツコードに合致する証明書が存在するか
                foreach (BindClientCertData certData in manager.bindClientCertDataList)
                {
                    // Matching is exact against the three codes set in UpdateClientCertDataList.
                    // An unknown or null contentCd returns null, not an exception.
                    if (certData.ContentCd.Equals(contentCd))
                    {
                        bindClientCertData = certData;
                        break;
                    }
                }
            }
            catch (CertStoreLoadException ex)
            {
                throw ex;
            }
            catch (UnauthorizedCertConfigException ex)
            {
                throw ex;
            }
            catch (InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            return bindClientCertData;
        }
        #endregion

        #region [メソッド「GetAllCert」外部参照]
        /// <summary>
        /// すべてのクライアント証明書を取得する
        /// </summary>
        /// <returns>コンテンツコードの証明書情報たち</returns>
        public static BindClientCertData[] GetAllCert()
        {
            BindClientCertData[] BindClientCertDataList = null;

            try
            {
                UpdateFlagCheckAndGetCert();

                // The result is a new array of the same length as the cache. Replacing its
                // elements leaves the cached array untouched.
                BindClientCertDataList = new BindClientCertData[manager.bindClientCertDataList.Length];
                for (int i = 0; i < BindClientCertDataList.Length; i++)
                {
                    BindClientCertDataList[i] = manager.bindClientCertDataList[i];
                }
            }
            catch (CertStoreLoadException ex)
            {
                throw ex;
            }
            catch (UnauthorizedCertConfigException ex)
            {
                throw ex;
            }
            catch (InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            return BindClientCertDataList;
        }
        #endregion

        #region [メソッド「RemoveCert」外部参照]
        /// <summary>
        /// クライアント証明書削除
        /// </summary>
        /// <param name="serialNo">証明書のシリアル番号</param>
        public static void RemoveCert(string serialNo)
        {
            // A null serialNo does nothing. Otherwise the store is opened read-write, and at most
            // one certificate is removed: the first that passes the O/OU filter and matches the
            // serial. Any failure, including opening the store, becomes ClientCertDeleteException,
            // and the store is closed in finally whenever it was created.
            X509Store store = null;
            try
            {
                //証明書の削除
                if (serialNo != null)
                {
                    store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
                    store.Open(OpenFlags.ReadWrite);
                    X509Certificate2Enumerator e = store.Certificates.GetEnumerator();
                    while (e.MoveNext())
                    {
                        // 削除対象のクライアント証明書を抽出
                        X509Certificate2 clientCert = e.Current;
                        // The subject string is split with "=" and "," by
                        // DataUtilities.GetNameAndValue. The O and OU values are then looked up by
                        // attribute name.
                        NameValueCollection parseIssuer = DataUtilities.GetNameAndValue(clientCert.Subject,
                            EQUAL, ",");
                        string organization = parseIssuer.Get(ORGANIZATION);
                        string organizationUnit = parseIssuer.Get(ORGANIZATION_UNIT);

                        // クライアント証明書の証明書発行機関欄からDSCの証明書を指定
                        // （このアプリケーションではそのように使用）
                        if (ORGANIZATION_NAME.Equals(organization)
                            && organizationUnit != null
                            && organizationUnit.StartsWith(ORGANIZATION_UNIT_NAME))
                        {
                            if (CompareSerialNumber(serialNo, clientCert.SerialNumber))
                            {
                                store.Remove(clientCert);

                                // クライアント証明書は一つしかない前提
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ClientCertDeleteException(ex);
            }
            finally
            {
                if (store != null)
                {
                    store.Close();
                }
            }
        }
        #endregion

        #region [メソッド「UpdateFlagCheckAndGetCert」内部使用]
        /// <summary>
        /// CertInfoの更新判定と証明書の取得
        /// </summary>
        private static void UpdateFlagCheckAndGetCert()
        {
            // updatedCount holds this same sum as it was right after the last successful load in
            // GetClientCertFileData.
            int createdAndChangedCount = manager.watcher.CreatedCount + manager.watcher.ChangedCount;

            // The list is reloaded on first use, or after the file has been created or changed
            // since the last load. For example, if updatedCount is 3 and the watcher now reports 2
            // created plus 2 changed, then 3 < 4 and the file is reloaded.
            if (manager.bindClientCertDataList == null || manager.updatedCount < createdAndChangedCount)
            {
                ClientCertFileData fileData = GetClientCertFileData();
                UpdateClientCertDataList(fileData);
            }
        }
        #endregion

        #region [メソッド「GetCertStoreArray」内部使用]
        /// <summary>
        /// ストアから申請ツールで作成したクライアント証明書抽出し配列へ格納する
        /// </summary>
        /// <returns>クライアント証明書を格納した配列</returns>
        private static ArrayList GetCertStoreArray()
        {
            ArrayList certArray = new ArrayList();
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            try
            {
                // MaxAllowed opens the store with the highest access the current user has. That is
                // enough for this read-only enumeration.
                store.Open(OpenFlags.MaxAllowed);

                // 証明書の申請ツールで作成したクライアント証明書を配列へ格納する
                X509Certificate2Enumerator e = store.Certificates.GetEnumerator();
                while (e.MoveNext())
                {
                    X509Certificate2 clientCert = e.Current;
                    NameValueCollection parseIssuer =
                        DataUtilities.GetNameAndValue(clientCert.Subject,
                        EQUAL,
                        ",");
                    string organizationUnit = parseIssuer.Get(ORGANIZATION_UNIT);
                    // This is the same filter RemoveCert applies: O must equal the fixed name, and
                    // OU must start with the fixed prefix.
                    string organization = parseIssuer.Get(ORGANIZATION);

                    // クライアント証明書の検索条件であるOとOUに一致する場合は、コレクションに加える
                    // （このアプリケーションではそのように使用）
                    if (ORGANIZATION_NAME.Equals(organization)
                        && organizationUnit != null
                        && organizationUnit.StartsWith(ORGANIZATION_UNIT_NAME))
                    {
                        certArray.Add(clientCert);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while opening or enumerating the store is reported as
                // CertStoreLoadException. The store is closed in finally either way.
                throw new CertStoreLoadException(ex);
            }
            finally
            {
                store.Close();
            }
            return certArray;
        }
        #endregion

        #region [メソッド「UpdateClientCertDataList」内部使用]
        /// <summary>
        /// 最新化されたクライアント証明書情報データを生成し、クライアント証明書クラスのクライアント証明書情報データを更新する
        /// </summary>
        /// <param name="fileData">クライアント証明書情報ファイルデータ</param>
        private static void UpdateClientCertDataList(ClientCertFileData fileData)
        {
            try
            {
                // ストアから申請ツールで作成したクライアント証明書抽出し配列へ格納する
                ArrayList certArray = GetCertStoreArray();

                // These codes and the names on the next line are paired by index with
                // fileData.SerialNo. The file data must therefore hold at most three serials; a
                // longer array runs past these lists and ends as FatalApplicationException.
                string[] contentCdList = new string[] { "00010001", "00010002", "00030001" };

                string[] contentNameList = new string[] { CONTENT_NAME_ANSER_SPC, CONTENT_NAME_ANSER_HT, CONTENT_NAME_ZENGIN_FILE };

                List<BindClientCertData> bindClientCertDataList = new List<BindClientCertData>();

                // 0:SPC　1:HTC　2:全銀
                for (int idx = 0; idx < fileData.SerialNo.Length; idx++)
                {
                    string serialNo = null;
                    // These defaults are kept for a slot whose serial is empty: a null serial,
                    // timing 1, MinValue dates and no certificate.
                    short messageOutputTiming = 1;
                    DateTime lastValDt = DateTime.MinValue;
                    DateTime updateStartDt = DateTime.MinValue;
                    X509Certificate2 resultClientCertData = null;

                    if (string.Empty.Equals(fileData.SerialNo[idx]) == false)
                    {
                        // コンテンツコードに応じたクライアント証明書のシリアル番号と出力タイミング区分を戻り値にセットする
                        serialNo = fileData.SerialNo[idx];
                        messageOutputTiming = fileData.MessageOutputTiming[idx];

                        // 対応日付を取得し、戻り値にセットする
                        foreach (X509Certificate2 certData in certArray)
                        {
                            // If the store has no certificate with this serial, the slot keeps its
                            // serial and timing, but its dates stay MinValue and its certificate
                            // stays null.
                            if (CompareSerialNumber(fileData.SerialNo[idx], certData.SerialNumber))
                            {
                                resultClientCertData = certData;
                                break;
                            }
                        }

                        if (resultClientCertData != null)
                        {
                            lastValDt = resultClientCertData.NotAfter.ToUniversalTime();
                            // The update start is the certificate's NotAfter, converted to UTC,
                            // moved back by the hour offset. It falls 513 hours (21 days 9 hours)
                            // before expiry.
                            updateStartDt = lastValDt.AddHours(OFFSET_SERVICE_END_HOUR);
                        }
                    }

                    bindClientCertDataList.Add(new BindClientCertData(contentCdList[idx], contentNameList[idx],
                        serialNo, messageOutputTiming, lastValDt, updateStartDt, resultClientCertData));
                }

                // The cache is replaced in one assignment, only after the whole list has been
                // built. If any step before this throws, the previous cache is kept.
                manager.bindClientCertDataList = bindClientCertDataList.ToArray();
            }
            catch (CertStoreLoadException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
        }
        #endregion

        #region [メソッド「GetClientCertFileData」内部使用]
        /// <summary>
        /// クライアント証明書情報取得
        /// </summary>
        /// <returns>クライアント証明書情報ファイルデータ</returns>
        private static ClientCertFileData GetClientCertFileData()
        {
            ClientCertFileData fileData = null;

            // This list collects the load failure and any failure while rewriting the initial
            // file. The finally block below logs every entry except the one that is thrown.
            ApplicationExceptionList ExceptionList = null;

            try
            {
                bool mutexFlg = false;
                // This is the same named mutex as SaveToFile, with the same 60-second wait. A
                // timeout throws UnauthorizedCertConfigException, which is passed on as is.
                using (Mutex mutex = new Mutex(false, EBCONNECT_CLIENT_CERT_UPDATE_FLG, out mutexFlg))
                {
                    mutexFlg = mutex.WaitOne(TIME_OUT);
                    if (mutexFlg == false)
                    {
                        throw new UnauthorizedCertConfigException();
                    }

                    try
                    {
                    // ファイル読み込み処理
                    ClientCertFileInfo fileInfo = new ClientCertFileInfo();
                    // The file type code, the path and Decrypt must stay consistent with
                    // SaveToClientCertFile, which writes the same file with Encrypt.
                    fileInfo.FileType = "02010003";
                    fileInfo.FilePath = FileEnvironments.DirData + F_NAME_CLIENT_CERT_CONFIG;
                    fileInfo.CryptMethod = CryptMethod.Decrypt;
                    try
                    {
                        fileData = (ClientCertFileData)FileController.Load(fileInfo);
                        // The watcher counts are recorded after the load while the mutex is still
                        // held. Changes made before this point therefore do not trigger another
                        // reload in UpdateFlagCheckAndGetCert.
                        manager.updatedCount = manager.watcher.CreatedCount + manager.watcher.ChangedCount;

                    }
                    catch (FileIOException ex)
                    {
                        switch (ex.ExceptionCd)
                        {
                            // For these three codes the damaged or missing file is replaced with
                            // the all-empty initial data. The load is still reported as failed, so
                            // the caller gets no data on this call.
                            case "FileCrypt":
                            case "FileFormat":
                            case "FileNotExist":
                                {
                                    ExceptionList = new ApplicationExceptionList(ex);

                                    try
                                    {
                                        //証明書連携ファイルが存在しない場合、もしくは改ざんされている場合は、
                                        //初期の証明書情報ファイルを作成する
                                        SaveToInitialFile();
                                    }
                                    catch (Exception subEx)
                                    {
                                        ExceptionList.Add(subEx);
                                    }
                                    // The thrown exception still passes through the outer catches.
                                    // Depending on its type, it may be turned into
                                    // InternalFileAccessException or FatalApplicationException.
                                    throw ExceptionList.Current;
                                }
                        }
                        // Any other code is passed on unchanged to the outer catches, where it is
                        // mapped by its type.
                        throw ex;
                    }
                    }
                    finally
                    {
                        // The release runs even when the rewrite path throws. Ownership taken by
                        // WaitOne is never left held by this method.
                        mutex.ReleaseMutex();
                    }
                }
            }
            catch (UnauthorizedCertConfigException ex)
            {
                throw ex;
            }
            catch (InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (FileNotExistException ex)
            {
                // File-not-found and read failures become InternalFileAccessException. Any other
                // FileIOException becomes FatalApplicationException, keeping its code and file
                // type.
                throw new InternalFileAccessException(ex);
            }
            catch (FileReadException ex)
            {
                throw new InternalFileAccessException(ex);
            }
            catch (FileIOException ex)
            {
                throw new FatalApplicationException(ex.ExceptionCd, ex.FileType, ex);
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
            finally
            {
                // This runs after the exception has already been chosen. Current is removed first
                // so it is not logged twice, and the remaining entries, such as a failed rewrite,
                // go to the error log.
                if (ExceptionList != null)
                {
                    if (0 < ExceptionList.Count)
                    {
                        ExceptionList.Remove(ExceptionList.Current);

                        // エラーログ
                        foreach (BaseApplicationException ex in ExceptionList)
                        {
                            LoggingService.ErrorLog(ex);
                        }
                    }
                }
            }
            return fileData;
        }
        #endregion

        #region [メソッド「CreateFileData」内部使用]
        /// <summary>
        /// 引数で指定されたクライアント証明書を使用して、クライアント証明書情報ファイルへ保存するためのデータを生成する。
        /// </summary>
        /// <param name="certArray">クライアント証明書格納配列</param>
        /// <returns>クライアント証明書一覧ファイルデータ</returns>
        private static ClientCertListFileData CreateFileData(ArrayList certArray)
        {
            ClientCertListFileData fileData = null;
            try
            {
                // クライアント証明書登録情報用配列
                ArrayList recordList = new ArrayList();

                // ①証明書発行者　②証明書の申請日　③加盟店番号　④証明書ID　⑤シリアル番号
                foreach (X509Certificate2 cert in certArray)
                {
                    NameValueCollection parseIssuer =
                        DataUtilities.GetNameAndValue(cert.Subject, EQUAL, ",");

                    // ① 証明書発行者
                    string organizationUnit = parseIssuer.Get(TITLE);

                    // ③ 加盟店番号　④ 証明書ID
                    string commonName = parseIssuer.Get(COMMON_NAME);
                    string corpId = null;
                    string certId = null;

                    // 加盟店番号、証明書IDは、証明書情報 > サブジェクト > CN(共通名)から取得される
                    // 記録項目	文字数	半/全
                    // 加盟店番号	12	半角
                    // 証明書ＩＤ	 8	半角
                    // 
                    // 加盟店番号：0から12文字
                    // 証明書ID　：13から8文字

                    if (IDX_COMMON_NAME_LENGTH <= commonName.Length)
                    {
                        corpId = commonName.Substring(IDX_GET_CORP_ID_START, IDX_GET_CORP_ID_LENGTH);
                        certId = commonName.Substring(IDX_GET_CERT_ID_START, IDX_GET_CERT_ID_LENGTH);
                    }

                    // ②　UTC化した証明書の有効期間の日付をフォーマットしてString型に変換する
                    DateTime validStartDate = cert.NotBefore.ToUniversalTime();

                    DateTime validEndDate = cert.NotAfter.ToUniversalTime();

                    //　切り替え時間を求める
                    DateTime updateStartDt = validEndDate.AddHours(OFFSET_SERVICE_END_HOUR);
                    // The root switch time is NotAfter in UTC, moved back 1257 hours, plus the
                    // one-second offset on the next line.
                    DateTime rootUpdateStartDt = validEndDate.AddHours(OFFSET_CERT_UPDATABLE_HOUR);
                    rootUpdateStartDt = rootUpdateStartDt.AddSeconds(OFFSET_CERT_UPDATABLE_SEC);

                    // The serial is stored upper-cased with its leading zeros removed, the same
                    // form CompareSerialNumber uses on the certificate side. The dates use the
                    // yyyy/MM/dd HH:mm:ss pattern, in which "/" and ":" are the current culture's
                    // separators.
                    ClientCertListRecord record = new ClientCertListRecord(organizationUnit, corpId,
                        certId, FormatSerialNumber(cert.SerialNumber, true, true), validStartDate.ToString(FORMAT_DATE),
                        validEndDate.ToString(FORMAT_DATE), updateStartDt.ToString(FORMAT_DATE), rootUpdateStartDt.ToString(FORMAT_DATE));

                    recordList.Add(record);
                }
                // ToArray with the record type produces a typed array. The ArrayList holds only
                // ClientCertListRecord objects, so the cast cannot fail.
                fileData = new ClientCertListFileData((ClientCertListRecord[])recordList.ToArray(typeof(ClientCertListRecord)));
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
            return fileData;
        }
        #endregion

        #region [メソッド「CompareSerialNumber」内部使用]
        /// <summary>
        /// 対象シリアル番号と証明書のシリアル番号のシリアル番号が一致するか厳密に比較する処理
        /// </summary>
        /// <param name="targetSerialNo">対象にするシリアル番号</param>
        /// <param name="certSerialNo">証明書のシリアル番号</param>
        /// <returns>true：一致、false：不一致</returns>
        private static Boolean CompareSerialNumber(string targetSerialNo, string certSerialNo)
        {
            Boolean compareResult = false;

            // 厳密に比較できるようにシリアル番号を整形

            // バインド対象のシリアル番号：大文字に変換した文字列
            string bindTargetSerialNo = FormatSerialNumber(targetSerialNo, true, false);

            // 大文字化したのち、前方にある　0をトリミングし文字列にした
            string checkTargetSerialNo = FormatSerialNumber(certSerialNo, true, true);

            // A null target never equals a non-null certificate serial, so the comparison returns
            // false.
            if (string.Equals(bindTargetSerialNo, checkTargetSerialNo))
            {
                compareResult = true;
            }
            return compareResult;
        }
        #endregion

        #region [メソッド「FormatSerialNumber」内部使用]

        /// <summary>
        /// シリアル番号を引数に従いフォーマットした値で返却する
        /// </summary>
        /// <param name="serialNo">シリアル番号</param>
        /// <param name="upperCase">大文字化する場合はtrueを指定。</param>
        /// <param name="zeroSuppress">ゼロ詰めを解除する場合はtrueを指定。</param>
        /// <returns></returns>
        private static string FormatSerialNumber(string serialNo, bool upperCase, bool zeroSuppress)
        {
            string returnSerialNo = serialNo;

            // A null serial is returned as null, without changes.
            if (returnSerialNo != null)
            {
                if (upperCase)
                {
                    // ToUpper uses the current culture.
                    returnSerialNo = returnSerialNo.ToUpper();
                }
                if (zeroSuppress)
                {
                    // Every leading '0' is removed. An all-zero serial such as "000" becomes an
                    // empty string.
                    returnSerialNo = returnSerialNo.TrimStart(PADDING_SERIAL_NO);
                }
            }

            return returnSerialNo;
        }

        #endregion

        #region [メソッド「SaveToClientCertFile」内部使用]
        /// <summary>
        /// 引数で指定されたファイルデータを使用して、クライアント証明書情報ファイルへ保存を行う。
        /// </summary>
        /// <param name="fileData">クライアント証明書ファイルデータ</param>
        private static void SaveToClientCertFile(ClientCertFileData fileData)
        {
            try
            {
                ClientCertFileInfo fileInfo = new ClientCertFileInfo();
                fileInfo.FileType = "02010003";
                fileInfo.FilePath = FileEnvironments.DirData + F_NAME_CLIENT_CERT_CONFIG;
                // The same file type code and path as the load in GetClientCertFileData, written
                // encrypted.
                fileInfo.CryptMethod = CryptMethod.Encrypt;
                fileInfo.FileData = fileData;
                FileController.Save(fileInfo);
            }
            catch (FileWriteException ex)
            {
                // Write failures become InternalFileAccessException. Encryption and other file
                // errors become FatalApplicationException, carrying the exception code and file
                // type.
                throw new InternalFileAccessException(ex);
            }
            catch (FileCryptException ex)
            {
                throw new FatalApplicationException(ex.ExceptionCd, ex.FileType, ex);
            }
            catch (FileIOException ex)
            {
                throw new FatalApplicationException(ex.ExceptionCd, ex.FileType, ex);
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
        }
        #endregion

        #region [メソッド「SaveToInitialFile」内部使用]
        /// <summary>
        /// 初期値でクライアント証明書連携ファイルを作成する
        /// </summary>
        private static void SaveToInitialFile()
        {
            try
            {
                // There are three slots, matching the three content codes. Empty serials make
                // UpdateClientCertDataList leave every slot unbound, and each timing starts at 0.
                string[] initialSerialNo = new string[] { string.Empty, string.Empty, string.Empty };
                short[] initialOutpotTiming = new short[] { INIT_MESSAGE_OUTPUT_TIMING, INIT_MESSAGE_OUTPUT_TIMING, INIT_MESSAGE_OUTPUT_TIMING };
                // ファイルに保存するデータの生成
                ClientCertFileData ccfd = new ClientCertFileData(initialSerialNo, initialOutpotTiming);
                SaveToClientCertFile(ccfd);
            }
            catch (InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
