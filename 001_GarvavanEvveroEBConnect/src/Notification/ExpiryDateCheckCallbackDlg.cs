/*
 * Defines the callback that receives an expiry-check status and a list of next output timings.
 */
namespace Garvavan.Evvero.EBConnect.Notification
{
    internal delegate void ExpiryDateCheckCallbackDlg(NotificationStatus result, short[] nextOutputTimingList);
}
