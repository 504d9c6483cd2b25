/*
 * Writes the mapped result code and message into a Properties object's external fields.
 */
using System;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle.Handlers
{
	/// <summary>
	/// プロパティに処理結果を設定する例外ハンドラ
	/// </summary>
	internal class PropertiesExHandler : BaseExHandler
	{
		public PropertiesExHandler()
		{
		}

		public override void HandleException(object referent, BaseApplicationException exception, string methodName)
		{
			Properties properties = null;
			// These defaults remain if resolving the result throws: the error is logged and
			// "14000999" with a null message is still written. If the referent is not a Properties
			// object, the cast fails, properties stays null and nothing is written.
			string resultCd = "14000999";
			string resultMsg = null;
			try {
				try {
					properties = (Properties)referent;
					HandleExDlg handleMethod = GetHandleExMethod(exception);
					Results results = handleMethod(exception, methodName);
					resultCd = results.ResultCd;
					resultMsg = results.ResultMsg;
				} catch (Exception e) {
					LoggingService.ErrorLog(e);
				}
			} finally {
				if (properties != null) {
					properties.External.ResultCd = resultCd;
					properties.External.ResultMessage = resultMsg;
				}
			}
		}
	}
}
