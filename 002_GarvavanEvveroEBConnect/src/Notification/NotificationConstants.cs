/*
 * Holds a Japanese notice text and its title about connecting to the connection test environment.
 */
using System;

namespace Garvavan.Evvero.EBConnect.Notification
{
	internal static class NotificationConstants
	{
		/// <summary>
		/// Private; joins the message lines with Windows CRLF breaks, and the joined result is
		/// still a constant.
		/// </summary>
		private const String DELIMITER = "\r\n";

		//---

		public const String TEST_MODE_MESSAGE = "ご注意ください。" + DELIMITER + "環境設定ファイルにより、接続試験環境への接続先設定が行われました。" + DELIMITER
							+ "センタ取引業務は接続試験環境で行われるため、実際の業務は行われません。";
		public const String TEST_MODE_TITLE   = "接続環境について";

		//---
	}
}
