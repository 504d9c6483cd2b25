/*
 * Records a cancel request for an operation that is already running. After checking the client
 * version, the online state and that Execute currently holds the run permission with
 * ProcessingSelf, it clears the result message and TrAuth2dCode, sets the internal cancel flag and
 * reports success. It takes no permission and sets no sync termination, so the base Exec runs no
 * termination for it.
 */
using System;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Business.Control;
using Garvavan.Evvero.EBConnect.Business.Control.Common;
using Garvavan.Evvero.EBConnect.ClientApi;
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Parameter;
using Garvavan.Evvero.EBConnect.ClientApi.Validation.Property;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
	//-----------------------------------------------------------------
	//  取消実行クライアント処理クラス
	//-----------------------------------------------------------------
	internal class Cancel : BaseClientApi
	{
		// プロパティ情報整合性チェッククラス(取消用)
		private CancelPropChecker propChecker;


		//=========================================================
		//  コンストラクタ
		//=========================================================
		public Cancel(Garvavan.Evvero.EBConnect.Common.Properties properties)
			: base(properties)
		{
			// 情報整合性チェッククラスのインスタンス生成
			propChecker = new CancelPropChecker();
		}


		//=========================================================
		//  取消実行同期メソッド実装
		//=========================================================
		protected override object ExecService(params object[] methodParameters)
		{
			try
			{
				// クライアントバージョンの存在チェック
				string clientVerUndefinedResultCd;
				// A missing client version stops the call with the code the checker chose; no
				// other property changes.
				bool isClientVersionNotNull = propChecker.IsClientVersionNotNull(properties.External.ClientVersion, out clientVerUndefinedResultCd);

				if (!isClientVersionNotNull)
				{
					// クライアントバージョンなし
					SetResult(properties, clientVerUndefinedResultCd, null);

					return null;
				}
					
				//*****************************
				//  システム制御整合性チェック
				//*****************************
				// オンライン処理状況整合性チェック
				string illegalOnlineStateResultCd;

				// Only Online2 is passed as the allowed state here, while the checkpoint
				// operations pass Online1 combined with Online8.
				bool isValidOnline = propChecker.IsValidOnline(properties.External.Online, OnlineFlags.Online2, out illegalOnlineStateResultCd);
				if (!isValidOnline)
				{
					// オンライン処理状況不整合
					SetResult(properties, illegalOnlineStateResultCd, null);

					// None of the early returns clears the result message or TrAuth2dCode; only
					// the success path does.
					return null;
				}

				//*******************
				//  処理実行権限管理
				//*******************
				// 実行権限を解放していない処理の存在チェック
				if (MethodPermission.IsProcessingMethod(ClientApiMethod.Execute) != MethodPermissionResults.ProcessingSelf)
				{
					// 取消不可
					SetResult(properties, "14400002", null);

					return null;
				}
				
				//**************
				//  処理(成功系)
				//**************
				//******************
				//  出力プロパティ
				//******************
				// メッセージフィールド
				properties.External.ResultMessage = null;


				//*******************
				//  外部プロパティ
				//*******************
				// ２次元コード
				properties.External.TrAuth2dCode = null;


				//*******************
				//  内部プロパティ
				//*******************
				// 取消フラグをON
				properties.Internal.CancelFlag = true;


				//****************
				//  処理結果を設定
				//****************
				// 取消指示依頼を受け付けました
				SetResult(properties, "00000000", null);
			}
			catch (Exception ex)
			{
				// Exceptions go to ExceptionHandler with ClientApiMethod.Cancel; the method
				// returns null in every case.
				ExceptionHandler.Exec((Garvavan.Evvero.EBConnect.Common.Properties)properties, ex, ClientApiMethod.Cancel);
			}

			return null;
		}
	}
}
