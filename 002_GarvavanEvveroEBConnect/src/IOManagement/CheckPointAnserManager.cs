/*
 * Keeps a single encrypted list file of checkpoint records in the data directory and offers add,
 * remove, find and read-all operations on it. Each operation loads the whole list through
 * GetCheckPointFileData and works on the array in memory; add and remove write the full array back
 * through SaveToCheckPointFile. The file must contain a marker record whose BankCd is CPLA. If
 * that record is missing, or loading fails with the code FileFalsified, FileCrypt, FileFormat or
 * FileNotExist, the file is reset to hold only the marker and the error is still thrown. Entry and
 * release failures are logged and rethrown as their own exception types.
 */
using System;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.Services;
using System.IO;
using System.Collections;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
	/// <summary>
	///  チェックポイント（聞くだけ）のファイルアクセスを行うクラスです。<br />
	/// </summary>
	internal class CheckPointAnserManager {
		#region 値型定義
		/// <summary>存在しない場合のインデックス値。</summary>
		private const int IDX_NOT_EXIST = -1;
		/// <summary>チャックポイントリストAファイル名</summary>
		private const string F_NAME_CHECKPOINT_LIST_A = "ChkListA.txt";
		/// <summary>
		/// 単一レコードリストのインデックス
		/// </summary>
		private const int IDX_SINGLE_RECORD = 0;
		/// <summary>
		/// Value given as the twelfth constructor argument, MultiTransferNoType, of the marker
		/// record.
		/// </summary>
		private const short INIT_NO_TYPE = 0;
		#endregion 値型定義

		#region コンストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		private CheckPointAnserManager() { }
		#endregion

		#region 初期化処理
		/// <summary>
		/// チェックポイントファイル（聞くだけ）用の初期化処理を行います。<br />
		/// </summary>
		/// <exception cref="FatalApplicationException">FatalApplicationException</exception>
		/// <exception cref="InternalFileAccessException">InternalFileAccessException</exception>
		public static void Initialize() {
			// Only checks that the file exists; a file with bad content is reset later, on its
			// first load.
			try {
				// チェックポイントリストファイルが存在しない場合は初期ファイルを保存
				if (! File.Exists(FileEnvironments.DirData + F_NAME_CHECKPOINT_LIST_A)) {
					SaveToInitialFile();
				}
			} 
			catch (InternalFileAccessException e) {
				throw e;
			} 
			catch (FatalApplicationException e) {
				throw e;
			}
		}
		#endregion 初期化処理

		#region チェックポイント参照登録
		/// <summary>
		/// チェックポイント（聞くだけ）を登録時の処理を行います。<br />
		/// </summary>
		/// <param name="checkPoint">登録するチェックポイントデータ</param>
		/// <exception cref="CheckPointEntryException">CheckPointEntryException</exception>
		public static void EntryCheckPoint(CheckPointAnserFileData checkPoint) {
			try {
				try {
					// The whole current list is loaded here, so a broken file is reset at this
					// point and the entry fails.
					CheckPointAnserFileData currentCheckPoint = GetCheckPointFileData();

					CheckPointAnserRecord[] currentCheckPointArray = currentCheckPoint.Record;
					CheckPointAnserRecord[] registCheckPointArray = checkPoint.Record;

					// 設定値をコピー
					int currentCP_Length = 0;
					int totalCP_Length = 0;
					CheckPointAnserRecord[] savingCheckPointArray = null;

					// 現行登録済みレコードが存在する場合
					if (currentCheckPointArray != null) {
						// The result length is the stored count plus the new count. Example: 3
						// stored records, including the marker, and 2 new ones give an array of 5,
						// with the new records at indexes 3 and 4.
						currentCP_Length = currentCheckPointArray.Length;
						totalCP_Length = currentCP_Length + registCheckPointArray.Length;

						// 総合レコードに現行レコードをコピー
						savingCheckPointArray = new CheckPointAnserRecord[totalCP_Length];
						currentCheckPointArray.CopyTo(savingCheckPointArray, 0);
					} else {
						// With no stored array, currentCP_Length stays 0 and only the new records
						// are copied.
						totalCP_Length = currentCP_Length + registCheckPointArray.Length;
						savingCheckPointArray = new CheckPointAnserRecord[totalCP_Length];
					}
					// New records are appended without checking for an existing match, so one key
					// can occur twice; lookup and release then act on the first.
					registCheckPointArray.CopyTo(savingCheckPointArray, currentCP_Length);

					// チェックポイントレコードの配列が格納されたチェックポイントファイルデータを作成
					CheckPointAnserFileData savingCheckPoint = new CheckPointAnserFileData(savingCheckPointArray);

					// チェックポイントファイルを保存
					SaveToCheckPointFile(savingCheckPoint);
				}
				catch (InternalFileAccessException e) {
					throw e;
				}
				catch (FatalApplicationException e) {
					throw e;
				}
			}
			catch(Exception e) {
				// Every failure is logged once here and wrapped in CheckPointEntryException, which
				// carries the exception and reason codes; exceptions that are not application
				// exceptions are first wrapped as FatalApplicationException.
				BaseApplicationException be = e as BaseApplicationException;
				if (be == null) {
					be = new FatalApplicationException(e);
				}
				LoggingService.ErrorLog(be);
				throw new CheckPointEntryException(be.ExceptionCd, be.ReasonCd, be);
			}
		}
		#endregion チェックポイント参照登録

		#region チェックポイント参照解除
		/// <summary>
		/// チェックポイント（聞くだけ）を解除時の処理を行います。<br />
		/// </summary>
		/// <param name="bankCd">金融機関コード</param>
		/// <param name="noType">ナンバリング種別</param>
		/// <param name="customerCd">利用者コード</param>
		/// <exception cref="CheckPointReleaseException">CheckPointReleaseException</exception>
		public static void ReleaseCheckPoint(string bankCd, string noType, string customerCd) {
			try {
				try {
					CheckPointAnserFileData checkPoint = GetCheckPointFileData();
					CheckPointAnserRecord[] checkPointArray = checkPoint.Record;

					// 対象のチェックポイントレコードのインデックスを取得
					int recIdx = GetCheckPointListIndex(checkPointArray, bankCd, noType, customerCd);

					// 存在しない場合、エラー出力せず処理終了
					if (IDX_NOT_EXIST < recIdx) {
						// Only the first matching record is removed, and the list is rewritten
						// without it.
						ArrayList tmpArray = new ArrayList();
						tmpArray.AddRange(checkPointArray);
						// チェックポイントレコードの入った配列から、対象レコードを外す
						tmpArray.Remove(checkPointArray[recIdx]);
						// ArrayList.Remove drops the first element equal to the found record, and
						// the rest are turned back into a typed array in their original order.
						checkPointArray = (CheckPointAnserRecord[])tmpArray.ToArray(typeof(CheckPointAnserRecord));

						// チェックポイントレコード配列が格納されたチェックポイントファイルデータを作成
						CheckPointAnserFileData savingCheckPoint = new CheckPointAnserFileData(checkPointArray);

						// チェックポイントファイルを保存
						SaveToCheckPointFile(savingCheckPoint);
					}
				} catch (InternalFileAccessException e) {
					throw e;
				} catch (FatalApplicationException e) {
					throw e;
				}
			} catch (Exception e) {
				// Same logging and wrapping as in EntryCheckPoint, but the result is
				// CheckPointReleaseException.
				BaseApplicationException be = e as BaseApplicationException;
				if (be == null) {
					be = new FatalApplicationException(e);
				}
				LoggingService.ErrorLog(be);
				throw new CheckPointReleaseException(be.ExceptionCd, be.ReasonCd, be);
			}
		}
		#endregion チェックポイント参照解除

		#region チェックポイント取得
		/// <summary>
		/// チェックポイント（聞くだけ）取得処理を行います。<br />
		/// 該当するチェックポイントが存在しない場合、レコードがNULLのチェックポイントを返却します。
		/// </summary>
		/// <param name="bankCd">金融機関コード</param>
		/// <param name="noType">ナンバリング種別</param>
		/// <param name="customerCd">利用者コード</param>
		/// <returns>チェックポイント</returns>
		/// <exception cref="InternalFileAccessException">InternalFileAccessException</exception>
		/// <exception cref="FatalApplicationException">FatalApplicationException</exception>
		public static CheckPointAnserFileData GetCheckPoint(string bankCd, string noType, string customerCd) {
			CheckPointAnserFileData rtnData = null;
			try {
				CheckPointAnserFileData checkPoint = GetCheckPointFileData();
				CheckPointAnserRecord[] checkPointArray = checkPoint.Record;

				// 対象のチェックポイントレコードのインデックスを取得
				int recIdx = GetCheckPointListIndex(checkPointArray, bankCd, noType, customerCd);
				// A match returns a new record copied field by field inside a one-element array;
				// no match returns file data whose record array is null.
				if (IDX_NOT_EXIST < recIdx) {
					// 該当レコードを格納した配列から、チェックポイントファイルデータを作成し、リターンに設定
					CheckPointAnserRecord rec = new CheckPointAnserRecord(
						checkPointArray[recIdx].BankCd, 
						checkPointArray[recIdx].NoType, 
						checkPointArray[recIdx].BranchCd, 
						checkPointArray[recIdx].AccountNo, 
						checkPointArray[recIdx].CustomerNo, 
						checkPointArray[recIdx].BankName, 
						checkPointArray[recIdx].ServiceCd, 
						checkPointArray[recIdx].CheckPointData, 
						checkPointArray[recIdx].FundTransferServiceCd, 
						checkPointArray[recIdx].MonetaryTypeCd, 
						checkPointArray[recIdx].MonetaryTypeName, 
						checkPointArray[recIdx].MultiTransferNoType, 
						checkPointArray[recIdx].ConsignorNo, 
						checkPointArray[recIdx].TransferClientCd, 
						checkPointArray[recIdx].MultiTransferResultServiceCd, 
						checkPointArray[recIdx].RequestNo, 
						checkPointArray[recIdx].ContentCd, 
						checkPointArray[recIdx].TermType, 
						checkPointArray[recIdx].AccessPointNo, 
						checkPointArray[recIdx].DataCode
					);
					CheckPointAnserRecord[] recordArray = new CheckPointAnserRecord[] { rec };
					rtnData = new CheckPointAnserFileData(recordArray);
				} else {
					rtnData = new CheckPointAnserFileData(null);
				}
			} catch (InternalFileAccessException e) {
				throw e;
			} catch (FatalApplicationException e) {
				throw e;
			} catch (Exception e) {
				// Exceptions that are not application exceptions become FatalApplicationException.
				throw new FatalApplicationException(e);
			}

			return rtnData;
		}
		/// <summary>
		/// チェックポイント（聞くだけ）の全レコードの取得処理を行います。<br />
		/// </summary>
		/// <returns>チェックポイント（聞くだけ）の全レコード情報</returns>
		public static CheckPointAnserFileData GetCheckPointAll() {
			CheckPointAnserFileData rtnData = null;

			try {
				// Returns the loaded list as it is, including the marker record.
				rtnData = GetCheckPointFileData();
			} catch (InternalFileAccessException e) {
				throw e;
			} catch (FatalApplicationException e) {
				throw e;
			}
			return rtnData;
		}
		#endregion チェックポイント参照

		#region チェックポイント処理用メソッド
		/// <summary>
		/// チェックポイントファイルを取得します。<br />
		/// チェックポイントの配列内の値が存在チェックなどに失敗した場合、<br />
		/// 初期化を行い、例外を送出します。<br />
		/// </summary>
		/// <returns>チェックポイントファイルデータ</returns>
		/// <exception cref="InternalFileAccessException">InternalFileAccessException</exception>
		/// <exception cref="FatalApplicationException">FatalApplicationException</exception>
		private static CheckPointAnserFileData GetCheckPointFileData() {
			CheckPointAnserFileData checkPoint = null;
			ApplicationExceptionList exList = null;
			try {
				try {
					CheckPointAnserFileInfo fileInfo = new CheckPointAnserFileInfo();
					fileInfo.FileType = "02020002";
					// Loading decrypts the file; SaveToCheckPointFile encrypts it again using the
					// same file type code and path.
					fileInfo.FilePath = FileEnvironments.DirData + F_NAME_CHECKPOINT_LIST_A;
					fileInfo.CryptMethod = CryptMethod.Decrypt;

					// チェックポイントリストファイルを取得
					checkPoint = (CheckPointAnserFileData) FileController.Load(fileInfo);

					// 初期レコードが存在しない場合、ファイル改ざん扱いとする
					if (GetInitialRecordIndex(checkPoint.Record) == IDX_NOT_EXIST) {
						// A readable file without the marker record is treated as tampered and
						// goes through the same reset below.
						throw new FileFalsifiedException("02020002");
					}
				}  catch (BaseApplicationException ex) {
					// For the four listed codes, the file is reset to the marker-only list and the
					// exception is still thrown, and a failing reset is added to exList; other
					// codes are rethrown unchanged.
					switch (ex.ExceptionCd) {
						case "FileFalsified":
						case "FileCrypt":
						case "FileFormat":
						case "FileNotExist":
							exList = new ApplicationExceptionList(ex);
							try {
								SaveToInitialFile();
							}
							catch (Exception e) {
								exList.Add(e);
							}
							throw exList.Current;
						default:
							throw ex;
					}
				}
			} catch (FileReadException e) {
				// These clauses map both the original and the rethrown exceptions: read,
				// missing-file, access and delete failures become InternalFileAccessException,
				// other file errors FatalApplicationException.
				throw new InternalFileAccessException(e);
			} catch (FileNotExistException e) {
				throw new InternalFileAccessException(e);
			} catch (FileAccessException e) {
				throw new InternalFileAccessException(e);
			} catch (FileDeleteException e) {
				throw new InternalFileAccessException(e);
			} catch (FileIOException e) {
				throw new FatalApplicationException(e.ExceptionCd, e.FileType, e);
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			} finally {
				// Current is always removed before logging, so only the other collected exceptions
				// are written to the log.
				if (exList != null && 0 < exList.Count) {
					exList.Remove(exList.Current);
					foreach (BaseApplicationException ex in exList) {
						LoggingService.ErrorLog(ex);
					}
				}
			}
			return checkPoint;
		}

		/// <summary>
		/// チェックポイントファイルを保存します。<br />
		/// </summary>
		/// <param name="fileData">ファイルデータ情報</param>
		/// <exception cref="InternalFileAccessException">InternalFileAccessException</exception>
		private static void SaveToCheckPointFile(CheckPointAnserFileData fileData) {
			try {
				CheckPointAnserFileInfo fileInfo = new CheckPointAnserFileInfo();
				fileInfo.FileType = "02020002";
				fileInfo.FilePath = FileEnvironments.DirData + F_NAME_CHECKPOINT_LIST_A;
				fileInfo.FileData = fileData;
				fileInfo.CryptMethod = CryptMethod.Encrypt;
				FileController.Save(fileInfo);
			} catch (FileWriteException e) {
				throw new InternalFileAccessException(e);
			} catch (FileIOException e) {
				throw new FatalApplicationException(e.ExceptionCd, e.FileType, e);
			} catch (FatalApplicationException e) {
				throw e;
			} catch (Exception e) {
				throw new FatalApplicationException(e);
			}
		}

		/// <summary>
		/// チェックポイントの格納された配列から、指定したチェックポイントレコードのインデックスを取得します。<br />
		/// </summary>
		/// <param name="records">チェックポイントレコード配列</param>
		/// <param name="bankCd">金融機関コード</param>
		/// <param name="noType">ナンバリング種別</param>
		/// <param name="customerCd">利用者コード</param>
		/// <returns>インデックス(該当レコードがない場合は-1)</returns>
		private static int GetCheckPointListIndex(CheckPointAnserRecord[] records, string bankCd, string noType, string customerCd) {
			int rtnIdx = IDX_NOT_EXIST;
			bool isExist = false;
			// Returns -1 when records or any argument is null. noType selects the field compared
			// with customerCd: 1 compares branch code plus account number, 2 the customer number,
			// 3 TransferClientCd and 4 ConsignorNo; any other value never matches. Example: noType
			// 1 with customerCd 0011234567 matches a record of the same bank with BranchCd 001 and
			// AccountNo 1234567.
			if (records != null && bankCd != null && noType != null && customerCd != null) {
				for (int i=0; i<records.Length; i++) {
					// 金融機関コードの比較
					if (bankCd.Equals(records[i].BankCd)) {
						switch(noType) {
							case "1":
								// In this concatenation a null part counts as an empty string.
								if (customerCd.Equals(records[i].BranchCd + records[i].AccountNo)) {
									isExist = true;
								}
								break;
							case "2":
								if (customerCd.Equals(records[i].CustomerNo)) {
									isExist = true;
								}
								break;
							case "3":
								if (customerCd.Equals(records[i].TransferClientCd)) {
									isExist = true;
								}
								break;
							case "4":
								if (customerCd.Equals(records[i].ConsignorNo)) {
									isExist = true;
								}
								break;
						}
					}
					
					// 該当するレコードが見つかった場合は、ループ処理を終了
					if (isExist) {
						// The search stops at the first match.
						rtnIdx = i;
						break;
					}
				}
			}
			return rtnIdx;
		}

		/// <summary>
		/// チェックポイント参照ファイルを初期化します。
		/// </summary>
		/// <exception cref="InternalFileAccessException">InternalFileAccessException</exception>
		/// <exception cref="FatalApplicationException">FatalApplicationException</exception>
		private static void SaveToInitialFile() {
			try {
				// The marker record has BankCd CPLA and every other field null except
				// MultiTransferNoType, which is set to INIT_NO_TYPE.
				CheckPointAnserRecord record = new CheckPointAnserRecord(
					"CPLA", 
					null, 
					null, 
					null, 
					null, 
					null, 
					null, 
					null, 
					null, 
					null, 
					null, 
					INIT_NO_TYPE, 
					null, 
					null, 
					null, 
					null, 
					null, 
					null, 
					null, 
					null 
				);
				CheckPointAnserRecord[] records = new CheckPointAnserRecord[] { record };
				CheckPointAnserFileData fileData = new CheckPointAnserFileData(records);
				// Overwrites the whole list file with only this marker record, discarding every
				// stored checkpoint.
				SaveToCheckPointFile(fileData);
			} catch (InternalFileAccessException e) {
				throw e;
			} catch (FatalApplicationException e) {
				throw e;
			}
		}

		/// <summary>
		/// 初期レコードのインデックスを取得します。<br />
		/// </summary>
		/// <param name="records">チェックポイントレコード配列</param>
		/// <returns>インデックス</returns>
		private static int GetInitialRecordIndex(CheckPointAnserRecord[] records) {
			int rtnIdx = IDX_NOT_EXIST;
			if (records != null) {
				for (int i=0; i<records.Length; i++) {
					// The marker is recognised by its BankCd alone; a null array gives -1.
					if ("CPLA".Equals(records[i].BankCd)){
						rtnIdx = i;
						break;
					}
				}
			}
			return rtnIdx;
		}
		#endregion チェックポイント処理用メソッド
	}
}
