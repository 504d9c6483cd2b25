/*
 * Keeps client API calls apart through named system mutexes that are created but never waited on,
 * so the existence of a name is the lock. The name EBCONNECT_METHOD_PROCESS_0 marks that some API
 * holds permission, and the prefix followed by a method code marks that method. EntryPermission
 * creates both names and keeps the handles in a MutexList until ReleasePermission closes them. The
 * static probes open the names briefly and read the created flag. A name disappears once every
 * handle to it is closed, so the holder's handles must stay open for the whole call.
 */
using System;
using System.Collections;
using System.Threading;
using Garvavan.Evvero.EBConnect.ClientApi.ExceptionHandle;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.ClientApi.Utilities
{
	/// <summary>
	/// クライアントAPIサービス同士の排他制御を行うクラスです。
	/// APIサービス利用中に他のクライアントサービスが呼ばれた時の二重起動を
	/// 防止します。
	/// </summary>
	internal class MethodPermission
	{
		/// <summary>同時起動防止チェック用Mutex名</summary>
		private const string EBCONNECT_METHOD_PROCESS = "EBCONNECT_METHOD_PROCESS_";

		/// <summary>アクセス可能かどうかのフラグを持つMutexのインデックス</summary>
		private const int IDX_PROCESSABLE = 0;

		/// <summary>現在起動中の業務のコード情報を取る時、起動中の業務がないことを示す決め打ち値</summary>
		private const int CURRENT_METHOD_NONE = -1;

		/// <summary>同時起動防止チェック＿フラグをもつmutexが取れなかった時</summary>
		private const int CANNOT_GET_PROCESSABLE_CD = 1;

		/// <summary>同時起動防止チェック＿指定したサービスのmutexが取れなかった時</summary>
		private const int CANNOT_GET_SPECIFIED_CD = 2;

		/// <summary>このクラスのインスタンスを生成したクライアントAPIサービスのコード</summary>
		private ClientApiMethod code;

		/// <summary>このクラスのインスタンスを生成したクライアントサービスが持つ許可証</summary>
		private MutexList permissionMutexes;

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="code">このクラスのインスタンスを生成したクライアントAPIサービスのコード</param>
		public MethodPermission(ClientApiMethod code)
		{
			// 引数をフィールドにセット
			this.code = code;

			// 使用する変数の初期化
			this.permissionMutexes = new MutexList();    // ミューテックスリスト
		}

		#region プロパティ定義
		/// <summary>
		/// 現在実行中のAPIのコードを返すプロパティ
		/// </summary>
		public static ClientApiMethod CurrentMethodCode
		{
			get
			{
				// Returns -1 cast to ClientApiMethod when no API holds the shared name.
				ClientApiMethod method = GetCurrentMethodCode();
				return method;
			}
		}
		#endregion

		#region メソッド定義
		/// <summary>
		/// クライアントAPIサービスの同時起動防止チェックを行う。
		/// 既に許可証が取得されていた場合は、それを上書きするものと
		/// する。
		/// </summary>
		/// <returns>チェック結果</returns>
		public MethodPermissionResults EntryPermission()
		{
			// Variable                                                                       Description
			// -----------------------------------------------------------------------------  -------------------------------------------
			MethodPermissionResults result = MethodPermissionResults.Accept; // チェック結果
			// The method code serves both as the MutexList key and as the name suffix, alongside
			// key 0 for the shared flag.
			int idxCode = (int)this.code;                                   // 指定した定数の値(API番号)
			ApplicationExceptionList exList = new ApplicationExceptionList();
			try
			{
				// まずは独占権がいないかを確認する。
				// いればProcessingOther。いなければこの呼出し分が「自分が独占権を持つ」
				if (this.permissionMutexes[IDX_PROCESSABLE] == null)
				{
					// 排他制御用のMutexを生成する
					// 既に同じ名前のMutexが存在していれば、同一のMutexを参照することに注意
					// http://msdn.microsoft.com/ja-jp/library/system.threading.mutex.aspx
					string eventName = EBCONNECT_METHOD_PROCESS + IDX_PROCESSABLE.ToString();
					bool created;
					// created is false when a handle to the name is already open elsewhere, in
					// this or another process, and that case is reported as ProcessingOther. The
					// new handle is still stored so that the finally block can close it.
					this.permissionMutexes[IDX_PROCESSABLE] = new Mutex(false, eventName, out created);
					if (!created)
					{
						// 既に他で生成されているため、この呼出しはProcessingOther
						result |= MethodPermissionResults.ProcessingOther;
					}
				}
				else
				{
					// 既に許可証を保持している
					result |= MethodPermissionResults.ProcessingOther;
				}

				// さらに自分の呼出し番号の独占権がいないかを確認する。
				// 独占権がいれば同一メソッドが呼び出されているってことだから、
				// Illegal。
				if (this.permissionMutexes[idxCode] == null)
				{
					// 数値コードに対応 定数[EBCONNECT_METHOD_PROCESS]でセクションを作成する。
					string eventName = EBCONNECT_METHOD_PROCESS + idxCode.ToString();
					bool created;
					// The same test is applied to this method's own name; an existing name means
					// the same API is already running and is reported as Illegal.
					this.permissionMutexes[idxCode] = new Mutex(false, eventName, out created);
					if (!created)
					{
						// 同一メソッドが処理中
						result |= MethodPermissionResults.Illegal;
					}
				}
				else
				{
					// 同上
					result |= MethodPermissionResults.Illegal;
				}

				// 同一メソッドのみが処理中の場合はAccept出来ない
				if (result == MethodPermissionResults.Illegal)
				{
					// Only Illegal alone throws, meaning the shared name was free but this
					// method's name was taken. The exception is caught below so the handles are
					// released before it is rethrown.
					throw new IllegalMethodPermissionException();
				}
			}
			catch (IllegalMethodPermissionException legale)
			{
				exList.Add(legale);
			}
			catch (Exception e)
			{
				// Any other failure turns the result into Unknown, which also triggers the release
				// below.
				result = MethodPermissionResults.Unknown;
				exList.Add(e);
			}
			finally
			{
				// 独占権をうまく取れていなかった（Accept以外の）場合は、取得したmutex
				// を外す。
				if (result != MethodPermissionResults.Accept)
				{
					// Any result other than Accept closes both handles, so a refused caller holds
					// nothing afterwards; e.g. another API holding the shared name gives
					// ProcessingOther with no handles kept.
					this.ReleasePermission(idxCode, ref exList);
				}

				// 最後の例外以外はログに出力し、最後の例外をスローする
				if (0 < exList.Count)
				{
					for (int i = 0; i < exList.Count - 1; i++)
					{
						LoggingService.ErrorLog(exList[i]);
					}
					// All but the last exception are logged and the last is thrown, so a refusal
					// with Illegal alone or Unknown never returns a value.
					throw exList.Current;
				}
			}

			// Returns either Accept with both handles kept, or a result containing ProcessingOther
			// with none kept.
			return result;
		}

		/// <summary>
		/// クライアントAPIサービスが排他情報を開放する。
		/// インスタンスを作成した際に取得した番号と0の独占権を開放する。
		/// </summary>
		public void ReleasePermission()
		{
			ApplicationExceptionList exList = new ApplicationExceptionList();
			// Closes the handles for this instance's code and for the shared flag; all failures
			// but the last are logged and the last is thrown.
			this.ReleasePermission((int)this.code, ref exList);
			if (0 < exList.Count)
			{
				for (int i = 0; i < exList.Count - 1; i++)
				{
					LoggingService.ErrorLog(exList[i]);
				}
				throw exList.Current;
			}
		}

		/// <summary>
		/// 自分を除くメソッドが独占権を手に入れているか確認します。
		/// </summary>
		/// <param name="code">独占権を持っているか確認したいメソッドのコード</param>
		/// <returns>チェック結果</returns>
		public static MethodPermissionResults IsProcessingMethod(ClientApiMethod code)
		{
			MethodPermissionResults result = MethodPermissionResults.Accept; // チェック結果
			int idxCode = (int)code;                                   // 指定した定数の値(API番号)

			string eventName = EBCONNECT_METHOD_PROCESS + IDX_PROCESSABLE.ToString();
			bool created;
			// Each probe opens the name and disposes it at once. If the name did not exist, the
			// temporary mutex is created and closed again, so probing leaves no name behind.
			using (Mutex mutex = new Mutex(false, eventName, out created))
			{
				if (!created)
				{
					result |= MethodPermissionResults.ProcessingOther;
				}
			}

			eventName = EBCONNECT_METHOD_PROCESS + idxCode.ToString();
			using (Mutex mutex = new Mutex(false, eventName, out created))
			{
				if (!created)
				{
					result |= MethodPermissionResults.Illegal;
				}
			}

			// The flags are combined with OR, so both can be set, and names held by the calling
			// process count as taken too.
			return result;
		}

		/// <summary>
		/// 引数で指定した数値に対するMutexと0のMutexを解放します
		/// </summary>
		/// <param name="idxCode">Mutexを解放するクライアントAPIメソッドのコード</param>
		/// <param name="exList">例外を格納するコレクション</param>
		private void ReleasePermission(int idxCode, ref ApplicationExceptionList exList)
		{
			// Each handle is closed and removed in its own try, so a failure on the shared flag
			// still lets the method's handle be closed.
			if (this.permissionMutexes[IDX_PROCESSABLE] != null)
			{
				try
				{
					this.permissionMutexes[IDX_PROCESSABLE].Close();
					this.permissionMutexes.Remove(IDX_PROCESSABLE);
				}
				catch (Exception e)
				{
					exList.Add(e);
				}
			}

			if (this.permissionMutexes[idxCode] != null)
			{
				try
				{
					this.permissionMutexes[idxCode].Close();
					this.permissionMutexes.Remove(idxCode);
				}
				catch (Exception e)
				{
					exList.Add(e);
				}
			}
		}

		/// <summary>
		/// 起動中のクライアントAPIサービスのコードを返す。
		/// </summary>
		/// <returns>実行中のAPIコード。
		/// クライアントサービスが起動中でない場合、<c>-1</c></returns>
		private static ClientApiMethod GetCurrentMethodCode()
		{
			int idxCode = CURRENT_METHOD_NONE;                        // 起動中のAPIコード

			// アクセス可能かどうかのフラグを持つMutexの存在を確認する
			string ntIpcKey = EBCONNECT_METHOD_PROCESS + IDX_PROCESSABLE.ToString();
			bool created;
			using (Mutex mutex = new Mutex(false, ntIpcKey, out created))
			{
			}
			// created keeps the value from the using block above; if the shared name does not
			// exist, no API is running and -1 is returned.
			if (!created)
			{
				// 起動中の業務のコードをMutexが存在するかどうかで調べる
				foreach (int code in Enum.GetValues(typeof(ClientApiMethod)))
				{
					// Codes are tried in the order Enum.GetValues returns them, and the first
					// existing name wins, so only one code is reported even when several names
					// exist.
					ntIpcKey = EBCONNECT_METHOD_PROCESS + code.ToString();
					using (Mutex mutex = new Mutex(false, ntIpcKey, out created))
					{
					}

					if (!created)
					{
						idxCode = code;
						break;
					}
				}
			}
			return (ClientApiMethod)idxCode;
		}

		/// <summary>
		/// Mutexを管理するクラス
		/// </summary>
		private class MutexList
		{
			/// <summary>
			/// 許可証であるMutexを管理するhashtable
			/// </summary>
			private Hashtable mutexList;
			/// <summary>
			/// A Hashtable returns null for a missing key, which the callers use to tell that no
			/// handle is held, and boxed int keys compare by value, so the same code finds its
			/// entry.
			/// </summary>
			public MutexList()
			{
				// Mutexを管理するわけだけど、Hashtableでキー値をオブジェクト型にしたのは
				// MethodPermission classのメソッドでキー値として数値を取ることがあるから
				mutexList = new Hashtable();
			}

			#region プロパティ定義
			/// <summary>
			/// Mutexの許可証をキーで取得・設定するインデクサ
			/// </summary>
			/// <param name="key">キー</param>
			public Mutex this[object key]
			{
				get
				{
					return (Mutex)this.mutexList[key];
				}
				set
				{
					this.mutexList[key] = value;
				}
			}
			#endregion
			/// <summary>
			/// Mutexの許可証をキーで削除するメソッド
			/// </summary>
			/// <param name="key">キー</param>
			public void Remove(object key)
			{
				this.mutexList.Remove(key);
			}
		}
		#endregion
	}
}
