/*
 * Declares file and item edit flag sets, each with None as zero, and an item edit pattern set
 * numbered 1 to 3.
 */
using System;

namespace Garvavan.Evvero.EBConnect.FileIO
{
	[Flags]
	internal enum FileEditFlags
	{
		None      = 0,	
		PageBreak = 1,
	}

	//---

	[Flags]
	internal enum ItemEditFlags
	{
		None          = 0,			
		StringEmpty   = 1,
	}

	//---

	[Flags]
	internal enum ItemEditPattern
	{
		None     = 0,
		Pattern1 = 1,
		Pattern2 = 2,
		Pattern3 = 3,
	}
	//---
}
