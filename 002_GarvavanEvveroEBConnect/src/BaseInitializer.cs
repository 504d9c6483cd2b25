/*
 * Provides the shared start-up steps that concrete initializers run from Initialize: reading
 * App.config section values, loading and validating the environment settings file, checking the OS
 * version, forcing TLS 1.2, and starting the client certificate expiry check. The expiry check
 * builds four warning thresholds from a comma-separated setting and registers a ClientCertChecker
 * with NotificationManager, arranging its removal on exit. It then snapshots all certificates into
 * a field and hands the thresholds and snapshot to the checker. When the checker reports a normal
 * end, the callback compares the snapshot with a fresh certificate list and saves the next
 * notification timings only if a timing changed.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Notification;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect
{

    /// <summary>
    /// 機能：　初期化基底クラス。
    /// </summary>
    internal abstract class BaseInitializer
    {

        /// <summary>
        /// A zero anywhere in the configured caution days makes the whole configured list be
        /// ignored, and the defaults below are kept.
        /// </summary>
        private const  short INVALID_CAUTION_DAY = 0;
        /// <summary>
        /// Default warning thresholds in days before expiry, already in descending order. They are
        /// used when the setting is absent, malformed or contains a zero.
        /// </summary>
        private const  short ENV_CAUTION_DAYS_DEFAULT_1 = 45;
        private const  short ENV_CAUTION_DAYS_DEFAULT_2 = 30;
        private const  short ENV_CAUTION_DAYS_DEFAULT_3 = 14;
        private const  short ENV_CAUTION_DAYS_DEFAULT_4 = 7;
        /// <summary>
        /// Joins the group and section names into the path passed to
        /// ConfigurationManager.GetSection.
        /// </summary>
        private const  string ACF_SEPARATER = "/";
        protected const string ACF_EVVERO_SECT_GRP_SETTINGS = "evveroSettings";
        protected const string ACF_EVVERO_SECT_DATA_FOLDER = "dataFolder";
        protected const string ACF_EVVERO_ATTR_DF_NAME = "name";
        /// <summary>
        /// Key under which GetEnvironmentFileData stores the environment file's Mode in the current
        /// AppDomain's data.
        /// </summary>
        protected const string EBCONNECT_ENV_DATA_MODE = "EBCONNECT_ENV_DATA_MODE";

        private const char EDIT_CHAR_COMMA = ',';
        /// <summary>
        /// Accepts exactly four comma-separated numbers of one or two digits, with optional spaces
        /// around each, for example " 45,30, 14 ,7". Anything else, including three or five items,
        /// leaves the defaults in place.
        /// </summary>
        private const string PATTERN_CAUTIONDATE = @"^([ ]*[0-9]{1,2}[ ]*,){3}[ ]*[0-9]{1,2}[ ]*$";

        /// <summary>
        /// Thresholds for IsValidOSVersion. Major 5 with minor 0 needs Service Pack 4, major 5 with
        /// minor 1 or above passes, and major 6 or above passes.
        /// </summary>
        private const int OS_VERSION_MAJOR_2000_XP = 5;
        private const int OS_VERSION_MINOR_2000 = 0;
        private const int OS_VERSION_MINOR_XP = 1;
        private const int OS_VERSION_MAJOR_VISTA = 6;

        /// <summary>
        /// Compared with OSVersion.ServicePack by exact, case-sensitive string equality.
        /// </summary>
        private const string OS_VERSION_SERVICE_PACK_4 = "Service Pack 4";

        /// <summary>
        /// SetTlsVersion assigns this value to ServicePointManager.SecurityProtocol, replacing
        /// whatever protocols were set before. Afterwards only TLS 1.2 is enabled for connections
        /// made through ServicePointManager in this application domain.
        /// </summary>
        protected const System.Net.SecurityProtocolType TLS_VERSION
            = System.Net.SecurityProtocolType.Tls12;

        /// <summary>
        /// Certificates read just before the expiry check starts. OnCertExpiryDateCheckCompleted
        /// compares them by array index with a fresh read, so this field must be assigned before
        /// CheckExpiryDate is called.
        /// </summary>
        private BindClientCertData[] checkedCertDataList;

        /// <summary>
        /// 機能：　初期化処理。
        /// </summary>
        /// <param name="activationInfo">起動情報</param>
        /// <param name="properties">プロパティ</param>
        public abstract void Initialize(ActivationInfo activationInfo, Common.Properties properties);

        /// <summary>
        /// 機能：　有効期限チェック処理。
        /// </summary>
        /// <param name="envCautionDays">有効期限チェックの警告を行う日数の最大４項目で構成されたString型変数</param>
        protected void CheckCertExpiryDate(string envCautionDays)
        {

            // 前回の処理で通知された結果を格納し、次回通知のタイミングとします
            // 初期化は有効期限通知を開始する基準日(45日前、30日前、14日前、7日前)とする
            short[] displayedMsgTimingList = {
                    ENV_CAUTION_DAYS_DEFAULT_1,
                    ENV_CAUTION_DAYS_DEFAULT_2,
                    ENV_CAUTION_DAYS_DEFAULT_3,
                    ENV_CAUTION_DAYS_DEFAULT_4 };

            // 環境設定ファイル有効期限用の項目に値が設定されているかどうかチェックする
            if (envCautionDays != null)
            {
                // Stays null unless the setting matches the pattern. A null or malformed setting
                // keeps the four defaults.
                short[] configCautionDays = null;

                // 環境設定ファイルの有効期限日が定義書の記載通りであるかチェックする
                if (Regex.IsMatch(envCautionDays, PATTERN_CAUTIONDATE))
                {
                    string[] configCautionStrings = envCautionDays.Split(EDIT_CHAR_COMMA);
                    configCautionDays = new short[configCautionStrings.Length];

                    // 環境設定ファイルの有効期限日のチェックを行う
                    for (int i = 0; i < configCautionStrings.Length; i++)
                    {
                        // The pattern guarantees one or two digits per item, so Parse cannot fail
                        // here and every value lies between 0 and 99.
                        configCautionDays[i] = short.Parse(configCautionStrings[i].Trim());
                    }

                    // 0が存在しない場合、
                    if (Array.IndexOf(configCautionDays, INVALID_CAUTION_DAY) < 0)
                    {

                        // displayedMsgTimingListに環境設定ファイルの設定を反映して降順に並べる
                        configCautionDays.CopyTo(displayedMsgTimingList, 0);
                        // Sorting ascending and then reversing yields descending order; for
                        // example "7,30,14,60" becomes 60, 30, 14, 7. The pattern guarantees four
                        // items, so CopyTo replaces every default.
                        Array.Sort(displayedMsgTimingList);
                        Array.Reverse(displayedMsgTimingList);
                    }
                }
            }

            // 有効期限日管理処理の作成
            ClientCertChecker clientCertChecker = new ClientCertChecker();
            // The checker reports back through OnCertExpiryDateCheckCompleted, which compares
            // against checkedCertDataList.
            clientCertChecker.ExpiryDateCheckCallback
                = new ExpiryDateCheckCallbackDlg(OnCertExpiryDateCheckCompleted);

            // Exit時に通知マネージャの通知管理オブジェクトを削除する
            NotificationManager.AddNotifier(clientCertChecker);
            // Captures this checker, so the exit callback removes exactly the notifier added
            // above.
            ActivationCallbackDlg activationCallbackProc = () => {
                NotificationManager.RemoveNotifier(clientCertChecker);
            };
            ActivationManager.AddExitedCallback(activationCallbackProc);

            // 全クライアント証明書を取得し、メンバ変数に保存
            checkedCertDataList = ClientCertManager.GetAllCert();

            // 有効期限日管理処理
            clientCertChecker.CheckExpiryDate(displayedMsgTimingList, checkedCertDataList);

        }

        /// <summary>
        ///  機能：　証明書有限期限チェック完了通知処理
        /// </summary>
        /// <param name="result">有限期限チェック処理の終了ステータス（正常終了）</param>
        /// <param name="nextMsgTimingList">有効期限通知処理で次に表示すべき日付</param>
        private void OnCertExpiryDateCheckCompleted(NotificationStatus result, short[] nextMsgTimingList)
        {

            // ログ出力は致命的なエラーでないため、本処理完了の可否に影響させない

            if (result == NotificationStatus.NormalEnd)
            {
                // Only a NormalEnd result is handled. Any exception from reading, comparing or
                // saving is logged and swallowed, and a failure of the logging itself is ignored
                // too, so an error here does not propagate to the checker.
                try
                {
                    BindClientCertData[] newCertDataList
                        = ClientCertManager.GetAllCert();

                    // Set only when a certificate kept its serial number but the checker returned
                    // a different timing. A list in which every timing is unchanged, or in which
                    // only serial numbers differ, is not saved.
                    bool updateFlag = false;
                    // Both arrays are sized from the snapshot and filled by index alongside the
                    // fresh list, pairing the certificates at the same position in each.
                    string[] serialNoList = new string[checkedCertDataList.Length];
                    short[] returnTimingList = new short[checkedCertDataList.Length];

                    for (int i = 0; i < checkedCertDataList.Length; i++)
                    {

                        // 全クライアント証明書のシリアル番号が同じであるか検証
                        if (string.Equals(checkedCertDataList[i].SerialNo, newCertDataList[i].SerialNo))
                        {

                            // シリアル番号を保存
                            serialNoList[i] = checkedCertDataList[i].SerialNo;

                            // 次回通知処理で使用するタイミング(配列インデックス)をチェックする
                            if (checkedCertDataList[i].MessageOutputTiming == nextMsgTimingList[i])
                            {

                                // 通知情報(通知タイミング)は保存したデータに対しての更新不要
                                returnTimingList[i] = checkedCertDataList[i].MessageOutputTiming;

                            }
                            else
                            {

                                // 公開鍵基盤証明書通知データを更新
                                returnTimingList[i] = nextMsgTimingList[i];
                                // Example: a certificate stored with timing 45, for which the
                                // checker now returns 30, is saved with 30 and triggers the write.
                                updateFlag = true;
                            }
                        }
                        else
                        {

                            // 全クライアント証明書が変更されていたら、保存されていた通知情報は採用しない
                            serialNoList[i] = newCertDataList[i].SerialNo;
                            // When the certificate at this position has a different serial number,
                            // the fresh certificate's own timing is kept and the stored timing of
                            // the old certificate is dropped.
                            returnTimingList[i] = newCertDataList[i].MessageOutputTiming;
                        }
                    }

                    if (updateFlag)
                    {

                        // 保存用データを格納して、ファイルに保存
                        ClientCertFileData certFileData = new ClientCertFileData(serialNoList, returnTimingList);
                        // Writes the serial numbers and timings for every position, not only the
                        // changed ones.
                        ClientCertManager.SaveToFile(certFileData);
                    }
                }
                catch (Exception e)
                {
                    try
                    {
                        LoggingService.ErrorLog(e);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// 機能：　App.Configファイルにセクションの値を取得する処理。
        /// </summary>
        /// <param name="groupName">属性名</param>
        /// <param name="sectionName">取得セクション名</param>
        /// <param name="attributeName">属性値の格納が格納されている属性名</param>
        /// <returns>取得セクションの属性値</returns>
        protected string GetAppSettingsValue(string groupName,
            string sectionName, string attributeName)
        {

            // Returns null when the section is absent or lacks the attribute. The section object
            // is cast to IDictionary, so a section whose handler returns some other type raises
            // InvalidCastException.
            string settingValue = null;
            // The section is addressed as "group/section", e.g. "evveroSettings/dataFolder".
            IDictionary section = (IDictionary)ConfigurationManager
                .GetSection(groupName + ACF_SEPARATER + sectionName);

            if ((section != null) && (section[attributeName] != null))
            {
                settingValue = section[attributeName].ToString();
            }
            return settingValue;
        }

        /// <summary>
        /// 機能：　環境設定ファイルを取得し、内容妥当性検証処理。
        /// </summary>
        /// <returns>環境設定ファイル</returns>
        protected EnvironmentFileData GetEnvironmentFileData()
        {
        
            // Returns null when no environment file exists and throws EnvironmentSettingsException
            // when the file fails validation. Otherwise it returns the loaded data after showing
            // the test-mode warning and storing Mode in AppDomain data. Test mode is recognised
            // only when Mode is non-null and its TEST entry equals the string 1, and Mode is
            // stored even when it is null.
            EnvironmentFileData environmentFileData = null;

            // 環境設定ファイルが存在する場合のみ処理対象として扱う
            if (EnvironmentManager.ExistsFile())
            {

                // 環境設定ファイルの取得
                environmentFileData = EnvironmentManager.GetFileData();
                // 環境設定ファイルの妥当性検証
                if (!EnvironmentManager.ValidateEnvData(environmentFileData))
                {
                    throw new EnvironmentSettingsException();
                }

                // 取得した環境設定ファイルの設定情報が Test の場合
                if (environmentFileData.Mode != null &&
                    "1".Equals(environmentFileData.Mode["TEST"]))
                {

                    // メッセージボックスの作成
                    MessageDialog messageDialog = new MessageDialog();
                    // The dialog is registered with NotificationManager before Show and removed by
                    // the exit callback, the same pattern used for the certificate checker.
                    NotificationManager.AddNotifier(messageDialog);

                    // Exit時に通知マネージャからメッセージボックスの通知管理オブジェクトを削除する
                    ActivationCallbackDlg activationCallbackProc = () =>
                    {
                        NotificationManager.RemoveNotifier(messageDialog);
                    };
                    ActivationManager.AddExitedCallback(activationCallbackProc);

                    // 警告メッセージを表示する
                    messageDialog.Show("ご注意ください。\r\n環境設定ファイルにより、接続試験環境への接続先設定が行われました。\r\nセンタ取引業務は接続試験環境で行われるため、実際の業務は行われません。",
                        "接続環境について",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                }

                // 取得した環境設定ファイルのモードをドメインに格納する
                AppDomain.CurrentDomain.SetData(EBCONNECT_ENV_DATA_MODE, environmentFileData.Mode);
            }
            return environmentFileData;
        }

        /// <summary>
        /// 機能：　OSバージョン確認処理。
        /// </summary>
        /// <returns>OSバージョン確認結果</returns>
        protected bool IsValidOSVersion()
        {
            // Starts false, so any major version below 5, and major 5 minor 0 without Service Pack
            // 4, is rejected.
            bool result = false;

            // OS バージョン情報の取得
            int osVersionMajor = System.Environment.OSVersion.Version.Major;
            int osVersionMinor = System.Environment.OSVersion.Version.Minor;
            string osVersionServicePack = System.Environment.OSVersion.ServicePack;

            switch (osVersionMajor)
            {
                case OS_VERSION_MAJOR_2000_XP:

                    // Windows 2000 / XP のチェック
                    switch (osVersionMinor)
                    {
                        // Example: version 5.0 reporting Service Pack 3 leaves result false.
                        case OS_VERSION_MINOR_2000:

                            // Windows 2000 SP4のみ利用可能。
                            if (OS_VERSION_SERVICE_PACK_4.Equals(osVersionServicePack))
                            {
                                result = true;
                            }
                            break;
                        case OS_VERSION_MINOR_XP:

                            // Windows XP以上利用可能。
                            result = true;
                            break;
                        default:
                            // Minor versions above 1 under major 5 also pass; for example, 5.2 is
                            // accepted.
                            if (OS_VERSION_MINOR_XP < osVersionMinor)
                            {
                                result = true;
                            }
                            break;
                    }
                    break;

                // Windows VISTA以上利用可能。
                case OS_VERSION_MAJOR_VISTA:
                    result = true;
                    break;
                default:
                    // Any major version above 6 passes; for example, 10.0 falls to this branch and
                    // returns true.
                    if (OS_VERSION_MAJOR_VISTA < osVersionMajor)
                    {
                        result = true;
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// 機能： TLSのバージョンを設定する。
        /// </summary>
        protected void SetTlsVersion()
        {
            // SecurityProtocolプロパティに規定のTLSバージョンを設定
            System.Net.ServicePointManager.SecurityProtocol = TLS_VERSION;
        }

    }
}
