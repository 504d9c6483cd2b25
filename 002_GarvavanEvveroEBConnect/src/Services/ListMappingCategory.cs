/*
 * Defines a single list mapping category, value 100, the same int value as MappingCategory.BizId.
 */
namespace Garvavan.Evvero.EBConnect.Services
{
	internal enum ListMappingCategory : int
	{
		ResponseTelegram = 100,
	}
}
