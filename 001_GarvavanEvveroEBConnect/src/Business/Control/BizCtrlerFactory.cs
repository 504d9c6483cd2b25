/*
 * Builds the business controller for a service code by looking up a type name in the BizCtrler
 * mapping and instantiating it; any failure becomes FatalApplicationException.
 */
using System;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.Business.Control
{
	internal static class BizCtrlerFactory
	{
		public static IBizCtrler Create(string serviceCode)
		{
			try
			{
				string type = MappingService.GetProperty(MappingCategory.BizCtrler, serviceCode);
				// For an unknown name Type.GetType returns null, and CreateInstance then throws,
				// which the catches wrap.
				Type bizCtrlerType = Type.GetType(type);
				IBizCtrler bizCtrler = (IBizCtrler)Activator.CreateInstance(bizCtrlerType);

				return bizCtrler;
			}
			catch (MappingServiceException baex)
			{
				throw new FatalApplicationException(baex);
			}
			catch (Exception ex)
			{
				throw new FatalApplicationException(ex);
			}
		}
	}
}
