/*
 * Reads or replaces the stored connection setting in one synchronous call. The call checks the
 * client version, the method permission and the online value, resets the reply properties and
 * validates the parameters. Control "0" writes the local connection data to the caller's file, and
 * control "1" saves the access method parameter as the new local connection data. Errors go to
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
    /// 接続先管理API
    /// </summary>
    internal class ManageUri : BaseClientApi
    {
        /// <summary>
        /// 制御のパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_CONTROL = 0;
        /// <summary>
        /// データ受取ファイル名のパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_FILEPATH = 1;
        /// <summary>
        /// 接続方法のパラメータインデックス
        /// </summary>
        public new const int PARAM_IDX_ACCESS_METHOD = 2;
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
        /// Passed to the checker by position, so the order must follow the PARAM_IDX constants.
        /// </summary>
        private const string PARAM_NAME_FILEPATH = "データ受取ファイル名";
        private const string PARAM_NAME_ACCESS_METHOD = "接続方法";
        /* 検証 */
        private ManageUriParamChecker paramChecker;
        /// <summary>
        /// Created once per instance and reused on every call.
        /// </summary>
        private ManageUriPropChecker propChecker;
        /// <summary>
        /// 新規インスタンスを生成します。
        /// （引数なしのコンストラクタは作成しません）
        /// </summary>
        /// <param name="properties">プロパティ情報</param>
        public ManageUri(Properties properties)
            : base(properties)
        {
            // 検証オブジェクトを生成
            paramChecker = new ManageUriParamChecker(new string[]
            {
                PARAM_NAME_CONTROL,
                PARAM_NAME_FILEPATH,
                PARAM_NAME_ACCESS_METHOD
            });
            // The permission is created with the ManageURI method code, which names the mutex that
            // EntryPermission creates for this method.
            propChecker = new ManageUriPropChecker();
            // 後処理
            methodPermission = new MethodPermission(ClientApiMethod.ManageURI);
        }

        /// <summary>
        /// サービス実行
        /// </summary>
        /// <param name="methodParameters">メソッドパラメータ</param>
        /// <returns>メソッドの戻り値</returns>
        protected override object ExecService(params object[] methodParameters)
        {
            // Every step, from property checks to file output, runs in this single try and reports
            // failures through ExceptionHandler.
            try
            {
                // パラメータ
                Parameters p = new Parameters(methodParameters);
                // プロパティ検証
                string resultCd;
                // A missing client version ends the call before the permission entry is attempted.
                if (!propChecker.IsClientVersionNotNull(properties.External.ClientVersion, out resultCd))
                {
                    SetResult(properties, resultCd, null);
                    return null;
                }
                // メソッド機能権限
                if (methodPermission.EntryPermission() != MethodPermissionResults.Accept)
                {
                    // A refused permission entry is reported as result code 14000002.
                    SetResult(properties, "14000002", null);
                    return null;
                }
                // 同期中断の設定
                syncTermination = new MethodTerminationDlg(DoSyncTermination);
                // オンライン通番の検証
                string onlineCd;
                // Only online values allowed by the Online1 or Online8 flags pass.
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
                // The parameters are validated after the reply reset, so a rejected call still
                // leaves the reply fields cleared.
                if (!paramChecker.Check(p, out resultCd, out resultMsg))
                {
                    SetResult(properties, resultCd, resultMsg);
                    return null;
                }
                // 制御を参照
                string control = p[PARAM_IDX_CONTROL];
                // 接続先情報を取得
                if (CONTROL_CODE_GET.Equals(control))
                {
                    // ローカル管理ファイルから接続先情報を取得
                    UriFileData fileData = UriManager.GetFileData();
                    // Writes the local connection data as file type 01010002, formatted with the
                    // delimiter, quoting, titles, attributes and lengths from the external
                    // properties.
                    ExternalIOManager.SaveToFile(
                        new UriFileInfo
	                    {
	                        FileType = "01010002",
	                        FilePath = p[PARAM_IDX_FILEPATH],
	                        FileData = fileData,
	                        Delimiter = properties.External.ItemDelimitter,
	                        DoubleQuotRequired = properties.External.DoubleQuotation,
	                        ItemNameRequired = properties.External.ItemTitle,
	                        ItemAttributeRequired = properties.External.ItemAttribute,
	                        ItemLengthRequired = properties.External.ItemLength
	                    }
                    );
                }
                // 接続先情報を設定
                else if (CONTROL_CODE_SET.Equals(control))
                {
                    // ローカル管理ファイルへ登録
                    UriFileData saveFileData = new UriFileData(p[PARAM_IDX_ACCESS_METHOD]);
                    // The new data is built from the access method parameter alone and replaces
                    // the stored data as a whole.
                    UriManager.SaveToFile(saveFileData);
                }
                // 正常
                SetResult(properties, "00000000", null);
            }
            catch (Exception e)
            {
                // 各業務エラー応答による結果設定と実装継続不能な各種エラーを捕捉
                ExceptionHandler.Exec(properties, e, ClientApiMethod.ManageURI);
            }
            // A control value other than "0" or "1" that passes the checker reaches the success
            // code without reading or writing anything.
            return null;
        }
    }
}
