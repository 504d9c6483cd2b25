/*
 * Declares a parameterless void callback type for activation notifications.
 */
namespace Garvavan.Evvero.EBConnect.Common
{
	internal delegate void ActivationCallbackDlg();
}
