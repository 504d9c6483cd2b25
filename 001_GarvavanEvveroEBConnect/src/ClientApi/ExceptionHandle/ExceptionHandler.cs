/*
 * Turns exceptions raised by client API methods into results on a referent object. Each overload
 * logs what it receives and turns the ClientApiMethod value into its enum name. It then passes
 * both to the handler that ExHandlerFactory picks for the referent's runtime type.
 */
using System;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle.Handlers;

namespace Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle
{
	/// <summary>
	/// 例外を処理結果に変換する
	/// </summary>
	internal class ExceptionHandler
	{
		private ExceptionHandler()
		{
		}

		public static void Exec(object referent, Exception exception, ClientApiMethod clientApiMethod)
		{
			try {
				BaseApplicationException appException = exception as BaseApplicationException;
				// Exceptions that are not BaseApplicationException are wrapped, so the handler
				// always receives an application exception.
				if (appException == null) {
					appException = new FatalApplicationException(exception);
				}
				LoggingService.ErrorLog(appException);
				string methodName = Enum.GetName(typeof(ClientApiMethod), clientApiMethod);
				HandleException(referent, appException, methodName);
			} catch (FatalApplicationException e) {
				throw e;
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			}
		}

		public static void Exec(object referent, ApplicationExceptionList exList, ClientApiMethod clientApiMethod)
		{
			try {
				BaseApplicationException appException = null;
				// Every listed exception is logged, but only the list's Current entry is mapped; a
				// null or empty list passes null to the handler.
				if (exList != null && 0 < exList.Count) {
					foreach (BaseApplicationException ex in exList) {
						LoggingService.ErrorLog(ex);
					}
					appException = exList.Current;
				}
				string methodName = Enum.GetName(typeof(ClientApiMethod), clientApiMethod);
				HandleException(referent, appException, methodName);
			} catch (FatalApplicationException e) {
				throw e;
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			}
		}

		private static void HandleException(object referent, BaseApplicationException exception, string methodName)
		{
			BaseExHandler handler = ExHandlerFactory.Create(referent);
			handler.HandleException(referent, exception, methodName);
		}
	}
}
