/*
 * Writes a stored checkpoint answer file to a caller-given path and then deletes the stored
 * checkpoint. ExecService checks the client version, takes the CheckPointClear run permission,
 * checks the online state and a double-send rule, resets the output properties and validates the
 * single file-path parameter. It then loads the checkpoint by BankCd, NoType and CustomerCd.
 * Online is scheduled to become 1 after the online check, and the base Exec's termination applies
 * it and releases the permission.
 */
using System;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.ClientApi;
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
	//-----------------------------------------------------------------
	//	チェックポイントクリア実行クライアント処理クラス
	//-----------------------------------------------------------------
	internal class CheckPointClear : BaseClientApi
	{

		// パラメータインデックス番号用定数
		// データ受信/512ファイル受信/立替金振込ファシリティ情報仕入金払込情報照会/立替金振込ファシリティ情報登録状況照会/立替金振込ファシリティ情報休日設定/立替金振込ファシリティ情報休日照会/マルチ取引/指示入力(画面建て)
		public const int												PARAM_IDX_FILEPATH = 0;

		// パラメータ名定数
		// データ受信/512ファイル受信/立替金振込ファシリティ情報仕入金払込情報照会/立替金振込ファシリティ情報登録状況照会/立替金振込ファシリティ情報休日設定/立替金振込ファシリティ情報休日照会/マルチ取引/指示入力(画面建て)
		private const string											PARAM_NAME_FILEPATH					= "データ受取ファイル名";


		// パラメータ整合性チェッククラス(チェックポイント再送クリア用)
		private CheckPointClearParamChecker paramChecker;
		// プロパティ情報整合性チェッククラス(チェックポイント再送クリア用)
		private CheckPointClearPropChecker propChecker;


		//=========================================================
		//  コンストラクタ
		//=========================================================
		public CheckPointClear(Garvavan.Evvero.EBConnect.Common.Properties properties)
			: base(properties)
		{
			// パラメータチェッククラスのインスタンス生成
			paramChecker = new CheckPointClearParamChecker(new string[]{
																		// データ受取ファイル名
																		PARAM_NAME_FILEPATH
																	});
			// プロパティ整合性チェッククラスのインスタンス生成
			propChecker = new CheckPointClearPropChecker();

			// メソッド実行権限チェッククラスのインスタンス生成
			methodPermission = new MethodPermission(ClientApiMethod.CheckPointClear);

			// オンライン処理情報クラスのインスタンス生成
			onlineInfo = new OnlineInfo();
		}


		//=========================================================
		//  チェックポイントクリア実行同期メソッド実装
		//=========================================================
		protected override object ExecService(params object[] methodParameters)
		{
			try
			{
				// パラメータ取得
				Parameters paramMethod = new Parameters(methodParameters);


				//*********
				//  前処理
				//*********
				// クライアントバージョンの存在チェック
				string clientVerUndefinedResultCd;
				// Checked before the permission is requested, so this return neither takes nor
				// needs a permission.
				bool isClientVersionNotNull = propChecker.IsClientVersionNotNull(properties.External.ClientVersion, out clientVerUndefinedResultCd);

				if (!isClientVersionNotNull)
				{
					// クライアントバージョンなし
					SetResult(properties, clientVerUndefinedResultCd, null);

					return null;
				}

				// 処理実行権限チェック
				if (methodPermission.EntryPermission() != MethodPermissionResults.Accept)
				{
					// 権限獲得失敗(多重起動エラー)
					SetResult(properties, "14000002", null);

					// syncTermination is assigned only after this point, so the termination that
					// releases the permission follows a grant in this call.
					return null;
				}

				// 同期メソッド実行終了時処理の格納
				syncTermination = DoSyncTermination;

				
				//******************
				//  システム制御整合性チェック
				//******************
				// オンライン処理状況整合性チェック
				string illegalOnlineStateResultCd;

				// The combined flags are handed to the checker as the set of allowed online
				// states; any other Online value returns with the checker's code.
				bool isValidOnline = propChecker.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8, out illegalOnlineStateResultCd);
				if (!isValidOnline)
				{
					// オンライン処理状況不整合
					SetResult(properties, illegalOnlineStateResultCd, null);

					// Next is set only after this check passes, so this return has not scheduled
					// any online change.
					return null;
				}

				//****************
				//  オンライン処理情報
				//****************		
				// 処理後のオンライン処理状況を１(接続不可能)
				onlineInfo.Next = 1;


				//****************
				//  整合性チェック
				//****************
				// ２重送信チェック
				string doubleDataSendResultCdTaxClear;
				// The double-send check runs before any output is reset, so a rejection leaves the
				// previous output values in place.
				bool isNotDoubleDataSendTaxClear = propChecker.Check(properties, out doubleDataSendResultCdTaxClear);

				if (!isNotDoubleDataSendTaxClear)
				{
					// ２重送信エラー
					SetResult(properties, doubleDataSendResultCdTaxClear, null);

					return null;
				}

				//******************
				//  外部Proプロパティ
				//******************
				// 終了メッセージフィールド
				properties.External.ResultMessage = null;

				// 受信情報件数
				properties.External.ReceivedRecord = 0;


				// 月越前後部情報（プロパティ様式）
				properties.External.EndingMessage = null;


				// 終了理由コード
				properties.External.EndingReasonCd = "   ";


				// 最新日案内情報１
				properties.External.Guidance1 = null;


				// 最新日案内情報２
				properties.External.Guidance2 = null;


				// 科目切替情報(プロパティ様式)
				properties.External.AccountChange = null;


				// 振替先科目切替情報(プロパティ様式)
				properties.External.ToAccountChange = null;


				// 振替日メッセージ
				properties.External.TransactionDate = null;


				// 計理メッセージ情報（プロパティ様式）
				properties.External.PRMessage = null;


				// ２次元コード
				properties.External.TrAuth2dCode = null;

				//******************
				//  パラメータチェック
				//******************
				// パラメータの件数や値の整合性チェック
				string illegalParamResultCd;
				string illegalParamResultMsg;

				// Parameter errors are reported after the outputs above were reset; the checker
				// supplies both the code and the message.
				bool isLegalParameters = paramChecker.Check(paramMethod, out illegalParamResultCd, out illegalParamResultMsg);

				if (!isLegalParameters)
				{
					// パラメータ不整合
					SetResult(properties, illegalParamResultCd, illegalParamResultMsg);

					return null;
				}

				// 仕入金払込情報応答結果ファイル(チェックポイント)の情報を取得する
				CheckPointAnserFileData checkPointAnserFileData = CheckPointAnserManager.GetCheckPoint(properties.External.BankCd, properties.Internal.NoType, properties.Internal.CustomerCd);

                // A null Record means no checkpoint exists for this BankCd, NoType and CustomerCd,
                // and the call returns without writing a file.
                if (checkPointAnserFileData.Record == null)
				{
					// チェックポイントファイルなし(指定された業務について、改めて「データ受信」を送信してください)
                    SetResult(properties, "14700001", null);

					return null;
				}

				// 仕入金払込情報応答結果ファイル(チェックポイント)をファイル出力
                ExternalIOManager.SaveToFile(new CheckPointAnserFileInfo()
				{
					FileType		= "01020009",
					FilePath		= paramMethod[PARAM_IDX_FILEPATH],
					FileData		= checkPointAnserFileData,
					Delimiter		= properties.External.ItemDelimitter,
					DoubleQuotRequired	 = properties.External.DoubleQuotation,
					ItemNameRequired	 = properties.External.ItemTitle,
					ItemAttributeRequired	 = properties.External.ItemAttribute,
					ItemLengthRequired	 = properties.External.ItemLength
				});

                // 仕入金払込情報応答結果ファイルの情報を削除する
                CheckPointAnserManager.ReleaseCheckPoint(properties.External.BankCd , properties.Internal.NoType, properties.Internal.CustomerCd);

				//****************
				//  処理結果を設定
				//****************
				// 処理に成功しました
				SetResult(properties, "00000000", null);
			}
			catch (Exception ex)
			{
				// Any exception, including one from saving the file, goes to ExceptionHandler and
				// skips ReleaseCheckPoint, so the stored checkpoint survives a failed write.
				ExceptionHandler.Exec((Garvavan.Evvero.EBConnect.Common.Properties)properties, ex, ClientApiMethod.CheckPointClear);
			}

			return null;
		}
	}
}
