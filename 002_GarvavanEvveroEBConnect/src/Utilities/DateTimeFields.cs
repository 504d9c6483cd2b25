/*
 * Flags naming date and time fields, one bit each from Year (1) to Millisecond (64), so any subset
 * combines with bitwise OR.
 */
using System;

namespace Garvavan.Evvero.EBConnect.Utilities
{
	[Flags]
	internal enum DateTimeFields
	{
		Year                     = 0x1,
		Month                    = 0x2,
		Day                      = 0x4,
		Hour                     = 0x8,
		Minute                   = 0x10,
		Second                   = 0x20,
		Millisecond              = 0x40,
	}
	//---
}
