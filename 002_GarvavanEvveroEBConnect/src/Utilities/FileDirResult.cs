/*
 * Classifies a path check result, with Illegal as -1 and None as the zero default.
 */
namespace Garvavan.Evvero.EBConnect.Utilities
{
	internal enum FileDirResult
	{
		Illegal         = -1,
		None            = 0,
		File            = 1,
		Directory       = 2,
		ParentDirectory = 3,
	}
	//---
}
