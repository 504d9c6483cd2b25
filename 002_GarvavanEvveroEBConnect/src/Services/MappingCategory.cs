/*
 * Numbers mapping categories in two blocks, 0 to 6 and 100 to 102.
 */
namespace Garvavan.Evvero.EBConnect.Services
{
	internal enum MappingCategory : int
	{
		FileLoader     = 0,
		FileSaver      = 1,
		BizCtrler      = 2,
		ExResultCd     = 3,
		ExResultMsg    = 4,
		IndexFileType  = 5,
		ExHandler      = 6,

		//---

		BizId          = 100,
		ServiceCd      = 101,
		ZenginResultCd = 102,
	}
}
