/*
 * Obtains a new client certificate in two stages that share the parameters field and the
 * properties object. ExecService runs the synchronous checks for client version, method permission
 * and online value, resets the reply properties, stores the parsed parameters and calls
 * PrepareExecAsync. ExecServiceAsync reads those stored parameters, so it relies on ExecService
 * having run first. The asynchronous stage validates the parameters and gets a certificate through
 * ExecGetClientCert, which builds a CSR and runs a business operation, with an optional retry at a
 * second certificate center. It then imports the certificate, writes the store listing to the
 * caller's file, updates the local management file and, for request code 2000, deletes the
 * replaced certificate from the store.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Garvavan.Evvero.EBConnect;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.CertificateEnrollment;
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Control.Certification;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
    /// <summary>
    /// 電子証明書取得API
    /// </summary>
    internal class GetClientCert : BaseClientApi
    {
        /// <summary>
        /// リクエストコードのパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_REQUEST_CD = 0;
        /// <summary>
        /// 証明書ニックネームのパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_NICKNAME = 1;
        /// <summary>
        /// 企業IDのパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_COMPANY_ID = 2;
        /// <summary>
        /// 証明書IDのパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_CERT_ID = 3;
        /// <summary>
        /// ワンタイムパスワードのパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_CERT_PASS = 4;
        /// <summary>
        /// パスフレーズのパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_PASS_PHRASE = 5;
        /// <summary>
        /// クライアント証明書シリアル番号のパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_CERT_SERIAL_NO = 6;
        /// <summary>
        /// データ受取ファイル名のパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_FILEPATH = 7;
        /// <summary>
        /// Number of slots in the local management file; the serial number and message timing
        /// arrays rebuilt in ExecServiceAsync are sized to it.
        /// </summary>
        private const int CLIENT_CERT_RECORDS_COUNT = 3;
        /* メソッドパラメータ名 */
        private const string PARAM_NAME_REQUEST_CD = "リクエストコード";
        /// <summary>
        /// The constructor hands these names to the parameter checker in the same order as the
        /// PARAM_IDX constants, so each name sits at the position of its own index.
        /// </summary>
        private const string PARAM_NAME_NICKNAME = "証明書ニックネーム";
        private const string PARAM_NAME_COMPANY_ID = "企業ID";
        private const string PARAM_NAME_CERT_ID = "証明書ID";
        private const string PARAM_NAME_CERT_PASS = "ワンタイムパスワード";
        private const string PARAM_NAME_PASS_PHRASE = "パスフレーズ";
        private const string PARAM_NAME_CERT_SERIAL_NO = "証明書シリアル番号";
        private const string PARAM_NAME_FILEPATH = "データ受取ファイル名";
        /* 検証 */
        private GetClientCertParamChecker paramChecker;
        /// <summary>
        /// Created once in the constructor and reused by every call on this instance.
        /// </summary>
        private GetClientCertPropChecker propChecker;
        /// <summary>
        /// 新規インスタンスを生成します。
        /// （引数なしのコンストラクタは作成しません）
        /// </summary>
        /// <param name="properties">プロパティ情報</param>
        public GetClientCert(Properties properties)
            : base(properties)
        {
            // 検証オブジェクトを生成
            paramChecker = new GetClientCertParamChecker(new string[]
            {
                PARAM_NAME_REQUEST_CD,
                PARAM_NAME_NICKNAME,
                PARAM_NAME_COMPANY_ID,
                PARAM_NAME_CERT_ID,
                PARAM_NAME_CERT_PASS,
                PARAM_NAME_PASS_PHRASE,
                PARAM_NAME_CERT_SERIAL_NO,
                PARAM_NAME_FILEPATH
            });
            propChecker = new GetClientCertPropChecker();
            // 後処理
            methodPermission = new MethodPermission(ClientApiMethod.GetClientCert);
            // ExecService sets Next on this object once the online value passes validation.
            onlineInfo = new OnlineInfo();
        }

        /// <summary>
        /// サービス実行
        /// </summary>
        /// <param name="methodParameters">メソッドパラメータ</param>
        /// <returns>メソッドの戻り値</returns>
        protected override object ExecService(params object[] methodParameters)
        {
            // Any exception in the synchronous stage goes to ExceptionHandler under GetClientCert.
            // ExecService always returns null, so callers read the outcome only from properties.
            try
            {
                // パラメータ
                Parameters p = new Parameters(methodParameters);
                // プロパティ検証
                string resultCd;
                // Each failed check writes its code into properties and returns before
                // syncTermination, the reply reset or PrepareExecAsync are reached.
                if (!propChecker.IsClientVersionNotNull(properties.External.ClientVersion, out resultCd))
                {
                    SetResult(properties, resultCd, null);
                    return null;
                }
                // メソッド機能権限
                if (methodPermission.EntryPermission() != MethodPermissionResults.Accept)
                {
                    // A permission result other than Accept, including a plain ProcessingOther
                    // from another running method, is reported as result code 14000002.
                    SetResult(properties, "14000002", null);
                    return null;
                }
                // 同期中断の設定
                syncTermination = new MethodTerminationDlg(DoSyncTermination);
                // オンライン通番の検証
                string onlineCd;
                // Only online values allowed by the Online1 or Online8 flags get past this point.
                if (!propChecker.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8, out onlineCd))
                {
                    SetResult(properties, onlineCd, null);
                    return null;
                }
                // After validation the next online value is recorded as 1 and the external online
                // property is moved to 2, before the reply fields are reset.
                onlineInfo.Next = 1;
                properties.External.Online = 2;
                // 返信プロパティ
                properties.External.ResultCd = "00000000";
                properties.External.ResultMessage = null;
                properties.External.ReceivedRecord = 0;
                properties.External.EndingMessage = null;
                properties.External.EndingReasonCd = "   ";
                properties.External.TransactionDate = null;
                properties.External.Guidance1 = null;
                properties.External.Guidance2 = null;
                properties.External.AccountChange = null;
                properties.External.ToAccountChange = null;
                properties.External.PRMessage = null;
                properties.External.TrAuth2dCode = null;
                // 非公開メンバーに非同期交換データを退避
                parameters = p;
                // 通信可能性の事前チェック
                PrepareExecAsync();
                // 同期中断処理を抜けるので、同期中断の設定を解除する
                syncTermination = null;
            }
            catch (Exception e)
            {
                // Only the synchronous stage is covered here; ExecServiceAsync has its own catch
                // and handler call.
                ExceptionHandler.Exec(properties, e, ClientApiMethod.GetClientCert);
            }
            return null;
        }

        /// <summary>
        /// サービス実行 - 非同期部分
        /// </summary>
        protected override void ExecServiceAsync()
        {
            // The outer try gives every error in this stage, including the wrapped and rethrown
            // ones below, to ExceptionHandler. No exception leaves this method.
            try
            {
                // パラメータ検証
                string resultCd;
                string resultMsg;
                // Parameters are validated here in the asynchronous stage, not in ExecService, so
                // a bad parameter is reported only after the synchronous checks have passed.
                if (!paramChecker.Check(parameters, out resultCd, out resultMsg))
                {
                    SetResult(properties, resultCd, resultMsg);
                    return;
                }
                // メソッドパラメータを取得
                string requestCode = parameters[PARAM_IDX_REQUEST_CD];
                // ローカル管理ファイルからクライアント証明書の情報を取得
                ClientCertFileData fileData = ClientCertManager.GetFileData();
                // 証明書発行リクエスト情報
                EnrollRequest request = new EnrollRequest(CertCenterType.VeriSign);
                // 証明書新規取得
                CertificationBizResult result = ExecGetClientCert(request);
                // A single retry happens only when the first attempt returns 49990000 and
                // CertEnrollmentManager.CARetry is "1". The same request object is reused with
                // only its center switched, and ExecGetClientCert generates a fresh CSR for the
                // second attempt.
                if ("49990000".Equals(result.ResultCd)
                    && "1".Equals(CertEnrollmentManager.CARetry))
                {
                    // TrustCAMPで再取得
                    request.CenterType = CertCenterType.TrustCAMP;
                    result = ExecGetClientCert(request);
                }
                // From here on, resultCd and resultMsg come from the last attempt, whether that is
                // the first request or the retry.
                resultCd = result.ResultCd;
                resultMsg = result.ResultMsg;
                // 証明書取得失敗
                if (!("00000000".Equals(resultCd)))
                {
                    // Any code other than 00000000 ends the call before anything is imported or
                    // written.
                    SetResult(properties, resultCd, resultMsg);
                    return;
                }
                // クライアント証明書ストアに書き込み
                try
                {
                    // Starts from success; the local management file step below may replace it
                    // with 10000007.
                    resultCd = "00000000";
                    resultMsg = null;
                    // クライアント証明書を追加
                    try
                    {
                        // An import failure is wrapped in ClientCertImportException, which the
                        // inner catch below passes through unchanged.
                        CertEnrollmentManager.ImportCert(result.CertData);
                    }
                    catch (Exception e)
                    {
                        // インポートに失敗したので証明書取得API号処理に
                        throw new ClientCertImportException(e);
                    }
                    // ローカル管理ファイルからクライアント証明書の情報を取得
                    ClientCertListFileData listFileData = ClientCertManager.GetCertStoreInfo(result.OptionalData);
                    // 取得結果ファイル出力
                    if (listFileData.Record == null)
                    {
                        // Store information without a record for the new serial
                        // (result.OptionalData) aborts before any file is written.
                        throw new UpdatedCertNotExistException();
                    }
                    // Writes the store information for the new certificate to the caller's file as
                    // file type 01010003. The delimiter, quoting, titles, attributes and lengths
                    // come from the external properties.
                    ExternalIOManager.SaveToFile(
                        new ClientCertListFileInfo {
                            FileType = "01010003",
                            FilePath = parameters[PARAM_IDX_FILEPATH],
                            FileData = listFileData,
                            Delimiter = properties.External.ItemDelimitter,
                            DoubleQuotRequired = properties.External.DoubleQuotation,
                            ItemNameRequired = properties.External.ItemTitle,
                            ItemAttributeRequired = properties.External.ItemAttribute,
                            ItemLengthRequired = properties.External.ItemLength
                        }
                    );
                    // クライアント証明書を上書きしていないかを確認
                    bool isDiscard = false;
                    // discardSerialNo stays null for request code 1000, and the slot loop below
                    // relies on that.
                    string discardSerialNo = null;
                    // Certificates currently bound in the store, compared below against the
                    // request to decide whether the local management file must be rewritten.
                    BindClientCertData[] useClientCertDatas = ClientCertManager.GetAllCert();
                    // For a new issue (1000), the file is rewritten only when no bound certificate
                    // reports a serial number.
                    if ("1000".Equals(requestCode))
                    {
                        // 証明書発行(新規)：有効期限が切れているとシリアル番号は取得できない
                        bool exist = false;
                        foreach (BindClientCertData clientCert in useClientCertDatas)
                        {
                            if (clientCert.SerialNo != null)
                            {
                                exist = true;
                                break;
                            }
                        }
                        if (!exist)
                        {
                            isDiscard = true;
                        }
                    }
                    else if ("2000".Equals(requestCode))
                    {
                        // 証明書更新：要求のシリアル番号が一つでもあればクライアント証明書は上書きしていない
                        foreach (BindClientCertData useClientCert in useClientCertDatas)
                        {
                            // 証明書あり
                            if (string.Compare(parameters[PARAM_IDX_CERT_SERIAL_NO], useClientCert.SerialNo, true) == 0)
                            {
                                // For an update (2000), the file is rewritten when any bound
                                // certificate's serial matches the requested serial, ignoring
                                // case. The first match wins.
                                isDiscard = true;
                                discardSerialNo = parameters[PARAM_IDX_CERT_SERIAL_NO];
                                break;
                            }
                        }
                    }
                    // 退避証明書判定
                    if (isDiscard)
                    {
                        // Each slot i is rebuilt. A slot whose bound serial matches
                        // discardSerialNo, ignoring case, gets the new serial uppercased and
                        // timing 1; every other slot keeps its values from fileData. Example:
                        // request 2000 with serial "ab12" and bound serials "AB12", "CD34" and
                        // null gives slot 0 the new serial with timing 1, while slots 1 and 2 are
                        // copied. For request 1000, discardSerialNo is null and string.Compare
                        // treats two nulls as equal, so every slot with a null serial takes the
                        // new serial.
                        string[] serialNos = new string[CLIENT_CERT_RECORDS_COUNT];
                        short[] mesOutputTimings = new short[CLIENT_CERT_RECORDS_COUNT];
                        for (int i = 0; i < useClientCertDatas.Length; i++)
                        {
                            if (string.Compare(discardSerialNo, useClientCertDatas[i].SerialNo, true) == 0)
                            {
                                // 証明書
                                serialNos[i] = result.OptionalData.ToUpper();
                                // 証明書確認メッセージ出力タイミング
                                mesOutputTimings[i] = 1;
                            }
                            else
                            {
                                serialNos[i] = fileData.SerialNo[i];
                                mesOutputTimings[i] = fileData.MessageOutputTiming[i];
                            }
                        }
                        ClientCertFileData saveFileData = new ClientCertFileData(serialNos, mesOutputTimings);
                        // An InternalFileAccessException from this save is turned into
                        // ClientCertConfigUpdateException by the catch below.
                        ClientCertManager.SaveToFile(saveFileData);
                        // Whenever the local management file is rewritten, the call reports
                        // 10000007 instead of 00000000.
                        resultCd = "10000007";
                    }
                    // メソッドパラメータにクライアント証明書シリアル番号を指定した場合、証明書ストアから削除
                    if ("2000".Equals(requestCode))
                    {
                        // For an update, the old certificate is removed from the store. Reading it
                        // back afterwards confirms the removal; if it is still found,
                        // ClientCertDeleteException is thrown.
                        ClientCertManager.RemoveCert(parameters[PARAM_IDX_CERT_SERIAL_NO]);
                        X509Certificate insCert = ClientCertManager.GetCertFromStore(parameters[PARAM_IDX_CERT_SERIAL_NO]);
                        if (insCert != null)
                        {
                            throw new ClientCertDeleteException();
                        }
                    }
                    // 正常
                    SetResult(properties, resultCd, resultMsg);
                }
                catch (InternalFileAccessException e)
                {
                    // ローカル管理ファイルの更新に失敗したので証明書取得API取得処理異常応答に
                    throw new ClientCertConfigUpdateException(e);
                }
                catch (ClientCertDeleteException e)
                {
                    // 証明書ストアから削除に失敗したので証明書取得API取得処理異常応答を上位に伝播させる
                    throw e;
                }
                catch (ClientCertImportException e)
                {
                    // 証明書ストアへのインポート失敗応答を上位に伝播させる
                    throw e;
                }
                catch (UpdatedCertNotExistException e)
                {
                    // These specific exception types pass through unchanged so ExceptionHandler
                    // sees their own type. Anything not caught here is wrapped in
                    // AfterObtainingCertException.
                    throw e;
                }
                catch (ExternalFileSaveException e)
                {
                    throw e;
                }
                catch (Exception e)
                {
                    // それ以外のエラーは、証明書取得完了処理異常応答に
                    throw new AfterObtainingCertException(e);
                }
            }
            catch (Exception e)
            {
                // 各業務エラー応答による結果設定と実装継続不能な各種エラーを捕捉
                ExceptionHandler.Exec(properties, e, ClientApiMethod.GetClientCert);
            }
        }

        /// <summary>
        /// 証明書取得
        /// </summary>
        /// <param name="request">証明書発行リクエスト情報</param>
        /// <returns>業務コンソロールレスポンス情報</returns>
        private CertificationBizResult ExecGetClientCert(EnrollRequest request)
        {
            // プライベートキー生成
            string reqCsr = null;
            // Any failure while building the PKCS#10 request is wrapped in
            // CertKeyGenerateException before it reaches the caller's handler.
            try
            {
                reqCsr = CertEnrollmentManager.CreatePkcs10(request);
            }
            catch (Exception e)
            {
                throw new CertKeyGenerateException(e);
            }
            // 証明書取得業務実施
            string bizCode = "CA" + parameters[PARAM_IDX_REQUEST_CD];
            // The business code is "CA" followed by the request code, for example "CA2000" for
            // request code 2000, and BusinessController.Exec uses it to select the operation. The
            // request carries the properties, all parameters and the CSR.
            CertificationBizRequest req = new CertificationBizRequest(properties, parameters, reqCsr);
            CertificationBizResult res = (CertificationBizResult)BusinessController.Exec(bizCode, req);
            return res;
        }
    }
}
