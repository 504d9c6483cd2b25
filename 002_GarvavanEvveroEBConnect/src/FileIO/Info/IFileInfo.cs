/*
 * Describes a file by type and path strings plus an Int16 mode, all settable.
 */
using System;

namespace Garvavan.Evvero.EBConnect.FileIO.Info
{
	internal interface IFileInfo
	{
		String FileType { get; set; }
		String FilePath { get; set; }

		//---

		Int16 FileMode { get; set; }

	}
}
