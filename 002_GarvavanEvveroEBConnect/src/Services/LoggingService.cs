/*
 * Writes transaction and error records to daily log files that roll over by size, doing the writes
 * on a thread-pool thread and falling back to the Application event log when anything fails.
 * Initialize must run first. It builds the single instance holding one LogInfo per log type
 * ("trn", "err") under the given directory, picks up today's highest file number and deletes files
 * of older dates beyond the kept ones. TransmissionLog and ErrorLog format a record stamped with
 * the call time and pass it through AsyncLog to Log. Log takes the per-type lock, changes the file
 * number on a new day or when the current file reaches 1 MiB, and appends the Shift_JIS bytes.
 * Neither logging method lets an exception reach its caller.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.Services
{
	/// <summary>
	/// ロギングサービスを提供するインスタンスの生成責務を有するクラス。
	/// </summary>
	internal class LoggingService
	{
		#region "Constructors"
		/// <summary>
		/// <c>LoggingService</c>クラスのインスタンスを初期化します。
		/// 外部からのインスタンス作成は禁じています。
		/// </summary>
		private LoggingService()
		{
			// Both lock objects are static but are created here, so they exist only once
			// Initialize has built the instance, and each Initialize call replaces them.
			lockTrn = new object();
			lockErr = new object();
		}
		#endregion

		#region "Operations"
		/// <summary>
		/// <c>LoggingService</c>オブジェクトを初期化する処理を実行する
		/// クラスメソッドです。初期化中に遭遇した例外は、
		/// <c>ServiceInitializeException</c>にラッピングして再スローします。
		/// </summary>
		/// <param name="outputDirectory">ログファイルを出力するディレクトリ情報</param>
		/// <exception cref="ServiceInitializeException">サービス初期化エラー</exception>
		public static void Initialize(string outputDirectory)
		{
			try
			{
				// シングルトンオブジェクトを生成する
				logService = new LoggingService();

				// 親ディレクトリが無ければ作成する
				if (!Directory.Exists(outputDirectory))
				{	// 親ディレクトリパス
					// Only the parent directory is created here; each type's subdirectory is
					// created later by GetLogFiles or Log when it is missing.
					Directory.CreateDirectory(outputDirectory);
				}

				// ログファイル情報の作成
				DateTime date = DateTime.Now;
				// Both LogInfo objects share one timestamp, so both logs start on the same day
				// with file number 1 until InitializeLogFiles adjusts it.
				logService.trnLogInfo = new LogInfo(LOG_TYPE_TRN, outputDirectory, date);
				logService.errLogInfo = new LogInfo(LOG_TYPE_ERR, outputDirectory, date);

				// ログファイルの初期化
				InitializeLogFiles(logService.trnLogInfo);
				// The singleton field is already assigned at this point, so if either call throws,
				// the catch below must discard the half-built instance.
				InitializeLogFiles(logService.errLogInfo);
			}
			catch (Exception e)
			{	//初期化に失敗した場合、シングルトンオブジェクトにnullを設定して
				//次のアクセスで必ずInitializeメソッドが呼ばれるようにする
				logService = null;
				ServiceInitializeException se = new ServiceInitializeException(
					typeof(LoggingService).Name, e);

				// 初期化エラーをイベントログに出力する
				EventLog(se.ToString());

				//Exceptionを上位呼出し元に返却する
				throw se;
			}
		}

		/// <summary>
		/// トランザクションログを出力します。
		/// </summary>
		/// <param name="teleCode">電文種別コード</param>
		/// <param name="bizID">業務識別子</param>
		/// <param name="contentsCode">コンテンツコード</param>
		/// <param name="datetime">処理日時</param>
		/// <param name="sessionId">セッションID</param>
		/// <param name="resultCode">処理結果コード</param>
		public static void TransmissionLog(string teleCode, string bizID,
			string contentsCode, string datetime, string sessionId, string resultCode)
		{
			// Stays null until formatting succeeds, so the catch copies the record to the event
			// log only when one was actually built.
			string logString = null;

			try
			{
				// The timestamp is taken on the caller's thread, so it records the call time even
				// though the write happens later; it also decides which day's file receives the
				// record.
				DateTime nowDate = DateTime.Now;

				logString = CreateTranLogString(nowDate, teleCode, bizID,
					contentsCode, datetime, sessionId, resultCode);

				// ログ出力
				AsyncLog(lockTrn, logService.trnLogInfo, nowDate, logString);
			}
			catch (Exception e)
			{
				// Failures while reporting to the event log are swallowed, so TransmissionLog
				// never throws to its caller.
				try
				{
					if (logString != null)
					{
						EventLog(logString);
					}

					LoggingServiceException se =
						new LoggingServiceException(e);

					EventLog(se.ToString());
				}
				catch { }
			}
		}

		/// <summary>
		/// トランザクションログのログ文字列を作成します。
		/// </summary>
		/// <param name="nowDate">ログ出力日時</param>
		/// <param name="teleCode">電文種別コード</param>
		/// <param name="bizID">業務識別子</param>
		/// <param name="contentsCode">コンテンツコード</param>
		/// <param name="datetime">処理日時</param>
		/// <param name="sessionId">セッションID</param>
		/// <param name="resultCode">処理結果コード</param>
		/// <returns>ログ文字列を返します。</returns>
		private static string CreateTranLogString(DateTime nowDate, string teleCode,
			string bizID, string contentsCode, string datetime, string sessionId, string resultCode)
		{
			// The record is seven fields: the timestamp in yyyy/MM/dd HH:mm:ss form, then the six
			// arguments in order, separated by F_EDIT_TAB and ended by F_EDIT_REC_DELIMITER. A
			// null argument appends nothing and leaves an empty field.
			StringBuilder logString = new StringBuilder();

			logString.Append(nowDate.ToString(FORMAT_DATE_TIME));
			logString.Append(FileIO.FileIOConstants.F_EDIT_TAB);
			logString.Append(teleCode);
			logString.Append(FileIO.FileIOConstants.F_EDIT_TAB);
			logString.Append(bizID);
			logString.Append(FileIO.FileIOConstants.F_EDIT_TAB);
			logString.Append(contentsCode);
			logString.Append(FileIO.FileIOConstants.F_EDIT_TAB);
			logString.Append(datetime);
			logString.Append(FileIO.FileIOConstants.F_EDIT_TAB);
			logString.Append(sessionId);
			logString.Append(FileIO.FileIOConstants.F_EDIT_TAB);
			logString.Append(resultCode);
			logString.Append(FileIO.FileIOConstants.F_EDIT_REC_DELIMITER);

			return logString.ToString();
		}

		/// <summary>
		/// エラーログを出力します。
		/// </summary>
		/// <param name="ex">出力するエラー情報</param>
		public static void ErrorLog(Exception ex)
		{
			// As in TransmissionLog, null here means formatting failed, for example when ex is
			// null and ex.ToString throws; then only the wrapped exception reaches the event log.
			string logString = null;

			try
			{
				DateTime nowDate = DateTime.Now;

				logString = CreateErrorLogString(nowDate, ex);

				// ログ出力
				AsyncLog(lockErr, logService.errLogInfo, nowDate, logString);
			}
			catch (Exception e)
			{
				// Secondary failures while reporting are swallowed, so ErrorLog never throws to
				// its caller.
				try
				{
					if (logString != null)
					{
						EventLog(logString);
					}

					LoggingServiceException se =
						new LoggingServiceException(e);

					EventLog(se.ToString());

				}
				catch { }
			}
		}

		/// <summary>
		/// エラーログのログ文字列を作成します。
		/// </summary>
		/// <param name="nowDate">ログ出力日時</param>
		/// <param name="ex">エラー情報</param>
		/// <returns>ログ文字列を返します。</returns>
		private static string CreateErrorLogString(DateTime nowDate, Exception ex)
		{
			// The record is the timestamp followed by the full ex.ToString text (type, message and
			// stack trace), each followed by F_EDIT_REC_DELIMITER.
			StringBuilder logString = new StringBuilder();

			logString.Append(nowDate.ToString(FORMAT_DATE_TIME));
			logString.Append(FileIO.FileIOConstants.F_EDIT_REC_DELIMITER);
			logString.Append(ex.ToString());
			logString.Append(FileIO.FileIOConstants.F_EDIT_REC_DELIMITER);

			return logString.ToString();
		}

		/// <summary>
		/// ログ出力スレッドのコールバックメソッドです。
		/// </summary>
		/// <param name="ar">IAsyncResultオブジェクト</param>
		private static void LogCallBack(IAsyncResult ar)
		{
			try
			{
				// AsyncLog passes the delegate itself as the state object, which is why this cast
				// holds. EndInvoke completes the call and rethrows anything that escaped Log.
				LogDlg logger = (LogDlg)ar.AsyncState;
				logger.EndInvoke(ar);
			}
			catch (Exception e)
			{
				try
				{
					LoggingServiceException se =
						new LoggingServiceException(e);

					EventLog(se.ToString());
				}
				catch { }
			}
		}

		/// <summary>
		/// ログ出力を別スレッドで実行します。
		/// </summary>
		/// <param name="lockObject">ログ出力に使用しているオブジェクト</param>
		/// <param name="logInfo">ログ情報</param>
		/// <param name="nowDate">ログ出力日時</param>
		/// <param name="logString">ログ文字列</param>
		private static void AsyncLog(object lockObject, LogInfo logInfo,
			DateTime nowDate, string logString)
		{
			LogDlg logger = new LogDlg(Log);
			// BeginInvoke runs Log on a thread-pool thread and returns at once, so the caller
			// never waits for disk I/O. Each write is queued separately, so records may reach the
			// file in a different order than the calls were made; the lock only keeps writes of
			// one type from overlapping.
			logger.BeginInvoke(lockObject, logInfo, nowDate, logString,
				new AsyncCallback(LogCallBack), logger);
		}

		/// <summary>
		/// ログ出力処理を実行します。
		/// </summary>
		/// <param name="lockObject">ログ出力に使用しているオブジェクト</param>
		/// <param name="logInfo">ログ情報</param>
		/// <param name="nowDate">ログ出力日時</param>
		/// <param name="logString">ログ文字列</param>
		private static void Log(object lockObject, LogInfo logInfo,
			DateTime nowDate, string logString)
		{
			DirectoryInfo currentDirectory;
			string logFile;
			FileInfo currentFile;

			byte[] logByte;


			try
			{
				// ロックオブジェクトの取得
				lock (lockObject)
				{
					// Only the date parts are compared, so numbering resets on the first write of
					// a new day; for example, CurrentNo 3 at the end of one day becomes 1 for the
					// next day's file.
					if (logInfo.CurrentDate.Date != nowDate.Date)
					{	// 日付が変わったらファイルの番号を初期化する
						logInfo.CurrentNo = FILE_NUMBER_DEFAULT;
						logInfo.CurrentDate = nowDate;
					}

					// カレントディレクトリオブジェクトの作成
					currentDirectory = new DirectoryInfo(logInfo.CurrentDirectory);

					// カレントディレクトリがなければ作成する
					if (!currentDirectory.Exists)
					{
						// Recreates the type subdirectory if it has been removed since Initialize.
						currentDirectory.Create();
					}

					// ログファイルパスの作成
					logFile = CreateFileName(logInfo.CurrentDirectory,
						nowDate, logInfo.CurrentNo, logInfo.LogType);

					// ログファイル情報オブジェクトの作成
					currentFile = new FileInfo(logFile);

					// ログファイルのサイズがMAX以上であればファイル名の番号を加算する
					if (currentFile.Exists && FILE_MAX_SIZE <= currentFile.Length)
					{
						// Rollover example: once the number-1 file reaches 1048576 bytes,
						// CurrentNo becomes 2 and the record goes to the _002_ file. The new
						// number is stored in logInfo, so later writes start there and check that
						// file's size on their next call.
						logFile = CreateFileName(logInfo.CurrentDirectory,
							nowDate, ++logInfo.CurrentNo, logInfo.LogType);
					}

					// ログ文字列をバイト配列に変換
					logByte = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(logString);

					// ログファイルが存在したら読み取り専用属性を解除する
					if (File.Exists(logFile))
					{
						// Resetting the attributes to Normal clears a read-only flag that would
						// otherwise make the append fail.
						File.SetAttributes(logFile, FileAttributes.Normal);
					}

					// ログファイルへの出力
					using (FileStream stream = new FileStream(logFile, FileMode.Append))
					{
						// FileMode.Append creates the file when it does not exist and otherwise
						// writes at its end, so each record follows the existing content.
						stream.Write(logByte, 0, logByte.Length);
					}
				}
			}
			catch (Exception e)
			{
				// ログ出力に失敗したらイベントログに出力する
				EventLog(logString);

				LoggingServiceException se =
					new LoggingServiceException(e);

				// エラー情報もイベントログに出力する
				EventLog(se.ToString());
			}
		}

		/// <summary>
		/// イベントログに情報を出力します。
		/// </summary>
		/// <param name="output">出力する情報</param>
		private static void EventLog(string output)
		{
			EventLog eventLog = null;

			// Any exception from creating or writing the entry is swallowed, because this method
			// is itself the fallback used by every error path above.
			try
			{
				// イベントログオブジェクトの作成
				eventLog = new EventLog();

				// イベントソースの設定
				eventLog.Log = EVENT_LOG_NAME;
				// Entries are always written with the Error type, including transaction records
				// copied here after a failed file write.
				eventLog.Source = EVENT_LOG_SOURCE;

				// 情報の出力
				eventLog.WriteEntry(output, EventLogEntryType.Error);
			}
			catch { }
		}

		/// <summary>
		/// ログファイルの初期化処理を実行します。
		/// </summary>
		/// <param name="logInfo">ログ情報</param>
		private static void InitializeLogFiles(LogInfo logInfo)
		{
			// ログファイルの準備
			FileInfo[] files = GetLogFiles(logInfo.CurrentDirectory,
				logInfo.LogType);
			// For each distinct date not later than today, dates holds the index in files of that
			// date's first entry. Because files are sorted newest first, dates[0] points at the
			// highest-numbered file of the newest such date.
			ArrayList dates = new ArrayList();
			int currentDate = int.Parse(logInfo.CurrentDate.ToString(FORMAT_DATE_NUM));
			string tmpDate = string.Empty;

			bool exsits = false;
			// Files dated after today are skipped but keep their positions, so the stored indices
			// still refer to the full files array.
			for (int i = 0; i < files.Length; i++)
			{
				string date = files[i].Name.Substring(FILE_DATE_START, FILE_DATE_LENGTH);
				int Value = int.Parse(date);
				if (Value <= currentDate)
				{
					if (!tmpDate.Equals(date))
					{
						tmpDate = date;
						dates.Add(i);
					}

					if (Value == currentDate)
					{
						exsits = true;
					}
				}
			}

			// tmpCount is how many dates to keep. It drops to 13 when today's file is created
			// here, so today plus 13 older dates remain.
			int tmpCount = WORKING_DAY;
			if (!exsits)
			{
				// 現在日付のファイルが存在しない場合、ファイルを作成する
				string file = CreateFileName(logInfo.CurrentDirectory, logInfo.CurrentDate,
					FILE_NUMBER_DEFAULT, logInfo.LogType);

				// CreateText on a name that was not found yields an empty file, so the day's
				// numbering starts at 1.
				FileInfo tmpFile = new FileInfo(file);

				using (StreamWriter writer = tmpFile.CreateText())
				{
					writer.Write(string.Empty);
				}

				tmpCount--;
			}
			else
			{
				// 現在日付のログファイルから最大ファイル番号を取得する
				int fileIndex = (int)dates[IDX_CURRENT_FILE];
				// Today's date exists, so dates[0] is today's first file in descending order,
				// which is its highest number; for example, today's files _003_ and _002_ give 3.
				Match match = Regex.Match(files[fileIndex].Name,
					PATTERN_LOG_FILE_NAME + logInfo.LogType + LOG_EXTENSION + PATTERN_END_OF_LINE);
				// The regex requires at least three digits in the CurrentNumber group, so parsing
				// succeeds; a number of 0 falls back to 1 below.
				int no = int.Parse(match.Groups[PATTERN_GROUP_NUMBER].Value);

				// ファイル番号の設定
				if (0 < no)
				{
					logInfo.CurrentNo = no;
				}
				else
				{
					logInfo.CurrentNo = FILE_NUMBER_DEFAULT;
				}
			}

			// 出力日数が設定値を超えている場合、不要ファイルを削除する
			if (tmpCount < dates.Count)
			{
				// Deletion starts at the first file of the newest date to drop and runs to the end
				// of the newest-first list. For example, with today present and 16 dates,
				// dates[14] starts the 15th newest date, so the two oldest dates are removed.
				for (int i = (int)dates[tmpCount]; i < files.Length; i++)
				{
					if (File.Exists(files[i].FullName))
					{
						// Read-only files are set to Normal first so Delete can remove them.
						File.SetAttributes(files[i].FullName, FileAttributes.Normal);
					}

					files[i].Delete();
				}
			}
		}

		/// <summary>
		/// 指定したディレクトリからログファイルを取得します。
		/// </summary>
		/// <param name="dirPath">ディレクトリ情報</param>
		/// <param name="logType">ログ種別</param>
		/// <returns>ログファイルの情報を返します。</returns>
		private static FileInfo[] GetLogFiles(string dirPath, string logType)
		{
			// ログファイルの一覧を取得する
			ArrayList result = new ArrayList();
			DirectoryInfo directory = new DirectoryInfo(dirPath);

			// A missing directory is created and an empty array is returned, which makes
			// InitializeLogFiles create today's file.
			if (directory.Exists)
			{	// カレントディレクトリが存在する場合
				// The wildcard only preselects files; the regex below requires eight digits, an
				// underscore and a number of three or more digits before the type suffix.
				FileInfo[] files = directory.GetFiles(PATTERN_SEARCH_LOG +
					logType + LOG_EXTENSION);

				Match match;

				// 該当ファイルが存在するか調べる
				foreach (FileInfo file in files)
				{
					match = Regex.Match(file.Name,
						PATTERN_LOG_FILE_NAME + logType +
						LOG_EXTENSION + PATTERN_END_OF_LINE);

					if (match.Success)
					{
						result.Add(file);
					}
				}

				// 日付、ファイル番号の降順にソート
				result.Sort(new FileSortComparer());
			}
			else
			{
				//指定したディレクトリが存在しない場合はここでディレクトリを作成する。
				directory.Create();
			}


			return (FileInfo[])result.ToArray(typeof(FileInfo));
		}

		/// <summary>
		/// ログファイルの絶対パスを生成します。
		/// </summary>
		/// <param name="directoryName">ログファイル出力先ディレクトリ名</param>
		/// <param name="creationDate">ファイル作成日</param>
		/// <param name="fileNo">ファイル番号</param>
		/// <param name="logType">ログタイプ</param>
		/// <returns>ログファイルの絶対パスを返します。</returns>
		private static string CreateFileName(string directoryName, DateTime creationDate,
			int fileNo, string logType)
		{
			// The directory already ends with a separator from LogInfo, so none is added. For
			// example, number 5 for type trn gives <dir><yyyyMMdd>_005_trn.log, and numbers above
			// 999 simply get more digits.
			StringBuilder fileName = new StringBuilder();

			// ログ出力先ディレクトリ名
			fileName.Append(directoryName);

			// 作成日
			fileName.Append(creationDate.ToString(FORMAT_DATE_NUM));

			// 区切り文字「_」
			fileName.Append(FILE_NAME_UNDER_SCORE);

			// 番号
			fileName.Append(fileNo.ToString(PADDING_LOG_FILE_NO));

			// 区切り文字「_」
			fileName.Append(FILE_NAME_UNDER_SCORE);

			// ログタイプ
			fileName.Append(logType);

			// 拡張子
			fileName.Append(LOG_EXTENSION);

			return fileName.ToString();
		}

		#endregion

		#region "internal Class"

		/// <summary>
		/// 記録するログの情報を管理するクラスです。
		/// </summary>
		private class LogInfo
		{
			#region "Constants"
			/// <summary>
			/// ディレクトリチェック用の正規表現
			/// </summary>
			private const string DIR_PATTERN = "[\\\\]$";
			#endregion

			#region "Member Variable"
			/// <summary>
			/// ログの種別
			/// </summary>
			private string logType;

			/// <summary>
			/// カレントディレクトリ
			/// </summary>
			private string currentDirectory;

			/// <summary>
			/// 親ディレクトリ
			/// </summary>
			private string parentDirectory;

			/// <summary>
			/// カレントファイルナンバー
			/// </summary>
			private int currentNo;

			/// <summary>
			/// 現在日付
			/// </summary>
			private DateTime currentDate;
			#endregion

			#region "Constructors"
			/// <summary>
			/// ログ情報を初期化して<c>LogInfo</c>クラスの新しいインスタンスを生成します。
			/// </summary>
			/// <param name="logType">ログの種別</param>
			/// <param name="parentDirectory">親ディレクトリ</param>
			/// <param name="currentDate">現在日付</param>
			public LogInfo(string logType, string parentDirectory,
				DateTime currentDate)
			{
				this.logType = logType;
				this.parentDirectory = parentDirectory;

				// カレントディレクトリの作成
				string current = this.parentDirectory;
				// The pattern matches a trailing backslash; without one, the platform separator is
				// appended, so on Windows a parent of logs becomes logs\trn\ for the transaction
				// type.
				if (!Regex.IsMatch(current, DIR_PATTERN))
				{
					current += Path.DirectorySeparatorChar;
				}
				current += logType + Path.DirectorySeparatorChar;
				this.currentDirectory = current;

				// その他のフィールドを初期化
				currentNo = FILE_NUMBER_DEFAULT;
				this.currentDate = currentDate;
			}
			#endregion

			#region "Properties"
			/// <summary>
			/// ログの種別を取得します。
			/// </summary>
			/// <value>ログの種別</value>
			public string LogType
			{
				get { return logType; }
			}

			/// <summary>
			/// カレントディレクトリを取得します。
			/// </summary>
			/// <value>カレントディレクトリ</value>
			public string CurrentDirectory
			{
				get { return currentDirectory; }
			}

			/// <summary>
			/// 親ディレクトリを取得します。
			/// </summary>
			/// <value>親ディレクトリ</value>
			public string ParentDirectory
			{
				get { return parentDirectory; }
			}

			/// <summary>
			/// カレントファイルナンバーを取得／設定します。
			/// </summary>
			/// <value>カレントファイルナンバー</value>
			public int CurrentNo
			{
				// After construction, CurrentNo and CurrentDate are changed only by
				// InitializeLogFiles and by Log under its lock.
				set { currentNo = value; }
				get { return currentNo; }
			}

			/// <summary>
			/// 現在日付を取得／設定します。
			/// </summary>
			/// <value>現在日付</value>
			public DateTime CurrentDate
			{
				set { currentDate = value; }
				get { return currentDate; }
			} 

			#endregion
		}

		#endregion

		#region "Internal Class"
		/// <summary>
		/// ログビューワーテキストファイルの日付・ファイル番号降順ソート機能を
		/// 持つクラスです。
		/// </summary>
		private class FileSortComparer : IComparer
		{
			#region "Constants"
			/// <summary>
			/// ファイルが同じ
			/// </summary>
			private const int COMPARE_SAME = 0;

			/// <summary>
			/// データ１が大きい
			/// </summary>
			private const int COMPARE_UP = 1;

			/// <summary>
			/// データ２が大きい
			/// </summary>
			private const int COMPARE_DOWN = -1;

			/// <summary>
			/// ファイル名のファイル番号を取得する開始位置
			/// </summary>
			private const int FILE_NUMBER_START = 9;

			#endregion

			#region "Operations"
			/// <summary>
			/// 2つのオブジェクトを比較し、互いの相対順序を示す値を返します。
			/// </summary>
			/// <param name="compareData1">比較対象データ１</param>
			/// <param name="compareData2">比較対象データ２</param>
			/// <returns>比較結果を返します。</returns>
			public int Compare(object compareData1, object compareData2)
			{
				// Names start with an eight-digit date, so the first eight characters order by
				// date; within one date, the number is read from index 9 up to the next
				// underscore.
				int result = COMPARE_SAME;

				//比較する値をFileInfo型に変換する
				FileInfo fileInfo1 = (FileInfo)compareData1;
				FileInfo fileInfo2 = (FileInfo)compareData2;

				// 日付を取得する。
				string dateString1 = fileInfo1.Name.Substring(0, 8);
				string dateString2 = fileInfo2.Name.Substring(0, 8);

				// ファイル番号を取得する。
				string numberString1 = string.Empty;
				string numberString2 = string.Empty;

				// For example, a name with number 012 yields 012, and the loop stops at the
				// underscore before the type.
				for (int currentNo = FILE_NUMBER_START; currentNo < fileInfo1.Name.Length; currentNo++)
				{
					// ファイル番号が文字数というパターンもあり得るので、桁数を見る。
					string WORKTEXT = "_";
					if (WORKTEXT.Equals(fileInfo1.Name[currentNo].ToString()))
					{
						break;
					}
					numberString1 += fileInfo1.Name[currentNo];
				}

				for (int currentNo = FILE_NUMBER_START; currentNo < fileInfo2.Name.Length; currentNo++)
				{
					// ファイル番号が文字数というパターンもあり得るので、桁数を見る。
					string WORKTEXT = "_";
					if (WORKTEXT.Equals(fileInfo2.Name[currentNo].ToString()))
					{
						break;
					}

					numberString2 += fileInfo2.Name[currentNo];
				}

				// 値の比較
				CaseInsensitiveComparer compare = new CaseInsensitiveComparer();
				if (dateString1.Equals(dateString2))
				{
					// Equal-length numbers compare correctly as text. Otherwise the longer number
					// is larger, and since names of one type differ in length only there,
					// comparing name lengths decides: 1000 beats 999 and, after the flip below,
					// sorts first.
					if (numberString1.Length == numberString2.Length)
					{
						// 年月日、ファイル番号が同じ場合
						result = compare.Compare(fileInfo1.Name, fileInfo2.Name);
					}
					else
					{
						// 年月日で、ファイル番号が違う場合、ファイル番号の長さで比較する。
						result = compare.Compare(fileInfo1.Name.Length, fileInfo2.Name.Length);
					}
				}
				else
				{
					result = compare.Compare(fileInfo1.Name, fileInfo2.Name);
				}

				// 降順にするために符号を逆転する
				if (result == COMPARE_UP)
				{
					// Swapping 1 and -1 turns the ascending result into the descending order
					// InitializeLogFiles relies on: newest date and highest number first.
					result = COMPARE_DOWN;
				}
				else if (result == COMPARE_DOWN)
				{
					result = COMPARE_UP;
				}

				return result;
			}
			#endregion
		}
		#endregion

		#region "Constants"
		/// <summary>
		/// トランザクションログの種別を示す定数
		/// </summary>
		private const string LOG_TYPE_TRN = "trn";

		/// <summary>
		/// エラーログの種別を示す定数
		/// </summary>
		private const string LOG_TYPE_ERR = "err";

		/// <summary>
		/// 3桁の0詰めを行うフォーマット
		/// </summary>
		private const string PADDING_LOG_FILE_NO = "000";

		/// <summary>
		/// ファイル名用の「_」
		/// </summary>
		private const string FILE_NAME_UNDER_SCORE = "_";

		/// <summary>
		/// ログファイルを検索するパターン
		/// </summary>
		private const string PATTERN_SEARCH_LOG = "????????_*_";

		/// <summary>
		/// ログファイルの拡張子
		/// </summary>
		private const string LOG_EXTENSION = ".log";

		/// <summary>
		/// 日数制限日数
		/// </summary>
		private const int WORKING_DAY = 14;

		/// <summary>
		/// ファイル名に含まれる日付の開始位置
		/// </summary>
		private const int FILE_DATE_START = 0;

		/// <summary>
		/// ファイル名に含まれる日付の長さ
		/// </summary>
		private const int FILE_DATE_LENGTH = 8;

		/// <summary>
		/// 1ファイルの最大サイズ(byte：1Mbyte)
		/// </summary>
		private const int FILE_MAX_SIZE = 1048576;

		/// <summary>
		/// 現在操作中のファイルを指すインデックス
		/// </summary>
		private const int IDX_CURRENT_FILE = 0;

		/// <summary>
		/// ファイル名の番号の初期値定数
		/// </summary>
		private const int FILE_NUMBER_DEFAULT = 1;

		/// <summary>
		/// 日付の書式文字列を定義する定数。
		/// </summary>
		private const string FORMAT_DATE_NUM = "yyyyMMdd";

		/// <summary>
		/// 日時の書式文字列を定義する定数。
		/// </summary>
		private const string FORMAT_DATE_TIME = "yyyy/MM/dd HH:mm:ss";

		/// <summary>
		/// 正規表現のグループの名前を定義する定数
		/// </summary>
		private const string PATTERN_GROUP_NUMBER = "CurrentNumber";

		/// <summary>
		/// ログファイル名の正規表現
		/// </summary>
		private const string PATTERN_LOG_FILE_NAME = "^[0-9]{8}_(?<"
			+ PATTERN_GROUP_NUMBER + ">[0-9]{3,})_";

		/// <summary>
		/// 行終わりを示す正規表現
		/// </summary>
		private const string PATTERN_END_OF_LINE = "$";

		/// <summary>
		/// イベントログ名
		/// </summary>
		private const string EVENT_LOG_NAME = "Application";

		/// <summary>
		/// イベントログのソース名
		/// </summary>
		private const string EVENT_LOG_SOURCE = "EBConnect";
		#endregion

		#region "Member Variable"
		/// <summary>
		/// トランザクションログ情報
		/// </summary>
		private LogInfo trnLogInfo;

		/// <summary>
		/// エラーログ情報
		/// </summary>
		private LogInfo errLogInfo;

		/// <summary>
		/// クラス唯一のインスタンス
		/// </summary>
		private static LoggingService logService;

		/// <summary>
		/// トランザクションログ出力時に使用するオブジェクト
		/// </summary>
		private static Object lockTrn;

		/// <summary>
		/// エラーログ出力時に使用するオブジェクト
		/// </summary>
		private static Object lockErr;
		#endregion

		#region "Delegate"
		/// <summary>
		/// ログ出力を別スレッドで実行する処理の移譲
		/// </summary>
		/// <param name="lockObject">ログ情報ロックオブジェクト</param>
		/// <param name="logInfo">ログ情報</param>
		/// <param name="nowDate">ログ出力日時</param>
		/// <param name="logString">ログ文字列</param>
		private delegate void LogDlg(Object lockObject, LogInfo logInfo,
			DateTime nowDate, string logString);
		#endregion
	}
}
