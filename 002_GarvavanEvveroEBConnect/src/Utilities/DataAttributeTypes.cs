/*
 * Flags for character classes; AlphabetOrNumber (3) and Uri (7) are unions of the single bits.
 */
using System;

namespace Garvavan.Evvero.EBConnect.Utilities
{
	[Flags]
	internal enum DataAttributeTypes
	{
		Number             = 0x1,
		Alphabet           = 0x2,
		UriMark            = 0x4,
		AlphabetOrNumber   = 0x3,
		Uri                = 0x7,
	}
	//---
}
