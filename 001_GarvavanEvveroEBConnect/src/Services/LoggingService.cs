/*
 * Writes transaction and error log lines to per-type folders of dated, numbered files, and falls
 * back to the Windows Application event log when writing fails. Initialize has to succeed first:
 * it builds the single instance with one LogInfo per type and prunes old files through
 * InitializeLogFiles, GetLogFiles and FileSortComparer. TransmissionLog and ErrorLog format a
 * line, then AsyncLog runs Log through an asynchronous delegate call that LogCallBack ends. Log
 * holds one lock per log type, rolls to the next file number past 1 MiB and restarts numbering
 * when the day changes.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;

using Garvavan.Evvero.EBConnect.Common;
using System.Collections;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.Services {
    /// <summary>
    /// ログサービスを提供するクラスです。
    /// </summary>
    internal class LoggingService {

        /// <summary>ログ種別 トランザクションログ。</summary>
        private const string LOG_TYPE_TRN = "trn";
        /// <summary>ログ種別 エラーログ。</summary>
        private const string LOG_TYPE_ERR = "err";
        /// <summary>ログファイルサフィックス長さ。</summary>
        private const string PADDING_LOG_FILE_NO = "000";
        /// <summary>区切り文字。</summary>
        private const string FILE_NAME_UNDER_SCORE = "_";
        /// <summary>ファイル検索用パターン。</summary>
        private const string PATTERN_SEARCH_LOG = "????????" + FILE_NAME_UNDER_SCORE + "*" + FILE_NAME_UNDER_SCORE;
        /// <summary>ログファイル拡張子。</summary>
        private const string LOG_EXTENSION = ".log";
        /// <summary>作業日数。</summary>
        private const int WORKING_DAY = 14;
        /// <summary>ファイル名 日付の開始文字位置。</summary>
        private const int FILE_DATE_START = 0;
        /// <summary>ファイル名 日付の桁数。</summary>
        private const int FILE_DATE_LENGTH = 8;
        /// <summary>ファイル 最大サイズ。</summary>
        private const int FILE_MAX_SIZE = 1048576; //1024 * 1024;
        /// <summary>現在のファイルリストのインデックス。</summary>
        private const int IDX_CURRENT_FILE = 0;
        /// <summary>ファイル番号 デフォルト値。</summary>
        private const int FILE_NUMBER_DEFAULT = 1;
        /// <summary>日付文字列フォーマット。</summary>
        private const string FORMAT_DATE_NUM = "yyyyMMdd";
        /// <summary>日付時刻文字列フォーマット。</summary>
        private const string FORMAT_DATE_TIME = "yyyy/MM/dd HH:mm:ss";
        /// <summary>パターングループ文字列 ログファイル番号。</summary>
        private const string PATTERN_GROUP_NUMBER = "CurrentNumber";
        /// <summary>ログファイル名パターン。</summary>
        private const string PATTERN_LOG_FILE_NAME = "^[0-9]{8}" + FILE_NAME_UNDER_SCORE + "(?<" + PATTERN_GROUP_NUMBER + ">[0-9]{3,})" + FILE_NAME_UNDER_SCORE;
        /// <summary>対象文字列の終端。</summary>
        private const string PATTERN_END_OF_LINE = "$";
        /// <summary>イベント ログ名。</summary>
        private const string EVENT_LOG_NAME = "Application";
        /// <summary>イベント ログソース。</summary>
        private const string EVENT_LOG_SOURCE = "EBConnect";

        /// <summary>トランザクションログのログ情報。</summary>
        private LogInfo trnLogInfo = null;
        /// <summary>エラーログのログ情報。</summary>
        private LogInfo errLogInfo = null;

        /// <summary>インスタンス静的メンバ。</summary>
        private static LoggingService logService = null;
        
        /// <summary>排他ロック用Object。</summary>
        private static object lockTrn;
        /// <summary>排他ロック用Object。</summary>
        private static object lockErr;

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        private LoggingService() {
            // Both locks are static but created here, so each Initialize call replaces them with
            // new objects.
            lockTrn = new object();
            lockErr = new object();
        }
        
        /// <summary>
        /// 初期化。
        /// ログサービスを利用される場合は必ずこのメソッドで初期化を行ってください。
        /// </summary>
        /// <param name="outputDirectory">出力ディレクトリ。</param>
        public static void Initialize(string outputDirectory) {
            // Any failure leaves logService null, is wrapped in ServiceInitializeException,
            // written to the event log and rethrown to the caller.
            try {
                logService = new LoggingService();

                // ディレクトリの存在確認と作成。
                if (!Directory.Exists(outputDirectory)) {
                    Directory.CreateDirectory(outputDirectory);
                }

                // One timestamp for both types, so both start on the same day and prune against
                // the same today.
                DateTime nowDate = DateTime.Now;

                // Each LogInfo points at a type-named subfolder of outputDirectory, such as
                // outputDirectory\trn\ and outputDirectory\err\.
                logService.trnLogInfo = new LogInfo(LOG_TYPE_TRN, outputDirectory, nowDate);
                logService.errLogInfo = new LogInfo(LOG_TYPE_ERR, outputDirectory, nowDate);

                // 指定の作業日以前のログファイルの削除
                InitializeLogFiles(logService.trnLogInfo);
                // For each type this deletes dates beyond the kept ones, creates today's first
                // file when none exists, or sets CurrentNo from today's highest existing number.
                InitializeLogFiles(logService.errLogInfo);
            }
            catch (Exception exp) {
                // Cleared so later log calls fail inside their own try blocks and go to the event
                // log instead of using a half-built instance.
                logService = null;
                ServiceInitializeException siExp = new ServiceInitializeException(typeof(LoggingService).Name, exp);
				EventLog(siExp.ToString());
                throw siExp;
            }
        }

        /// <summary>
        /// トランザクションログを出力する。
        /// </summary>
        /// <param name="bizID">業務ID。</param>
        /// <param name="teleCode">電文ID。</param>
        /// <param name="contentsCode">内容。</param>
        /// <param name="datetime">日時。</param>
        /// <param name="sessionId">セッションID。</param>
        /// <param name="resultCode">通信結果。</param>
        public static void TransmissionLog(string teleCode, string bizID, string contentsCode, string datetime, string sessionId, string resultCode) {

            string logString = null;

            // Before a successful Initialize, logService is null and reading trnLogInfo throws,
            // which the catch turns into event log entries. The write itself is only queued here;
            // failures on the worker are handled in Log.
            try {
                // 日付の取得。
                DateTime nowDate = DateTime.Now;

                // ログ行の文字列生成。
                logString = CreateTranLogString(nowDate, teleCode, bizID, contentsCode, datetime, sessionId, resultCode);

                // ログ書き込み。
                AsyncLog(lockTrn, logService.trnLogInfo, nowDate, logString);
            }
            catch (Exception exp) {
                try {
                    // logString stays null when building the line failed, and then only the
                    // wrapped exception is recorded.
                    if (logString != null) {
						EventLog(logString);
                    }

                    LoggingServiceException logExp = new LoggingServiceException(exp);
					EventLog(logExp.ToString());
                }
                catch {
                }
            }
        }
        
        /// <summary>
        /// トランザクションログ文字列を生成します。
        /// </summary>
        /// <param name="nowDate">日付。</param>
        /// <param name="teleCode">電文ID。</param>
        /// <param name="bizID">業務ID。</param>
        /// <param name="contentsCode">内容。</param>
        /// <param name="datetime">日時。</param>
        /// <param name="sessionId">セッションID。</param>
        /// <param name="resultCode">通信結果。</param>
        /// <returns>ログ文字列。</returns>
        private static string CreateTranLogString(DateTime nowDate, string teleCode, string bizID, string contentsCode, string datetime, string sessionId, string resultCode) {

            // One line: local time as yyyy/MM/dd HH:mm:ss, then teleCode, bizID, contentsCode,
            // datetime, sessionId and resultCode, tab-separated and ended with CRLF; a null
            // argument leaves its field empty.
            StringBuilder sb = new StringBuilder();

            // ロギング日時。
            sb.Append(nowDate.ToString(FORMAT_DATE_TIME));
            // 区切り。
            sb.Append("\t");
            // 電文ID
            sb.Append(teleCode);
            // 区切り。
            sb.Append("\t");
            // 業務ID。
            sb.Append(bizID);
            // 区切り。
            sb.Append("\t");
            // 内容区分。
            sb.Append(contentsCode);
            // 区切り。
            sb.Append("\t");
            // 日時区分。
            sb.Append(datetime);
            // 区切り。
            sb.Append("\t");
            // セッションID。
            sb.Append(sessionId);
            // 区切り。
            sb.Append("\t");
            // 通信結果区分。
            sb.Append(resultCode);
            // 改行。
            sb.Append("\r\n");

            return sb.ToString();
        }

        /// <summary>
        /// エラーログを出力する。
        /// </summary>
        /// <param name="ex">例外情報。</param>
        public static void ErrorLog(Exception ex) {

            string logString = null;

            // Same path as TransmissionLog, but to the err LogInfo under lockErr, so error writes
            // and transaction writes never wait on each other.
            try {
                // 日付の取得。
                DateTime nowDate = DateTime.Now;

                // ログ行の文字列生成。
                logString = CreateErrorLogString(nowDate, ex);

                // ログ書き込み。
                AsyncLog(lockErr, logService.errLogInfo, nowDate, logString);
            }
            catch (Exception exp) {
                try {
                    if (logString != null) {
                        EventLog(logString);
                    }

                    LoggingServiceException logExp = new LoggingServiceException(exp);
                    EventLog(logExp.ToString());
                }
                catch {
                }
            }
        }
        
        /// <summary>
        /// エラーログ文字列を生成します。
        /// </summary>
        /// <param name="nowDate">日付。</param>
        /// <param name="ex">例外。</param>
        /// <returns>ログ文字列。</returns>
        private static string CreateErrorLogString(DateTime nowDate, Exception ex) {

            // A timestamp line, then ex.ToString() with type, message and stack trace, then CRLF;
            // a null ex throws here and ErrorLog then records only that failure.
            StringBuilder sb = new StringBuilder();

            // ロギング日時。
            sb.Append(nowDate.ToString(FORMAT_DATE_TIME));
            // 改行。
            sb.Append("\r\n");
            // スタックトレース。
            sb.Append(ex.ToString());
            // 改行。
            sb.Append("\r\n");

            return sb.ToString();
        }

        /// <summary>
        /// ログ書き込みの非同期処理コールバック。
        /// </summary>
        /// <param name="ar">非同期操作のステータス。</param>
        private static void LogCallBack(IAsyncResult ar) {
            try {
                // AsyncLog passes the delegate itself as the async state so that it can be ended
                // here.
                LogDlg logDlg = (LogDlg) ar.AsyncState;
                // EndInvoke completes the asynchronous call and rethrows anything that escaped
                // Log, which is then sent to the event log.
                logDlg.EndInvoke(ar);
            }
            catch (Exception exp) {
                try {
                    LoggingServiceException logExp = new LoggingServiceException(exp);
                    EventLog(logExp.ToString());
                }
                catch {
                }
            }
        }

        /// <summary>
        /// 非同期ログ書き込み。
        /// </summary>
        /// <param name="lockObject">排他ロック用オブジェクト。</param>
        /// <param name="logInfo">ログ情報。</param>
        /// <param name="nowDate">日付。</param>
        /// <param name="logString">ログ文字列。</param>
        private static void AsyncLog(object lockObject, LogInfo logInfo, DateTime nowDate, string logString) {

            LogDlg logDlg = new LogDlg(Log);
            // BeginInvoke queues Log and returns at once, so callers never block on file I/O;
            // lines of one type reach the file in the order their workers take the lock.
            logDlg.BeginInvoke(lockObject, logInfo, nowDate, logString, new AsyncCallback(LogCallBack), logDlg);
        }

        /// <summary>
        /// log を書き込む。
        /// </summary>
        /// <param name="lockObject">排他ロック用オブジェクト。</param>
        /// <param name="logInfo">ログ情報。</param>
        /// <param name="nowDate">日付。</param>
        /// <param name="logString">ログ文字列。</param>
        private static void Log(object lockObject, LogInfo logInfo, DateTime nowDate, string logString) {
            
            try {
                // lockObject is lockTrn or lockErr, so writes of one type are serialized. When
                // nowDate falls on another day than CurrentDate, numbering restarts at 1 for the
                // new day.
                lock (lockObject) {

                    // 日付の比較処理。
                    if (logInfo.CurrentDate.Date != nowDate.Date) {
                        // 日単位で、ログファイル名の連番をリセットする。
                        logInfo.CurrentNo = FILE_NUMBER_DEFAULT;
                        // ログ情報の日付変更。
                        logInfo.CurrentDate = nowDate;
                    }

                    // ディレクトリの存在確認と作成。
                    DirectoryInfo dirInfo = new DirectoryInfo(logInfo.CurrentDirectory);
                    // The folder is recreated if it was removed after Initialize.
                    if (!dirInfo.Exists) {
                        dirInfo.Create();
                    }

                    // 現在のログファイルの存在チェック。
                    string fileName = CreateFileName(logInfo.CurrentDirectory, nowDate, logInfo.CurrentNo, logInfo.LogType);
                    // If this file already holds at least FILE_MAX_SIZE bytes (1048576), CurrentNo
                    // goes up by one and the line goes to the next name: with CurrentNo 1 and
                    // yyyyMMdd_001_trn.log at 1048576 bytes, the write goes to
                    // yyyyMMdd_002_trn.log and later writes stay there. The size is checked before
                    // the write, so a file can end a little above the limit.
                    FileInfo logFileInfo = new FileInfo(fileName);

                    // ファイルが存在する場合。
                    if (logFileInfo.Exists) {

                        // 最大サイズを超えた場合、新しいログファイルに書き込む。
                        if (FILE_MAX_SIZE <= logFileInfo.Length) {
                            // ファイル名の連番をインクリメントして新しいログファイル名を作成する。
                            fileName = CreateFileName(logInfo.CurrentDirectory, nowDate, ++logInfo.CurrentNo, logInfo.LogType);
                        }
                    }

                    // ログデータのバイト変換。
                    byte[] logData = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(logString);

                    // 読み取り専用チェック。
                    if (File.Exists(fileName)) {
                        // Setting the attributes to Normal clears read-only so the append can open
                        // the file.
                        File.SetAttributes(fileName, FileAttributes.Normal);
                    }

                    // ログファイルの書き込み。
                    using (FileStream fileStream = new FileStream(fileName, FileMode.Append)) {
                        // FileMode.Append creates a missing file and otherwise writes at its end.
                        fileStream.Write(logData, 0, logData.Length);
                    }
                }
            }
            catch (Exception exp) {
                // ログ文字列のイベントログを書き込む。
                EventLog(logString);
                // On any failure the line itself is kept in the event log, followed by the wrapped
                // exception.
                LoggingServiceException logExp = new LoggingServiceException(exp);
                EventLog(logExp.ToString());
            }
        }
        
        /// <summary>
        /// EventLog に書き込む。
        /// </summary>
        /// <param name="output">書き込む文字列。</param>
        private static void EventLog(string output) {
            try {
                // Each entry goes to the Application log under the EBConnect source as an Error;
                // any failure here is swallowed so this fallback never throws back into a catch
                // block.
                EventLog eventLog = new EventLog();
                eventLog.Log = EVENT_LOG_NAME;
                eventLog.Source = EVENT_LOG_SOURCE;
                eventLog.WriteEntry(output, EventLogEntryType.Error);
            }
            catch {
            }
        }

        /// <summary>
        /// 指定した日付より以前のログファイルを削除する。
        /// </summary>
        /// <param name="logInfo">ログ情報。</param>
        private static void InitializeLogFiles(LogInfo logInfo) {
            
            // fileList is sorted newest first: by date descending, then by file number descending
            // within a date.
            FileInfo[] fileList = GetLogFiles(logInfo.CurrentDirectory, logInfo.LogType);

            // Gets one entry per distinct date up to today: the index in fileList of that date's
            // first file, which is its highest-numbered one, newest date first.
            ArrayList arrayList = new ArrayList();
            int today = int.Parse(logInfo.CurrentDate.ToString(FORMAT_DATE_NUM));

            string beforeFileName = string.Empty;
            bool existsToday = false;

            for (int i = 0; i < fileList.Length; i++) {
                
                // ファイル名から yyyyMMdd部分抜き出し。
                string fileDateStr = fileList[i].Name.Substring(FILE_DATE_START, FILE_DATE_LENGTH);
                // Every name GetLogFiles returns starts with eight digits, so this parse succeeds.
                int fileDateNum = int.Parse(fileDateStr);

                // ファイルの日付が今日以前の場合。
                if (fileDateNum <= today) {

                    // Files dated after today are skipped and never deleted. Same-date files sit
                    // next to each other in the sorted list, so comparing with the previous date
                    // string records only the first file of each date.
                    if (!beforeFileName.Equals(fileDateStr)) {
                        beforeFileName = fileDateStr;
                        // ログファイルをリストに登録。
                        arrayList.Add(i);
                    }

                    // ファイルの日付が、今日と一致する場合。
                    if (fileDateNum == today) {
                        // 存在する。
                        existsToday = true;
                    }
                }
            }

            // Number of dates to keep, today included.
            int dateSubtraction = WORKING_DAY;

            // 今日作成のログファイルが存在しない場合。
            if (!existsToday) {
                // 今日作成のログファイルを作成。
                string logFileName = CreateFileName(logInfo.CurrentDirectory, logInfo.CurrentDate, FILE_NUMBER_DEFAULT, logInfo.LogType);
                // With no file for today, an empty yyyyMMdd_001_type.log is created and counts as
                // one kept day, so only 13 older dates are kept.
                FileInfo logFileInfo = new FileInfo(logFileName);

                using (StreamWriter sw = logFileInfo.CreateText()) {
                    sw.Write(string.Empty);
                }

                dateSubtraction--;
            }
            else {
                // 今日作成のログファイルが存在する。

                int index = (int) arrayList[IDX_CURRENT_FILE];

                // ファイル名から数字部分を抜き出し。
                Match logFileMatch = Regex.Match(fileList[index].Name, PATTERN_LOG_FILE_NAME + logInfo.LogType + LOG_EXTENSION + PATTERN_END_OF_LINE);
                // arrayList[0] is today's entry here, because later dates were skipped and today
                // sorts before every earlier date; its number, such as 003 from
                // yyyyMMdd_003_trn.log, becomes CurrentNo so writing resumes in the newest file.
                int fileNoInt = int.Parse(logFileMatch.Groups[PATTERN_GROUP_NUMBER].Value);

                // A number of 000 parses to 0 and is raised to 1.
                if (FILE_NUMBER_DEFAULT <= fileNoInt) {
                    logInfo.CurrentNo = fileNoInt;
                } else {
                    logInfo.CurrentNo = FILE_NUMBER_DEFAULT;
                }
            }

            // 指定のファイル以前のファイルを削除する。
            if (dateSubtraction < arrayList.Count) {
                // Deletes from the first file of the first date past the kept ones to the end of
                // the list, which holds only older files. Example: today's file exists and 16
                // dates are listed; arrayList[14] is the first file of the 15th newest date, and
                // it and everything after it are deleted, leaving 14 dates.
                for (int i = (int) arrayList[dateSubtraction]; i < fileList.Length; i++) {
                    // 読み取り専用チェック。
                    if (File.Exists(fileList[i].FullName)) {
                        // Read-only is cleared first, because FileInfo.Delete fails on a read-only
                        // file.
                        File.SetAttributes(fileList[i].FullName, FileAttributes.Normal);
                    }
                    // ファイル削除。
                    fileList[i].Delete();
                }
            }
        }

        /// <summary>
        /// 指定フォルダ以下のログファイルを取得する。
        /// </summary>
        /// <param name="dirPath">検索対象ディレクトリパス。</param>
        /// <param name="logType">ログ種別。</param>
        /// <returns>ログファイルの配列。</returns>
        private static FileInfo[] GetLogFiles(string dirPath, string logType) {
            // When the folder is missing, it is created for later writes and an empty array is
            // returned.
            ArrayList logFiles = new ArrayList();

            // ディレクトリの存在確認。
            DirectoryInfo dirInfo = new DirectoryInfo(dirPath);

            if (dirInfo.Exists) {
                // The wildcard only prefilters. The anchored regex then requires eight digits, an
                // underscore, a number of at least three digits, an underscore, and the type
                // followed by .log.
                FileInfo[] fileList = dirInfo.GetFiles(PATTERN_SEARCH_LOG + logType + LOG_EXTENSION);

                foreach(FileInfo fileInfo in fileList) {
                    // ファイル名の条件チェック。
                    Match logFileMatch = Regex.Match(fileInfo.Name, PATTERN_LOG_FILE_NAME + logType + LOG_EXTENSION + PATTERN_END_OF_LINE);
                    if (logFileMatch.Success) {
                        // ログファイルをリストに登録。
                        logFiles.Add(fileInfo);
                    }
                }

                // ログファイルのソート。
                logFiles.Sort(new FileSortComparer());
            } else {
                // ディレクトリ作成。
                dirInfo.Create();
            }

            // コレクションから配列に変換して返す。
            FileInfo[] retFiles = (FileInfo[]) logFiles.ToArray(typeof(FileInfo));
            return retFiles;
        }

        /// <summary>
        /// ログファイル名を生成。
        /// </summary>
        /// <param name="directoryName">ディレクトリ名。</param>
        /// <param name="creationDate">作成日付。</param>
        /// <param name="fileNo">ファイル番号。</param>
        /// <param name="logType">ログ種別。</param>
        /// <returns>ログファイル名。</returns>
        private static string CreateFileName(string directoryName, DateTime creationDate, int fileNo, string logType) {
            
            // Builds directory + yyyyMMdd + _ + number + _ + type + .log, padding the number to
            // three digits: 1 gives 001 and 1234 stays 1234. directoryName must already end with a
            // separator, which LogInfo ensures.
            StringBuilder sb = new StringBuilder();
            sb.Append(directoryName);
            sb.Append(creationDate.ToString(FORMAT_DATE_NUM));
            sb.Append(FILE_NAME_UNDER_SCORE);
            sb.Append(fileNo.ToString(PADDING_LOG_FILE_NO));
            sb.Append(FILE_NAME_UNDER_SCORE);
            sb.Append(logType);
            sb.Append(LOG_EXTENSION);

            return sb.ToString();
        }
        
        /// <summary>
        /// ログファイル情報。
        /// </summary>
        private class LogInfo {
            /// <summary>ログの種別</summary>
            private string logType;
            /// <summary>ログファイル 作成ディレクトリ。</summary>
            private string currentDirectory;
            /// <summary>親ディレクトリ。</summary>
            private string parentDirectory;
            /// <summary>現在のファイル 連番。</summary>
            private int currentNo;
            /// <summary>現在のファイル 作成日付。</summary>
            private DateTime currentDate;

            /// <summary>ディレクトリパターン 判定用</summary>
            private const string DIR_PATTERN = "[\\\\]$";

            /// <summary>
            /// ログ情報を生成。
            /// </summary>
            /// <param name="logType">ログ種別</param>
            /// <param name="parentDirectory">親ディレクトリ</param>
            /// <param name="currentDate">日付設定</param>
            public LogInfo(string logType, string parentDirectory, DateTime currentDate) {
                this.logType = logType;
                this.parentDirectory = parentDirectory;

                string wkDir = parentDirectory;
                // DIR_PATTERN matches a trailing backslash; without one a separator is appended
                // first, so logs and logs\ both become logs\trn\ for the trn type.
                if (!Regex.IsMatch(wkDir, DIR_PATTERN)) {
                    wkDir += Path.DirectorySeparatorChar;
                }
                wkDir += logType + Path.DirectorySeparatorChar;

                this.currentDirectory = wkDir;
                // Numbering starts at 1; InitializeLogFiles may raise it from existing files.
                this.currentNo = FILE_NUMBER_DEFAULT;
                this.currentDate = currentDate;
            }

            /// <summary>ログの種別</summary>
            public string LogType {
                get { return this.logType; }
            }
            
            /// <summary>カレントディレクトリを取得する。</summary>
            public string CurrentDirectory {
                get { return this.currentDirectory; }
            }
            
            /// <summary>親ディレクトリを取得する。</summary>
            public string ParentDirectory {
                get { return this.parentDirectory; }
            }

            /// <summary>現在のファイル 連番。</summary>
            public int CurrentNo {
                get { return this.currentNo; }
                set { this.currentNo = value; }
            }
            /// <summary>現在のファイル 作成日付。</summary>
            public DateTime CurrentDate {
                get { return this.currentDate; }
                set { this.currentDate = value; }
            }
        }

        /// <summary>
        /// ファイル情報をソートするクラス。
        /// </summary>
        private class FileSortComparer : IComparer {
            /// <summary>compareDataの等価値。</summary>
            private const int COMPARE_SAME = 0;
            /// <summary>compareDataの 上方値。</summary>
            private const int COMPARE_UP = 1;
            /// <summary>compareDataの 下方値。</summary>
            private const int COMPARE_DOWN = -1;
            /// <summary>ファイル番号の 開始数。</summary>
            private const int FILE_NUMBER_START = 9;

            /// <summary>
            /// ソートを実行する。
            /// </summary>
            /// <param name="compareData1">比較値１。</param>
            /// <param name="compareData2">比較値２。</param>
            /// <returns>比較結果（降順）。</returns>
            public int Compare(object compareData1, object compareData2) {

                // Orders log file names newest first for the sort in GetLogFiles.
                int retData = COMPARE_SAME;
                FileInfo filInfo1 = (FileInfo) compareData1;
                FileInfo filInfo2 = (FileInfo) compareData2;

                // 日付 取得。
                string wkName1 = filInfo1.Name.Substring(0, FILE_DATE_LENGTH);
                string wkName2 = filInfo2.Name.Substring(0, FILE_DATE_LENGTH);

                // ファイル番号比較用。
                string fileNo1 = string.Empty;
                string fileNo2 = string.Empty;

                // ファイル番号取得。
                for (int i = FILE_NUMBER_START; i < filInfo1.Name.Length; i++) {
                    // Reads the number from index 9, just past the date and its underscore, up to
                    // the next underscore, so yyyyMMdd_0012_trn.log gives 0012.
                    if (FILE_NAME_UNDER_SCORE.Equals(filInfo1.Name[i].ToString())) {
                        break;
                    }
                    fileNo1 += filInfo1.Name[i];
                }
                // ファイル番号取得。
                for (int i = FILE_NUMBER_START; i < filInfo2.Name.Length; i++) {
                    if (FILE_NAME_UNDER_SCORE.Equals(filInfo2.Name[i].ToString())) {
                        break;
                    }
                    fileNo2 += filInfo2.Name[i];
                }

                CaseInsensitiveComparer caseInsensitiveComparer = new CaseInsensitiveComparer();

                // 日付が同じである場合。
                if (wkName1.Equals(wkName2)) {

                    // For the same date with equal-length numbers, comparing whole names orders
                    // them numerically because the digits line up. For different lengths the
                    // longer name ranks higher, so 1000 comes above 999. For different dates, the
                    // leading yyyyMMdd makes a plain name comparison chronological.
                    if (fileNo1.Length == fileNo2.Length) {
                        // 文字列を比較する。
                        retData = caseInsensitiveComparer.Compare(filInfo1.Name, filInfo2.Name);
                    } else {
                        // 文字列の長さを比較する。
                        retData = caseInsensitiveComparer.Compare(filInfo1.Name.Length, filInfo2.Name.Length);
                    }
                } else {
                    // 文字列を比較する。
                    retData = caseInsensitiveComparer.Compare(filInfo1.Name, filInfo2.Name);
                }

                // Compareの値を反対にする。
                if (retData == COMPARE_UP) {
                    // Swapping 1 and -1 turns the ascending comparison into the newest-first order
                    // that InitializeLogFiles relies on.
                    retData = COMPARE_DOWN;
                } else if (retData == COMPARE_DOWN) {
                    retData = COMPARE_UP;
                }
                return retData;
            }
        }

        /// <summary>
        /// ログ書き込み処理のデリゲートです。
        /// </summary>
        /// <param name="lockObject">排他ロック用オブジェクト。</param>
        /// <param name="logInfo">ログ情報。</param>
        /// <param name="nowDate">日付。</param>
        /// <param name="logString">ログ文字列。</param>
        private delegate void LogDlg(object lockObject, LogInfo logInfo, DateTime nowDate, string logString);
    }
}
