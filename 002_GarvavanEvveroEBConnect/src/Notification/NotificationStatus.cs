/*
 * Numbers notification states 0 to 4, with Ready as the zero default.
 */
namespace Garvavan.Evvero.EBConnect.Notification
{
	internal enum NotificationStatus
	{
		Ready          = 0,
		Notifying      = 1,
		NormalEnd      = 2,
		AbnormalEnd    = 3,
		CancellerEnd   = 4,
	}
	//---
}
