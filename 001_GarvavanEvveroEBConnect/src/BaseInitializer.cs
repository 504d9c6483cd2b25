/*
 * Shared start-up steps for initializer subclasses, each of which implements Initialize and calls
 * these helpers. CheckCertExpiryDate builds the warning-day thresholds and registers a
 * ClientCertChecker as a notifier that is removed when activation exits. It then snapshots all
 * client certificates into checkedCertDataList and starts the check. The checker reports back
 * through OnCertExpiryDateCheckCompleted, which compares that snapshot with a fresh read and saves
 * changed message timings. The other helpers read a configuration attribute, load and validate the
 * environment file, test the OS version and fix the TLS protocol.
 */
using System;
using System.Configuration;
using System.Net;
using System.Text.RegularExpressions;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.IOManagement;
using Garvavan.Evvero.EBConnect.Notification;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect
{
    internal abstract class BaseInitializer
    {
		/// <summary>
		/// A zero anywhere in the configured days rejects the whole configured list, and the
		/// defaults are kept.
		/// </summary>
		private const short INVALID_CAUTION_DAY = 0;
		/// <summary>
		/// Default thresholds in days, already in descending order, so they are used without
		/// sorting.
		/// </summary>
		private const short ENV_CAUTION_DAYS_DEFAULT_1 = 45;
		private const short ENV_CAUTION_DAYS_DEFAULT_2 = 30;
		private const short ENV_CAUTION_DAYS_DEFAULT_3 = 14;
		private const short ENV_CAUTION_DAYS_DEFAULT_4 = 7;
		private const string ACF_SEPARATER = "/";
		protected const string ACF_EVVERO_SECT_GRP_SETTINGS = "evveroSettings";
		protected const string ACF_EVVERO_SECT_DATA_FOLDER = "dataFolder";
		protected const string ACF_EVVERO_ATTR_DF_NAME = "name";
		protected const string EBCONNECT_ENV_DATA_MODE = "EBCONNECT_ENV_DATA_MODE";
		private const char EDIT_CHAR_COMMA = ',';
		/// <summary>
		/// Accepts exactly four comma-separated numbers of one or two digits, with spaces allowed
		/// around each, so the split yields four parts and Int16.Parse cannot overflow.
		/// </summary>
		private const string PATTERN_CAUTIONDATE = @"^([ ]*[0-9]{1,2}[ ]*,){3}[ ]*[0-9]{1,2}[ ]*$";
		private const int OS_VERSION_MAJOR_2000_XP = 5;
		private const int OS_VERSION_MINOR_2000 = 0;
		private const int OS_VERSION_MINOR_XP = 1;
		private const int OS_VERSION_MAJOR_VISTA = 6;
		private const string OS_VERSION_SERVICE_PACK_4 = "Service Pack 4";
		protected const SecurityProtocolType TLS_VERSION = SecurityProtocolType.Tls12;
		/// <summary>
		/// Certificate snapshot taken just before the expiry check. The completion callback
		/// compares it index by index with a fresh read, so it must be assigned before
		/// CheckExpiryDate runs.
		/// </summary>
		private BindClientCertData[] checkedCertDataList;

		public abstract void Initialize(ActivationInfo activationInfo, Properties properties);

        protected void CheckCertExpiryDate(string envCautionDays)
		{
			// --- set certification expiry check params.
			var cautionDateArray = new short[]{ENV_CAUTION_DAYS_DEFAULT_1, ENV_CAUTION_DAYS_DEFAULT_2,
												ENV_CAUTION_DAYS_DEFAULT_3, ENV_CAUTION_DAYS_DEFAULT_4};
			// A null setting, a string that fails the pattern, or one containing a zero all leave
			// the defaults 45, 30, 14, 7 in place.
			if (envCautionDays != null)
			{
				short[] setCautionDateArray = null;
				if (Regex.IsMatch(envCautionDays, PATTERN_CAUTIONDATE))
				{
					var user_setCautionDateArray = envCautionDays.Split((char)EDIT_CHAR_COMMA);
					setCautionDateArray = new short[user_setCautionDateArray.Length];
					for (int i = 0; i < user_setCautionDateArray.Length; i++)
						{
							setCautionDateArray[i] = Int16.Parse(user_setCautionDateArray[i].Trim());
						}
           			// Example: "7, 30, 14, 45" parses to 7, 30, 14, 45 and is copied over the
           			// defaults. It is then sorted to 7, 14, 30, 45 and reversed to 45, 30, 14, 7,
           			// so the thresholds always end up descending.
           			if (Array.IndexOf (setCautionDateArray, INVALID_CAUTION_DAY) < 0)
						{
							setCautionDateArray.CopyTo(cautionDateArray, 0);
							Array.Sort(cautionDateArray);
							Array.Reverse(cautionDateArray);
						}
				}
			}
				
			// --- check certification expiry date.
			var clientCertChecker = new ClientCertChecker();
			clientCertChecker.ExpiryDateCheckCallback = OnCertExpiryDateCheckCompleted;
			NotificationManager.AddNotifier(clientCertChecker);

			// The checker stays registered as a notifier until activation exits and this callback
			// removes it.
			ActivationCallbackDlg actCallbackDlg = 
				delegate()
				{
					NotificationManager.RemoveNotifier(clientCertChecker);
				};
			ActivationManager.AddExitedCallback(actCallbackDlg);

			checkedCertDataList = ClientCertManager.GetAllCert();
			clientCertChecker.CheckExpiryDate(cautionDateArray, checkedCertDataList);
		}
	
		/// <summary>
		/// Acts only on NormalEnd and ignores every other status. nextMsgTimingList and the fresh
		/// certificate list are read at the same indexes as the snapshot, so each is expected to
		/// have an entry for every snapshot certificate.
		/// </summary>
		private void OnCertExpiryDateCheckCompleted(NotificationStatus result, short[] nextMsgTimingList)
		{
			if (result == NotificationStatus.NormalEnd)
			{
				try
				{
					BindClientCertData[] updatedCertDataList = ClientCertManager.GetAllCert();

					// a flag of whether writes the client cert file or not when normally end.
					var writeCertFileFlag = false;

					string[] serialNumberList = new string[checkedCertDataList.Length];
					short[] msgOutputTimingList = new short[checkedCertDataList.Length];

					// If a certificate's serial is unchanged, its old timing is kept unless the
					// checker produced a different one, in which case the new timing is used and
					// the file is marked for writing. If the serial changed since the snapshot,
					// the new serial and its stored timing are taken as they are. Example: same
					// serial, snapshot timing 30 and next timing 14 give 14 and a write.
					for (int i=0; i < checkedCertDataList.Length; i++)
					{
						// already updated Serial No. by the outer app when normally end.
						if ( string.Equals(checkedCertDataList[i].SerialNo, updatedCertDataList[i].SerialNo) )
						{
							serialNumberList[i] = checkedCertDataList[i].SerialNo;
							
							// not updated yet, by me for the next.
							if (checkedCertDataList[i].MessageOutputTiming == nextMsgTimingList[i])
							{
								msgOutputTimingList[i] = checkedCertDataList[i].MessageOutputTiming;
							} 
							// updated by me.
							else 
							{
								msgOutputTimingList[i] = nextMsgTimingList[i];
								writeCertFileFlag = true;
							}
						}
						// updated Serial No..
						else 
						{
							serialNumberList[i] = updatedCertDataList[i].SerialNo;
							msgOutputTimingList[i] = updatedCertDataList[i].MessageOutputTiming;
						}
					}

					// The file is rewritten only when a timing changed for a certificate whose
					// serial is unchanged; a changed serial alone does not trigger a write.
					if (writeCertFileFlag)
					{
						var clientCertFileData = new ClientCertFileData(serialNumberList, msgOutputTimingList);
						ClientCertManager.SaveToFile(clientCertFileData);
					}
				}
				catch (Exception ex)
				{
					// Any error, including an index past the end of a shorter list, is only
					// logged, and a failure while logging is swallowed so it does not propagate
					// out of the callback.
					try
					{
						LoggingService.ErrorLog(ex);
					}
					catch
					{
					}
				}
			}
		}
 
		/// <summary>
		/// Looks up the section at "group/section", for example "evveroSettings/dataFolder", and
		/// casts it to IDictionary. It returns the attribute's string value, or null when either
		/// the section or the attribute is absent.
		/// </summary>
		protected string GetAppSettingsValue(string groupName, string sectionName, string attributeName)
		{
			string atttibuteValue = null;
			var dataFolderSection = (System.Collections.IDictionary)ConfigurationManager.GetSection(groupName + ACF_SEPARATER + sectionName);
			if (dataFolderSection != null)
			{
				if (dataFolderSection[attributeName] != null)
				{
					atttibuteValue = dataFolderSection[attributeName].ToString();
				}
			}

			return atttibuteValue;
		}		

		protected EnvironmentFileData GetEnvironmentFileData()
		{
			EnvironmentFileData environmentFileData = null;
			
			// Returns null when there is no environment file. An existing file that fails
			// validation throws EnvironmentSettingsException instead.
			if (EnvironmentManager.ExistsFile())
			{
				environmentFileData = EnvironmentManager.GetFileData();
				if (!EnvironmentManager.ValidateEnvData(environmentFileData))
				{
					throw new EnvironmentSettingsException();
				}

				// A Mode entry "TEST" equal to "1" shows a warning dialog about the
				// connection-test environment. The dialog is registered as a notifier and removed
				// on activation exit, in the same way as the certificate checker.
				if (environmentFileData.Mode != null && "1".Equals(environmentFileData.Mode["TEST"]))
				{
					var messageDialog = new MessageDialog();
					NotificationManager.AddNotifier(messageDialog);

					ActivationCallbackDlg actCallbackDlg = 
						delegate()
						{
							NotificationManager.RemoveNotifier(messageDialog);
						};
					ActivationManager.AddExitedCallback(actCallbackDlg);

					messageDialog.Show("ご注意ください。\r\n環境設定ファイルにより、接続試験環境への接続先設定が行われました。\r\nセンタ取引業務は接続試験環境で行われるため、実際の業務は行われません。", "接続環境について", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
				}

				// Stored in the application domain under EBCONNECT_ENV_DATA_MODE whenever the file
				// exists, even when Mode is null.
				AppDomain.CurrentDomain.SetData(EBCONNECT_ENV_DATA_MODE, environmentFileData.Mode);
			}
			
			return environmentFileData;
		}
		
		/// <summary>
		/// Accepts 5.0 only when the service pack string is exactly "Service Pack 4", any other
		/// 5.x, all 6.x and any major version above 6. Everything below 5 fails. Example: 5.0 with
		/// "Service Pack 3" returns false, while 10.0 returns true through the outer default.
		/// </summary>
		protected bool IsValidOSVersion()
		{
			var result = false;

			// OS Version
			int majorVersion = Environment.OSVersion.Version.Major;
			int minorVersion = Environment.OSVersion.Version.Minor;
			string servicePack = Environment.OSVersion.ServicePack;

			switch (majorVersion)
			{
				case OS_VERSION_MAJOR_2000_XP:
					switch (minorVersion)
					{
						case OS_VERSION_MINOR_2000:
							if (OS_VERSION_SERVICE_PACK_4.Equals(servicePack))
							{
								result = true;
							}
							break;
						case OS_VERSION_MINOR_XP:
							result = true;
							break;
						default :
							if(OS_VERSION_MINOR_XP < minorVersion)
							{
								result = true;
							}
							break;
					}
					break;
				case OS_VERSION_MAJOR_VISTA:
					result = true;
					break;
				default :
					if(OS_VERSION_MAJOR_VISTA < majorVersion)
					{
						result = true;
					}
					break;
			}

			return result;
		}

		protected void SetTlsVersion()
        {
            // Assigns rather than adds a flag, so TLS 1.2 becomes the only protocol
            // ServicePointManager enables for connections in the whole process.
            ServicePointManager.SecurityProtocol = TLS_VERSION;
        }
    }
}
