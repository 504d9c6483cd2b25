using System;
using System.IO;
using System.Text;
using Garvavan.Evvero.EBConnect;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Info;

namespace Garvavan.Evvero.EBConnect.FileIO
{
	/// <summary>
	/// FileEnvironment の概要の説明です。
	/// </summary>
	internal class FileEnvironments
	{
		/// <summary>会社名</summary>
		private const string		COMPANY_NAME						 = "GARVAVAN";//!< 会社名

		/// <summary>実行ファイル名</summary>
		private const string		SOLUTION_NAME						 = "EVVERO";//!< 実行ファイル名

		/// <summary>メニュー連携ディレクトリ名</summary>
		private const string		MENU								 = "Menu";//!< メニュー連携ディレクトリ名

		/// <summary>サービス連携ディレクトリ名</summary>
		private const string		SERVICE								 = "Service";//!< サービス連携ディレクトリ名

		/// <summary>一時ディレクトリ名</summary>
		private const string		TEMP								 = "Temp";//!< 一時ディレクトリ名

		/// <summary>ログディレクトリ名</summary>
		private const string		LOG									 = "Log";//!< ログディレクトリ名

		/// <summary>AP固有データ用ディレクトリ</summary>
		private static string		dirData;//!< AP固有データ用ディレクトリ

		/// <summary>メニュー連携ディレクトリ</summary>
		private static string		dirMenu;//!< メニュー連携ディレクトリ

		/// <summary>サービス連携ディレクトリ</summary>
		private static string		dirService;//!< サービス連携ディレクトリ

		/// <summary>一時データ書き込みディレクトリ</summary>
		private static string		dirTemporary;//!< 一時データ書き込みディレクトリ

		/// <summary>ログ書き込みディレクトリ</summary>
		private static string		dirLog;//!< ログ書き込みディレクトリ

		/// <summary>
		/// FileEnvirementクラス初期化処理
		/// </summary>
		/// <param name="dataFolderName">データフォルダ名</param>
		public static void Initialize(string dataFolderName)
		{
			// Builds the path %APPDATA%\GARVAVAN\EVVERO\<dataFolderName>\ with a trailing
			// separator, so subfolder names can be added straight onto it.
			StringBuilder buffer = new StringBuilder();
			buffer.Append(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
			buffer.Append(Path.DirectorySeparatorChar);
			buffer.Append(COMPANY_NAME);
			buffer.Append(Path.DirectorySeparatorChar);
			buffer.Append(SOLUTION_NAME);
			buffer.Append(Path.DirectorySeparatorChar);
			buffer.Append(dataFolderName);
			buffer.Append(Path.DirectorySeparatorChar);
			// Every DirXxx value ends with a separator, so callers append a file name directly,
			// for example DirLog + "a.txt".
			FileEnvironments.dirData = buffer.ToString();

			// メニュー連携ディレクトリを作成
			FileEnvironments.dirMenu = FileEnvironments.dirData + MENU + Path.DirectorySeparatorChar;

			// サービス連携ディレクトリを作成
			FileEnvironments.dirService = FileEnvironments.dirData + SERVICE + Path.DirectorySeparatorChar;

			// 一時データ書き込みディレクトリを作成
			FileEnvironments.dirTemporary = FileEnvironments.dirData + TEMP + Path.DirectorySeparatorChar;

			// ログ書き込みディレクトリを作成
			FileEnvironments.dirLog = FileEnvironments.dirData + LOG + Path.DirectorySeparatorChar;
		}

		/// <summary>
		/// AP固有データ用ディレクトリへのアクセサ
		/// </summary>
		public static string DirData
		{
			// Returns null until Initialize has run. The same holds for all the accessors below.
			get{return dirData;}
		}

		/// <summary>
		/// メニュー連携ディレクトリへのアクセサ
		/// </summary>
		public static string DirMenu
		{
			get{return dirMenu;}
		}

		/// <summary>
		/// サービス連携ディレクトリへのアクセサ
		/// </summary>
		public static string DirService
		{
			get{return dirService;}
		}

		/// <summary>
		/// 一時ディレクトリへのアクセサ
		/// </summary>
		public static string DirTemporary
		{
			get{return dirTemporary;}
		}

		/// <summary>
		/// ログ書き込みディレクトリへのアクセサ
		/// </summary>
		public static string DirLog
		{
			get{return dirLog;}
		}
	}
}
