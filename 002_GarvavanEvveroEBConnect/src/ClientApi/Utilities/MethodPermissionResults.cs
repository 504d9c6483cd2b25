/*
 * Enumerates permission outcomes for a method call, with Accept as zero and Unknown as -1.
 */
using System;

namespace Garvavan.Evvero.EBConnect.ClientApi.Utilities
{
	[Flags]
	internal enum MethodPermissionResults
	{
		Unknown       = -1,
		Accept        = 0x00,
		ProcessingOther = 0x01,
		Illegal       = 0x02,
		ProcessingSelf  = 0x03,
	}
	//---
}
