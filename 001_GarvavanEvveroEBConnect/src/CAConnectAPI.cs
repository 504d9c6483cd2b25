/*
 * Exposes the CA connection operations (URI settings, client certificate management and retrieval,
 * token activation and token sharing) as one object built around a single shared Properties
 * instance. A constructor runs CAConnectInitializer, which enters the activation and brings up the
 * services, so construction either completes or ends in BootFailureException. Each public
 * operation builds its client API object on the same Properties, wraps it in a ClientApiController
 * (through CAConnectApiAdapter in bridge mode) and runs it, and callers read results back through
 * the getters, which go through ConnectPropertiesFilter. A failed operation is logged and rethrown
 * as ServiceFailureException with the common error code set. After Close, every operation fails.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Garvavan.Evvero.EBConnect.ClientApi;
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect
{
    /// <summary>
    /// CA接続用の公開クラスであり、URI設定管理、クライアント証明書の管理・取得、トークン有効化・共有などのCA接続処理を行うファサードです。<br/>
    /// シングルスレッドでの動作を前提とします。
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class CAConnectAPI : ICAConnectAPI
    {
        #region 定数
        /// <summary>  アクティベーション名 </summary>
        private const string ACTIVATION_NAME					= "GARVAVAN_EVVERO_CACONNECT";
        /// <summary>  ブリッジ動作の合言葉（EBConnectAPIが渡す） </summary>
        internal const string BRIDGE_SPELL					= "qZfd0Wg5HHRl7CbAG8gH6iRRI0gDFuiG";
        #endregion

        #region 変数

        #region インスタンス変数
        
        //--------------------------------
        // プロパティ群
        //--------------------------------
        /// <summary>  プロパティ群 </summary>
        private Garvavan.Evvero.EBConnect.Common.Properties properties;
        /// <summary>  値取得フィルタ </summary>
        private ConnectPropertiesFilter propsFilter;

        //--------------------------------
        // ActivationInfo
        //--------------------------------
        /// <summary>  ActivationInfo </summary>
        private ActivationInfo activationInfo;

        //--------------------------------
        // 通常動作か
        //--------------------------------
        /// <summary>  通常動作か </summary>
        private bool isNormalInit;

        //--------------------------------
        // クローズ済み判定
        //--------------------------------
        /// <summary>  クローズ済み判定 </summary>
        private bool isClosed;

        #endregion

        #region クラス変数
        
        //--------------------------------
        // ロックオブジェクト
        //--------------------------------
        /// <summary>  ロックオブジェクト </summary>
        private static object lockObject;

        #endregion
        #endregion

        #region クラスイニシャライザ
        /// <summary>
        /// Initializes static members of the <see cref="CAConnectAPI"/> class.
        /// </summary>
        static CAConnectAPI()
        {
            // One lock for all instances. It guards the closed check in CreateClientApiController
            // and the release sequence in Close.
            lockObject = new object();
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// 標準コンストラクタです。
        /// </summary>
        public CAConnectAPI()
        {
            try
            {
                //
                // CA接続初期化を行う
                //
                CAConnectInitializer initializer = new CAConnectInitializer();
                // The activation name is fixed. If ActivationManager.Enter refuses it, Initialize
                // throws DuplicateActivationException, which reaches the caller wrapped in
                // BootFailureException.
                this.activationInfo = new ActivationInfo(ACTIVATION_NAME);
                this.properties = new Garvavan.Evvero.EBConnect.Common.Properties();
                // In normal mode, Initialize gives properties.External its starting values (Online
                // 1, ResultCd "00000000" and the processing mode) before the filter is put over
                // it.
                initializer.Initialize(this.activationInfo, this.properties);
                this.propsFilter = new ConnectPropertiesFilter(this.properties);
                // This is set only after initialization succeeded. CreateClientApiController reads
                // it to decide whether client APIs run unwrapped.
                this.isNormalInit = true;
            }
            catch (BootFailureException ex)
            {
                // Initialize already wraps its own failures, so these are passed on as they are
                // and not wrapped a second time.
                throw ex;
            }
            catch (Exception ex)
            {
                // Failures outside Initialize, such as building Properties or the filter, are
                // wrapped here, so construction only ever fails with BootFailureException.
                throw new BootFailureException(ex);
            }
        }

        /// <summary>
        /// ブリッジ動作用コンストラクタです。
        /// 合言葉が一致しない場合は通常動作となります。
        /// </summary>
        /// <param name="spell">合言葉</param>
        /// <param name="ebcBridgeData">EBConnectへ渡すブリッジ情報</param>
        /// <param name="cacBridgeData">CAConnectへ渡すブリッジ情報</param>
        public CAConnectAPI(String spell, Hashtable ebcBridgeData, Hashtable cacBridgeData)
        {
            try
            {
                //
                // 合言葉判定
                //
                if (!String.Equals(spell, BRIDGE_SPELL))
                {
                    // A wrong or null spell selects normal mode. The bridge tables are then
                    // ignored, and the initializer reads the environment file and sets up logging
                    // itself. Otherwise isNormalInit keeps its default of false.
                    this.isNormalInit = true;
                }

                //
                // CA接続初期化を行う
                //
                CAConnectInitializer initializer = new CAConnectInitializer(this.isNormalInit);
                // Properties must exist before the bridge data can be copied into its External
                // part.
                this.properties = new Garvavan.Evvero.EBConnect.Common.Properties();

                if (!this.isNormalInit)
                {
                    // ブリッジ情報設定：EBConnect
                    SharedPropertiesBridge bridge1 = new SharedPropertiesBridge(this.properties.External, ebcBridgeData);
                    // The EBConnect bridge data has to be copied before Initialize runs. In bridge
                    // mode the initializer does not set Online, ResultCd or Mode, so External
                    // holds only what the bridge supplied.
                    bridge1.SetAllBridgeDataToExProps();

                    // ブリッジ情報設定：CAConnect
                    SharedPropertiesBridge.SetExPropsAccessors(this.properties.External, cacBridgeData);
                }

                // The activation is entered only after the bridge setup, so a failure during that
                // setup leaves no activation behind.
                this.activationInfo = new ActivationInfo(ACTIVATION_NAME);
                initializer.Initialize(this.activationInfo, this.properties);
                this.propsFilter = new ConnectPropertiesFilter(this.properties);
            }
            catch (BootFailureException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new BootFailureException(ex);
            }
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// サーバ接続可能フラグを取得します。
        /// Getのみで使用可能です。
        /// </summary>
        /// <value>サーバ接続可能フラグ</value>
        public short Online
        {
            // This and the other properties delegate to ConnectPropertiesFilter, which sits over
            // the same Properties that every client API is built on.
            get { return this.propsFilter.Online; }
        }

        /// <summary>
        /// 結果ステータスコードを取得します。
        /// Getのみで使用可能です。
        /// </summary>
        /// <value>結果ステータスコード</value>
        public string ResultCode
        {
            // The backing value is set to "00000000" by normal initialization and to the common
            // error code by HandleOtherException after a failed operation.
            get { return this.propsFilter.ResultCode; }
        }

        /// <summary>
        /// 結果ステータスメッセージを取得します。
        /// Getのみで使用可能です。
        /// </summary>
        /// <value>結果ステータスメッセージ</value>
        public string ResultMessage
        {
            // After a failed operation, HandleOtherException clears the backing message to null.
            get { return this.propsFilter.ResultMessage; }
        }

        /// <summary>
        /// アイテムデリミタ有無<br/>
        /// １＝あり、０＝なし
        /// </summary>
        /// <value>アイテムデリミタ有無</value>
        public short ItemDelimitter
        {
            get { return this.propsFilter.ItemDelimitter; }
            set { this.propsFilter.ItemDelimitter = value; }
        }

        /// <summary>
        /// ダブルクォテーション有無<br/>
        /// １＝あり、０＝なし
        /// </summary>
        /// <value>ダブルクォテーション有無</value>
        public short DoubleQuotation
        {
            get { return this.propsFilter.DoubleQuotation; }
            set { this.propsFilter.DoubleQuotation = value; }
        }

        /// <summary>
        /// アイテムタイトル有無<br/>
        /// １＝あり、０＝なし
        /// </summary>
        /// <value>アイテムタイトル有無</value>
        public short ItemTitle
        {
            get { return this.propsFilter.ItemTitle; }
            set { this.propsFilter.ItemTitle = value; }
        }

        /// <summary>
        /// アイテム属性有無<br/>
        /// １＝あり、０＝なし
        /// </summary>
        /// <value>アイテム属性有無</value>
        public short ItemAttribute
        {
            get { return this.propsFilter.ItemAttribute; }
            set { this.propsFilter.ItemAttribute = value; }
        }

        /// <summary>
        /// アイテム長指定<br/>
        /// １＝あり、０＝なし
        /// </summary>
        /// <value>アイテム長指定</value>
        public short ItemLength
        {
            get { return this.propsFilter.ItemLength; }
            set { this.propsFilter.ItemLength = value; }
        }

        /// <summary>
        /// クライアントのバージョンを取得/設定します。
        /// </summary>
        /// <value>クライアントバージョン値</value>
        public string ClientVersion
        {
            get { return this.propsFilter.ClientVersion; }
            set { this.propsFilter.ClientVersion = value; }
        }

        /// <summary>
        /// 処理モードを取得します。<br/>
        /// Getのみで使用可能です。
        /// </summary>
        /// <value>処理モード</value>
        public string Mode
        {
            get { return this.propsFilter.Mode; }
        }

        /// <summary>
        /// 取得した認証用２次元コードを取得します。<br/>
        /// Getのみで使用可能です。
        /// </summary>
        /// <value>認証用２次元コードバイト配列</value>
        public byte[] TrAuth2dCode
        {
            get { return this.propsFilter.TrAuth2dCode; }
        }
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// URI設定管理を行います。
        /// </summary>
        /// <param name="control">コントロール</param>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="accessMethod">アクセス方法</param>
        public void ManageURI([Optional] Object control, [Optional] Object filePath, [Optional] Object accessMethod)
        {
            try
            {
                // The client API gets the shared Properties, so its input settings and its results
                // pass through the same object as the getters above.
                ManageUri manageUri = new ManageUri(this.properties);
                // After Close this throws ObjectClosedException. Because it is inside this try, it
                // is converted like any other failure.
                ClientApiController controller = this.CreateClientApiController(manageUri);
                // The arguments are handed to Exec as one array in parameter order.
                controller.Exec(new object[] { control, filePath, accessMethod });
            }
            catch (Exception ex)
            {
                try
                {
                    // HandleOtherException replaces ex through ref with a ServiceFailureException,
                    // logs it and sets the common error code. If that handling throws, the
                    // exception is swallowed so the rethrow below still happens.
                    this.HandleOtherException(ref ex);
                }
                catch
                {
                }
                // This throws the converted exception. If the conversion itself failed before the
                // assignment, it throws the original one instead.
                throw ex;
            }
        }

        /// <summary>
        /// クライアント証明書管理を行います。
        /// </summary>
        /// <param name="control">コントロール</param>
        /// <param name="filePath1">ファイルパス情報１</param>
        /// <param name="filePath2">ファイルパス情報２</param>
        /// <param name="certSerialNo1">証明書シリアル番号１</param>
        /// <param name="certSerialNo2">証明書シリアル番号２</param>
        /// <param name="certSerialNo3">証明書シリアル番号３</param>
        public void ManageClientCert([Optional] Object control, [Optional] Object filePath1, [Optional] Object filePath2, [Optional] Object certSerialNo1, [Optional] Object certSerialNo2, [Optional] Object certSerialNo3)
        {
            try
            {
                ManageClientCert manageClientCert = new ManageClientCert(this.properties);
                ClientApiController controller = this.CreateClientApiController(manageClientCert);
                // Same flow as ManageURI, with six positional arguments.
                controller.Exec(new object[] { control, filePath1, filePath2, certSerialNo1, certSerialNo2, certSerialNo3 });
            }
            catch (Exception ex)
            {
                try
                {
                    this.HandleOtherException(ref ex);
                }
                catch
                {
                }
                throw ex;
            }
        }

        /// <summary>
        /// クライアント証明書取得を行います。
        /// </summary>
        /// <param name="requestCd">
        /// リクエスト識別子<br/>
        /// </param>
        /// <param name="nickname">
        /// ニックネーム<br/>
        /// </param>
        /// <param name="companyId">
        /// 企業ID<br/>
        /// </param>
        /// <param name="certId">
        /// 証明書ID<br/>
        /// </param>
        /// <param name="certPass">
        /// 証明書パスワード<br/>
        /// </param>
        /// <param name="passPhrase">
        /// 合言葉<br/>
        /// </param>
        /// <param name="certSerialNo">
        /// 証明書シリアル番号<br/>
        /// </param>
        /// <param name="filePath">
        /// ファイルパス情報<br/>
        /// </param>
        public void GetClientCert([Optional] Object requestCd, [Optional] Object nickname, [Optional] Object companyId, [Optional] Object certId, [Optional] Object certPass, [Optional] Object passPhrase, [Optional] Object certSerialNo, [Optional] Object filePath)
        {
            try
            {
                GetClientCert clientCert = new GetClientCert(this.properties);
                ClientApiController controller = this.CreateClientApiController(clientCert);
                // Same flow as ManageURI, with eight positional arguments, including the
                // certificate password and passphrase.
                controller.Exec(new object[] { requestCd, nickname, companyId, certId, certPass, passPhrase, certSerialNo, filePath });
            }
            catch (Exception ex)
            {
                try
                {
                    this.HandleOtherException(ref ex);
                }
                catch
                {
                }
                throw ex;
            }
        }

        /// <summary>
        /// トークン有効化を行います。
        /// </summary>
        /// <param name="requestCd">
        /// リクエスト識別子<br/>
        /// </param>
        /// <param name="tokenSerialNumber">
        /// トークンシリアル番号<br/>
        /// </param>
        /// <param name="tokenAuthCd">
        /// トークン認証コード<br/>
        /// </param>
        /// <param name="authNumber">
        /// 認証番号<br/>
        /// </param>
        public void ActivateToken([Optional] Object requestCd, [Optional] Object tokenSerialNumber, [Optional] Object tokenAuthCd, [Optional] Object authNumber)
        {
            try
            {
                ActivateToken activateToken = new ActivateToken(this.properties);
                ClientApiController controller = this.CreateClientApiController(activateToken);
                // Same flow as ManageURI, with four positional arguments.
                controller.Exec(new object[] { requestCd, tokenSerialNumber, tokenAuthCd, authNumber });
            }
            catch (Exception ex)
            {
                try
                {
                    this.HandleOtherException(ref ex);
                }
                catch
                {
                }
                throw ex;
            }
        }

        /// <summary>
        /// トークン共有を行います。
        /// </summary>
        /// <param name="requestCd">
        /// リクエスト識別子<br/>
        /// </param>
        /// <param name="tokenSerialNumber">
        /// トークンシリアル番号<br/>
        /// </param>
        /// <param name="authNumber">
        /// 認証番号<br/>
        /// </param>
        public void ShareToken([Optional] Object requestCd, [Optional] Object tokenSerialNumber, [Optional] Object authNumber)
        {
            try
            {
                ShareToken shareToken = new ShareToken(this.properties);
                ClientApiController controller = this.CreateClientApiController(shareToken);
                // Same flow as ManageURI, with three positional arguments.
                controller.Exec(new object[] { requestCd, tokenSerialNumber, authNumber });
            }
            catch (Exception ex)
            {
                try
                {
                    this.HandleOtherException(ref ex);
                }
                catch
                {
                }
                throw ex;
            }
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// ClientApiを実行するControllerクラスを生成して返却します。<br/>
        /// クローズ済みの場合はObjectClosedException をスローします。
        /// </summary>
        /// <param name="clientApi">実行する各ClientApi</param>
        /// <returns>ClientApiを実行するControllerクラスのインスタンス</returns>
        private ClientApiController CreateClientApiController(BaseClientApi clientApi)
        {
            // ロックを取得
            // (インスタンスのsingle-threaded前提なのでここでのロックは実質、インスタンス内データのvisibilityを確保するためのもの)
            lock (lockObject)
            {
                // クローズ済みであればExceptionをスロー
                if (this.isClosed)
                {
                    // The closed check is made under the static lock so that a Close on another
                    // thread is seen here. The controller itself is built outside the lock.
                    throw new ObjectClosedException();
                }
            }

            // コントローラクラスを生成して返却
            IClientApi target = null;
            // In bridge mode, CAConnectApiAdapter wraps the client API together with the shared
            // Properties. In normal mode the client API is run as it is.
            if (this.isNormalInit)
            {
                // 通常初期化時はそのまま
                target = clientApi;
            }
            else
            {
                // ブリッジ初期化時はアダプタで包む
                target = new CAConnectApiAdapter(this.properties, clientApi);
            }
            ClientApiController controller = new ClientApiController(target);
            return controller;
        }

        /// <summary>
        /// 引数の例外をServiceFailureExceptionに変換してログ出力します。
        /// </summary>
        /// <param name="ex">例外クラス</param>
        private void HandleOtherException(ref Exception ex)
        {
            // The original exception becomes the inner exception, and ex now points to the
            // wrapper, which the caller rethrows.
            ex = new ServiceFailureException(ex);
            Services.LoggingService.ErrorLog(ex);
            if (this.properties != null)
            {
                // 共通エラーの結果コードを設定する
                this.properties.External.ResultCd = "14000999";
                this.properties.External.ResultMessage = null;
            }
        }
        #endregion

        #region Closeメソッド
        /// <summary>
        /// 終了処理として共用リソースの解放を行います。<br/>
        /// 本インスタンスの再使用は保証されません。<br/>
        /// クローズ済みの場合は何も処理は行わずtrueを返します。<br/>
        /// </summary>
        /// <returns>終了処理を行ったか 実施したら true </returns>
        public bool Close()
        {
            // This first check skips all work once the instance is closed, without taking the
            // lock. The check is repeated under the lock below.
            if (!this.isClosed)
            {
                try
                {
                    // IsExecutingがtrueの場合、
                    // 何もせずCloseを完了させます。
                    if (!Garvavan.Evvero.EBConnect.ClientApi.ClientApiController.IsExecuting)
                    {
                        // While ClientApiController.IsExecuting is true, nothing is released and
                        // Close returns false, so the caller can call it again later.
                        lock (lockObject)
                        {
                            if (!this.isClosed)
                            {
                                // Notifications are cancelled before the activation is left, and
                                // isClosed is set last. If either step throws, the instance stays
                                // open and a later Close tries again.
                                Notification.NotificationManager.CancelNotify();
                                ActivationManager.Exit(this.activationInfo);
                                this.isClosed = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and not thrown, and the return value then reports false.
                    Services.LoggingService.ErrorLog(ex);
                }
            }

            // This is true only once the release has completed, on this call or an earlier one.
            return this.isClosed;
        }
        #endregion
    }
}
