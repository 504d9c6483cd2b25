/*
 * Numbers twenty client API operations from 1 to 20 and declares an interface that runs one
 * synchronously through Exec with variable parameters, or asynchronously through ExecAsync with
 * cancellation and an AsyncCallback property.
 */
using System;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
	/// <summary>
	/// No member is 0, so default(ClientApiMethod) names no operation.
	/// </summary>
	internal enum ClientApiMethod
	{
		Execute                = 1,
		Cancel                 = 2,
		Confirm                = 3,
		Claim                  = 4,
		CheckPointClear        = 5,
		GetServiceList         = 6,
		GetInputItemList       = 7,
		GetAccessPointInfo     = 8,
		GetMenuInfo            = 9,
		GetCheckPointList      = 10,
		ExecuteZ               = 11,
		CheckPointZ            = 12,
		ManageURI              = 13,
		ManageClientCert       = 14,
		GetClientCert          = 15,
		GetBankList            = 16,
		GetResultZ             = 17,
		ConfirmZ               = 18,
		ActivateToken          = 19,
		ShareToken             = 20,
	}
	//---

	internal interface IClientApi
	{
		AsyncCallback ExecAsyncCallback { get; set; }
		Boolean CanExecAsync { get; }

		//---

		Object Exec(params Object[] methodParameters);

		void ExecAsync();

		void CancelExecAsync();

		//---
	}
	//---
}
