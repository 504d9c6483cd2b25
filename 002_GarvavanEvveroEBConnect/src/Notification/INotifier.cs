/*
 * Lets a caller request cancellation and read the resulting NotificationCancelStatus.
 */
namespace Garvavan.Evvero.EBConnect.Notification
{
	internal interface INotifier
	{
		NotificationCancelStatus NotificationCancelStatus { get; }

		//---

		void CancelNotify();
	}
	//---
}
