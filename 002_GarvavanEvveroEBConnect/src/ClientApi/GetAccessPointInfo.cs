/*
 * Writes an access point data file to each path the caller supplies, using up to eight path
 * parameters. ExecService first checks client version, entry permission and online state, then
 * clears output properties and validates the path parameters. It then saves one
 * AccessPointFileData to every non-null path, formatted with the delimiter and item options from
 * the external properties. Outcomes go to SetResult, exceptions go to ExceptionHandler, and every
 * path returns null.
 */
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using System;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
    /// <summary>
    /// メソッドパラメータで受け取った端末制御ファイルに電文実行パラメータファイルの情報を設定する
    /// </summary>
    class GetAccessPointInfo : BaseClientApi
    {
        #region "外部パラメータの情報"
        public const int PARAM_LENGTH_MIN = 0;
        public const int PARAM_LENGTH_MAX = 8;

        /// <summary>
        /// Display names for the eight receiving file path parameters, in parameter order.
        /// </summary>
        private const string PARAM_NAME_FILEPATH1 = "データ受取ファイル名1";
        private const string PARAM_NAME_FILEPATH2 = "データ受取ファイル名2";
        private const string PARAM_NAME_FILEPATH3 = "データ受取ファイル名3";
        private const string PARAM_NAME_FILEPATH4 = "データ受取ファイル名4";
        private const string PARAM_NAME_FILEPATH5 = "データ受取ファイル名5";
        private const string PARAM_NAME_FILEPATH6 = "データ受取ファイル名6";
        private const string PARAM_NAME_FILEPATH7 = "データ受取ファイル名7";
        private const string PARAM_NAME_FILEPATH8 = "データ受取ファイル名8";
        #endregion

        GetAccessPointInfoParamChecker paramChecker;
        GetAccessPointInfoPropChecker propChecker;

        /// <summary>
        /// 外部設定パラメータ定義クラスのインスタンスを作成する
        /// </summary>
        public GetAccessPointInfo(Garvavan.Evvero.EBConnect.Common.Properties properties) : base(properties)
        {
            // Passed to the parameter checker in slot order 1 through 8.
            string[] parameters = new string[] {
                PARAM_NAME_FILEPATH1, PARAM_NAME_FILEPATH2,
                PARAM_NAME_FILEPATH3, PARAM_NAME_FILEPATH4,
                PARAM_NAME_FILEPATH5, PARAM_NAME_FILEPATH6,
                PARAM_NAME_FILEPATH7, PARAM_NAME_FILEPATH8 };

            this.paramChecker = new GetAccessPointInfoParamChecker(parameters);
            this.propChecker = new GetAccessPointInfoPropChecker();
            methodPermission = new MethodPermission(ClientApiMethod.GetAccessPointInfo);
        }

        /// <summary>
        /// メソッドパラメータで受け取った端末制御ファイルに電文実行パラメータファイルの情報を設定する
        /// （電文実行パラメータファイル読み取り結果リターン）
        /// </summary>
        protected override object ExecService(params object[] methodParameters)
        {
            string errorResultCode;
            string errorResultMsg;

            try
            {
                // Wraps the raw method parameters so that they are read by position in the loop
                // below.
                Parameters parameters = new Parameters(methodParameters);

                if (!this.propChecker.IsClientVersionNotNull(this.properties.External.ClientVersion, out errorResultCode))
                {
                    this.SetResult(this.properties, errorResultCode, null);
                    return null;
                }

                // Checked before syncTermination is set, so a rejected call does not register
                // DoSyncTermination.
                if (this.methodPermission.EntryPermission() != MethodPermissionResults.Accept)
                {
                    this.SetResult(this.properties, "14000002", null);
                    return null;
                }

                syncTermination = DoSyncTermination;

                bool isValidOnline = false;
                isValidOnline = this.propChecker.IsValidOnline(
                    this.properties.External.Online,
                    OnlineFlags.Online1 | OnlineFlags.Online8,
                    out errorResultCode);
                if (!isValidOnline)
                {
                    this.SetResult(this.properties, errorResultCode, null);
                    return null;
                }

                // Clears output properties left by an earlier call; ResultCd is set afterwards by
                // SetResult.
                this.properties.External.ResultMessage = null;
                this.properties.External.ReceivedRecord = 0;
                this.properties.External.EndingMessage = null;
                this.properties.External.EndingReasonCd = "   ";
                this.properties.External.Guidance1 = null;
                this.properties.External.Guidance2 = null;
                this.properties.External.AccountChange = null;
                this.properties.External.ToAccountChange = null;
                this.properties.External.TransactionDate = null;
                this.properties.External.PRMessage = null;
                this.properties.External.TrAuth2dCode = null;

                // Path parameters are checked only after the online check and the reset, so a
                // rejected path still leaves the outputs cleared.
                if (!this.paramChecker.Check(parameters, out errorResultCode, out errorResultMsg))
                {
                    this.SetResult(this.properties, errorResultCode, errorResultMsg);
                    return null;
                }

                AccessPointFileInfo fileInfo = new AccessPointFileInfo();
                fileInfo.FileType = "01010005";
                // A single data object and a single info object serve every path; only FilePath
                // changes between saves.
                fileInfo.FileData = new AccessPointFileData();
                fileInfo.Delimiter = this.properties.External.ItemDelimitter;
                fileInfo.DoubleQuotRequired = this.properties.External.DoubleQuotation;
                fileInfo.ItemNameRequired = this.properties.External.ItemTitle;
                fileInfo.ItemAttributeRequired = this.properties.External.ItemAttribute;
                fileInfo.ItemLengthRequired = this.properties.External.ItemLength;

                string path;
                // Null slots are skipped. For example, with paths only in slots 1 and 3, exactly
                // two files are written.
                for (int i = 0; i < parameters.Length; i++)
                {
                    path = parameters[i];
                    if (path != null)
                    {
                        fileInfo.FilePath = path;
                        ExternalIOManager.SaveToFile(fileInfo);
                    }
                }

                // Reached only when every save succeeded; an exception in any save goes to the
                // catch and the success code is not set.
                this.SetResult(this.properties, "00000000", null);
            }
            catch (Exception exception)
            {
                // Errors are reported through properties, because this API works without a TCB.
                Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle.ExceptionHandler.Exec(this.properties, exception, ClientApiMethod.GetAccessPointInfo);
            }

            return null;
        }
    }
}
