/*
 * Handles TcbData referents; besides the result code and message, it sets the block's error code,
 * extended result code and an error status condition. Both base lookup methods are overridden to
 * wrap their Results in ZenginResults, whose block codes come from
 * BlockDataUtilities.ConvertClientResultCd, so the cast of the delegate's result receives a
 * ZenginResults. The finally block writes all values under the block's lock, whether or not the
 * lookup succeeded.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle.Handlers
{
	/// <summary>
	/// 通信制御ブロック例外ハンドラ
	/// </summary>
	internal class TcbDataExHandler : BaseExHandler
	{
		/// <summary>
		/// 全銀簡単接続処理メソッドからの例外のハンドリングを行う。
		/// </summary>
		/// <param name="referent">参照</param>
		/// <param name="exception">例外</param>
		/// <param name="methodName">全銀簡単接続処理メソッド名</param>
		public override void HandleException(object referent, BaseApplicationException exception,
		  string methodName)
		{
			// If the cast, the lookup or the status conversion throws, these defaults are written:
			// the "others" error and extended codes, defaultErrorCode (RC_FATAL), no message, and
			// a null status condition, because the condition is converted only after a successful
			// lookup.
			TcbData tcb = null;
			string statusCondition = null;
			string errorCd = BlockDataConstants.ERR_CD_OTHERS;
			string exResultCd = BlockDataConstants.EXR_CD_OTHERS;
			string resultCd = this.defaultErrorCode;
			string resultMsg = null;
			
			try
			{
				tcb = (TcbData)referent;

				// 例外ハンドラのメソッドを取得する
				HandleExDlg dlg = GetHandleExMethod(exception);
				ZenginResults dlgProRes = (ZenginResults)dlg(exception, methodName);

				errorCd = dlgProRes.ErrorCd;
				exResultCd = dlgProRes.ExResultCd;
				resultCd = dlgProRes.ResultCd;
				resultMsg = dlgProRes.ResultMsg;

				//エラー時のステータスに変換する
				statusCondition = BlockDataUtilities.ConvertToErrorStatusCondition(tcb.StatusCondition);
			}
			catch (Exception ex)
			{
				// ログ
				LoggingService.ErrorLog(ex);
			}
			finally
			{
				if (tcb != null)
				{
				    try
					{
						// The status condition, the codes, ResultCd and ResultMessage are written
						// together under one lock, as ConfirmZ.SetResult does.
						tcb.Lock();
						tcb.SetResultValuesWithoutLock(null,
						  statusCondition, errorCd, null, null, exResultCd);
						tcb.ResultCd = resultCd;
						tcb.ResultMessage = resultMsg;
					}
					finally
					{
						tcb.Unlock();
					}
				}
			}
		}

		/// <summary>
		/// デフォルトメソッドのデリゲート。
		/// </summary>
		/// <param name="exception">基本業務例外</param>
		/// <param name="methodName">全銀簡単接続処理メソッド名</param>
		/// <returns>例外ハンドラ結果</returns>
		protected override Results HandleExDefault(BaseApplicationException exception, string methodName)
		{
			ZenginResults zenginResults = null;
			try
			{
				// The base lookup supplies the code and message, which are rewrapped so
				// HandleException can also read ErrorCd and ExResultCd.
				Results results = base.HandleExDefault(exception, methodName);

				// 全銀の結果に入れ替える
				zenginResults = GetZenginResults(results.ResultCd, results.ResultMsg);
			}
			catch (MappingServiceException e)
			{
				// スローする
				throw e;
			}

			return zenginResults;
		}

		/// <summary>
		/// 原因例外格納時のメソッドのデリゲート。
		/// </summary>
		/// <param name="exception">基本業務例外</param>
		/// <param name="methodName">全銀簡単接続処理メソッド名</param>
		/// <returns>例外ハンドラ結果</returns>
		protected override Results HandleExInnerException(BaseApplicationException exception, string methodName)
		{
			ZenginResults zenginResults = null;
			try
			{
				// The same rewrapping is applied to the lookup based on the cause exception.
				Results results = base.HandleExInnerException(exception, methodName);

				// 全銀の結果に入れ替える
				zenginResults = GetZenginResults(results.ResultCd, results.ResultMsg);
			}
			catch (MappingServiceException e)
			{
				// スローする
				throw e;
			}

			return zenginResults;
		}

		/// <summary>
		/// 全銀簡単接続のエラー情報に結果を変換する。
		/// <br />
		/// 例外は投げない
		/// </summary>
		/// <param name="resultCd">結果コード</param>
		/// <param name="resultMsg">結果メッセージ</param>
		/// <returns></returns>
		private ZenginResults GetZenginResults(string resultCd, string resultMsg)
		{
			ZenginResults zenginResults = null;

			//デフォルト値
			string errorCd = BlockDataConstants.ERR_CD_OTHERS;
			string exResultCd = BlockDataConstants.EXR_CD_OTHERS;

			//クライアント返却値を設定
			BlockDataUtilities.ConvertClientResultCd(resultCd, ref errorCd, ref exResultCd);
			// errorCd and exResultCd start as the "others" codes and are passed by ref, so any
			// value ConvertClientResultCd does not set keeps its default.
			zenginResults = new ZenginResults(resultCd, resultMsg, errorCd, exResultCd);

			return zenginResults;
		}

		/// <summary>
		/// 例外ハンドラの結果操作で返す値
		/// </summary>
		protected class ZenginResults : Results
		{
			/// <value>エラーコード</value>
			private string errorCd;

			/// <value>拡張結果コード</value>
			private string exResultCd;

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="resultCd">結果コード</param>
			/// <param name="resultMsg">結果メッセージ</param>
			/// <param name="errorCd">エラーコード</param>
			/// <param name="exResultCd">拡張結果コード</param>
			public ZenginResults(string resultCd, string resultMsg, string errorCd, string exResultCd)
				: base(resultCd, resultMsg)
			{
				this.errorCd = errorCd;
				this.exResultCd = exResultCd;
			}

			/// <value>エラーコード</value>
			public string ErrorCd
			{
				get
				{
					return this.errorCd;
				}
			}

			/// <value>拡張結果コード</value>
			public string ExResultCd
			{
				get
				{
					return this.exResultCd;
				}
			}
		}
	}
}
