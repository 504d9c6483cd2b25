/*
 * Turns an exception, or a list of them, into result values on a referent object. Each overload
 * logs what it receives, takes the API method's name from the ClientApiMethod enum, and passes one
 * BaseApplicationException and the referent to a handler that ExHandlerFactory creates for the
 * referent's runtime type. Anything that fails inside is rethrown as FatalApplicationException.
 */
using System;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle.Handlers;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.ClientApi.Utilities;

namespace Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle
{
	/// <summary>
	/// 全銀簡単接続処理例外ハンドラ。
	/// </summary>
	internal class ExceptionHandler
	{
		/// <summary>
		/// コンストラクタ。
		/// </summary>
		private ExceptionHandler()
		{
		}

		/// <summary>
		/// 全銀簡単接続処理例外ハンドリングを行う。
		/// </summary>
		/// <param name="referent">参照</param>
		/// <param name="exception">例外</param>
		/// <param name="clientApiMethod">全銀簡単接続実行APIメソッド</param>
		/// <exception cref="FatalApplicationException">致命的な例外</exception>
		public static void Exec(object referent, Exception exception, ClientApiMethod clientApiMethod)
		{
			try
			{
				//BaseApplicationException以外の場合は、BaseApplicationExceptionに変換する。
				BaseApplicationException baseApplicationException = exception as BaseApplicationException;
				// An exception that is not a BaseApplicationException is wrapped in
				// FatalApplicationException, so handlers only deal with the base type.
				if (baseApplicationException == null)
				{
					baseApplicationException = new FatalApplicationException(exception);
				}

				//例外ログを出力する
				LoggingService.ErrorLog(baseApplicationException);

				//全銀簡単接続実行APIメソッド名を取得する
				string methodName = Enum.GetName(typeof(ClientApiMethod), clientApiMethod);

				//例外ハンドリング
				HandleException(referent, baseApplicationException, methodName);
			}
			catch (FatalApplicationException fAEx)
			{
				// A FatalApplicationException, such as one raised by the factory, is rethrown as
				// it is and any other failure is wrapped, so callers only see
				// FatalApplicationException from here.
				throw fAEx;
			}
			catch (Exception ex)
			{
				throw new FatalApplicationException(ex);

			}
		}

		/// <summary>
		/// 全銀簡単接続例外リストハンドリングを行う。
		/// </summary>
		/// <param name="referent">参照</param>
		/// <param name="exList">例外リスト</param>
		/// <param name="clientApiMethod">全銀簡単接続実行APIメソッド</param>
		/// <exception cref="FatalApplicationException">致命的な例外</exception>
		public static void Exec(object referent, ApplicationExceptionList exList, ClientApiMethod clientApiMethod)
		{
			try
			{
				BaseApplicationException baseApplicationException = null;
				if (exList != null && 0 < exList.Count)
				{
					// Every entry is logged, but only exList.Current is handled; with a null or
					// empty list, a null exception is passed to the handler.
					foreach (BaseApplicationException bAEx in exList)
					{
						//例外ログを出力する
						LoggingService.ErrorLog(bAEx);
					}
					baseApplicationException = exList.Current;
				}
				//全銀簡単接続実行APIメソッド名を取得する
				string methodName = Enum.GetName(typeof(ClientApiMethod), clientApiMethod);

				//例外ハンドリング
				HandleException(referent, baseApplicationException, methodName);
			}
			catch (FatalApplicationException fAEx)
			{
				throw fAEx;
			}
			catch (Exception ex)
			{
				throw new FatalApplicationException(ex);

			}
		}


		/// <summary>
		/// 例外ハンドリングを行う。
		/// </summary>
		/// <param name="referent">プロパティまたは通信制御ブロック</param>
		/// <param name="exception">基本業務例外</param>
		/// <param name="methodName">全銀簡単接続処理メソッド名</param>
		private static void HandleException(object referent, BaseApplicationException exception, string methodName)
		{
			//例外ハンドラの生成
			BaseExHandler exHandler = ExHandlerFactory.Create(referent);

			//例外ハンドリング
			exHandler.HandleException(referent, exception, methodName);
		}
	}
}
