/*
 * Brings up the runtime for one CAConnectAPI instance in a fixed order: OS check, activation, data
 * folder taken from the application configuration, file environment, mapping and logging services,
 * environment data, enrollment and other managers, and finally the TLS version. In normal mode it
 * reads the environment file and gives the external properties their starting values. In bridge
 * mode it takes the environment data from the application domain and validates it, and it
 * initializes neither logging nor the client certificate, URI and proxy managers. Any failure
 * releases the activation and surfaces as BootFailureException.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Garvavan.Evvero.EBConnect.CertificateEnrollment;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// CAConnectAPIインスタンスの初期化を行うクラスです。
    /// </summary>
    internal class CAConnectInitializer : BaseInitializer
    {
        #region 定数
        /// <summary>  ロギング処理のログ出力先ディレクトリ名称 </summary>
        private const string LOG_DIRECTORY_NAME = "CAConnect\\";
        #endregion

        #region 変数
        /// <summary> 通常初期化か </summary>
        private bool isNormalInit;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 標準コンストラクタです。
        /// </summary>
        public CAConnectInitializer()
        {
            // Normal mode is the default, used by the CAConnectAPI default constructor.
            this.isNormalInit = true;
        }

        /// <summary>
        /// 引数付コンストラクタです。
        /// </summary>
        /// <param name="isNormalInit">通常初期化か</param>
        public CAConnectInitializer(bool isNormalInit)
        {
            this.isNormalInit = isNormalInit;
        }
        #endregion

        #region オーバーライドメソッド
        /// <summary>
        /// CAConnectAPIの初期化処理を行います。
        /// </summary>
        /// <param name="activationInfo"> ActivationInfoを指定します</param>
        /// <param name="properties">プロパティ情報</param>
        /// <exception cref="Garvavan.Evvero.EBConnect.BootFailureException">
        /// 初期化に失敗した場合です。<br/>
        /// </exception>
        public override void Initialize(ActivationInfo activationInfo, Garvavan.Evvero.EBConnect.Common.Properties properties)
        {
            // Errors raised before the logger is usable cannot be logged, so this flag gates the
            // error log in the catch.
            bool isLoggingServiceInitialized = false;

            try
            {
                //
                // OSのバージョンが対応していない場合の例外
                //
                if (!IsValidOSVersion())
                {
                    // The OS check runs first, before any activation or file access.
                    throw new NotSupportedOSVersionException();
                }

                //
                // アクティベーション開始
                //
                if (!ActivationManager.Enter(activationInfo))
                {
                    // If Enter returns false, start-up stops here.
                    throw new DuplicateActivationException();
                }
                //--------------------------------
                // アプリケーション構成ファイルから
                // CAConnectのデータファイル格納フォルダパスを取得する
                // 事前に.ExeConfigファイルが配備されている必要がある。
                //--------------------------------
                string dataDir = base.GetAppSettingsValue(ACF_EVVERO_SECT_GRP_SETTINGS, ACF_EVVERO_SECT_DATA_FOLDER, ACF_EVVERO_ATTR_DF_NAME);
                // A missing or empty setting is rejected. A value made only of spaces passes this
                // check.
                if (dataDir == null || String.Empty.Equals(dataDir))
                {
                    throw new AppSettingsFailureException();
                }

                // データファイル格納フォルダからファイル環境を初期化する。
                FileEnvironments.Initialize(dataDir);

                // データディレクトリが存在していなければ作る
                // 親のディレクトリは存在している前提
                if (!Directory.Exists(FileEnvironments.DirData))
                {
                    Directory.CreateDirectory(FileEnvironments.DirData);
                }

                // マッピングサービスを初期化
                MappingService.Initialize();

                // ロギングサービスを初期化
                // (ブリッジ動作時はEBConnectAPIが初期化したログ出力先とマネージャをそのまま使う)
                if (this.isNormalInit)
                {
                    // The log folder is the CAConnect subfolder of the file environment's log
                    // directory.
                    LoggingService.Initialize(FileEnvironments.DirLog + LOG_DIRECTORY_NAME);
                }
                // 初期化が完了した以降は
                // エラー時にログ出力を行う
                isLoggingServiceInitialized = true;
                
                EnvironmentFileData envFileData = null;
                if (this.isNormalInit)
                {
                    //
                    // 環境ファイルの読込を行い、データを設定する
                    //
                    envFileData = base.GetEnvironmentFileData();

                    //
                    // 処理モード
                    // 環境ファイルに設定値がある場合は上書取得する
                    // （開発者が開発用に環境ファイルを設定する可能性がある）
                    //
                    string mode = "0";
                    string environmentFileValue = null;
                    // The mode defaults to "0", and a TEST entry in the environment file's Mode
                    // section replaces it. For example, TEST=1 gives External.Mode "1", while a
                    // missing file, section or entry keeps "0".
                    if (envFileData != null && envFileData.Mode != null)
                    {
                        environmentFileValue = envFileData.Mode["TEST"];
                    }
                    if (environmentFileValue != null)
                    {
                        mode = environmentFileValue;
                    }

                    // 通常動作時の値セット
                    properties.External.Online = 1;
                    // These are the starting values for a normal session: online flag 1 and result
                    // code "00000000".
                    properties.External.ResultCd = "00000000";
                    properties.External.Mode = mode;
                }
                else
                {
                    //
                    // アプリケーションドメインから環境ファイルのデータを
                    // 取得する
                    //
                    NameValueCollection nameValueData = (NameValueCollection)AppDomain.CurrentDomain.GetData(EBCONNECT_ENV_DATA_MODE);
                    // The data comes from the current application domain under
                    // EBCONNECT_ENV_DATA_MODE. If it is not a NameValueCollection, the cast throws
                    // InvalidCastException, and the catch turns that into BootFailureException.
                    envFileData = new EnvironmentFileData(nameValueData);

                    //
                    // 環境ファイルデータから必須データが
                    // nullや空白でないか確認
                    //
                    if (!EnvironmentManager.ValidateEnvData(envFileData))
                    {
                        // ValidateEnvData decides which values are required. A failed validation
                        // stops start-up.
                        throw new EnvironmentSettingsException();
                    }
                }
                
                //
                // マネージャの初期化
                //
                CertEnrollmentManager.Initialize(envFileData);
                if (this.isNormalInit)
                {
                    // These three managers are initialized only in normal mode.
                    // CertEnrollmentManager above runs in both modes.
                    ClientCertManager.Initialize();
                    UriManager.Initialize(envFileData);
                    ProxyInfoManager.Initialize();
                }
                
                //
                // SSL/TLS通信でのプロトコルバージョンの設定
                //
                this.SetTlsVersion();
            }
            catch (Exception ex)
            {
                //
                // 起動が失敗した場合、
                // アクティベーションを終了する
                //
                if (activationInfo != null)
                {
                    // Releases the activation taken by Enter, so that a failed start-up does not
                    // leave it held.
                    ActivationManager.Exit(activationInfo);
                }

                //
                // 変換して投げなおす
                //
                BootFailureException convertedException = new BootFailureException(ex);

                //
                // ロガー初期化が完了している場合のみログ書込みを行う
                //
                if (isLoggingServiceInitialized)
                {
                    // Logging is skipped when the failure came before the logger was ready.
                    LoggingService.ErrorLog(convertedException);
                }

                throw convertedException;
            }
        }
        #endregion
    }
}
