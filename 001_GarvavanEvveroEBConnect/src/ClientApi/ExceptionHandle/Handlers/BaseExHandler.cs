/*
 * Base for handlers that turn an application exception into a result code and message through
 * mapping lookups. GetHandleExMethod chooses whether the exception's own codes or those of its
 * cause are used. GetResultCode searches the ExResultCd mapping with keys built by KeyGenerator
 * and falls back to "14000999" when nothing matches. GetResultMessage then searches ExResultMsg
 * using the chosen code and the method name. Subclasses decide where the Results are written.
 */
using System;
using System.Collections;
using System.Text;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle.Handlers
{
	/// <summary>
	/// 例外ハンドラの基底クラス
	/// </summary>
	internal abstract class BaseExHandler
	{
		protected string defaultErrorCode;

		public abstract void HandleException(object referent, BaseApplicationException exception, string methodName);

		public BaseExHandler()
		{
			defaultErrorCode = "14000999";
		}

		protected HandleExDlg GetHandleExMethod(BaseApplicationException exception)
		{
			HandleExDlg handleMethod = null;
			if (exception.IsCausedByCauseEx) {
				handleMethod = new HandleExDlg(HandleExInnerException);
			} else {
				handleMethod = new HandleExDlg(HandleExDefault);
			}
			return handleMethod;
		}

		protected virtual Results HandleExDefault(BaseApplicationException exception, string methodName)
		{
			Results results = null;
			try {
				string resultCd = GetResultCode(exception.ExceptionCd, methodName, exception.ReasonCd, exception.DetailCd);
				if (resultCd == null) {
					resultCd = defaultErrorCode;
				}
				string resultMsg = GetResultMessage(resultCd, methodName);
				results = new Results(resultCd, resultMsg);
			} catch (MappingServiceException e) {
				throw e;
			}
			return results;
		}

		protected virtual Results HandleExInnerException(BaseApplicationException exception, string methodName)
		{
			Results results = null;
			try {
				string resultCd = null;
				// When the cause is not a BaseApplicationException, no lookup is made and the
				// default code is used.
				BaseApplicationException causeException = exception.CauseException as BaseApplicationException;
				if (causeException != null) {
					resultCd = GetResultCode(causeException.ExceptionCd, methodName, causeException.ReasonCd, causeException.DetailCd);
				}
				if (resultCd == null) {
					resultCd = defaultErrorCode;
				}
				string resultMsg = GetResultMessage(resultCd, methodName);
				results = new Results(resultCd, resultMsg);
			} catch (MappingServiceException e) {
				throw e;
			}
			return results;
		}

		protected string GetResultCode(string exceptionCd, string methodName, string reasonCd, string detailCd)
		{
			string resultCd = null;
			try {
				KeyGenerator keyGenerator = new KeyGenerator(exceptionCd, methodName, reasonCd, detailCd);
				string key = keyGenerator.GenerateKey();
				// Tries the most specific key first, then each shorter key from GenerateNextKey,
				// and stops at the first hit or when keys run out; null means no key matched.
				while (true) {
					if (MappingService.ContainsPropertyKey(MappingCategory.ExResultCd, key)) {
						resultCd = MappingService.GetProperty(MappingCategory.ExResultCd, key);
					}
					key = keyGenerator.GenerateNextKey();
					if (resultCd != null || key == null) {
						break;
					}
				}
			} catch (MappingServiceException e) {
				throw e;
			}
			return resultCd;
		}

		protected string GetResultMessage(string resultCd, string methodName)
		{
			string resultMsg = null;
			try {
				// Keys here combine the result code with the method name only, for example
				// "14000999_ActivateToken" and then "14000999"; the message stays null if neither
				// key exists.
				KeyGenerator keyGenerator = new KeyGenerator(resultCd, methodName);
				string key = keyGenerator.GenerateKey();
				while (true) {
					if (MappingService.ContainsPropertyKey(MappingCategory.ExResultMsg, key)) {
						resultMsg = MappingService.GetProperty(MappingCategory.ExResultMsg, key);
					}
					key = keyGenerator.GenerateNextKey();
					if (resultMsg != null || key == null) {
						break;
					}
				}
			} catch (MappingServiceException e) {
				throw e;
			}
			return resultMsg;
		}

		/// <summary>
		/// マッピングキーの生成
		/// </summary>
		private class KeyGenerator
		{
			private const string KEY_DELIMITER = "_";

			private Hashtable keyComboList;
			private string primaryKey;
			private KeyComboFlags currentKeyCombo;
			private KeyComboFlags originalKeyCombo;

			public KeyGenerator(string primaryKey, string methodName, string reasonCd, string detailCd)
			{
				this.primaryKey = primaryKey;
				keyComboList = new Hashtable();
				keyComboList.Add(KeyComboFlags.MethodName, methodName);
				keyComboList.Add(KeyComboFlags.ReasonCd, reasonCd);
				keyComboList.Add(KeyComboFlags.DetailCd, detailCd);
				// The combo holds one bit for each non-empty value; null or empty values never
				// enter any key.
				currentKeyCombo = CreateKeyCombo();
				originalKeyCombo = currentKeyCombo;
			}

			public KeyGenerator(string primaryKey, string methodName)
			{
				this.primaryKey = primaryKey;
				keyComboList = new Hashtable();
				keyComboList.Add(KeyComboFlags.MethodName, methodName);
				currentKeyCombo = CreateKeyCombo();
				originalKeyCombo = currentKeyCombo;
			}

			public string GenerateKey()
			{
				return GenerateKey(currentKeyCombo);
			}

			/// <summary>
			/// Decrements the combo and masks it with the original, giving the next lower subset of
			/// the original bits. With all three values present (7) the walk is 6, 5, 4, 3, 2, 1,
			/// 0. With method and detail only (5) it is 4, 1, 0, where 0 yields the primary key
			/// alone. Once the combo reaches 0, the method returns null.
			/// </summary>
			public string GenerateNextKey()
			{
				string key = null;
				if (0 < (int)currentKeyCombo) {
					currentKeyCombo = originalKeyCombo & --currentKeyCombo;
					key = GenerateKey(currentKeyCombo);
				}
				return key;
			}

			private KeyComboFlags CreateKeyCombo()
			{
				KeyComboFlags keyCombo = KeyComboFlags.None;
				string value;
				foreach (KeyComboFlags flag in keyComboList.Keys) {
					value = (string)keyComboList[flag];
					if (value != null && !string.Empty.Equals(value)) {
						keyCombo |= flag;
					}
				}
				return keyCombo;
			}

			private string GenerateKey(KeyComboFlags keyCombo)
			{
				StringBuilder key = new StringBuilder();
				key.Append(primaryKey);
				// Segments follow the Hashtable's key enumeration order, not the flag values.
				foreach (KeyComboFlags flag in keyComboList.Keys) {
					if ((keyCombo & flag) == flag) {
						key.Append(KEY_DELIMITER);
						key.Append(keyComboList[flag]);
					}
				}
				return key.ToString();
			}

			/// <summary>
			/// MethodName has the highest bit, so the descending walk tries every key that includes
			/// the method name before any key that omits it.
			/// </summary>
			[Flags]
			private enum KeyComboFlags : int
			{
				MethodName = 4,
				ReasonCd = 2,
				DetailCd = 1,
				None = 0,
			}
		}

		/// <summary>
		/// 処理結果
		/// </summary>
		protected class Results
		{
			private string resultCd;
			private string resultMsg;

			public Results(string resultCd, string resultMsg)
			{
				this.resultCd = resultCd;
				this.resultMsg = resultMsg;
			}

			public string ResultCd
			{
				get {
					return resultCd;
				}
			}

			public string ResultMsg
			{
				get {
					return resultMsg;
				}
			}
		}

		protected delegate Results HandleExDlg(BaseApplicationException exception, string methodName);
	}
}
