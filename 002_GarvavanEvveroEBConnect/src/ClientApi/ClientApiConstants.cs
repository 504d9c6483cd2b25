/*
 * Holds the client API's constants: a key delimiter, a received-record count, return and process
 * codes, and five fixed file names.
 */
using System;

namespace Garvavan.Evvero.EBConnect.ClientApi
{
	internal static class ClientApiConstants
	{
		public const string RESULT_CD_MSG_KEY_DELIMITER = "_";

		//---

		public const Int32 RECEIVED_RECORD_ONE = 1;

		//---

		public const Int32 RETURN_CODE_RECEIVED    = 0;
		/// <summary>
		/// Return codes 0 to 3 overlap process codes 0 and 1, so a bare integer does not say which
		/// set it came from.
		/// </summary>
		public const Int32 RETURN_CODE_PROCESSING  = 1;
		public const Int32 RETURN_CODE_SUCCESS_ERR_END = 2;
		public const Int32 RETURN_CODE_FUNC_ID_FAULT = 3;

		public const Int32 PROCESS_CODE_START_REQUEST = 0;
		public const Int32 PROCESS_CODE_STATUS_CHECK  = 1;

		//---

		public const string FILE_NAME_CONFIG  = "CONFIG.BIZ";
		public const string FILE_NAME_ORDER   = "ORDER.BIZ";
		public const string FILE_NAME_STATUS  = "STATUS.BIZ";
		public const string FILE_NAME_CSTATUS = "CSTATUS.BIZ";
		public const string FILE_NAME_RSTATUS = "RSTATUS.BIZ";

		//---
	}
}
