/*
 * Handles Properties referents by writing the mapped result code and message into
 * properties.External.ResultCd and ResultMessage. A failed lookup is logged and leaves RC_FATAL
 * with a null message. A referent that fails the cast leaves properties null, so nothing is
 * written.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle.Handlers
{
	/// <summary>
	/// プロパティ例外ハンドラ
	/// </summary>
	internal class PropertiesExHandler : BaseExHandler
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
			Properties properties = null;
			string resultCd = Properties.RC_FATAL;
			string resultMsg = null;

			try
			{
				properties = (Properties)referent;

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
				if (properties != null)
				{
					properties.External.ResultCd = resultCd;
					properties.External.ResultMessage = resultMsg;
				}
			}
		}
	}
}
