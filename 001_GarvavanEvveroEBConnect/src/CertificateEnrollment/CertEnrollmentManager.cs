/*
 * Keeps, in static fields, the certificate enroller chosen for the running Windows major version
 * and the CA retry setting, and forwards PKCS#10 creation and PKCS#7 import to that enroller.
 * Initialize must run first, and CAConnectInitializer calls it in both normal and bridge mode.
 * Creation failures come out as CertEnrollCreateFailureException, and import failures come out as
 * CertImportFailureException after three attempts.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;

namespace Garvavan.Evvero.EBConnect.CertificateEnrollment
{
	/// <summary>
	/// EnrollmentAPI実行クラスの管理クラス
	/// </summary>
    internal class CertEnrollmentManager
	{
		/// <summary> Windows Vista のメジャーバージョン </summary>
		private const int OS_VERSION_MAJOR_VISTA = 6;
		/// <summary> 証明書取込のリトライ回数 </summary>
		private const int CERT_IMPORT_LIMIT = 3;

		/// <summary> EnrollmentAPI実行クラス </summary>
		private static ICertEnroller enroller;
		/// <summary> CA接続回数 </summary>
		private static string caRetry;

		/// <summary>
		/// CA接続回数
		/// </summary>
		public static string CARetry
		{
			// This holds the raw text from the environment file, or "0" when that text is absent.
			// It is not parsed here.
			get { return CertEnrollmentManager.caRetry; }
		}

		/// <summary>
		/// マネージャを初期化します。
		/// </summary>
		/// <param name="fileData">環境ファイルデータ</param>
		public static void Initialize(EnvironmentFileData fileData)
		{
			//--------------------------------
			// OSのメジャーバージョンにより変更
			//--------------------------------
		    if (OS_VERSION_MAJOR_VISTA <= Environment.OSVersion.Version.Major)
		    {
		        // Vista以降
		        CertEnrollmentManager.enroller = new CX509EnrollmentProxy();
		    }
		    else
		    {
		        // XPまで
		        CertEnrollmentManager.enroller = new CEnrollProxy();
		    }

		    String tmp = null;
            // The value comes from the CA_RETRY entry of the Mode section. A missing file, section
            // or entry gives "0".
            if (fileData != null && fileData.Mode != null)
            {
                tmp = fileData.Mode["CA_RETRY"];
            }
            if (tmp != null)
            {
                CertEnrollmentManager.caRetry = tmp;
            }
            else
            {
                CertEnrollmentManager.caRetry = "0";
            }
		}

		/// <summary>
		/// 認証局用のPKCS#10ファイルを作成を行います。
		/// </summary>
		/// <param name="request"> 認証局要求オブジェクト </param>
		/// <returns> ＰＫＣＳ＃１０証明書 </returns> 
		public static String CreatePkcs10(EnrollRequest request)
		{
			String pkcs10 = string.Empty;
			try
			{
				// If Initialize was never called, the enroller is null and this throws
				// NullReferenceException, which is wrapped below.
				pkcs10 = CertEnrollmentManager.enroller.CreatePkcs10(request);
			} 
			catch (CertEnrollCreateFailureException ex)
			{
				// An exception that is already this type is passed on unwrapped. Anything else is
				// wrapped in the catch that follows.
				throw ex;
			}
			catch (Exception ex)
			{
				throw new CertEnrollCreateFailureException(ex);
			}
			return pkcs10;
		}

        /// <summary>
        /// PKCS#7証明書を取り込みます。失敗した場合はリトライします。
        /// </summary>
        /// <param name="certPkcs7"> ＰＫＣＳ＃７証明書 </param>
		public static void ImportCert(String certPkcs7)
		{
            Exception ex = null;
            // Retries happen immediately, with no delay. For example, a failure followed by a
            // success clears ex and returns normally, while three failures wrap the last
            // exception.
            for (Int32 i = 0; i < CERT_IMPORT_LIMIT; ++i)
            {
                try
                {
                    CertEnrollmentManager.enroller.ImportCert(certPkcs7);
                    ex = null;
                    break;
                }
                catch (Exception targetEx)
                {
                    ex = targetEx;
                }
            }
			
            if (ex != null)
            {
                throw new CertImportFailureException(ex);
            }
		}
	}
}
