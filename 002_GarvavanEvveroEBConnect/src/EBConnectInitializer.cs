/*
 * Runs the service startup sequence in a fixed order: OS version check, activation check-in,
 * reading the data directory from configuration, preparing the file environment, mapping and
 * logging, initializing the IOManagement managers, seeding the external API properties with
 * defaults, and finally the certificate and TLS steps. The order matters because LoggingService is
 * built from FileEnvironments.DirLog, which is only available after FileEnvironments.Initialize,
 * and TemporaryManager receives the same configured directory. Terminal type and content code from
 * configuration are applied only when they pass validation; otherwise they stay null. Any
 * exception is caught, the activation entry is released, the failure is logged only once logging
 * is up, and a BootFailureException built from the cause is thrown.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// Initializer derived from BaseInitializer; the constants below are the group, section and
    /// attribute keys it passes to GetAppSettingsValue, alongside the ACF_EVVERO keys it inherits.
    /// </summary>
    internal class EBConnectInitializer : BaseInitializer
    {
        /// <summary>ログディレクトリ名</summary>
        private const string LOG_DIRECTORY_NAME = @"EBConnect\";

        /// <summary> appSettings要素ソフトウェアキット所有のグループ名 </summary>
        private const string ACF_EBC_SECT_GRP_SETTINGS = "ebconnectSettings";
        /// <summary> appSettings要素ソフトウェアキット所有のプロパティ・グループ名 </summary>
        private const string ACF_EBC_P_SECT_PROPERTIES = "properties";
        /// <summary> appSettings要素ソフトウェアキット所有のプロパティに対する属性-コンテンツコード</summary>
        private const string ACF_EBC_P_ATTR_CONTENTCODE = "contentCode";
        /// <summary> appSettings要素ソフトウェアキット所有のプロパティに対する属性-端末種別</summary>
        private const string ACF_EBC_P_ATTR_TERMTYPE = "termType";

        /// <summary> appSettings要素ソフトウェアキット所有の証明書・グループ名 </summary>
        private const string ACF_EBC_C_SECT_CERTIFICATES = "certificates";
        /// <summary> appSettings要素ソフトウェアキット所有の証明書に対する属性-注意喚起日 </summary>
        private const string ACF_EBC_C_ATTR_CAUTIONDATE = "cautionDate";

        /// <summary>
        /// 初期化を実行します。
        /// </summary>
        /// <param name="activationInfo">多重起動防止・確認情報</param>
        /// <param name="properties">API連携プロパティ情報</param>
        /// <exception cref="Garvavan.Evvero.EBConnect.BootFailureException">
        /// サービス開始に失敗した場合にスローされます。
        /// </exception>
        /// <remarks>
        /// <para>初期化中に発生した例外は<see cref="Garvavan.Evvero.EBConnect.BootFailureException"/>に内包してスローされます。</para>
        /// </remarks>
        public override void Initialize(ActivationInfo activationInfo, Properties properties)
        {
            // Becomes true only after LoggingService.Initialize returns. A failure before that
            // point, including one inside logging setup itself, is rethrown without being logged.
            bool activation = false;
            // Both values stay null unless the configured value passes validation, and that null
            // is what ends up in the properties.
            string termType = null, contentCd = null;

            try
            {
                // OSバージョンチェック
                if (!IsValidOSVersion())
                {
                    throw new NotSupportedOSVersionException();
                }

                // 多重起動防止チェックインを実施
                if (!ActivationManager.Enter(activationInfo))
                {
                    throw new DuplicateActivationException();
                }

                // 固有定義（データディレクトリ）を取得
                string topDirData = GetAppSettingsValue(
                    ACF_EVVERO_SECT_GRP_SETTINGS,
                    ACF_EVVERO_SECT_DATA_FOLDER,
                    ACF_EVVERO_ATTR_DF_NAME
                );
                // An empty or absent setting stops startup here, since FileEnvironments and
                // TemporaryManager are both initialized from this value.
                if (topDirData == null || string.Empty.Equals(topDirData))
                {
                    throw new AppSettingsFailureException();
                }

                // ファイル入出力ディレクトリ
                FileEnvironments.Initialize(topDirData);

                // データ入出力ディレクトリを生成（なければ）
                if (!System.IO.Directory.Exists(FileEnvironments.DirData))
                {
                    // CreateDirectory also creates any missing parent directories; the Exists
                    // check leaves an existing directory untouched.
                    System.IO.Directory.CreateDirectory(FileEnvironments.DirData);
                }

                // マッピングファイルを取得
                MappingService.Initialize();

                // ログサービス生成-固有のディレクトリパスを組み立て
                LoggingService.Initialize(FileEnvironments.DirLog + LOG_DIRECTORY_NAME);
                // Set right after logging is ready, so that every later failure is written to the
                // error log before the exception is rethrown.
                activation = true;

                // 互換性保持・ターミナル情報ファイル取得
                EnvironmentFileData fileData = GetEnvironmentFileData();

                // モード（既定値は"0"、TESTキーがあればその値）
                string mode = "0";
                string testCd = null;
                // Mode stays "0" when the environment file data or its Mode map is null, or when
                // the TEST entry is null; otherwise the TEST value replaces it.
                if (fileData != null && fileData.Mode != null)
                {
                    testCd = fileData.Mode["TEST"];
                }
                if (testCd != null)
                {
                    mode = testCd;
                }

                // IOManagementパッケージ各管理クラスの初期化
                CheckPointAnserManager.Initialize();
                CheckPointZenginManager.Initialize();
                ClientCertManager.Initialize();
                // UriManager is the only manager given the environment file data, which may be
                // null at this point, and TemporaryManager is the only one given the configured
                // directory.
                UriManager.Initialize(fileData);
                ProxyInfoManager.Initialize();
                BankInfoManager.Initialize();
                AvailableBankInfoManager.Initialize();
                TemporaryManager.Initialize(topDirData);
                IndexManager.Initialize();

                // appSettingsノード、端末種別
                string configTermType = GetAppSettingsValue(
                        ACF_EBC_SECT_GRP_SETTINGS,
                        ACF_EBC_P_SECT_PROPERTIES,
                        ACF_EBC_P_ATTR_TERMTYPE
                    );
                // An absent setting is skipped by the null check, and an invalid one is ignored
                // without error, so in both cases termType stays null.
                if (configTermType != null && PropertyUtilities.IsValidTermType(configTermType))
                {
                    termType = configTermType;
                }
                
                // appSettingsノード、コンテンツコード
                string configContentCd = GetAppSettingsValue(
                        ACF_EBC_SECT_GRP_SETTINGS,
                        ACF_EBC_P_SECT_PROPERTIES,
                        ACF_EBC_P_ATTR_CONTENTCODE
                    );
                // A content code is accepted if it is valid as either an Anser or a Zengin content
                // code, the same rule the filter's ContentCode setter applies.
                if (configContentCd != null &&
                    (PropertyUtilities.IsValidAnserContentCd(configContentCd) ||
                    PropertyUtilities.IsValidZenginContentCd(configContentCd)))
                {
                    contentCd = configContentCd;
                }

                // APIプロパティ初期値設定

                properties.External.Created = DateTime.Now.ToString("yyyyMMddHHmmss");
                // Created, set just above, is a 14-character yyyyMMddHHmmss local timestamp.
                // ResultCd "00000000" is the same value the filter's setters report on success and
                // the value its ClientVersion setter checks for.
                properties.External.Online = 1;
                properties.External.ResultCd = "00000000";
                properties.External.ServerVersion = "5.1.0.0";
                properties.External.TermType = termType;
                properties.External.Mode = mode;
                properties.External.BankCd = "9999";
                properties.External.BranchCd = "000";
                properties.External.AccountNo = "00";
                properties.External.CustomerNo = "0";
                properties.External.Pwd = "AAAA";
                properties.External.ServiceCd = "1000";
                properties.External.EndingReasonCd = "   ";
                properties.External.ContentCd = contentCd;
                properties.External.ConsignorNo = "0";
                properties.External.TransferClientCd = "0";

                // 証明書の有効期限の確認を実施
                string caution = GetAppSettingsValue(
                        ACF_EBC_SECT_GRP_SETTINGS,
                        ACF_EBC_C_SECT_CERTIFICATES,
                        ACF_EBC_C_ATTR_CAUTIONDATE
                    );

                // The caution date is passed on as read from configuration and may be null; this
                // call runs before TLS is set, so a failure here stops startup before
                // SetTlsVersion runs.
                this.CheckCertExpiryDate(caution);

                // TLS1.2を有効化
                this.SetTlsVersion();
            }
            catch (Exception ex)
            {
                // 多重起動防止を解除
                if (activationInfo != null)
                {
                    // Releases the activation entry on any failure so a failed start does not keep
                    // it held; this is skipped only when activationInfo is null.
                    ActivationManager.Exit(activationInfo);
                }

                // 初期化例外
                BootFailureException e = new BootFailureException(ex);

                if (activation)
                {
                    // ログ出力
                    LoggingService.ErrorLog(e);
                }

                // Throws the BootFailureException built from the caught exception, so callers see
                // this single type whatever step failed.
                throw e;
            }
        }
    }
}
