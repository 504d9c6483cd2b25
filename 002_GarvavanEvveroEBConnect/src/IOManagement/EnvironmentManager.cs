/*
 * Finds EBConnect.ini in the executable's startup directory, loads it through FileController and
 * caches the result in a static field read by EnvFileData. That field stays null until GetFileData
 * has loaded the file once. ValidateEnvData checks only the Mode section: the test-mode URLs and
 * IP addresses, the CA_RETRY flag and the polling interval values.
 */
using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;

using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    ///　Environment（.ini）ファイル操作を行うクラスです。
    /// </summary>
    internal class EnvironmentManager
    {
        #region [定数]
        /// <summary>
        /// 管理対象のファイル名
        /// </summary>
        private const string F_NAME_ENVIRONMENT = "EBConnect.ini";

        /// <summary>
        /// URLの最小文字数
        /// </summary>
        private const int URL_MIN_LENGTH = 12;

        /// <summary>
        /// URLの最大文字数
        /// </summary>
        private const int URL_MAX_LENGTH = 256;

        /// <summary>
        /// IPアドレスのパターン
        /// </summary>
        private const string IP_PATTERN = @"^[\d]{1,3}\.[\d]{1,3}\.[\d]{1,3}\.[\d]{1,3}$";
        #endregion

        #region [メンバ　プライベート]
        /// <summary>
        /// Environment（.ini）ファイル情報を保持するデータクラス
        /// </summary>
        private static EnvironmentFileData envFileData;
        #endregion

        #region [コンストラクタ]
        /// <summary>
        /// コンストラクタ
        /// </summary>
        private EnvironmentManager()
            : base()
        {
        }
        #endregion

        #region [メソッド「ExistsFile」外部参照]
        /// <summary>
        /// 指定されたファイルが存在するかを返却する
        /// </summary>
        /// <returns>true：存在する false：存在しない</returns>
        public static Boolean ExistsFile()
        {
            bool result = false;
            try
            {
                // Application.StartupPath is the folder of the running executable, so this checks
                // for the file beside the program.
                string fileName = Application.StartupPath + Path.DirectorySeparatorChar + F_NAME_ENVIRONMENT;
                result = File.Exists(fileName);
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }

            return result;
        }
        #endregion

        #region [メソッド「GetFileData」外部参照]
        /// <summary>
        /// 指定されたファイルを読み込み、ファイル情報データを取得する
        /// </summary>
        /// <returns>環境変数の設定を保持したEnvironmentファイルデータを返す</returns>
        public static EnvironmentFileData GetFileData()
        {
            EnvironmentFileData fileData = null;
            try
            {
                // ファイル読み込み処理
                EnvironmentFileInfo fileInfo = new EnvironmentFileInfo();
                fileInfo.FileType = "02010007";
                fileInfo.FilePath = Application.StartupPath + Path.DirectorySeparatorChar + F_NAME_ENVIRONMENT;

                // The cache is set only after the load succeeds. A failed load keeps any earlier
                // value.
                fileData = (EnvironmentFileData)FileController.Load(fileInfo);

                // ファイルデータをマネージャーが持っておく
                envFileData = fileData;
            }
            catch (FileNotExistException ex)
            {
                // Not-found and read failures become InternalFileAccessException. Other
                // FileIOException types become FatalApplicationException.
                throw new InternalFileAccessException(ex);
            }
            catch (FileReadException ex)
            {
                throw new InternalFileAccessException(ex);
            }
            catch (FileIOException ex)
            {
                throw new FatalApplicationException(ex);
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
            return fileData;
        }
        #endregion

        #region [メソッド「ValidateEnvData」外部参照]
        /// <summary>
        /// Validation checks the Mode section; a null section passes. If TEST is present it must be
        /// "1", and then the four URL keys and four IP keys are all required. CA_RETRY, when
        /// present, must be "1". The interval keys are checked only while the result is still true.
        /// </summary>
        public static bool ValidateEnvData(EnvironmentFileData fileData)
        {
            bool result = true;
            NameValueCollection modeSettings = fileData.Mode;

            if (modeSettings != null)
            {
                // モード設定: テスト環境
                if (modeSettings["TEST"] != null)
                {
                    result = "1".Equals(modeSettings["TEST"]);
                    if (result)
                    {
                        // URLフォーマット: 12～256文字
                        string[] urlKeys = { "EB_URL", "CA_URL_NEW", "CA_URL_UPD", "CA_URL_TRN" };
                        // Each URL must have 12 to 256 characters, pass the Uri attribute check
                        // and be a well-formed absolute URI. A missing key fails, and the first
                        // failure stops the loop.
                        foreach (string key in urlKeys)
                        {
                            string val = modeSettings[key];
                            result = DataUtilities.IsValidDataLengthAndAttr(
                                val, URL_MIN_LENGTH, URL_MAX_LENGTH, DataAttributeTypes.Uri);
                            if (result)
                            {
                                result = Uri.IsWellFormedUriString(
                                    val,
                                    UriKind.Absolute);
                            }
                            if (false == result)
                            {
                                break;
                            }
                        }

                        // IPアドレスフォーマット
                        if (result)
                        {
                            string[] ipKeys = { "EB_IP", "CA_IP_NEW", "CA_IP_UPD", "CA_IP_TRN" };
                            foreach (string key in ipKeys)
                            {
                                string val = modeSettings[key];
                                if (val != null)
                                {
                                    result = Regex.IsMatch(val, IP_PATTERN);
                                }
                                else
                                {
                                    result = false;
                                }

                                if (false == result)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }

                // モード設定: 認証局再送フラグ（1固定）
                if (modeSettings["CA_RETRY"] != null)
                {
                    // This check runs even when the result is already false. It can only turn the
                    // result false, never back to true.
                    if (false == ("1".Equals(modeSettings["CA_RETRY"])))
                    {
                        result = false;
                    }
                }

                // モード設定: ポーリング間隔（数字）
                if (result)
                {
                    string[] intervalKeys = { "ZENGIN_INTERVAL_DEFAULT", "ZENGIN_INTERVAL_MAX", "ZENGIN_INTERVAL_RATE" };
                    // Each interval key is optional, but when present it must pass the Number
                    // check. DEFAULT and RATE must be above 0, and MAX must be greater than
                    // DEFAULT. For example, DEFAULT=30 with MAX=30 fails. int.Parse throws if a
                    // value passes the Number check but does not fit an int.
                    foreach (string key in intervalKeys)
                    {
                        string val = modeSettings[key];
                        if (val != null)
                        {
                            result = DataUtilities.IsValidDataAttr(val, DataAttributeTypes.Number);
                            if (result)
                            {
                                int intVal = int.Parse(val);
                                if ("ZENGIN_INTERVAL_MAX".Equals(key))
                                {
                                    // 最大値は設定値より大きい値
                                    string defaultStr = modeSettings["ZENGIN_INTERVAL_DEFAULT"];
                                    // DEFAULT comes first in the key list, so when it is present
                                    // it has already been checked before MAX is reached. If
                                    // DEFAULT is missing, MAX always fails.
                                    result = (defaultStr != null) && (intVal > int.Parse(defaultStr));
                                }
                                else
                                {
                                    result = (intVal > 0);
                                    // 増加率や既定値が0というのはおかしそうなのでNG。
                                }
                            }

                            if (false == result)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }
        #endregion

        #region [プロパティ]
        /// <summary>
        /// Environment（.ini）ファイル情報ファイルデータを取得する・保持する
        /// </summary>
        public static EnvironmentFileData EnvFileData
        {
            // Returns null until GetFileData has loaded the file once.
            get { return EnvironmentManager.envFileData; }
        }
        #endregion
    }
}
