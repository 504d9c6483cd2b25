/*
 * Builds the exception handler for a referent by looking up the full name of the referent's type
 * in the ExHandler mapping, resolving the mapped string with Type.GetType and creating an instance
 * through the parameterless constructor. A null referent, a name Type.GetType cannot resolve, or a
 * type that cannot be created or cast to BaseExHandler each surface as a FatalApplicationException
 * that wraps the original error.
 */
using System;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle.Handlers
{
	/// <summary>
	/// 全銀簡単接続処理例外ハンドラフィクトリークラス。
	/// <br />
	/// 例外のハンドリング対象オブジェクトから
	/// 例外ハンドラを生成する。
	/// </summary>
	internal static class ExHandlerFactory
	{
		/// <summary>
		/// 対象のオブジェクトから例外ハンドラを生成。
		/// <br />
		/// ハンドリング対象オブジェクト 
		/// = プロパティオブジェクトまたは通信制御ブロックオブジェクト
		/// </summary>
		/// <param name="referent">参照</param>
		/// <returns>例外ハンドラ</returns>
		public static BaseExHandler Create(object referent)
		{
			BaseExHandler exHandler = null;
			try
			{
				// A null referent is turned into ArgumentNullException here, so it is wrapped like
				// any other failure.
				if (referent == null)
				{
					throw new ArgumentNullException();
				}

				Type referentType = referent.GetType();

				//処理対象オブジェクトの型から
				//対応する例外ハンドラの型を取得する。
				string exHandlerName = MappingService.GetProperty(MappingCategory.ExHandler, referentType.FullName);
				Type exHandlerType = Type.GetType(exHandlerName);
				exHandler = (BaseExHandler)Activator.CreateInstance(exHandlerType);
			}
			catch (MappingServiceException e)
			{
				//ラッピングしてスローする
				throw new FatalApplicationException(e);
			}
			catch (Exception e)
			{
				//ラッピングしてスローする
				throw new FatalApplicationException(e);
			}

			//戻り値
			return exHandler;
		}
	}
}
