/*
 * Numbers cancellation states 0 to 2, with NotCanceled as the zero default.
 */
namespace Garvavan.Evvero.EBConnect.Notification
{
	internal enum NotificationCancelStatus
	{
		NotCanceled   =  0,
		Canceling       =  1,
		Canceled =  2
	}
	//---
}
