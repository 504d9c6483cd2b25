/*
 * Extends IFileInfo with output format settings; all are Int16 codes rather than bools, except the
 * ItemEditPattern.
 */
using System;

namespace Garvavan.Evvero.EBConnect.FileIO.Info.Anser
{
	internal interface IAnserFormattableFileInfo : IFileInfo
	{
		Int16 Delimiter { get; set; }

		//---

		Int16 DoubleQuotRequired { get; set; }
		Int16 ItemNameRequired { get; set; }
		Int16 ItemAttributeRequired { get; set; }
		Int16 ItemLengthRequired { get; set; }
		ItemEditPattern ItemEditPattern { get; set; }

		//---
	}
}
