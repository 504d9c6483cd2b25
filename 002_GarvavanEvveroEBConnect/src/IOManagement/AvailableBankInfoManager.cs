/*
 * Reads and updates the available-bank file through the index kept by IndexManager, with each
 * lookup keyed by type "02010001" and a ContentCode to get the file's path, version or last check
 * date. When index access reports tampered files, the listed files are deleted and the access is
 * retried once. Exceptions met along the way are gathered in an ApplicationExceptionList and
 * logged by WriteExListErrorLog in each finally block. Where caught, delete, write, read and
 * missing-file failures become InternalFileAccessException, other FileIOException types become
 * FatalApplicationException with their code and type, and anything else is wrapped as fatal.
 */
using System;
using System.IO;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
	/// <summary>
	///   利用可能金融機関ファイルの入出力管理を行うクラス
	/// </summary>
	internal class AvailableBankInfoManager
	{
		/// <summary>
		///   単一レコードのインデックス
		/// </summary>
		private const int IDX_SINGLE_RECORD = 0;

		/// <summary>
		///   単一レコードの長さ
		/// </summary>
		private const int IDX_SINGLE_RECORD_LENGTH = 1;

		/// <summary>
		///   オブジェクトの初期化
		/// </summary>
		private AvailableBankInfoManager()
		{
		}

		/// <summary>
		///   アプリケーションの初期化を行う
		/// </summary>
		public static void Initialize()
		{
			try
			{
				// Creates the service directory if it is absent; any failure here is treated as
				// fatal.
				if (!Directory.Exists(FileEnvironments.DirService.ToString()))
				{
					Directory.CreateDirectory(FileEnvironments.DirService.ToString());
				}
			}
			catch (Exception e)
			{
				throw new FatalApplicationException(e);
			}
		}

		/// <summary>
		///   ファイルデータのインデックスファイル保存処理
		///   （利用可能金融機関判定ファイルの取得に使用する）
		/// </summary>
		public static void SaveAttachmentsToFile(
			AttachmentFileData fileData, string contentCd, string versionNo)
		{
			ApplicationExceptionList exList = null;
			bool isCurrentIgnored = false;

			try
			{
				// The current index entry supplies the file name and path, so the data is saved to
				// the file already registered for this content code.
				IndexData targetIndex = new IndexData("02010001");
				targetIndex.KeyData.Add("ContentCode", contentCd);
				IndexData index = AvailableBankInfoManager.GetIndexData(targetIndex);
				string fileName = index.FileName;

				AttachmentFileInfo file = new AttachmentFileInfo();
				file.FileType = "02019001";
				file.FilePath = index.FullFileName;
				file.FileData = fileData;

				// The file is written before the index is updated, so the index records the new
				// version only after the save succeeds.
				FileController.Save(file);

				// The new entry keeps the same file name and records versionNo.
				IndexData currentIndex = new IndexData("02010001", fileName, versionNo);
				currentIndex.KeyData.Add("ContentCode", contentCd);
				try
				{
					IndexManager.SetIndex(currentIndex);
				}
				catch (FileFalsifiedException e1)
				{
					// 不正ファイル特定時の動作
					exList = new ApplicationExceptionList(e1);
					// Tampered files are deleted and the update is retried once. If that fails,
					// the just-saved file is deleted too and the list's Current exception is
					// thrown, which the outer catches may wrap. isCurrentIgnored keeps that
					// exception out of the log written in finally.
					try
					{
						// ファイルの削除を実行
						ExtendedFileSystemInfo.Delete("02010001", e1.FileList);

						// インデックスデータの更新を実行
						IndexManager.SetIndex(currentIndex);
					}
					catch (Exception e3)
					{
						try
						{
							exList.Add(e3);
							isCurrentIgnored = true;

							// 利用可能金融機関判定ファイルを削除
							ExtendedFileSystemInfo.Delete("02010001", new string[] { file.FilePath });
						}
						catch (Exception e5)
						{
							exList.Add(e5);
						}

						throw exList.Current;
					}
				}
			}
			catch (FileDeleteException e1)
			{
				throw new InternalFileAccessException(e1);
			}
			catch (InternalFileAccessException e)
			{
				throw e;
			}
			catch (FileWriteException e1)
			{
				throw new InternalFileAccessException(e1);
			}
			catch (FileIOException e1)
			{
				throw new FatalApplicationException(
					e1.ExceptionCd, e1.FileType, e1);
			}
			catch (FatalApplicationException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new FatalApplicationException(e);
			}
			finally
			{
				// Runs on success too. exList stays null unless tampering was reported, so
				// normally nothing is logged.
				WriteExListErrorLog(exList, isCurrentIgnored);
			}
		}

		/// <summary>
		///   利用可能金融機関判定ファイルデータの取得処理
		/// </summary>
		/// <returns>取得した利用可能金融機関判定ファイルデータ</returns>
		public static AvailableBankFileData GetFileData(string contentCd)
		{
			AvailableBankFileData availableInfoFileData = null;
			try
			{
				IndexData targetIndex = new IndexData("02010001");
				targetIndex.KeyData.Add("ContentCode", contentCd);
				IndexData index = AvailableBankInfoManager.GetIndexData(targetIndex);

				AvailableBankFileInfo fileInfo = new AvailableBankFileInfo();
				fileInfo.FileType = "02010001";
				fileInfo.FilePath = index.FullFileName;
				// A result of another type throws InvalidCastException, which becomes a
				// FatalApplicationException.
				availableInfoFileData = (AvailableBankFileData)FileController.Load(fileInfo);
			}
			catch (InternalFileAccessException e)
			{
				throw e;
			}
			catch (FileNotExistException e1)
			{
				throw new InternalFileAccessException(e1);
			}
			catch (FileReadException e1)
			{
				throw new InternalFileAccessException(e1);
			}
			catch (FileIOException e1)
			{
				throw new FatalApplicationException(
					e1.ExceptionCd, e1.FileType, e1);
			}
			catch (FatalApplicationException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new FatalApplicationException(e);
			}
			return availableInfoFileData;
		}

		/// <summary>
		///   サービス時間情報の取得処理
		/// </summary>
		/// <param name="bankCd">金融機関コード</param>
		/// <param name="contentCd">サービス内容コード</param>
		/// <param name="mediaType">媒体種別</param>
		/// <returns>処理結果</returns>
		public static AvailableBankFileData GetServiceTimeData(
			string bankCd, string contentCd, string mediaType)
		{
			AvailableBankFileData retVal = null;
			try
			{
				IndexData targetIndex = new IndexData("02010001");
				targetIndex.KeyData.Add("ContentCode", contentCd);

				IndexData index = AvailableBankInfoManager.GetIndexData(targetIndex);
				AvailableBankFileInfo fileInfo = new AvailableBankFileInfo();
				fileInfo.FileType = "02010001";
				fileInfo.FilePath = index.FullFileName;
				AvailableBankFileData fileData =
					(AvailableBankFileData)FileController.Load(fileInfo);
				bool isCdMatched = false;
				bool isTimeFound = false;

				// Only the first record whose bank code matches is examined: isCdMatched stops
				// later records even when no time record there has the media type. With a media
				// type, the result holds that bank record with only its first matching time
				// record. For example, media A and B with mediaType B give one record holding just
				// B. Without a media type, all its time records are returned.
				foreach (AvailableBankInfoRecord record in fileData.BankInfoRecord)
				{
					if (!isCdMatched && record.BankRecord.BankCd.Equals(bankCd))
					{
						// 金融機関コードが一致した場合
						isCdMatched = true;

						if (mediaType != null)
						{
							// 媒体種別を指定した場合
							foreach (AvailableBankTimeRecord timeRecord in record.TimeRecord)
							{
								// 媒体種別が一致した場合、一致した媒体種別情報のみをデータとしてセットする
								if (timeRecord.MediaType.Equals(mediaType))
								{
									isTimeFound = true;
									retVal = new AvailableBankFileData(new AvailableBankInfoRecord[]
										{
											new AvailableBankInfoRecord(
												record.BankRecord,
												new AvailableBankTimeRecord[] {timeRecord})
										});

									break;
								}
							}

							if (retVal != null)
							{
								break;
							}
						}
						else
						{
							// 媒体種別を指定しなかった場合は、無条件でサービス時間情報を返却する
							isTimeFound = true;
							retVal = new AvailableBankFileData(new AvailableBankInfoRecord[]
								{
									new AvailableBankInfoRecord(record.BankRecord, record.TimeRecord)
								});

							break;
						}
					}
				}

				// A missing bank or media match yields data built with null records, so a
				// successful call returns an object, never null.
				if (!isCdMatched || !isTimeFound)
				{
					// 金融機関コード、もしくは金融機関媒体種別情報が一致する所定情報が見つからなかった場合は、
					// レコードなしのデータを返却する（指定された媒体・サービスでの利用が不許可の意味もあり）
					retVal = new AvailableBankFileData(null);
				}
			}
			catch (InternalFileAccessException e)
			{
				throw e;
			}
			catch (FileNotExistException e1)
			{
				throw new InternalFileAccessException(e1);
			}
			catch (FileReadException e1)
			{
				throw new InternalFileAccessException(e1);
			}
			catch (FileIOException e1)
			{
				throw new FatalApplicationException(
					e1.ExceptionCd, e1.FileType, e1);
			}
			catch (FatalApplicationException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new FatalApplicationException(e);
			}
			return retVal;
		}

		/// <summary>
		///   バージョンの取得処理
		/// </summary>
		/// <returns>処理結果</returns>
		public static string GetVersion(string contentCd)
		{
			string retVal = null;
			try
			{
				IndexData targetIndex = new IndexData("02010001");
				targetIndex.KeyData.Add("ContentCode", contentCd);
				IndexData index = AvailableBankInfoManager.GetIndexData(targetIndex);

				// Only the index entry is read; the file itself is not loaded.
				retVal = index.Version;
			}
			catch (InternalFileAccessException e)
			{
				throw e;
			}
			catch (FatalApplicationException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new FatalApplicationException(e);
			}
			return retVal;
		}

		/// <summary>
		///   利用可能金融機関判定ファイル最終取得日の取得処理
		/// </summary>
		/// <returns>利用可能金融機関判定ファイル最終取得日</returns>
		public static DateTime GetLastCheckDate(string contentCd)
		{
			DateTime getDateTime = DateTime.MinValue;

			try
			{
				IndexData targetIndex = new IndexData("02010001");
				targetIndex.KeyData.Add("ContentCode", contentCd);

				IndexData index = AvailableBankInfoManager.GetIndexData(targetIndex);
				getDateTime = index.DownloadCheckLastDate;
			}
			catch (InternalFileAccessException e)
			{
				throw e;
			}
			catch (FatalApplicationException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new FatalApplicationException(e);
			}
			return getDateTime;
		}

		/// <summary>
		///   利用可能金融機関判定ファイル最終取得日の上書き保存
		/// </summary>
		public static void SetLastCheckDate(string contentCd)
		{
			ApplicationExceptionList exList = null;
			bool isCurrentIgnored = false;

			try
			{
				IndexData targetIndex = new IndexData("02010001");
				targetIndex.KeyData.Add("ContentCode", contentCd);

				try
				{
					IndexManager.SetIndex(targetIndex);
				}
				catch (FileFalsifiedException e1)
				{
					// 不正ファイル特定時の動作
					exList = new ApplicationExceptionList(e1);
					// Unlike the other methods there is no retry: after the delete attempt, the
					// list's Current exception is thrown. If the delete fails, isCurrentIgnored
					// makes the log skip that Current entry.
					try
					{
						// ファイルの削除を実行
						ExtendedFileSystemInfo.Delete("02010001", e1.FileList);
					}
					catch (Exception e3)
					{
						exList.Add(e3);
						isCurrentIgnored = true;
					}

					throw exList.Current;
				}
			}
			catch (FileDeleteException e1)
			{
				throw new InternalFileAccessException(e1);
			}
			catch (InternalFileAccessException e)
			{
				throw e;
			}
			catch (FatalApplicationException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new FatalApplicationException(e);
			}
			finally
			{
				WriteExListErrorLog(exList, isCurrentIgnored);
			}
		}

		/// <summary>
		///   指定されたインデックスデータに基づくインデックスデータを取得する
		/// </summary>
		/// <param name="index">取得するインデックスデータのインデックス情報</param>
		/// <returns>取得したインデックスデータ</returns>
		private static IndexData GetIndexData(IndexData index)
		{
			IndexData retVal = null;
			ApplicationExceptionList exList = null;
			bool isCurrentIgnored = false;

			try
			{
				try
				{
					// On tampering, the listed files are deleted and the lookup is retried once.
					// If the retry reports tampering again, its files are deleted as well before
					// the list's Current exception is thrown; the logged list omits that entry.
					retVal = IndexManager.GetIndex(index);
				}
				catch (FileFalsifiedException e1)
				{
					// 不正ファイル特定時の動作
					try
					{
						exList = new ApplicationExceptionList(e1);
						ExtendedFileSystemInfo.Delete("02010001", e1.FileList);
						retVal = IndexManager.GetIndex(index);
					}
					catch (Exception e3)
					{
						exList.Add(e3);
						isCurrentIgnored = true;

						FileFalsifiedException ex = e3 as FileFalsifiedException;
						if (ex != null)
						{
							// 利用できないファイル特定時の動作
							try
							{
								ExtendedFileSystemInfo.Delete("02010001", ex.FileList);
							}
							catch (Exception e5)
							{
								exList.Add(e5);
							}
						}

						throw exList.Current;
					}
				}
			}
			catch (FileDeleteException e1)
			{
				throw new InternalFileAccessException(e1);
			}
			catch (InternalFileAccessException e)
			{
				throw e;
			}
			catch (FatalApplicationException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new FatalApplicationException(e);
			}
			finally
			{
				WriteExListErrorLog(exList, isCurrentIgnored);
			}
			return retVal;
		}

		/// <summary>
		///   指定された例外リストからエラーログを記録する
		/// </summary>
		/// <param name="exList">記録する例外リスト</param>
		/// <param name="isCurrentIgnored">対象例外の記録を無視するかどうか</param>
		private static void WriteExListErrorLog(
			ApplicationExceptionList exList, bool isCurrentIgnored)
		{
			// A null or empty list logs nothing. Otherwise the Current entry is removed first when
			// isCurrentIgnored is set, and each remaining exception is logged.
			if (exList != null && 0 < exList.Count)
			{
				if (isCurrentIgnored)
				{
					// 対象例外の記録を無視する場合
					exList.Remove(exList.Current);
				}

				foreach (BaseApplicationException et in exList)
				{
					LoggingService.ErrorLog(et);
				}
			}
		}
	}
}
