/*
 * Selects encrypt (1) or decrypt (2); zero, the default value, is neither.
 */
namespace Garvavan.Evvero.EBConnect.FileIO
{
	internal enum CryptMethod
	{
		Encrypt = 1,
		Decrypt = 2
	}
}
