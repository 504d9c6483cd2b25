/*
 * Numbers word-use types 11 to 15, and business types where None is -1, so the zero default is
 * Request.
 */
namespace Garvavan.Evvero.EBConnect.Utilities
{
	internal enum UseWordType
	{
		Password               = 11,
		TransferMessage        = 12,
		TransferAccount        = 13,
		TransferAccountK       = 14,
		AccessPointAddress     = 15,
	}

	//---

	internal enum ZenginBizType
	{
		None = -1,
		Request = 0,
		Inquiry = 1,
	}
	//---
}
