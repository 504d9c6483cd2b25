/*
 * Reads or replaces the client certificate settings in one synchronous call. The call checks the
 * client version, the method permission and the online value, resets the reply properties,
 * validates the parameters and then loads the local management file. Control "0" writes that
 * file's slots to the first path and the certificate store listing to the second path. Control "1"
 * rebuilds the three slots from the serial number parameters and saves them. Errors are passed to
 * ExceptionHandler, and the method always returns null.
 */
using System;
using Garvavan.Evvero.EBConnect;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
    /// <summary>
    /// クライアント証明書管理API
    /// </summary>
    internal class ManageClientCert : BaseClientApi
    {
        /// <summary>
        /// 制御のパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_CONTROL = 0;
        /// <summary>
        /// データ受取ファイル名1のパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_FILEPATH1 = 1;
        /// <summary>
        /// データ受取ファイル名2のパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_FILEPATH2 = 2;
        /// <summary>
        /// クライアント証明書シリアル番号1のパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_SERIAL_NO1 = 3;
        /// <summary>
        /// クライアント証明書シリアル番号2のパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_SERIAL_NO2 = 4;
        /// <summary>
        /// クライアント証明書シリアル番号3のパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_SERIAL_NO3 = 5;
        /// <summary>
        /// 制御設定項目「取得」
        /// </summary>
        public const string CONTROL_CODE_GET = "0";
        /// <summary>
        /// 制御設定項目「設定」
        /// </summary>
        public const string CONTROL_CODE_SET = "1";
        /* メソッドパラメータ名 */
        private const string PARAM_NAME_CONTROL = "制御";
        /// <summary>
        /// The order must match the PARAM_IDX constants because the checker receives the names by
        /// position.
        /// </summary>
        private const string PARAM_NAME_FILEPATH1 = "データ受取ファイル名1";
        private const string PARAM_NAME_FILEPATH2 = "データ受取ファイル名2";
        private const string PARAM_NAME_SERIAL_NO1 = "クライアント証明書シリアル番号1";
        private const string PARAM_NAME_SERIAL_NO2 = "クライアント証明書シリアル番号2";
        private const string PARAM_NAME_SERIAL_NO3 = "クライアント証明書シリアル番号3";
        /* 検証 */
        private ManageClientCertParamChecker paramChecker;
        /// <summary>
        /// Created once per instance, like the parameter checker, and used on every call.
        /// </summary>
        private ManageClientCertPropChecker propChecker;
        /// <summary>
        /// 新規インスタンスを生成します。
        /// （引数なしのコンストラクタは作成しません）
        /// </summary>
        /// <param name="properties">プロパティ情報</param>
        public ManageClientCert(Properties properties)
            : base(properties)
        {
            // 検証オブジェクトを生成
            paramChecker = new ManageClientCertParamChecker(new string[]
            {
                PARAM_NAME_CONTROL,
                PARAM_NAME_FILEPATH1,
                PARAM_NAME_FILEPATH2,
                PARAM_NAME_SERIAL_NO1,
                PARAM_NAME_SERIAL_NO2,
                PARAM_NAME_SERIAL_NO3
            });
            // No OnlineInfo is created here; nothing in this class advances the online value.
            propChecker = new ManageClientCertPropChecker();
            // 後処理
            methodPermission = new MethodPermission(ClientApiMethod.ManageClientCert);
        }

        /// <summary>
        /// サービス実行
        /// </summary>
        /// <param name="methodParameters">メソッドパラメータ</param>
        /// <returns>メソッドの戻り値</returns>
        protected override object ExecService(params object[] methodParameters)
        {
            // Unlike GetClientCert, every step runs inside this single try, with no asynchronous
            // stage and no stored parameters field.
            try
            {
                // パラメータ
                Parameters p = new Parameters(methodParameters);
                // プロパティ検証
                string resultCd;
                // A missing client version stops the call before the permission entry is
                // attempted.
                if (!propChecker.IsClientVersionNotNull(properties.External.ClientVersion, out resultCd))
                {
                    SetResult(properties, resultCd, null);
                    return null;
                }
                // メソッド機能権限
                if (methodPermission.EntryPermission() != MethodPermissionResults.Accept)
                {
                    // A refused permission entry is reported as 14000002, the same code
                    // GetClientCert uses.
                    SetResult(properties, "14000002", null);
                    return null;
                }
                // 同期中断の設定
                syncTermination = new MethodTerminationDlg(DoSyncTermination);
                // オンライン通番の検証
                string onlineCd;
                // The same online check as GetClientCert, allowing only Online1 or Online8 values.
                if (!propChecker.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8, out onlineCd))
                {
                    SetResult(properties, onlineCd, null);
                    return null;
                }
                // 返信プロパティ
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
                // パラメータ検証
                string resultMsg;
                // Validation runs after the reply reset, so a rejected call still leaves the reply
                // fields cleared.
                if (!paramChecker.Check(p, out resultCd, out resultMsg))
                {
                    SetResult(properties, resultCd, resultMsg);
                    return null;
                }
                // ローカル管理ファイルからクライアント証明書の情報を取得
                ClientCertFileData fileData = ClientCertManager.GetFileData();
                // 制御を参照
                string control = p[PARAM_IDX_CONTROL];
                // クライアント証明書の情報を取得
                if (CONTROL_CODE_GET.Equals(control))
                {
                    // クライアント証明書の情報をファイル出力
                    ExternalIOManager.SaveToFile(
                        new ClientCertFileInfo
	                    {
	                        FileType = "01010004",
	                        FilePath = p[PARAM_IDX_FILEPATH1],
	                        FileData = fileData,
	                        Delimiter = properties.External.ItemDelimitter,
	                        DoubleQuotRequired = properties.External.DoubleQuotation,
	                        ItemNameRequired = properties.External.ItemTitle,
	                        ItemAttributeRequired = properties.External.ItemAttribute,
	                        ItemLengthRequired = properties.External.ItemLength
	                    }
                    );
                    // 証明書ストアにインポートされた証明書の情報を取得し、ファイル出力する
                    ClientCertListFileData certStoreInfo = ClientCertManager.GetAllCertStoreInfo();
                    // インポートされた証明書が存在しない場合は空になる
                    ExternalIOManager.SaveToFile(
                        new ClientCertListFileInfo {
                            FileType = "01010003",
                            FilePath = p[PARAM_IDX_FILEPATH2],
                            FileData = certStoreInfo,
                            Delimiter = properties.External.ItemDelimitter,
                            DoubleQuotRequired = properties.External.DoubleQuotation,
                            ItemNameRequired = properties.External.ItemTitle,
                            ItemAttributeRequired = properties.External.ItemAttribute,
                            ItemLengthRequired = properties.External.ItemLength
                        }
                    );
                }
                // クライアント証明書を設定
                else if (CONTROL_CODE_SET.Equals(control))
                {
                    // These three indices line up with the three slots of the local management
                    // file, so parameter slot i is compared with fileData slot i.
                    int[] idxSerialNo = new int[] { PARAM_IDX_SERIAL_NO1, PARAM_IDX_SERIAL_NO2, PARAM_IDX_SERIAL_NO3 };
                    string[] paramSerialNo = new string[idxSerialNo.Length];
                    short[] mesOutputTimings = new short[idxSerialNo.Length];
                    for (int i = 0; i < paramSerialNo.Length; i++)
                    {
                        // A serial number parameter may be null, and a null is stored as is in the
                        // new slot.
                        paramSerialNo[i] = p[idxSerialNo[i]];
                        // 旧モジュール資産「電子証明書取得API」での動きをトレース
                        if (paramSerialNo[i] != null && paramSerialNo[i].Equals(fileData.SerialNo[i]))
                        {
                            // A slot keeps its old message timing only when the parameter equals
                            // the stored serial exactly. The comparison is case-sensitive, unlike
                            // the serial comparisons in GetClientCert.
                            mesOutputTimings[i] = fileData.MessageOutputTiming[i];
                        }
                        else
                        {
                            // New, changed or null serials get timing 1. Example: parameters
                            // "AB12", null and "EF56" against stored serials "AB12", "CD34" and
                            // "XY00" with timings 0, 0 and 0 give timings 0, 1 and 1.
                            mesOutputTimings[i] = 1;
                        }
                    }
                    // The whole file is replaced with the three rebuilt slots; no slot is merged
                    // with its old contents.
                    ClientCertFileData saveFileData = new ClientCertFileData(paramSerialNo, mesOutputTimings);
                    ClientCertManager.SaveToFile(saveFileData);
                }
                // 正常
                SetResult(properties, "00000000", null);
            }
            catch (Exception e)
            {
                // 各業務エラー応答による結果設定と実装継続不能な各種エラーを捕捉
                ExceptionHandler.Exec(properties, e, ClientApiMethod.ManageClientCert);
            }
            // When control is neither "0" nor "1" but passes the checker, nothing is read or
            // written, yet the success code above is still set.
            return null;
        }
    }
}
