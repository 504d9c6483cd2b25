/*
 * Locates, loads and checks the environment settings file in the executable's directory,
 * Application.StartupPath. GetFileData reads the file through FileController, keeps the result in
 * a static field exposed by EnvFileData, and maps file errors to InternalFileAccessException or
 * FatalApplicationException. ValidateEnvData checks only the Mode section. A TEST value must be
 * "1", and four URLs and four IP addresses must then be well formed. A CA_RETRY value must be "1",
 * and the optional interval values must be positive integers, with the maximum above the default.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    internal class EnvironmentManager
    {
        #region 固定値
        private const string F_NAME_ENVIRONMENT = "EBConnect.ini";
        private const int URL_MIN_LENGTH = 12;
        private const int URL_MAX_LENGTH = 256;
        /// <summary>
        /// Checks shape only: four dot-separated groups of one to three digits, so a group may
        /// exceed 255.
        /// </summary>
        private const string IP_PATTERN = @"^[\d]{1,3}\.[\d]{1,3}\.[\d]{1,3}\.[\d]{1,3}$";
        #endregion

        /// <summary>
        /// All members are static, so no instance is ever created.
        /// </summary>
        private EnvironmentManager()
        { }

        #region 変数
        /// <summary>
        /// Last successfully loaded data. It is null until GetFileData succeeds, and a later
        /// failure does not clear it.
        /// </summary>
        private static EnvironmentFileData envFileData;
        #endregion

        /// <summary>
        /// 環境情報ファイルの存在チェックを行います。
        /// </summary>
        /// <returns>存在する場合はtrue、存在しない場合はfalse</returns>
        /// <exception cref="FatalApplicationException">予期せぬエラー時は本例外が発生します。</exception>
        public static bool ExistsFile()
        {
            bool exists = false;
            try
            {
                // Same path that GetFileData loads from.
                string filePath = Application.StartupPath + Path.DirectorySeparatorChar + F_NAME_ENVIRONMENT;
                exists = File.Exists(filePath);
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
            return exists;
        }

        /// <summary>
        /// 環境情報ファイルから、情報を取得します。
        /// </summary>
        /// <returns>環境情報ファイルデータ</returns>
        /// <exception cref="InternalFileAccessException">
        /// 環境情報ファイルのアクセスに失敗した場合、本例外が発生します。
        /// </exception>
        /// <exception cref="FatalApplicationException">予期せぬエラー時は本例外が発生します。</exception>
        public static EnvironmentFileData GetFileData()
        {
            EnvironmentFileData fileData = null;
            try
            {
                EnvironmentFileInfo environmentFileInfo = new EnvironmentFileInfo();
                environmentFileInfo.FileType = "02010007";
                environmentFileInfo.FilePath = Application.StartupPath + Path.DirectorySeparatorChar + F_NAME_ENVIRONMENT;
                // The static field is assigned only after Load returns, so a failed load keeps the
                // previously loaded data.
                fileData = (EnvironmentFileData)FileController.Load(environmentFileInfo);
                envFileData = fileData;
            }
            catch (FileNotExistException e)
            {
                throw new InternalFileAccessException(e);
            }
            catch (FileReadException e)
            {
                throw new InternalFileAccessException(e);
            }
            catch (FileIOException e)
            {
                throw new FatalApplicationException(e);
            }
            catch (FatalApplicationException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }

            return fileData;
        }

        /// <summary>
        /// 環境情報ファイルデータのバリデートチェックを行います。
        /// </summary>
        /// <returns>正常の場合はtrue、異常の場合はfalse</returns>
        public static bool ValidateEnvData(EnvironmentFileData fileData)
        {
            bool result = true;
            // fileData must not be null. A null Mode section is accepted, and the result stays
            // true.
            NameValueCollection mode = fileData.Mode;

            if (mode != null)
            {
                // 接続先IP／URL
                if (mode["TEST"] != null)
                {
                    // Any TEST value other than "1" fails at once. With "1", the connection URLs
                    // and IPs below must all pass.
                    result = "1".Equals(mode["TEST"]);
                    if (result)
                    {
                        string[] urlKeys = { "EB_URL", "CA_URL_NEW", "CA_URL_UPD", "CA_URL_TRN" };
                        // Each key must pass both the length-and-attribute check and the
                        // absolute-URI check. The first failure stops the loop with result false.
                        foreach (string urlKey in urlKeys)
                        {
                            string url = mode[urlKey];
                            // 12以上256以下かゼロ文字は可
                            result = DataUtilities.IsValidDataLengthAndAttr(url, URL_MIN_LENGTH, URL_MAX_LENGTH, DataAttributeTypes.Uri);
                            if (result)
                            {
                                // 絶対URIの正しい形式は可（相対URI、URN形式は加味しない）
                                result = Uri.IsWellFormedUriString(url, UriKind.Absolute);
                            }
                            if (!result)
                            {
                                break;
                            }
                        }

                        if (result)
                        {
                            string[] ipKeys = { "EB_IP", "CA_IP_NEW", "CA_IP_UPD", "CA_IP_TRN" };
                            foreach (string ipKey in ipKeys)
                            {
                                string ip = mode[ipKey];
                                // A missing IP key fails validation.
                                if (ip != null)
                                {
                                    // foo.foo.foo.foo は不可。203.0.113.30 は可
                                    result = Regex.IsMatch(ip, IP_PATTERN);
                                }
                                else
                                {
                                    result = false;
                                }        
                                
                                if (!result)
                                {
                                    break;
                                }
                            }
                        }

                    }
                }

                // Web用証明書再取得チェック
                if (mode["CA_RETRY"] != null)
                {
                    // 1は可。0は不可
                    if (!"1".Equals(mode["CA_RETRY"]))
                    {
                        // This runs even when the TEST checks already failed. It can set result to
                        // false but never back to true.
                        result = false;
                    }
                }

                // 全銀間隔監視
                if (result)
                {
                    // Keys are checked in this order, so DEFAULT is validated before MAX is
                    // compared with it. Example: DEFAULT "30", MAX "60", RATE "2" passes; MAX "30"
                    // fails because MAX must be strictly greater.
                    string[] zenginIntervalKeys = { "ZENGIN_INTERVAL_DEFAULT", "ZENGIN_INTERVAL_MAX", "ZENGIN_INTERVAL_RATE" };
                    foreach (string zenginIntervalKey in zenginIntervalKeys)
                    {
                        string zenginInterval = mode[zenginIntervalKey];
                        if (zenginInterval == null)
                        {
                            // A missing key is skipped and leaves result unchanged.
                            continue;
                        }

                        // 数値形式以外は不可
                        result = DataUtilities.IsValidDataAttr(zenginInterval, DataAttributeTypes.Number);
                        if (result)
                        {
                            // If a value passes the number check but cannot be parsed as an Int32,
                            // Int32.Parse throws and the exception leaves this method uncaught.
                            Int32 zenginIntervalVal = Int32.Parse(zenginInterval);

                            // 「ZENGIN_INTERVAL_MAX」は「ZENGIN_INTERVAL_DEFAULT」より大きい数値以外は不可
                            if ("ZENGIN_INTERVAL_MAX".Equals(zenginIntervalKey))
                            {
                                // MAX is compared with DEFAULT, which is parsed again here. This
                                // fails validation when DEFAULT is missing or not numeric, because
                                // the checks above skip missing keys.
                                Int32 zenginIntervalDef;
                                result = Int32.TryParse(mode["ZENGIN_INTERVAL_DEFAULT"], out zenginIntervalDef) && zenginIntervalVal > zenginIntervalDef;
                            }
                            // 0以下の数値は不可
                            else
                            {
                                // DEFAULT and RATE must be at least 1.
                                result = zenginIntervalVal > 0;
                            }
                        }
                        if (!result)
                        {
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 環境情報ファイルデータを取得します。
        /// </summary>
        public static EnvironmentFileData EnvFileData
        {
            get
            {
                // Returns the stored data without reading the file; null before the first
                // successful GetFileData.
                return envFileData;
            }

        }

    }
}
