/*
 * Keeps a list of checkpoint records in one encrypted file under the data directory, and lets
 * callers add, remove, look up or read all of them through static methods. Every read goes through
 * GetCheckPointFileData, which decrypts the file and requires a marker record whose BankCd is
 * "CPLZ". A missing marker, or an unreadable, malformed or absent file, causes the file to be
 * rewritten with only that marker, and the read still fails. Writes go through
 * SaveToCheckPointFile with the whole record array, so add and remove read the full list, change
 * it in memory and write it all back. Low-level file errors are mapped to
 * InternalFileAccessException or FatalApplicationException, and the add and remove paths also log
 * them and wrap them once more.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.FileIO.Info.Zengin;
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// チェックポイントファイルマネージャクラス。
    /// </summary>
    internal class CheckPointZenginManager
    {
        /// <summary>
        /// Value returned by the search helpers when no record matches; callers test IDX_NOT_EXIST
        /// &lt; index to mean a match was found.
        /// </summary>
        const int IDX_NOT_EXIST = -1;
        /// <summary>
        /// File name appended to FileEnvironments.DirData; every load and save in this class uses
        /// this one path.
        /// </summary>
        const string F_NAME_CHECKPOINT_LIST_Z = "ChkListZ.txt";
        const int IDX_SINGLE_RECORD = 0;

        /// <summary>
        /// チェックポイントファイルマネージャクラスのデフォルトコンストラクタ
        /// </summary>
        private CheckPointZenginManager()
        {
        }

        /// <summary>
        /// 初期化メソッド
        /// </summary>
        public static void Initialize() 
        {
            // Creates the file only when it is absent; an existing file is not read or checked
            // here, so a damaged file is detected and rebuilt on the next load.
            try
            {
                //ファイルが存在しない場合のみ、初期化する
                if (System.IO.File.Exists(FileEnvironments.DirData + F_NAME_CHECKPOINT_LIST_Z) == false)
                {
                    //初期値ファイルの保存
                    SaveToInitialFile();
                }
            }
            //ファイルアクセス例外
            catch (InternalFileAccessException exp)
            {
                throw exp;
            }
            //アプリケーション処理致命的例外
            catch (FatalApplicationException exp)
            {
                throw exp;
            }
        }
        
        /// <summary>
        /// チェックポイント登録処理。
        /// </summary>
        /// <param name="checkPoint">チェックポイント</param>
        public static void EntryCheckPoint(CheckPointZenginFileData checkPoint)
        {
            // The outer catch receives everything, including the two exception types rethrown by
            // the inner catches, so any failure is logged once and reaches the caller as
            // CheckPointEntryException.
            try
            {
                try
                {
                    //ファイルからデータ抽出
                    CheckPointZenginFileData fileData = GetCheckPointFileData();

                    //追加処理
                    CheckPointZenginRecord[] records = fileData.Record;
                    // If checkPoint.Record is null, cpNew.Length below throws, and the caller
                    // receives CheckPointEntryException wrapping a FatalApplicationException.
                    CheckPointZenginRecord[] cpNew = checkPoint.Record;

                    CheckPointZenginRecord[] destRecords = null;

                    int index1st = 0;
                    int length = 0;
                    // A successful load always includes the marker record, so this array is not
                    // null here, but a null array is still handled by starting the copy at
                    // position 0.
                    if (records != null)
                    {
                        // Example: 3 stored records (the marker plus two) and 1 new record give
                        // length 4; the stored ones fill positions 0 to 2 and the new one goes to
                        // position 3. Records are appended without checking for an entry with the
                        // same bank and center codes.
                        index1st = records.Length;
                        length = index1st + cpNew.Length;
                        destRecords = new CheckPointZenginRecord[length];
                        records.CopyTo(destRecords, 0);
                    }
                    else
                    {
                        length = index1st + cpNew.Length;
                        destRecords = new CheckPointZenginRecord[length];
                    }
                    cpNew.CopyTo(destRecords, index1st);

                    //ファイルデータの格納
                    CheckPointZenginFileData tmpFileData = new CheckPointZenginFileData(destRecords);

                    //ファイルにデータを書き出し
                    SaveToCheckPointFile(tmpFileData);
                }
                //ファイルアクセス例外
                catch (InternalFileAccessException exp)
                {
                    throw exp;
                }
                //アプリケーション処理致命的例外
                catch (FatalApplicationException exp)
                {
                    throw exp;
                }
            }
            //チェックポイント作成例外
            catch (Exception exp)
            {
                // Application exceptions keep their own codes; anything else is wrapped as
                // FatalApplicationException so that ExceptionCd and ReasonCd exist for the
                // rethrow.
                BaseApplicationException bexp = exp as BaseApplicationException;
                if (bexp == null)
                {
                    bexp = new FatalApplicationException(exp);
                }

                //ログ履歴出力
                LoggingService.ErrorLog(bexp);
                throw new CheckPointEntryException(bexp.ExceptionCd, bexp.ReasonCd, bexp);
            }
        }

        /// <summary>
        /// チェックポイント開放処理。
        /// </summary>
        /// <param name="bankCd">銀行コード</param>
        /// <param name="centerCd">センターコード</param>
        public static void ReleaseCheckPoint(string bankCd, byte[] centerCd) 
        {
            try
            {
                try
                {
                    //ファイルからデータ抽出
                    CheckPointZenginFileData fileData = GetCheckPointFileData();

                    //削除対象検索
                    CheckPointZenginRecord[] records = fileData.Record;
                    // Only the first record matching both codes is found, so at most one record is
                    // removed per call even if duplicates were added.
                    int index = GetCheckPointListIndex(records, bankCd, centerCd);
                    // When nothing matches, the file is not rewritten and the call returns without
                    // error.
                    if (IDX_NOT_EXIST < index)
                    {
                        //削除処理
                        ArrayList list = new ArrayList();
                        // Copying into an ArrayList lets one element be removed while the other
                        // records keep their order; the shorter array is then written back in
                        // full.
                        list.AddRange(records);
                        list.Remove(records[index]);
                        records = (CheckPointZenginRecord[])list.ToArray(typeof(CheckPointZenginRecord));

                        //ファイルデータの格納
                        CheckPointZenginFileData tmpFileData = new CheckPointZenginFileData(records);

                        //ファイルにデータを書き出し
                        SaveToCheckPointFile(tmpFileData);
                    }
                }
                //ファイルアクセス例外
                catch (InternalFileAccessException exp)
                {
                    throw exp;
                }
                //アプリケーション処理致命的例外
                catch (FatalApplicationException exp)
                {
                    throw exp;
                }
            }
            //チェックポイント開放例外
            catch (Exception exp)
            {
                // As in EntryCheckPoint, every failure is logged and rethrown, here as
                // CheckPointReleaseException carrying the original codes.
                BaseApplicationException bexp = exp as BaseApplicationException;
                if (bexp == null)
                {
                    bexp = new FatalApplicationException(exp);
                }

                //ログ履歴出力
                LoggingService.ErrorLog(bexp);
                throw new CheckPointReleaseException(bexp.ExceptionCd, bexp.ReasonCd, bexp);
            }
        }

        /// <summary>
        /// チェックポイント抽出処理。
        /// </summary>
        /// <param name="bankCd">銀行コード</param>
        /// <param name="centerCd">センターコード</param>
        /// <returns>チェックポイント</returns>
        public static CheckPointZenginFileData GetCheckPoint(string bankCd, byte[] centerCd)
        {
            CheckPointZenginFileData retFileData = null;

            // Unlike the add and remove paths, errors here are not logged; file access and fatal
            // exceptions pass through, and anything else becomes FatalApplicationException.
            try
            {
                //ファイルからデータ抽出
                CheckPointZenginFileData fileData = GetCheckPointFileData();

                //抽出対象検索
                CheckPointZenginRecord[] records = fileData.Record;
                // A null bankCd or centerCd gives no match, so the result is file data with a null
                // record array rather than an exception.
                int index = GetCheckPointListIndex(records, bankCd, centerCd);
                if (IDX_NOT_EXIST < index)
                {
                    //検索データ格納
                    CheckPointZenginRecord tmpRec = new CheckPointZenginRecord(
                        records[index].BankCd,
                        records[index].CenterCd,
                        records[index].ServiceCd,
                        records[index].CheckPointData,
                        records[index].AccessPointTel,
                        records[index].AccessPointAddress,
                        records[index].RecordId,
                        records[index].RecordLength
                    );

                    //戻り値の設定
                    CheckPointZenginRecord[] tmpRecords = new CheckPointZenginRecord[] { tmpRec };
                    // On a match the result holds exactly one record.
                    retFileData = new CheckPointZenginFileData(tmpRecords);
                }
                else
                {
                    //戻り値の設定
                    retFileData = new CheckPointZenginFileData(null);
                }
            }
            //ファイルアクセス例外
            catch (InternalFileAccessException exp)
            {
                throw exp;
            }
            //アプリケーション処理致命的例外
            catch (FatalApplicationException exp)
            {
                throw exp;
            }
            //致命的例外
            catch (Exception exp) 
            {
                throw new FatalApplicationException(exp);
            }

            return retFileData;
        }

        /// <summary>
        /// チェックポイント全抽出処理。
        /// </summary>
        /// <returns>チェックポイント</returns>
        public static CheckPointZenginFileData GetCheckPointAll() 
        {
            CheckPointZenginFileData retFileData = null;

            // The returned data includes the marker record, so a caller listing checkpoints also
            // sees an entry whose BankCd is "CPLZ".
            try
            {
                //ファイルからデータ抽出
                retFileData = GetCheckPointFileData();
            }
            //ファイルアクセス例外
            catch (InternalFileAccessException exp)
            {
                throw exp;
            }
            //アプリケーション処理致命的例外
            catch (FatalApplicationException exp)
            {
                throw exp;
            }
            
            return retFileData;
        }

        /// <summary>
        /// チェックポイントファイルよりデータ抽出
        /// </summary>
        /// <returns>ファイルデータ</returns>
        private static CheckPointZenginFileData GetCheckPointFileData()
        {
            CheckPointZenginFileData fileData = null;
            // Collects the original failure and any failure while rebuilding the file, so the
            // finally block can log those that are not rethrown.
            ApplicationExceptionList exList = null;

            // The innermost level loads and validates, the middle level maps exception types to
            // the two kinds callers handle, and the finally block logs secondary errors.
            try
            {
                try
                {
                    // A decrypted file without the marker record is treated as tampered and takes
                    // the same rebuild path as a decryption, format or missing-file error.
                    try
                    {
                        //ファイルからデータ抽出
                        fileData = (CheckPointZenginFileData)FileController.Load(new CheckPointZenginFileInfo() {
                            FileType = "02030001",
                            FilePath = FileEnvironments.DirData + F_NAME_CHECKPOINT_LIST_Z,
                            CryptMethod = CryptMethod.Decrypt
                        });
                        //初期記録の存在を確認
                        if (GetInitialRecordIndex(fileData.Record) == IDX_NOT_EXIST)
                        {
                            //改ざんエラー
                            throw new FileFalsifiedException("02020002");
                        }
                    }
                    //不正改ざんエラー（ファイル複合化エラー、ファイル改ざん、ファイル不存在）の場合
                    catch (BaseApplicationException bexp)
                    {
                        // For the four listed codes the file is rebuilt with only the marker,
                        // dropping all stored checkpoints, yet the load still fails so the caller
                        // does not go on with empty data; the next load reads the rebuilt file.
                        switch (bexp.ExceptionCd)
                        {
                            case "FileFalsified":
                            case "FileCrypt":
                            case "FileFormat":
                            case "FileNotExist":
                                exList = new ApplicationExceptionList(bexp);
                                try
                                {
                                    //チェックポイントファイルの再生成
                                    SaveToInitialFile();
                                }
                                catch (Exception exp)
                                {
                                    // A failure while rebuilding is added to the list instead of
                                    // replacing the exception that is about to be thrown.
                                    exList.Add(exp);
                                }
                                //元例外をスロー
                                throw exList.Current;
                            // Other application exceptions are rethrown unchanged to the middle
                            // catches; one that matches none of the specific types falls to the
                            // last catch and becomes FatalApplicationException.
                            default:
                                throw bexp;
                        }
                    }
                }
                //アプリケーションルール例外
                catch (FileReadException exp)
                {
                    // These four file error types become InternalFileAccessException; any other
                    // FileIOException keeps its code and file type inside a
                    // FatalApplicationException.
                    throw new InternalFileAccessException(exp);
                }
                //ファイルが存在しない場合
                catch (FileNotExistException exp)
                {
                    throw new InternalFileAccessException(exp);
                }
                //ファイルアクセス権なし
                catch (FileAccessException exp)
                {
                    throw new InternalFileAccessException(exp);
                }
                //ファイル削除不可能
                catch (FileDeleteException exp)
                {
                    throw new InternalFileAccessException(exp);
                }
                //その他ファイルIO例外
                catch (FileIOException exp)
                {
                    throw new FatalApplicationException(exp.ExceptionCd, exp.FileType, exp);
                }
                //その他例外
                catch (Exception exp)
                {
                    throw new FatalApplicationException(exp);
                }
            }
            finally
            {
                //個別エラーログ出力
                if (exList != null && 0 < exList.Count)
                {
                    // The exception that was thrown is removed first, so only the remaining
                    // entries, such as a rebuild failure, are written to the error log here.
                    exList.Remove(exList.Current);
                    foreach (BaseApplicationException exp in exList)
                    {
                        LoggingService.ErrorLog(exp);
                    }
                }
            }

            return fileData;
        }

        /// <summary>
        /// チェックポイントファイルへデータ書き込み
        /// </summary>
        /// <param name="fileData">ファイルデータ</param>
        private static void SaveToCheckPointFile(CheckPointZenginFileData fileData) 
        {
            // Writes the whole array passed in, encrypted, to the same path and with the same file
            // type code that the load uses.
            try 
            {
                //ファイルへデータを格納
                FileController.Save(new CheckPointZenginFileInfo() {
                    FileType = "02030001",
                    FilePath = FileEnvironments.DirData + F_NAME_CHECKPOINT_LIST_Z,
                    FileData = fileData,
                    CryptMethod = CryptMethod.Encrypt
                });
            }
            //アプリケーションルール例外
            catch (FileWriteException exp)
            {
                // Write errors become InternalFileAccessException, other file IO errors keep their
                // code and file type in a FatalApplicationException, and a
                // FatalApplicationException already raised passes through without being wrapped
                // again.
                throw new InternalFileAccessException(exp);
            }
            //その他ファイルIO例外
            catch (FileIOException exp)
            {
                throw new FatalApplicationException(exp.ExceptionCd, exp.FileType, exp);
            }
            //アプリケーション処理致命的例外
            catch (FatalApplicationException exp)
            {
                throw exp;
            }
            //致命的例外
            catch (Exception exp) 
            {
                throw new FatalApplicationException(exp);
            }
        }

        /// <summary>
        /// チェックポイント検索
        /// </summary>
        /// <param name="records">チェックポイント配列</param>
        /// <param name="bankCd">銀行コード</param>
        /// <param name="centerCd">センターコード</param>
        /// <returns>配列中の位置</returns>
        private static int GetCheckPointListIndex(CheckPointZenginRecord[] records, string bankCd, byte[] centerCd) 
        {
            int index = IDX_NOT_EXIST;
            // Returns the first index whose BankCd is equal by string Equals and whose CenterCd
            // matches by DataUtilities.CompareBytes; for records {marker, A, B} where only B
            // matches, the result is 2. A null array or code returns IDX_NOT_EXIST without
            // searching.
            if (records != null && bankCd != null && centerCd != null)
            {
                for (int i = 0; i < records.Length; i++)
                {
                    if (bankCd.Equals(records[i].BankCd)
                     && DataUtilities.CompareBytes(centerCd, records[i].CenterCd))
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// 初期記録のファイル生成
        /// </summary>
        private static void SaveToInitialFile()
        {
            try
            {
                //格納するデータの初期化
                byte[] initialZero = new byte[0];
                // The marker record has BankCd "CPLZ", an empty center code and empty strings in
                // every other field; loads reject any file that lacks a record with this BankCd.
                CheckPointZenginRecord initialRecord = new CheckPointZenginRecord("CPLZ", initialZero, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
                // The rebuilt file holds exactly one record, so every checkpoint stored before
                // this call is gone.
                CheckPointZenginRecord[] initialRecords = new CheckPointZenginRecord[1] { initialRecord };
                CheckPointZenginFileData fileData = new CheckPointZenginFileData(initialRecords);

                //ファイル書き出し
                SaveToCheckPointFile(fileData);
            }
            //ファイルアクセス例外
            catch (InternalFileAccessException exp)
            {
                throw exp;
            }
            //アプリケーション処理致命的例外
            catch (FatalApplicationException exp)
            {
                throw exp;
            }
        }

        /// <summary>
        /// 初期記録検索
        /// </summary>
        /// <param name="records">チェックポイント配列</param>
        /// <returns>配列中の位置</returns>
        private static int GetInitialRecordIndex(CheckPointZenginRecord[] records)
        {
            int index = IDX_NOT_EXIST;
            if (records != null)
            {
                for (int i = 0; i < records.Length; i++)
                {
                    // Only BankCd is checked, and the marker is accepted at any position, not just
                    // index 0.
                    if ("CPLZ".Equals(records[i].BankCd))
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }
    }
}
