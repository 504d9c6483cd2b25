/*
 * Tells setter access from getter access with the values 1 and 2.
 */
namespace Garvavan.Evvero.EBConnect.Common
{
	internal enum AccessorType
	{
		Setter = 0x1,
		Getter = 0x2
	}
}
