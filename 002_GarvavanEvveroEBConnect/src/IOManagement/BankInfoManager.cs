/*
 * Static helpers that read and update data for one bank and one content type through an index
 * keyed by BankCode and ContentCode. Each lookup builds an IndexData holding only those keys and
 * resolves it through GetIndexData. The resolved entry then supplies the full file name, the
 * version or the last check date, and GetBankInfoFileData loads that file so the public getters
 * can reshape its records into input-item or service data. When the index layer raises
 * FileFalsifiedException, the files it lists are deleted and the index call is retried, and the
 * exceptions gathered along the way are logged by WriteExListErrorLog in a finally block.
 * Low-level file errors leave the class as InternalFileAccessException or
 * FatalApplicationException.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.Services;
using System.Collections;
using System.IO;

namespace Garvavan.Evvero.EBConnect.IOManagement {
	/// <summary>
	/// 金融機関マネージャ
	/// </summary>
	internal class BankInfoManager {
		# region 値型定義
		/// <summary>
		/// Values of EditMethod compared in GetInputItemInfo: C and the yen sign map to edit type
		/// 2, while N maps to 1 or 0 depending on the mask word.
		/// </summary>
		private const string EDIT_ATTR_CHAR    = "C";
		private const string EDIT_ATTR_NUMERIC = "N";
		private const string EDIT_ATTR_YEN     = "\\";
		/// <summary>
		/// Edit types written into each InputItemRecord built by GetInputItemInfo.
		/// </summary>
		private const string EDIT_TYPE_0 = "0";
		private const string EDIT_TYPE_1 = "1";
		private const string EDIT_TYPE_2 = "2";		
		#endregion 値型定義

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		private BankInfoManager() { }
		#endregion

		#region 初期化
		/// <summary>
		/// 金融機関情報マネージャの初期化を行います。<br />
		/// メニュー配布先ディレクトリが存在しない場合には、ディレクトリを作成します。<br />
		/// </summary>
		/// <exception cref="FatalApplicationException">FatalApplicationException</exception>
		public static void Initialize() {
			// Any exception from the existence check or from the directory creation is rethrown
			// wrapped as FatalApplicationException.
			try {
				// メニュー配布先ディレクトリが存在しない場合には作成
				if (! Directory.Exists(FileEnvironments.DirMenu)) {
					// Reached only when the menu directory is absent, so an existing directory is
					// left untouched.
					Directory.CreateDirectory(FileEnvironments.DirMenu);
				}
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			}
		}
		#endregion

		#region ファイル保存
		/// <summary>
		/// 添付フォルダ情報をファイルに保存します。<br />
		/// </summary>
		/// <param name="fileData">添付フォルダファイル情報</param>
		/// <param name="bankCd">金融機関コード</param>
		/// <param name="contentCd">取引種類コード</param>
		/// <param name="versionNo">バージョン番号</param>
		/// <exception cref="FatalApplicationException">FatalApplicationException</exception>
		/// <exception cref="InternalFileAccessException">InternalFileAccessException</exception>
		public static void SaveAttachmentsToFile(AttachmentFileData fileData, string bankCd, string contentCd, string versionNo) {
			// exList is created only on the tamper-recovery path; it stays null on the normal
			// path, so the finally block logs nothing.
			ApplicationExceptionList exList = null;
			// Set when recovery itself failed, so WriteExListErrorLog drops exList.Current before
			// logging the rest.
			bool isCurrentIgnored = false;
			try {
                // The current index entry is resolved first because its file name is reused both
                // for saving the attachment and for the new index entry.
                IndexData chkIndex = new IndexData("02020001");
                chkIndex.KeyData.Add("BankCode", bankCd);
                chkIndex.KeyData.Add("ContentCode", contentCd);
                IndexData index = GetIndexData(chkIndex);

                AttachmentFileInfo fileInfo = new AttachmentFileInfo();
                // The attachment is written to the path taken from the bank-info index but under
                // its own file type code, while the index entry below keeps the bank-info code.
                fileInfo.FileType = "02019001";
                fileInfo.FilePath = index.FullFileName;
                fileInfo.FileData = fileData;
                FileController.Save(fileInfo);

				// The new entry keeps the resolved FileName and carries versionNo; it is written
				// only after Save succeeded, so a failing save leaves the index unchanged.
				IndexData chgIndex = new IndexData("02020001", index.FileName, versionNo);
				chgIndex.KeyData.Add("BankCode", bankCd);
				chgIndex.KeyData.Add("ContentCode", contentCd);
				try {
					IndexManager.SetIndex(chgIndex);
				}
				catch (FileFalsifiedException ex) {
					// On tampering, the exception is recorded, the files it lists are deleted and
					// SetIndex is tried once more.
					exList = new ApplicationExceptionList(ex);
					try {
						ExtendedFileSystemInfo.Delete("02020001", ex.FileList);
						IndexManager.SetIndex(chgIndex);
					} 
					catch (Exception e) {
						// If deletion or the retry fails, the attachment saved above is deleted as
						// well, so it does not remain after the index update failed; a failure of
						// that deletion is only added to the list.
						try {
							exList.Add(e);
							isCurrentIgnored = true;
							ExtendedFileSystemInfo.Delete("02020001", new string[]{fileInfo.FilePath});
						}
						catch (Exception e2) {
							exList.Add(e2);
						}
						// The exception that exList.Current refers to is thrown and then mapped by
						// the outer catch clauses.
						throw exList.Current;
					}
				}		
			} catch (FileDeleteException ex) {
				// Deletion and write failures become InternalFileAccessException; these clauses
				// precede the FileIOException clause, which turns other file errors into
				// FatalApplicationException with their code and file type.
				throw new InternalFileAccessException(ex);
			} catch (InternalFileAccessException ex) {
				throw ex;
			} catch (FileWriteException ex) {
				throw new InternalFileAccessException(ex);
			} catch (FileIOException ex) {
				throw new FatalApplicationException(ex.ExceptionCd, ex.FileType, ex);
			} catch (FatalApplicationException ex) {
				throw ex;
			}catch (Exception e){
				throw new FatalApplicationException(e);
			} finally {
				// Runs on success and on failure, and logs only when the recovery path created
				// exList.
				WriteExListErrorLog(exList, isCurrentIgnored);
			}
		}

        #region 共通部品化対応(金融機関情報ファイル)
		/// <summary>
		/// 金融機関情報ファイルを取得します。<br />
		/// </summary>
		/// <param name="bankCd">金融機関コード</param>
		/// <param name="contentCd">取引種類コード</param>
		/// <returns>金融機関情報ファイル</returns>
		/// <exception cref="FatalApplicationException">FatalApplicationException</exception>
		/// <exception cref="InternalFileAccessException">InternalFileAccessException</exception>
		public static BankInfoFileData GetFileData(string bankCd, string contentCd) {
			// Thin wrapper: exceptions from GetBankInfoFileData pass through unchanged.
			BankInfoFileData fileData = null;
			try {
				fileData = GetBankInfoFileData(bankCd, contentCd);
			} catch (InternalFileAccessException ex) {
				throw ex;
			} catch (FatalApplicationException ex) {
				throw ex;
			}
			return fileData;
		}
        #endregion

        #region 項目情報取得/FTまたは総合振込のとき入出力項目情報作成
		/// <summary>
		/// 入出力項目情報を取得します。<br />
		/// </summary>
		/// <param name="serviceCd">サービスコード</param>
		/// <param name="bankCd">金融機関コード</param>
		/// <param name="contentCd">取引種類コード</param>
		/// <param name="isServiceAvailable">サービスが使用可能か</param>
		/// <returns>入出力項目情報ファイル</returns>
		/// <exception cref="FatalApplicationException">FatalApplicationException</exception>
		/// <exception cref="InternalFileAccessException">InternalFileAccessException</exception>
		public static InputItemFileData GetInputItemInfo(string serviceCd, string bankCd, string contentCd, out bool isServiceAvailable) {
			InputItemFileData fileData = null;
			try {
				// Defaults to false so the out value is set even when the service code has no
				// BizId mapping; in that case fileData stays null and null is returned.
				isServiceAvailable = false;
				if (MappingService.ContainsPropertyKey(MappingCategory.BizId, serviceCd)) {
					InputItemRecord[] records = null;
					BankInfoFileData bankInfoFileData = GetBankInfoFileData(bankCd, contentCd);
					// recordType is the BizID that the bank's input-item groups are matched
					// against; because of the break below, only the first matching group is used.
					string recordType = MappingService.GetProperty(MappingCategory.BizId, serviceCd);
					ArrayList itemRecords;
					string editType;
					foreach (BankInputItemRecord bankInputItemRec in bankInfoFileData.BankInputItemRecord) {
						if (recordType.Equals(bankInputItemRec.HeaderRecord.BizID)) {
							// 電文の項目単位に、入力項目情報の編集タイプにマッピングしながら、入力項目を作成する
							itemRecords = new ArrayList();
							foreach (BankInputItemDataRecord itemRec in bankInputItemRec.DataRecord) {
								editType = null;

								// Example: EditMethod C or the yen sign gives edit type 2; N with
								// a PwdMaskWord of "*" gives 1; N with a null or all-blank mask
								// gives 0, as does any other method.
								if (EDIT_ATTR_YEN.Equals(itemRec.EditMethod) || EDIT_ATTR_CHAR.Equals(itemRec.EditMethod)) {
									editType = EDIT_TYPE_2;
								} else if (EDIT_ATTR_NUMERIC.Equals(itemRec.EditMethod) 
									&& itemRec.PwdMaskWord != null 
									&& ! String.Empty.Equals(itemRec.PwdMaskWord.Trim())
								) {
									editType = EDIT_TYPE_1;
								} else {
									editType = EDIT_TYPE_0;
								}

								// Only record type, name, edit type, attribute and the two lengths
								// are carried over; the last two fields are left null.
								InputItemRecord inputItemRecord = new InputItemRecord(
									itemRec.RecordType,
									itemRec.Name,
									editType,
									itemRec.Attribute,
									itemRec.MinLength,
									itemRec.MaxLength,
									null,
									null
								);
								itemRecords.Add(inputItemRecord);
							}
							records = (InputItemRecord[])itemRecords.ToArray(typeof(InputItemRecord));
							isServiceAvailable = true;
							break;
						}
					}
					// When a mapping exists but no group matches, records stays null, so the
					// result wraps a null array and isServiceAvailable remains false.
					fileData = new InputItemFileData(records);
				}
			} catch (InternalFileAccessException ex) {
				throw ex;
			} catch (FatalApplicationException ex) {
				throw ex;
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			}
			return fileData;
		}
        #endregion

		/// <summary>
		/// サービスファイル情報を取得します。<br />
		/// </summary>
		/// <param name="bankCd">金融機関コード</param>
		/// <param name="contentCd">取引種類コード</param>
		/// <returns>サービスファイル情報</returns>
		/// <exception cref="FatalApplicationException">FatalApplicationException</exception>
		/// <exception cref="InternalFileAccessException">InternalFileAccessException</exception>
		public static ServiceFileData GetServiceFileData(string bankCd, string contentCd) {
			ServiceFileData fileData = null;
			try {
				BankInfoFileData bankInfoFileData = GetBankInfoFileData(bankCd, contentCd);
				ArrayList records = new ArrayList();
				// A service record is kept only when its BizID has a ServiceCd mapping; unmapped
				// records are skipped, so the result can be an empty array.
				BankServiceRecord[] bankServiceRecords = bankInfoFileData.BankInfoRecord.ServiceRecord;
				foreach (BankServiceRecord bankServiceRecord in bankServiceRecords) {
					string recordType = bankServiceRecord.RecordType;
					if (MappingService.ContainsPropertyKey(MappingCategory.ServiceCd, bankServiceRecord.BizID)) {
						string serviceCd = MappingService.GetProperty(MappingCategory.ServiceCd, bankServiceRecord.BizID);
						// Only the record type and the mapped service code are filled in; every
						// other field is null.
						ServiceRecord rec = new ServiceRecord(recordType, null, serviceCd, null, null, null, null, null);
						records.Add(rec);
					}
				}
				ServiceRecord[] recs = (ServiceRecord[])records.ToArray(typeof(ServiceRecord));
				fileData = new ServiceFileData(recs);
			} catch (InternalFileAccessException ex) {
				throw ex;
			} catch (FatalApplicationException ex) {
				throw ex;
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			}
			return fileData;
		}

		/// <summary>
		/// 金融機関情報ファイルのバージョン番号を取得します。<br />
		/// </summary>
		/// <param name="bankCd">金融機関コード</param>
		/// <param name="contentCd">取引種類コード</param>
		/// <returns>金融機関情報のバージョン番号</returns>
		/// <exception cref="FatalApplicationException">FatalApplicationException</exception>
		/// <exception cref="InternalFileAccessException">InternalFileAccessException</exception>
		public static string GetVersion(string bankCd, string contentCd) {
			string version = null;
			try {
				// The version comes from the index entry alone; the bank-info file itself is not
				// loaded.
				IndexData chkIndex = new IndexData("02020001");
				chkIndex.KeyData.Add("BankCode", bankCd);
				chkIndex.KeyData.Add("ContentCode", contentCd);
				IndexData index = GetIndexData(chkIndex);
				version = index.Version;
			} catch (InternalFileAccessException ex) {
				throw ex;
			} catch (FatalApplicationException ex) {
				throw ex;
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			}
			return version;
		}

		/// <summary>
		/// 金融機関情報の前回通信日時を取得します。<br />
		/// </summary>
		/// <param name="bankCd">金融機関コード</param>
		/// <param name="contentCd">取引種類コード</param>
		/// <returns>金融機関情報の前回通信日時</returns>
		/// <exception cref="FatalApplicationException">FatalApplicationException</exception>
		/// <exception cref="InternalFileAccessException">InternalFileAccessException</exception>
		public static DateTime GetLastCheckDate(string bankCd, string contentCd) {
			DateTime checkDate = System.DateTime.MinValue;
			try {
				IndexData chkIndex = new IndexData("02020001");
				chkIndex.KeyData.Add("BankCode", bankCd);
				chkIndex.KeyData.Add("ContentCode", contentCd);
				IndexData index = GetIndexData(chkIndex);
				// The date is read from the resolved index entry, just as GetVersion reads the
				// version.
				checkDate = index.DownloadCheckLastDate;
			} catch (InternalFileAccessException ex) {
				throw ex;
			} catch (FatalApplicationException ex) {
				throw ex;
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			}
			return checkDate;
		}

		/// <summary>
		/// 金融機関情報の前回通信日時を保存します。<br />
		/// </summary>
		/// <param name="bankCd">金融機関コード</param>
		/// <param name="contentCd">取引種類コード</param>
		/// <exception cref="FatalApplicationException">FatalApplicationException</exception>
		/// <exception cref="InternalFileAccessException">InternalFileAccessException</exception>
		public static void SetLastCheckDate(string bankCd, string contentCd) {
			ApplicationExceptionList exList = null;
			bool isCurrentIgnored = false;
			try {
				// The entry passed to SetIndex carries only the two keys, whereas
				// SaveAttachmentsToFile also passes a file name and a version.
				IndexData chgIndex = new IndexData("02020001");
				chgIndex.KeyData.Add("BankCode", bankCd);
				chgIndex.KeyData.Add("ContentCode", contentCd);
				try {
					IndexManager.SetIndex(chgIndex);
				}
				catch (FileFalsifiedException ex) {
					// On tampering, the listed files are deleted but SetIndex is not retried, and
					// an exception from exList is thrown either way, so the caller sees a failure
					// even when deletion succeeded.
					exList = new ApplicationExceptionList(ex);
					try {
						ExtendedFileSystemInfo.Delete("02020001", ex.FileList);
					} 
					catch (Exception e) {
						exList.Add(e);
						// When deletion fails, Current is left out of the log in the finally
						// block.
						isCurrentIgnored = true;
					}
					throw exList.Current;
				}
			} catch (FileDeleteException ex) {
				throw new InternalFileAccessException(ex);
			} catch (InternalFileAccessException ex) {
				throw ex;
			} catch (FatalApplicationException ex) {
				throw ex;
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			} finally {
				WriteExListErrorLog(exList, isCurrentIgnored);
			}
		}
		#endregion ファイル保存

		#region ファイル取得
		/// <summary>
		/// 金融機関情報のインデックス情報取得
		/// </summary>
		/// <param name="index">インデックス情報</param>
		/// <returns>インデックス情報</returns>
		/// <exception cref="FatalApplicationException">FatalApplicationException</exception>
		/// <exception cref="InternalFileAccessException">InternalFileAccessException</exception>
		private static IndexData GetIndexData(IndexData index) {
			IndexData data = null;

			ApplicationExceptionList exList = null;
			bool isCurrentIgnored = false;
			try {
				try {
					// Normal path: a single index lookup and nothing is logged.
					data = IndexManager.GetIndex(index);
				} 
				catch (FileFalsifiedException e) {
					try {
						// Recovery path: the files named by the tamper exception are deleted and
						// the lookup is tried once more.
						exList = new ApplicationExceptionList(e);
						ExtendedFileSystemInfo.Delete("02020001", e.FileList);
						data = IndexManager.GetIndex(index);
					}
					catch (Exception ex) {
						exList.Add(ex);
						isCurrentIgnored = true;
						// If the retry reports tampering again, its file list is deleted too
						// before throwing; no third lookup is made.
						FileFalsifiedException fex = ex as FileFalsifiedException;
						if (fex != null) {
							try {
								ExtendedFileSystemInfo.Delete("02020001", fex.FileList);
							}
							catch (Exception ex2) {
								exList.Add(ex2);
							}
						}
						throw exList.Current;
					}
				}
			} catch (FileDeleteException ex) {
				throw new InternalFileAccessException(ex);
			} catch (InternalFileAccessException ex) {
				throw ex;
			} catch (FatalApplicationException ex) {
				throw ex;
			} catch (Exception ex) {
				throw new FatalApplicationException(ex);
			} finally {
				WriteExListErrorLog(exList, isCurrentIgnored);
			}
			return data;
		}

		/// <summary>
		/// 金融機関情報マスタファイル情報を取得します。<br />
		/// </summary>
		/// <param name="bankCd">金融機関コード</param>
		/// <param name="contentCd">取引種類コード</param>
		/// <returns>金融機関情報マスタファイル情報</returns>
		/// <exception cref="FatalApplicationException">FatalApplicationException</exception>
		/// <exception cref="InternalFileAccessException">InternalFileAccessException</exception>
		private static BankInfoFileData GetBankInfoFileData(string bankCd, string contentCd) {
			BankInfoFileData fileData = null;
			try {
				IndexData chkIndex = new IndexData("02020001");
				chkIndex.KeyData.Add("BankCode", bankCd);
				chkIndex.KeyData.Add("ContentCode", contentCd);
				IndexData index = GetIndexData(chkIndex);

				// Load uses the path resolved from the index; read and missing-file failures
				// become InternalFileAccessException, other file errors FatalApplicationException.
				BankInfoFileInfo fileInfo = new BankInfoFileInfo();
				fileInfo.FileType = "02020001";
				fileInfo.FilePath = index.FullFileName;
				fileData = (BankInfoFileData) FileController.Load(fileInfo);

			} catch (InternalFileAccessException e) {
				throw e;
			} catch (FileReadException e) {
				throw new InternalFileAccessException(e);
			} catch (FileNotExistException e) {
				throw new InternalFileAccessException(e);
			} catch (FileIOException e) {
				throw new FatalApplicationException(e.ExceptionCd, e.FileType, e);
			} catch (FatalApplicationException ex) {
				throw ex;
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			}
			return fileData;
		}

		/// <summary>
		/// ExceptionListに追加されたエラーのログを記録します。
		/// </summary>
		/// <param name="exList">ExceptionList</param>
		/// <param name="isCurrentIgnored">Currentを記録しないか</param>
		private static void WriteExListErrorLog(ApplicationExceptionList exList, bool isCurrentIgnored) {
			// Null or empty lists are ignored. When isCurrentIgnored is true, Current is removed
			// first, so every other collected exception is logged and that one is not.
			if (exList != null && 0 < exList.Count) {
				if (isCurrentIgnored) {
					exList.Remove(exList.Current);
				}
				foreach (BaseApplicationException ex in exList) {
					LoggingService.ErrorLog(ex);
				}
			}
		}
		#endregion ファイル取得
	}
}
