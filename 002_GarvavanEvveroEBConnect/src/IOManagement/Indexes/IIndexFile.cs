/*
 * Declares index file setup, lookup of IndexData from a given IndexData, and saving.
 */
namespace Garvavan.Evvero.EBConnect.IOManagement.Indexes
{
	internal interface IIndexFile
	{
		void Initialize();

		//---

		IndexData GetIndexData(IndexData indexData);

		//---

		void SaveToFile(IndexData indexData);

		//---
	}
}
