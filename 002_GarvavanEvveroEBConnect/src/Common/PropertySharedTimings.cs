/*
 * Declares flag enums: OnlineFlags uses single bits from 1 to 256, and SyncAsync (3) combines Sync
 * and Async.
 */
using System;

namespace Garvavan.Evvero.EBConnect.Common
{
	[Flags]
	internal enum OnlineFlags
	{
		Online1 = 1,
		Online2 = 2,
		Online3 = 4,
		Online4 = 8,

		Online8 = 128,
		Online9 = 256,

	}
	//---

	[Flags]
	internal enum PropertySharedTimings
	{
		Initial   = 0x00,
		Sync      = 0x01,
		Async     = 0x02,
		SyncAsync = 0x03
	}
}
