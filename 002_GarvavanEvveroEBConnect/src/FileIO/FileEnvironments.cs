/*
 * Computes a per-user data folder path under the roaming application-data folder and four
 * subfolder paths inside it, and keeps all five in static fields read through properties. No
 * folder is created here. Every property returns null until Initialize has run, and calling
 * Initialize again replaces all five paths.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;

namespace Garvavan.Evvero.EBConnect.FileIO
{
    /// <summary>
    /// EBConnectのパブリックファイルを管理するクラス。
    /// </summary>
    internal class FileEnvironments
    {
        //======================================================
        // 定数
        //======================================================

        /// <remarks>会社名</remarks>
        private const string COMPANY_NAME = "GARVAVAN";

        /// <remarks>ソリューション名</remarks>
        private const string SOLUTION_NAME = "EVVERO";



        // for Menu
        private const string MENU = "Menu";

        // for Service
        private const string SERVICE = "Service";

        // 一時
        private const string TEMP = "Temp";

        // ログ
        private const string LOG = "Log";

        //======================================================
        // private フィールド
        //======================================================


        private static string dirData;
        /// <summary>
        /// Each subfolder path is derived from dirData and ends with a separator, so a file name
        /// can be appended directly.
        /// </summary>
        private static string dirMenu;
        private static string dirService;
        private static string dirTemporary;
        private static string dirLog;


        //======================================================
        // Public Methods
        //======================================================



        //初期化処理 


        public static void Initialize(string dataFolderName)
        {
            // Builds the folder path as AppData\GARVAVAN\EVVERO\<dataFolderName>\ and always ends
            // it with a separator, so the subfolders below can be added by plain concatenation.
            StringBuilder builder = new StringBuilder();


            // ApplicationData resolves to the current user's roaming profile folder.
            builder.Append(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));

            builder.Append(Path.DirectorySeparatorChar);

            builder.Append(COMPANY_NAME);

            builder.Append(Path.DirectorySeparatorChar);

            builder.Append(SOLUTION_NAME);

            builder.Append(Path.DirectorySeparatorChar);

            // dataFolderName is appended as given. A null or empty value therefore leaves two
            // separators in a row after EVVERO.
            builder.Append(dataFolderName);
           
            builder.Append(Path.DirectorySeparatorChar);

            dirData = builder.ToString();

            // Gives, for example, "...\EVVERO\<dataFolderName>\Menu\"; the folder is only named
            // here, never created.
            dirMenu = dirData + MENU + Path.DirectorySeparatorChar;

            // With dataFolderName "Work" on Windows, the result ends in
            // \GARVAVAN\EVVERO\Work\Service\.
            dirService = dirData + SERVICE + Path.DirectorySeparatorChar;

            dirTemporary = dirData + TEMP + Path.DirectorySeparatorChar;

            dirLog = dirData + LOG + Path.DirectorySeparatorChar;

        }


        //======================================================
        // Public Properties
        //======================================================

        public static string DirData
        {
            // Null until Initialize is called.
            get { return dirData; }
            
        }

        public static string DirMenu
        { 
            get { return dirMenu; }
        }

        public static string DirService
        { 
            get { return dirService; }
        }

        public static string DirTemporary
        { 
            get { return dirTemporary; }
        }

        public static string DirLog
        { 
            get { return dirLog; }
        }


    }
}
