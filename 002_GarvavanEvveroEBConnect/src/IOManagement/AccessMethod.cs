/*
 * Numbers access routes 0 and 1, and access types 11 and 21 to 23.
 */
namespace Garvavan.Evvero.EBConnect.IOManagement
{
	internal enum AccessMethod
	{
		Internet = 0,
		IpVpn    = 1
	}
	//---

	internal enum AccessType
	{
		EBCenter      = 11,
		CACenterNew   = 21,
		CACenterUpdate = 22,
		CACenterToken = 23
	}
	//---
}
