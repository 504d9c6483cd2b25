/*
 * Holds the logic shared by the handlers that write an exception's outcome onto a referent. A
 * subclass's HandleException calls GetHandleExMethod to choose HandleExDefault or
 * HandleExInnerException. Both look up a result code in the ExResultCd mapping and then a message
 * in the ExResultMsg mapping. Each lookup goes through KeyGenerator, which starts from the most
 * specific key and drops optional parts until a mapping is found or the bare primary key has been
 * tried. An unmapped code falls back to defaultErrorCode (RC_FATAL), and an unmapped message stays
 * null.
 */
using System;
using System.Text;
using System.Collections;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle.Handlers
{
	/// <summary>
	/// 全銀簡単接続処理例外ハンドラ基底クラス.
	/// <br />
	/// 全銀簡単接続の全APIの例外ハンドラの共通メソッドを持つ。
	/// </summary>
	internal abstract class BaseExHandler
	{
		/// <value>デフォルトエラーコード</value>
		protected string defaultErrorCode;

		/// <summary>
		/// コンストラクタ．
		/// </summary>
		public BaseExHandler()
		{
			//デフォルトエラーコードを設定する
			this.defaultErrorCode = Properties.RC_FATAL;
		}

		/// <summary>
		/// 全銀簡単接続処理メソッドからの例外のハンドリングを行う。
		/// </summary>
		/// <param name="referent">プロパティオブジェクトまたは通信制御ブロック</param>
		/// <param name="exception">例外</param>
		/// <param name="methodName">全銀簡単接続処理メソッド名</param>
		public abstract void HandleException(object referent, BaseApplicationException exception,
		  string methodName);

		/// <summary>
		/// 例外ハンドラのメソッドを取得する。
		/// </summary>
		/// <param name="exception">基本業務例外</param>
		/// <returns>例外ハンドラのメソッド</returns>
		protected HandleExDlg GetHandleExMethod(BaseApplicationException exception)
		{
			HandleExDlg handleExDlg = null;
			// IsCausedByCauseEx selects the lookup based on the wrapped cause; otherwise the
			// exception's own codes are used.
			if (exception.IsCausedByCauseEx)
			{
				//原因例外格納の場合は、原因例外を取得処理を行う
				handleExDlg = HandleExInnerException;
			}
			else
			{
				//デフォルトの場合
				handleExDlg = HandleExDefault;
			}
			return handleExDlg;
		}

		/// <summary>
		/// デフォルトメソッドのデリゲート。
		/// </summary>
		/// <param name="exception">基本業務例外</param>
		/// <param name="methodName">全銀簡単接続処理メソッド名</param>
		/// <returns>例外ハンドラ結果</returns>
		protected virtual Results HandleExDefault(BaseApplicationException exception, string methodName)
		{
			Results results = null;
			try
			{
				//Exception.ExceptionCd, MethodName, Exception.ReasonCd, Exception.DetailCdから、
				//Exception.ExceptionCd, MethodName, Exception.ReasonCd, [null], Exception.DetailCd
				//Exception.ExceptionCd, MethodName, [null],	Exception.DetailCd
				//Exception.ExceptionCd, MethodName, Exception.ReasonCd,	[null]
				//Exception.ExceptionCd,	MethodName, [null]							 を対象に結果コードの取得を行う。

				//結果コードの取得
				string resultCd = GetResultCode(exception.ExceptionCd, methodName, exception.ReasonCd, exception.DetailCd);

				//ハンドリング対象キーのマッピングプロパティ無し
				if (resultCd == null)
				{
					// An unmapped exception falls back to defaultErrorCode, and its message is
					// then looked up like that of any other code.
					resultCd = this.defaultErrorCode;
				}

				//結果メッセージの取得
				string resultMsg = GetResultMessage(resultCd, methodName);

				results = new Results(resultCd, resultMsg);
			}
			catch (MappingServiceException e)
			{
				// スローする
				throw e;
			}

			return results;
		}

		/// <summary>
		/// 原因例外格納時のメソッドのデリゲート。
		/// </summary>
		/// <param name="exception">基本業務例外</param>
		/// <param name="methodName">全銀簡単接続処理メソッド名</param>
		/// <returns>例外ハンドラ結果</returns>
		protected virtual Results HandleExInnerException(BaseApplicationException exception, string methodName)
		{
			Results results = null;
			try
			{
				//原因例外の例外コード、理由コード、詳細コードと
				//メソッド名の組み合わせを対象にマッピングプロパティから結果コードと結果メッセージの取得を行う。

				string resultCd = null;
				// The cause's exception, reason and detail codes are combined with this call's
				// method name; a cause that is not a BaseApplicationException gets no lookup and
				// ends with defaultErrorCode.
				BaseApplicationException cBAEx = exception.CauseException as BaseApplicationException;
				if (cBAEx != null)
				{
					resultCd = GetResultCode(cBAEx.ExceptionCd, methodName, cBAEx.ReasonCd, cBAEx.DetailCd);
				}

				//ハンドリング対象キーのマッピングプロパティ無し
				if (resultCd == null)
				{
					resultCd = this.defaultErrorCode;
				}

				string resultMsg = GetResultMessage(resultCd, methodName);

				results = new Results(resultCd, resultMsg);
			}
			catch (MappingServiceException e)
			{
				// スローする
				throw e;
			}

			return results;
		}

		/// <summary>
		/// 結果コードを取得する。
		/// <br></br>
		/// ハンドリング処理対象のマッピングプロパティが無ければnullを返却
		/// </summary>
		/// <param name="exceptionCd">例外コード</param>
		/// <param name="methodName">全銀簡単接続処理メソッド名</param>
		/// <param name="reasonCd">理由コード</param>
		/// <param name="detailCd">詳細コード</param>
		/// <returns>結果コード</returns>
		protected string GetResultCode(string exceptionCd, string methodName, string reasonCd, string detailCd)
		{
			string resultCd = null;

			try
			{
				//結果コードの取得に使われるキーの生成機
				KeyGenerator keyGenerator = new KeyGenerator(exceptionCd, methodName, reasonCd, detailCd);

				//生成される結果コードの取得キー
				string key = keyGenerator.GenerateKey();
				// Keys are tried from most to least specific, and the loop stops at the first
				// mapped key or when GenerateNextKey returns null after the bare exception code.
				do
				{
					if (MappingService.ContainsPropertyKey(MappingCategory.ExResultCd, key))
					{
						resultCd = MappingService.GetProperty(MappingCategory.ExResultCd, key);
					}
					key = keyGenerator.GenerateNextKey();
				} while (resultCd == null && key != null);
			}
			catch (MappingServiceException e)
			{
				// スローする
				throw e;
			}

			return resultCd;
		}

		/// <summary>
		/// 結果メッセージを取得する。
		/// <br></br>
		/// ハンドリング処理対象のマッピングプロパティが無ければnullを返却
		/// </summary>
		/// <param name="resultCd">結果コード</param>
		/// <param name="methodName">全銀簡単接続処理メソッド名</param>
		/// <returns>結果メッセージ</returns>
		protected string GetResultMessage(string resultCd, string methodName)
		{
			string resultMsg = null;

			try
			{
				//結果メッセージの取得に使われるキーの生成機
				KeyGenerator keyGenerator = new KeyGenerator(resultCd, methodName);

				//生成される結果メッセージの取得キー
				string key = keyGenerator.GenerateKey();
				// Message keys use only the result code and method name: with methodName ConfirmZ,
				// <code>_ConfirmZ is tried first and then the bare code.
				do
				{
					if (MappingService.ContainsPropertyKey(MappingCategory.ExResultMsg, key))
					{
						resultMsg = MappingService.GetProperty(MappingCategory.ExResultMsg, key);
					}
					key = keyGenerator.GenerateNextKey();
				} while (resultMsg == null && key != null);
			}
			catch (MappingServiceException e)
			{
				// スローする
				throw e;
			}

			return resultMsg;
		}

		/// <summary>
		/// 例外ハンドラの結果操作モードデリゲート
		/// </summary>
		/// <param name="exception">基本業務例外</param>
		/// <param name="methodName">全銀簡単接続処理メソッド名</param>
		/// <returns>例外ハンドラ結果</returns>
		protected delegate Results HandleExDlg(BaseApplicationException exception,
		  string methodName);

		/// <summary>
		/// キー生成クラス
		/// </summary>
		private class KeyGenerator
		{
			/// <value>キーに使われる区切り文字定数</value>
			private const string KEY_DELIMITER = "_";

			/// <value>キーの組み合わせ</value>
			private Hashtable keyComboList;

			/// <value>主キー</value>
			private string primaryKey;

			/// <value>現在の組み合わせフラグ</value>
			private KeyComboFlags currentKeyCombo;

			/// <value>オリジナルの組み合わせフラグ</value>
			private KeyComboFlags originalKeyCombo;

			/// <summary>
			/// コンストラクタ．
			/// </summary>
			/// <param name="primaryKey">主キー</param>
			/// <param name="methodName">全銀簡単接続処理メソッド名</param>
			/// <param name="reasonCd">理由コード</param>
			/// <param name="detailCd">詳細コード</param>
			public KeyGenerator(string primaryKey, string methodName, string reasonCd, string detailCd)
			{
				// The primary key always begins every key. Each optional part is stored under its
				// flag, and only non-null, non-empty parts enter the starting combination.
				this.primaryKey = primaryKey;

				//キーの組み合わせの生成
				this.keyComboList = new Hashtable();
				this.keyComboList.Add(KeyComboFlags.MethodName, methodName);
				this.keyComboList.Add(KeyComboFlags.ReasonCd, reasonCd);
				this.keyComboList.Add(KeyComboFlags.DetailCd, detailCd);

				// originalKeyCombo keeps the parts that exist, so GenerateNextKey never brings
				// back a part that was null or empty.
				this.currentKeyCombo = CreateKeyCombo();
				this.originalKeyCombo = this.currentKeyCombo;
			}

			/// <summary>
			/// コンストラクタ．
			/// </summary>
			/// <param name="primaryKey">主キー</param>
			/// <param name="methodName">全銀簡単接続処理メソッド名</param>
			public KeyGenerator(string primaryKey, string methodName)
			{
				this.primaryKey = primaryKey;

				//キーの組み合わせの生成
				this.keyComboList = new Hashtable();
				this.keyComboList.Add(KeyComboFlags.MethodName, methodName);

				this.currentKeyCombo = CreateKeyCombo();
				this.originalKeyCombo = this.currentKeyCombo;
			}

			/// <summary>
			/// 検索条件に使われるキーを生成する。
			/// </summary>
			/// <returns></returns>
			public string GenerateKey()
			{
				return GenerateKey(this.currentKeyCombo);
			}

			/// <summary>
			/// 次の条件に使われるキーを生成する。
			/// </summary>
			/// <returns>null 次の条件が無い場合</returns>
			public string GenerateNextKey()
			{
				// Each step subtracts one and masks with the original combination, which walks
				// every subset of the present parts in falling order. With all three parts (7),
				// keys are built for 7, 6, 5, 4, 3, 2, 1 and finally 0, the primary key alone;
				// with a null reason code (5, method and detail), the order is 5, 4, 1, 0. At 0,
				// null is returned.
				string nextKey = null;

				//0以上の場合に次の検索条件が存在
				if (this.currentKeyCombo > 0)
				{
					//次の検索条件の生成
					this.currentKeyCombo = originalKeyCombo & --this.currentKeyCombo;

					//次の検索条件のキー取得
					nextKey = GenerateKey(this.currentKeyCombo);
				}
				return nextKey;
			}

			/// <summary>
			/// キーの組み合わせフラグの生成
			/// </summary>
			/// <returns>キーの組み合わせフラグ</returns>
			private KeyComboFlags CreateKeyCombo()
			{
				KeyComboFlags keyComboFlgs = KeyComboFlags.None;
				foreach (KeyComboFlags keyFlag in this.keyComboList.Keys)
				{
					//キーの組み合わせの要素があれば組み合わせフラグを立てる
					string keyComboString = (string)this.keyComboList[keyFlag];
					// For example, a null reason code with method and detail present gives
					// MethodName | DetailCd, which is 5.
					if (keyComboString != null && !string.Empty.Equals(keyComboString))
					{
						keyComboFlgs |= keyFlag;
					}
				}

				return keyComboFlgs;
			}

			/// <summary>
			/// キーを生成する。
			/// </summary>
			/// <param name="keyCombo">キーの組み合わせフラグ</param>
			/// <returns></returns>
			private string GenerateKey(KeyComboFlags keyCombo)
			{
				StringBuilder keyString = new StringBuilder();
				// Parts follow the primary key, each preceded by an underscore, in Hashtable
				// enumeration order, which is not necessarily flag order.
				keyString.Append(this.primaryKey);

				//キーの組み合わせに沿ったキー生成
				foreach (KeyComboFlags keyFlag in this.keyComboList.Keys)
				{
					// A part is included only when its flag is set in keyCombo; with combination
					// 4, only the method name follows the primary key.
					if ((keyCombo & keyFlag) == keyFlag)
					{
						keyString.Append(KEY_DELIMITER);
						keyString.Append(this.keyComboList[keyFlag]);
					}
				}
				return keyString.ToString();
			}

			/// <summary>
			/// 全銀簡単接続処理メソッドの例外ハンドラで結果コードを
			/// マッピングプロパティから取得する際に使われる組み合わせフラグ
			/// </summary>
			[Flags]
			private enum KeyComboFlags
			{
				/// <value>組み合わせが無い場合</value>
				None = 0x00,

				/// <value>詳細コード</value>
				DetailCd = 0x01,

				/// <value>理由コード</value>
				ReasonCd = 0x02,

				/// <value>メソッド名</value>
				MethodName = 0x04,
			}
		}

		/// <summary>
		/// 例外ハンドラの結果
		/// </summary>
		protected class Results
		{
			/// <value>結果コード</value>
			private string resultCd;

			/// <value>結果メッセージ</value>
			private string resultMsg;

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="resultCd">結果コード</param>
			/// <param name="resultMsg">結果メッセージ</param>
			public Results(string resultCd, string resultMsg)
			{
				this.resultCd = resultCd;
				this.resultMsg = resultMsg;
			}

			/// <value>結果コード</value>
			public string ResultCd
			{
				get
				{
					return this.resultCd;
				}
			}

			/// <value>結果メッセージ</value>
			public string ResultMsg
			{
				get
				{
					return this.resultMsg;
				}
			}
		}
	}
}
