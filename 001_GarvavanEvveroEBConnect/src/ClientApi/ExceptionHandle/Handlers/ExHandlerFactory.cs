/*
 * Chooses an exception handler for an object by looking up the full name of its runtime type in
 * the ExHandler mapping. The resulting type name is resolved with Type.GetType and created through
 * its parameterless constructor. A null referent, or any lookup, resolution or creation failure,
 * becomes a FatalApplicationException.
 */
using System;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle.Handlers
{
	/// <summary>
	/// 対象のインスタンスに応じた例外ハンドラを生成する
	/// </summary>
	internal static class ExHandlerFactory
	{
		public static BaseExHandler Create(object referent)
		{
			BaseExHandler handler = null;
			try {
				if (referent == null) {
					throw new ArgumentNullException();
				}
				Type referentType = referent.GetType();
				string handlerTypeName = MappingService.GetProperty(MappingCategory.ExHandler, referentType.FullName);
				Type handlerType = Type.GetType(handlerTypeName);
				handler = (BaseExHandler)Activator.CreateInstance(handlerType);
			} catch (MappingServiceException e) {
				throw new FatalApplicationException(e);
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			}
			return handler;
		}
	}
}
