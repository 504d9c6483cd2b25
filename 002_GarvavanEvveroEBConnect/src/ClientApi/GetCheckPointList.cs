/*
 * Handles the checkpoint-list request entirely in ExecService, with no asynchronous phase and no
 * OnlineInfo. It checks the client version, entry permission and online flags, resets the output
 * properties and validates the single file-path parameter. It then reads all checkpoints from
 * CheckPointAnserManager and writes them to that path using the caller's formatting properties.
 * Results are reported through SetResult or ExceptionHandler, and every return path yields null.
 */
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.IOManagement;
using System;

using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
	/// <summary>
	/// チェックポイント一覧取得
	/// </summary>
	/// <remarks>
	/// この情報要求以外のトランザクションがアイドル状態にないためメソッドの実行を拒否されたとき、EntryPermission()はEntryDenied(-1)を返します。
	/// </remarks>
	class GetCheckPointList : BaseClientApi
	{
		/// <summary>処理対象ファイルパスのパラメータインデックス</summary>
		public const int PARAM_IDX_FILEPATH = 0;
		/// <summary>処理対象ファイルパスのパラメータ名</summary>
		private const string PARAM_NAME_FILEPATH = "データ受取ファイル名";

		/// <summary>
		/// リストが取得できない場合の件数
		/// </summary>
		private const int LIST_NOTHING = 1;

		/// <summary>メソッドパラメータのチェッカー</summary>
		private GetCheckPointListParamChecker paramChecker;
		/// <summary>プロパティのチェッカー</summary>
		private GetCheckPointListPropChecker propChecker;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="properties">プロパティ</param>
		public GetCheckPointList(Properties properties)
			: base(properties)
		{
			// One parameter name is registered, matching PARAM_IDX_FILEPATH 0, which is where the
			// output path is read from.
			this.paramChecker = new GetCheckPointListParamChecker(new string[] {
				PARAM_NAME_FILEPATH
			});
			// No OnlineInfo is created and External.Online is never changed here; the online flags
			// are only tested.
			this.propChecker = new GetCheckPointListPropChecker();
			this.methodPermission = new MethodPermission(ClientApiMethod.GetCheckPointList);
			// チェックポイント一覧取得では、情報要求処理ではオンラインを確認しません。
		}

		/// <summary>
		/// サービスの実行
		/// </summary>
		/// <param name="methodParameters">メソッドパラメータ</param>
		/// <returns>HTCサービスの戻り値</returns>
		protected override Object ExecService(Object[] methodParameters)
		{
			// Any exception, including one from the file write, goes to ExceptionHandler, and null
			// is still returned.
			try
			{
				// パラメータをオブジェクト化
				Parameters parameters = new Parameters(methodParameters);

				// プロパティのチェック
				String messageId;
				if (!this.propChecker.IsClientVersionNotNull(
						this.properties.External.ClientVersion,
						out messageId))
				{
					this.SetResult(this.properties, messageId, null);
					return null;
				}

				// 実行可否の確認(拒否なら終了)
				if (!(this.methodPermission.EntryPermission()
						== MethodPermissionResults.Accept))
				{
					// Any permission result other than Accept ends the call with result code
					// 14000002 before the online flags are examined.
					this.SetResult(this.properties, "14000002", null);
					return null;
				}

				// メソッド終了処理委譲メソッドを指定
				this.syncTermination = new MethodTerminationDlg(this.DoSyncTermination);

				// オンライン状態のチェック
				String strParam;
				// Even without an online state change, the flags must satisfy Online1 | Online8
				// before any checkpoint data is read.
				bool res = this.propChecker.IsValidOnline(this.properties.External.Online,
						OnlineFlags.Online1 | OnlineFlags.Online8,
						out strParam);
				if (!res)
				{
					this.SetResult(this.properties, strParam, null);
					return null;
				}

				// 準備処理実行前にHTCプロパティを初期化
				// データ受取件数を初期化
				this.properties.External.ResultMessage = null;
				// Unlike the other requests, ResultCd and FileDLStatus are not reset here. Only
				// the message, record count, ending, date, guidance, account-change and DPLUS
				// fields are cleared.
				this.properties.External.ReceivedRecord = 0;
				this.properties.External.EndingMessage = null;
				this.properties.External.EndingReasonCd = "   ";
				// 振替結果日付は初期化
				this.properties.External.TransactionDate = null;
				// ガイダンス情報初期化
				this.properties.External.Guidance1 = null;
				this.properties.External.Guidance2 = null;
				// 口座変更案内情報初期化
				this.properties.External.AccountChange = null;
				this.properties.External.ToAccountChange = null;
				// DPLUSで使用するパラメータをクリアします
				this.properties.External.PRMessage = null;
				this.properties.External.TrAuth2dCode = null;

				// パラメータのチェック
				String messageId2;
				String messageArgument;
				// Parameters are validated only after the reset, so a parameter error is reported
				// on freshly cleared properties.
				if (!this.paramChecker.Check(parameters, out messageId2, out messageArgument))
				{
					this.SetResult(properties, messageId2, messageArgument);
					return null;
				}

				// チェックポイント情報取得
				CheckPointAnserFileData data = CheckPointAnserManager.GetCheckPointAll();

				// 該当データなし
				if (LIST_NOTHING == data.Record.Length){
					// A record array of exactly LIST_NOTHING (1) entries counts as no data and
					// ends with 15500001. Any other length, such as 3, goes on to file output.
					this.SetResult(properties, "15500001", null);
					return null;
				}

				// ファイル出力情報を作成
				CheckPointAnserFileInfo fileInfo = new CheckPointAnserFileInfo()
				{
					FileType = "01020009",
					FilePath = parameters[0],
					FileData = data,
					Delimiter = this.properties.External.ItemDelimitter,
					DoubleQuotRequired = this.properties.External.DoubleQuotation,
					ItemNameRequired = this.properties.External.ItemTitle,
					ItemAttributeRequired = this.properties.External.ItemAttribute,
					ItemLengthRequired = this.properties.External.ItemLength
				};
				// ファイル出力
				ExternalIOManager.SaveToFile(fileInfo);

				// 結果
				this.SetResult(properties, "00000000", null);
			}
			catch (Exception e)
			{
				// 例外の場合ハンドラで終了処理を行い戻り値を返す
				ExceptionHandler.Exec(this.properties, e, ClientApiMethod.GetCheckPointList);
			}
			// NULLを返却
			return null;
		}
	}
}
