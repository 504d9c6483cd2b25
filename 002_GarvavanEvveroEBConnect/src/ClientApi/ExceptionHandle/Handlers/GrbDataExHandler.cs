/*
 * Handles GrbData referents. It picks the lookup through the base class, then in the finally block
 * writes the code into the last slot of SetResultValuesWithoutLock and the message into
 * GettingResultMsg, under the block's lock. If the lookup fails, the error is logged and RC_FATAL
 * with a null message is written; if the referent is not a GrbData, nothing is written.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle.Handlers
{
	/// <summary>
	/// GrbData例外ハンドラ
	/// </summary>
	internal class GrbDataExHandler : BaseExHandler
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
			GrbData grbData = null;
			string resultCd = Properties.RC_FATAL;
			string resultMsg = null;

			try
			{
				grbData = (GrbData)referent;

				// 例外ハンドラのメソッドを取得する
				HandleExDlg dlg = GetHandleExMethod(exception);
				Results dlgProRes = dlg(exception, methodName);

				resultCd = dlgProRes.ResultCd;
				resultMsg = dlgProRes.ResultMsg;

			}
			catch (Exception ex)
			{
				// ログ
				LoggingService.ErrorLog(ex);
			}

			finally
			{
				if (grbData != null)
				{
					try
					{
						grbData.Lock();
						grbData.SetResultValuesWithoutLock(null,
						  null, null, null, null, null, resultCd);
						grbData.GettingResultMsg = resultMsg;
					}
					finally
					{
						grbData.Unlock();
					}
				}

			}
		}
	}
}
