/*
 * Hands a result file held in the temporary area back to the caller by writing it to the path
 * given as the first argument. ExecService checks the client version, takes the method permission,
 * checks that the online state allows this call and validates the arguments. It then restores the
 * saved file, reformats some file types with the caller's output settings through CreateFileInfo,
 * and writes the temporary file out. Fund transfer and multi transfer files are refused instead of
 * being written. DoSyncTermination applies the next online state only when no holding file exists,
 * and always releases the permission.
 */
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using System;

namespace Garvavan.Evvero.EBConnect.ClientApi {
    /// <summary>
    /// データ受取API
    /// </summary>
    internal class Claim : BaseClientApi {

        #region メソッドのパラメータ(定数定義)
        /// <summary>
        /// Position of the output file path in the method arguments; ExecService reads wkParameters
        /// at this index when it writes the result file.
        /// </summary>
        public const int PARAM_IDX_FILEPATH = 0;
        /// <summary>
        /// Display name of the file path argument, passed to ClaimParamChecker in argument order so
        /// its position matches PARAM_IDX_FILEPATH.
        /// </summary>
        private const string PARAM_NAME_FILEPATH = "データ受取ファイル名";
        #endregion

        #region プロパティチェッカー、パラメータチェッカーの宣言
        private ClaimParamChecker paramChecker;
        private ClaimPropChecker propChecker;
        #endregion


        #region コンストラクタ
        public Claim(Common.Properties properties)
            : base(properties) {
            this.paramChecker = new ClaimParamChecker(new string[] {
													PARAM_NAME_FILEPATH
												});
            this.propChecker = new ClaimPropChecker();
            // Permission object for ClientApiMethod.Claim; EntryPermission in ExecService and
            // ReleasePermission in DoSyncTermination bracket a run.
            this.methodPermission = new MethodPermission(ClientApiMethod.Claim);
            this.onlineInfo = new OnlineInfo();
        }
        #endregion


        #region 同期処理の実行(ExecSync)
        /// <summary>
        /// 同期処理
        /// </summary>
        protected override object ExecService(params object[] methodParameters) {
            try {
                //------------------------------
                //引数のラップ
                //------------------------------
                Parameters wkParameters = new Parameters(methodParameters);

                //------------------------------
                //実行前チェック
                //------------------------------
                //APIクライアントバージョン
                string wkResultCd = null;
                // Checked before the permission is taken, so a missing client version returns
                // without holding the permission.
                if (!propChecker.IsClientVersionNotNull(properties.External.ClientVersion, out wkResultCd)) {
                    SetResult(properties, wkResultCd, null);
                    return null;
                }

                //マルチスレッド対策(他メソッドの実行中チェック)
                if (MethodPermissionResults.Accept != methodPermission.EntryPermission()) {
                    // Another method is already running, so result code 14000002 is set and no
                    // state is changed.
                    SetResult(properties, "14000002", null);
                    return null;
                }

                //処理終了処理
                this.syncTermination = new BaseClientApi.MethodTerminationDlg(this.DoSyncTermination);

                //オンライン状態値
                if (!propChecker.IsValidOnline(properties.External.Online, OnlineFlags.Online9, out wkResultCd)) {
                    SetResult(properties, wkResultCd, null);
                    return null;
                }

                //------------------------------
                //実行前処理
                //------------------------------
                //前処理
                onlineInfo.Next = Properties.ONLINE_1;

                //入力項目の初期化
                properties.External.ResultMessage = null;
                // Outputs from an earlier call are cleared before argument checking, so a failed
                // check below leaves them empty rather than stale.
                properties.External.ReceivedRecord = 0;
                properties.External.TransactionDate = null;
                properties.External.TrAuth2dCode = null;

                //------------------------------
                //パラメータチェック
                //------------------------------
                //引数のチェック
                string wkMessageCd = null;
                string wkMessage = null;
                // An invalid argument returns with the checker's code and message; by this point
                // onlineInfo.Next has already been set to ONLINE_1.
                if (!paramChecker.Check(wkParameters, out wkMessageCd, out wkMessage)) {
                    SetResult(properties, wkMessageCd, wkMessage);
                    return null;
                }

                //------------------------------
                //実行
                //------------------------------
                //仮受取状態にあるファイルの種別を取得
                string wkFileType = TemporaryManager.GetOriginalFileType();
                // Fund transfer and multi transfer files in the temporary area are not handed out
                // here: the temporary area is deleted and business error 14600003 is returned,
                // with nothing restored or written.
                if (FileIOConstants.F_TYPE_FUND_TRANSFER.Equals(wkFileType) || FileIOConstants.F_TYPE_MULTI_TRANSFER.Equals(wkFileType)) {
                    //一時領域を削除する
                    TemporaryManager.DeleteFile();
                    //一度受け取って保持中の再送回収・取消(全て)ファイルが存在する場合、業務エラーを返す
                    SetResult(properties, "14600003", null);
                    return null;
                }
                //出力ファイルに退避していた内容を一時領域に戻す
                TemporaryManager.RestoreToOriginalFile(wkFileType);
                //ファイル種別に応じて出力形式を変換する
                switch (wkFileType) {
                    // These four types are written out in the form in which they were saved.
                    case FileIOConstants.F_TYPE_DATAFILE_Z:
                    case FileIOConstants.F_TYPE_DATAFILE_Z_XML:
                    case FileIOConstants.F_TYPE_CONFIRMATION_INF_INFO:
                    case FileIOConstants.F_TYPE_CONFIRMATION_REMARK:
                        //変換を行わない
                        break;
                    default:
                        IFileInfo wkFileInfo;
                        // This is done in two passes. First, CreateFileInfo with no data and no
                        // properties yields a bare info object of the right type, used only to
                        // load the data. The second call wraps that data with the caller's format
                        // settings. For example, a balance inquiry result becomes a
                        // BalanceFileInfo twice, and only the second one carries the delimiter,
                        // quoting and item options. A type outside CreateFileInfo's four cases
                        // throws ArgumentException, which the catch below reports.
                        IFileData wkFileData = TemporaryManager.GetFileData(CreateFileInfo(wkFileType, null, null));
                        wkFileInfo = CreateFileInfo(wkFileType, wkFileData, properties);
                        //一時領域に退避する
                        TemporaryManager.SaveToFile(wkFileInfo);
                        break;
                }

                //ファイルに出力する
                ExternalIOManager.SaveToFile(new TemporaryFileInfo {
                    FileType = FileIOConstants.F_TYPE_TEMPORARY,
                    FilePath = wkParameters[PARAM_IDX_FILEPATH]
                });

                //処理結果の設定
                SetResult(properties, "00000000", null);
            }
            // 例外処理(エラーハンドリング) 
            catch (Exception e) {
                // Any exception, including one from file handling, is reported through
                // ExceptionHandler with the Claim method identity, and the method still returns
                // null.
                ExceptionHandler.Exec(properties, e, ClientApiMethod.Claim);
            }
            return null;
        }
        #endregion


        #region ファイル情報を生成(CreateFileInfo)
        /// <summary>
        /// ファイル情報を生成(CreateFileInfo)
        /// </summary>
        /// <returns></returns>
        private IFileInfo CreateFileInfo(string fileType, IFileData fileData, Common.Properties properties) {
            // ファイル情報の作成
            IFileInfo fileInfo = null;
            // Only the four result types have info classes here. fileData must be of the class
            // that matches the type, or the cast throws InvalidCastException; null data is allowed
            // and leaves FileData null.
            switch (fileType) {
                case FileIOConstants.F_TYPE_BALANCE_INQUIRY_RESULT:
                    fileInfo = new BalanceFileInfo {
                        FileData = (BalanceFileData)fileData
                    };
                    break;
                case FileIOConstants.F_TYPE_BANKDEAL_RESULT:
                    fileInfo = new DetailsFileInfo {
                        FileData = (DetailsFileData)fileData
                    };
                    break;
                case FileIOConstants.F_TYPE_FUNDTRANSFER:
                    fileInfo = new FundTransferFileInfo {
                        FileData = (FundTransferFileData)fileData
                    };
                    break;
                case FileIOConstants.F_TYPE_CONFIRMATION_RESULT:
                    fileInfo = new MultiTransferConfirmFileInfo {
                        FileData = (MultiTransferConfirmFileData)fileData
                    };
                    break;
                default:
                    throw new ArgumentException(fileType);
            }
            // FileType is set in every case. Format options are copied only when properties is
            // non-null and the info implements IAnserFormattableFileInfo; the null-properties call
            // in ExecService relies on this to get a bare descriptor. The edit pattern comes from
            // the saved original in TemporaryManager, not from properties.
            fileInfo.FileType = fileType;

            //プロパティが渡された場合、出力形式を設定する
            if (properties != null && fileInfo is IAnserFormattableFileInfo) {
                ((IAnserFormattableFileInfo)fileInfo).Delimiter = properties.External.ItemDelimitter;
                ((IAnserFormattableFileInfo)fileInfo).DoubleQuotRequired = properties.External.DoubleQuotation;
                ((IAnserFormattableFileInfo)fileInfo).ItemNameRequired = properties.External.ItemTitle;
                ((IAnserFormattableFileInfo)fileInfo).ItemAttributeRequired = properties.External.ItemAttribute;
                ((IAnserFormattableFileInfo)fileInfo).ItemLengthRequired = properties.External.ItemLength;
                ((IAnserFormattableFileInfo)fileInfo).ItemEditPattern = TemporaryManager.GetOriginalItemPattern();
            }

            // ファイル情報の返却
            return fileInfo;
        }
        #endregion


        #region 同期処理の終了(DoSyncTermination)
        /// <summary>
        /// 同期処理の終了
        /// </summary>
        protected override void DoSyncTermination() {

            //オンライン状態の更新
            if (onlineInfo.IsUpdated) {
                // While a holding file exists, the online state is left unchanged even if Next was
                // updated; the permission is released in either case.
                if (!TemporaryManager.ExistsHoldingFile()) {
                    //仮保存済状態ではないときのみ、オンライン状態を変更する
                    properties.External.Online = onlineInfo.Next;
                }
            }

            //実行中フラグを解除する。
            methodPermission.ReleasePermission();
        }
        #endregion

    }
}
