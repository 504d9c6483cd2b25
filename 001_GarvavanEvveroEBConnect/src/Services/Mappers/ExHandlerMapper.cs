using System.Collections;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle.Handlers;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.Services.Mappers
{
	/// <summary>
	/// ExHandlerServiceのマッピングを提供します。
	/// </summary>
	internal class ExHandlerMapper : Hashtable {
	
		/// <summary>
		/// インスタンスを初期化します。
		/// </summary>
		public ExHandlerMapper() {
			// The key is the full name of the type of the object that the exception is handled for
			// (ExHandlerFactory looks up the referent's type) and the value is the full name of the
			// handler type.
			base.Add(typeof(Garvavan.Evvero.EBConnect.Common.Properties).FullName,typeof(PropertiesExHandler).FullName);
		}
	}
}
