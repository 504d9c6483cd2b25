/*
 * Exports stored Zengin checkpoints, chosen by the control parameter: either all of them, or the
 * one for the current bank and a caller-given center code, which is then deleted. ExecService
 * follows the same order as the other checkpoint operation: client version, run permission, online
 * state, a double-send check, resetting output properties, then parameter validation. The center
 * code travels separately as a byte array, while the other two parameters go into a Parameters
 * object. The base Exec's termination later applies the pending online state and releases the
 * permission.
 */
using System;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.FileIO.Info.Zengin;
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
	//	チェックポイントZ実行クライアント処理クラス
	//-----------------------------------------------------------------
	internal class CheckPointZ : BaseClientApi
	{
		// パラメータインデックス番号用定数
		// 発行依頼データ配信/振込振替データ配信/口振データ配信/データ受信
		public const int												PARAM_IDX_CONTROL					= 0;
		// 発行依頼データ配信/振込振替データ配信/口振データ配信/データ受信
		public const int												PARAM_IDX_CENTERCODE				= 1;
		// 発行依頼データ配信/振込振替データ配信/口振データ配信/データ受信
		public const int												PARAM_IDX_FILEPATH					= 2;


		// パラメータ値定数
		// データ受信
		public const string												PARAM_CONTROL_GET					= "0";
		// データ受信
		public const string												PARAM_CONTROL_CLEAR					= "1";


		// パラメータ名定数
		// 発行依頼データ配信/振込振替データ配信/口振データ配信/データ受信
		private const string											PARAM_NAME_CONTROL					= "制御";
		// 発行依頼データ配信/振込振替データ配信/口振データ配信/データ受信
		private const string											PARAM_NAME_CENTERCODE				= "当方センタ確認コード";
		// 発行依頼データ配信/振込振替データ配信/口振データ配信/データ受信
		private const string											PARAM_NAME_FILEPATH					= "データ受取ファイル名";

		// リスト内型別
		private const int												LIST_NOTHING						= 1;



		// パラメータ整合性チェッククラス(チェックポイントZ用)
		private CheckPointZParamChecker paramChecker;
		// プロパティ情報整合性チェッククラス(チェックポイントZ用)
		private CheckPointZPropChecker propChecker;


		//=========================================================
		//  コンストラクタ
		//=========================================================
		public CheckPointZ(Garvavan.Evvero.EBConnect.Common.Properties properties)
			: base(properties)
		{
			// パラメータ整合性チェッククラスのインスタンス生成
			paramChecker = new CheckPointZParamChecker(new string[]{
																	// 制御
																		PARAM_NAME_CONTROL,
																	// 当方センタ確認コード
																		PARAM_NAME_CENTERCODE,
																	// データ受取ファイル名
																		PARAM_NAME_FILEPATH
																	});
			// プロパティ整合性チェッククラスのインスタンス生成
			propChecker = new CheckPointZPropChecker();


			// メソッド実行権限チェッククラスのインスタンス生成
			methodPermission = new MethodPermission(ClientApiMethod.CheckPointZ);

			// オンライン処理情報クラスのインスタンス生成
			onlineInfo = new OnlineInfo();
		}


		//=========================================================
		//  チェックポイントZ実行同期メソッド実装
		//=========================================================
		protected override object ExecService(params object[] methodParameters)
		{
			// Never reassigned, so ExecService returns null in every case.
			object ret = null;

			// Reading methodParameters[0] to [2] inside the try sends a null or short argument
			// array to ExceptionHandler before any check or permission request. Slot 1 of
			// Parameters is null because the center code is read separately with as byte[], which
			// yields null for a value of another type.
			try
			{
				// パラメータ取得
				Parameters parameters = new Parameters(new object[]{methodParameters[PARAM_IDX_CONTROL],
																	null,
																	methodParameters[PARAM_IDX_FILEPATH]
																	});
				// パラメータ取得
				byte[] paramCenterCode = methodParameters[PARAM_IDX_CENTERCODE] as byte[];


				//*********
				//  前処理
				//*********
				// クライアントバージョンの存在チェック
				string clientVerUndefinedResultCd;
				if (!propChecker.IsClientVersionNotNull(properties.External.ClientVersion, out clientVerUndefinedResultCd))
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

					return null;
				}

				// 同期メソッド実行終了時処理の格納
				syncTermination = DoSyncTermination;


				//******************
				//  システム制御整合性チェック
				//******************
				// オンライン処理状況整合性チェック
				string illegalOnlineStateResultCd;

				// Same allowed online states as CheckPointClear, passed as Online1 combined with
				// Online8.
				if (!propChecker.IsValidOnline(properties.External.Online, OnlineFlags.Online1 | OnlineFlags.Online8, out illegalOnlineStateResultCd))
				{
					// オンライン処理状況不整合
					SetResult(properties, illegalOnlineStateResultCd, null);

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
				// 口振連携用データ２重送信チェック
				string doubleDataSendResultCd;
				// Evaluated for both control values, but its result is acted on only in the
				// control 1 branch. ResultCd is then set to success before validation, and each
				// later failure overwrites it.
				bool isNotDoubleDataSend = propChecker.Check(properties, out doubleDataSendResultCd);


				//*****************
				//  外部プロパティ
				//*****************
				// 処理結果コード(成功)
				properties.External.ResultCd = "00000000";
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
				// The center code is validated next to the Parameters object because it was kept
				// out of it.
				if (!paramChecker.Check(parameters, paramCenterCode, out illegalParamResultCd, out illegalParamResultMsg))
				{
					// パラメータ不整合
					SetResult(properties, illegalParamResultCd, illegalParamResultMsg);

					return null;
				}


				//*************************
				//  制御(0:全情報読み取り)
				//*************************
				string control = parameters[PARAM_IDX_CONTROL];
				// チェックポイントファイルデータクラス
				CheckPointZenginFileData checkPointFileData = null;

				// Control 0 exports all checkpoints without deleting them, and a Record array
				// whose length equals LIST_NOTHING counts as no data, e.g. a one-element array
				// returns 16100001. Control 1 exports one checkpoint and deletes it. Any other
				// value skips both branches and reaches the success result.
				if (PARAM_CONTROL_GET.Equals(control))
				{
					// チェックポイントの情報を取得
					checkPointFileData = CheckPointZenginManager.GetCheckPointAll();

					// 口振依頼情報データなし
					if (checkPointFileData.Record.Length == LIST_NOTHING)
					{
						// 口振依頼情報データなし
						SetResult(properties, "16100001", null);

						return null;
					}
					// チェックポイントファイルをファイル出力
					SaveToCheckPointFile(properties, parameters[PARAM_IDX_FILEPATH], checkPointFileData);
				}


				//*************************
				//  制御(1:全情報読み取り済再送)
				//*************************
				else if (PARAM_CONTROL_CLEAR.Equals(control))
				{
					// 依頼者による二重送信エラーがあった場合
					if (!isNotDoubleDataSend)
					{
						// 依頼者入力チェックエラー
						SetResult(properties, doubleDataSendResultCd, null);

						return null;
					}

					// Read once, so the lookup and the later ReleaseCheckPoint use the same bank
					// code together with paramCenterCode.
					string bankCd = properties.External.BankCd;
					
					// チェックポイントの情報を取得
					checkPointFileData = CheckPointZenginManager.GetCheckPoint(bankCd, paramCenterCode);

					// 口振依頼情報データなし
					if (checkPointFileData.Record == null) 
					{
						// 口振依頼情報データなし
						SetResult(properties, "16100001", null);

						return null;
					}

					// チェックポイントファイルをファイル出力
					SaveToCheckPointFile(properties, parameters[PARAM_IDX_FILEPATH], checkPointFileData);


                    // 口振依頼用応答結果ファイルの情報を削除する
					CheckPointZenginManager.ReleaseCheckPoint(bankCd, paramCenterCode);
				}


				//****************
				//  処理結果を設定
				//****************
				// 処理に成功しました
				SetResult(properties, "00000000", null);
			}
			catch (Exception ex)
			{
				// An exception from saving skips ReleaseCheckPoint, so the checkpoint stays stored
				// for another attempt.
				ExceptionHandler.Exec((Garvavan.Evvero.EBConnect.Common.Properties)properties, ex, ClientApiMethod.CheckPointZ);
			}

			return ret;
		}


		//=========================================================
		//  チェックポイントファイルをファイル出力
		//=========================================================
		private void SaveToCheckPointFile(Garvavan.Evvero.EBConnect.Common.Properties properties, string filePath, CheckPointZenginFileData fileData)
		{
			// File type 01030005 and the caller's path select the output; delimiter, quoting and
			// the item name, attribute and length options come from the external properties.
			ExternalIOManager.SaveToFile(new CheckPointZenginFileInfo()
			{
				FileType				= "01030005",
				FilePath				= filePath,
				FileData				= fileData,
				Delimiter				= properties.External.ItemDelimitter,
				DoubleQuotRequired		= properties.External.DoubleQuotation,
				ItemNameRequired		= properties.External.ItemTitle,
				ItemAttributeRequired	= properties.External.ItemAttribute,
				ItemLengthRequired		= properties.External.ItemLength
			});
		}
	}
}
