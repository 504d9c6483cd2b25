/*
 * Callback type receiving a NotificationStatus and a short array of next output timings.
 */
namespace Garvavan.Evvero.EBConnect.Notification
{
	internal delegate void ExpiryDateCheckCallbackDlg(NotificationStatus result, short[] nextOutputTimingList);
}
