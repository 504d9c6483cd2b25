/*
 * Shared logic for encrypted index files that map a logical name to a randomly named data file in
 * one folder, together with that file's digest, version and last download check date. Subclasses
 * supply the paths, the initial record's names and GetLogicalName. An index must contain the
 * initial record; if it lacks it, cannot be decrypted, parsed or found, or if a data file is gone
 * or its hash differs, FileFalsifiedException is raised after the index is repaired by dropping
 * the bad record or by resetting the file to the initial record alone. Every read or save loads
 * the whole file, and every save writes the full record set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.IOManagement.Indexes
{
    /// <summary>
    /// 銀行情報索引ファイル実装基底抽象クラス
    /// </summary>
    abstract class BaseBankInfoIndexFile : IIndexFile
    {
        #region 定数

        /// <summary>
        /// 検索パターン
        /// </summary>
        private const string F_SEARCH_PATTERN = "*.txt";

        /// <summary>
        /// 索引なし
        /// </summary>
        private const int IDX_NOT_EXIST = -1;

        /// <summary>
        /// ファイル名長
        /// </summary>
        private const int IDX_FILE_NAME_LENGTH = 8;

        /// <summary>
        /// 拡張子
        /// </summary>
        private const string FILE_EXTENSION = "txt";

        #endregion

        //  フィールド

        /// <summary>
        /// 索引ファイルのフルパス
        /// </summary>
        protected string fileNameBankInfoIndexFull;

        /// <summary>
        /// ディレクトリ
        /// </summary>
        protected string folderName;

        /// <summary> 論理ファイル名 </summary>
        protected string logicalFileName;
        /// <summary> 物理ファイル名 </summary>
        protected string physicalFileName;

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // Creates the index with just the initial record when the file is absent; an existing
            // file is left as it is and is only checked when read.
            try
            {
                if (!File.Exists(fileNameBankInfoIndexFull))
                {
                    // 初期化ファイル保存
                    SaveToInitialFile();
                }
            }
            catch (InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 索引取得
        /// </summary>
        /// <param name="indexData">索引情報</param>
        /// <returns>索引情報</returns>
        public IndexData GetIndexData(IndexData indexData)
        {
            // Reads an entry: load and decrypt the index, require the initial record, find the
            // record by logical name, and for a found record verify that its data file exists and
            // hashes to the stored digest. A record that is not found gets a fresh random physical
            // name, which is returned but not written to the index; storing it is left to
            // SaveToFile.
            IndexData retIndexData = null;
            IndexFileData idxFileData = null;
            // Stays -1 until the lookup below, so a falsified index found before it makes the
            // outer catch reset the whole file.
            int iIndex = -1;
            
            try
            {
                // 索引ファイルのデータ取得
                IndexFileInfo idxFileInfo = new IndexFileInfo();
                idxFileInfo.FileType = "02010004";
                idxFileInfo.FilePath = fileNameBankInfoIndexFull;
	
                try
                {
                    // A missing, undecryptable or unparsable index already arrives here as
                    // FileFalsifiedException.
                    idxFileData = GetIndexFileData();

                    // 初期登録有無チェック
                    if (GetInitialRecordIndex(idxFileData.Record) == -1)
                    {
                        // An index without its initial record counts as falsified too.
                        throw new FileFalsifiedException("02010004");
                    }
                }
                catch (FileFalsifiedException ex)
                {
                    // 初期化へ
                    string[] files = Directory.GetFiles(folderName, BaseBankInfoIndexFile.F_SEARCH_PATTERN);
                    // With the index itself unusable, every .txt file in the folder is attached;
                    // the rethrow reaches the outer catch, which rewrites the index with only the
                    // initial record.
                    ex.AddFileList(files);
                    throw ex;
                }

                // 論理ファイル名取得
                string logicalName = GetLogicalName(indexData);

                // 索引レコード取得
                iIndex = GetRecordIndex(idxFileData.Record, logicalName);

                IndexRecord idxRecord = null;

                // -1 means no record has this logical name.
                if (iIndex == -1)
                {
                    // データが存在しない場合はレコードを作成する
                    idxRecord = CreateIndex(idxFileData.Record, logicalName);

                }
                else
                {
                    // データが存在する場合はレコードを取得する
                    idxRecord = idxFileData.Record[iIndex];

                    // 物理ファイル存在チェック
                    byte[] hashCode = null;
                    // A missing data file is reported as falsified without a file list, and the
                    // outer catch removes its record.
                    try
                    {
                        // The stored physical name is relative, so the folder is prepended to
                        // reach the file.
                        hashCode = ExtendedFileSystemInfo.GetFileHashCode(folderName + idxRecord.PhysicalFileName);
                    }
                    catch (FileNotExistException ex)
                    {
                        // 初期化へ
                        throw new FileFalsifiedException(indexData.FileType, ex);
                    }

                    // Digests are stored as Base64 text, so the fresh hash is encoded the same way
                    // before comparing.
                    string hashCodeBase64 = Convert.ToBase64String(hashCode);

                    // 索引ファイル登録ハッシュとの比較
                    if (!hashCodeBase64.Equals(idxFileData.Record[iIndex].MessageDigest))
                    {
                        // 初期化へ
                        FileFalsifiedException ex = new FileFalsifiedException(indexData.FileType);
                        // Only the mismatching data file is listed; iIndex points at its record,
                        // so the outer catch removes just that record.
                        ex.AddFileList(new string[] { folderName + idxFileData.Record[iIndex].PhysicalFileName });
                        throw ex;
                    }
                }

                // 索引情報生成
                retIndexData = new IndexData(
                    indexData.FileType,
                    idxRecord.PhysicalFileName,
                    folderName + idxRecord.PhysicalFileName,
                    idxRecord.Ver,
                    DateTime.Parse(idxRecord.DownloadCheckLastDate));
            }
            catch (FileFalsifiedException ex)
            {

                // 初期化する
                this.Initialize(idxFileData, iIndex);
                // The repair is saved before the rethrow, so the next read sees the index without
                // the bad record, or with only the initial record.
                throw ex;
            }
            catch (InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Anything else, such as a stored date text that DateTime.Parse cannot read,
                // becomes fatal.
                throw new FatalApplicationException(ex);
            }
            return retIndexData;
        }

        /// <summary>
        /// 索引保存
        /// </summary>
        /// <param name="indexData">索引情報</param>
        public void SaveToFile(IndexData indexData)
        {
            // Writes an entry: load and check the index as GetIndexData does, build a new record
            // for the logical name, drop any existing record with that name, and save the
            // encrypted record set again.
            try
            {
                // ファイルデータ取得
                IndexFileData idxFileData = null;
                int idx = -1;

                try
                {
                    idxFileData = GetIndexFileData();

                    // 初期登録有無チェック
                    if (GetInitialRecordIndex(idxFileData.Record) == -1)
                    {
                        throw new FileFalsifiedException("02010004");
                    }
                }
                catch (FileFalsifiedException ex)
                {
                    // 初期化へ
                    this.Initialize(idxFileData, idx);
                    // idx is still -1, so the call just above has reset the index to the initial
                    // record; every .txt file in the folder is then listed except the one being
                    // registered.
                    List<string> files = new List<string>(Directory.GetFiles(folderName, BaseBankInfoIndexFile.F_SEARCH_PATTERN));
                    // Removes the exact string folder plus FileName, if the listing contains it.
                    files.Remove(folderName + indexData.FileName);
                    ex.AddFileList(files.ToArray());
                    // The outer catch passes this on without a second repair.
                    throw ex;
                }

                // 論理ファイル名取得
                string logicalName = GetLogicalName(indexData);

                // データ取得
                idx = GetRecordIndex(idxFileData.Record, logicalName);

                // 物理ファイル名、ハッシュ値取得
                byte[] hashCode = null;
                String physicalFileName = null;
                String hashCodeBase64 = null;

                // A supplied FileName means that file is to be indexed: its current hash becomes
                // the new digest.
                if (indexData.FileName != null)
                {
                    // 索引ファイル登録する場合
                    try
                    {
                        physicalFileName = indexData.FileName;
                        // The data file must already exist at folder plus FileName.
                        hashCode = ExtendedFileSystemInfo.GetFileHashCode(folderName + indexData.FileName);
                        hashCodeBase64 = Convert.ToBase64String(hashCode);
                    }
                    catch (FileNotExistException ex)
                    {
                        // 索引ファイル登録できないため、ファイルを削除する。
                        if (-1 < idx)
                        {
                            // An existing record for this name is removed so the index no longer
                            // points at an unusable file; the outer catch then turns the rethrown
                            // FileNotExistException into InternalFileAccessException.
                            this.Initialize(idxFileData, idx);
                        }
                        throw ex;
                    }
                }
                // No new file: the stored physical name and digest are kept. With no FileName and
                // no existing record, both stay null in the new record.
                if (indexData.FileName == null && -1 < idx)
                {
                    // 索引ファイル登録しない場合
                    physicalFileName = idxFileData.Record[idx].PhysicalFileName;
                    hashCodeBase64 = idxFileData.Record[idx].MessageDigest;
                }

                // This value is the version written into the record; the record's last field is
                // set to DateTime.Today as text.
                string downLoadDate = null;

                // The stored version is kept only when the request gives none and a record exists;
                // otherwise the request's Version is used, even if null.
                if (indexData.Version == null && -1 < idx)
                {
                    downLoadDate = idxFileData.Record[idx].Ver;
                }
                else
                {
                    downLoadDate = indexData.Version;
                }

                // レコード作成
                IndexRecord idxRecord = new IndexRecord(logicalName, physicalFileName, downLoadDate, hashCodeBase64, DateTime.Today.ToString());

                // ファイルデータ作成
                IndexRecord[] records = new IndexRecord[] { idxRecord };
                // Rebuilds the list from all stored records, removes the old entry by reference
                // and appends the new one at the end, e.g. [initial, A, B] updated for A becomes
                // [initial, B, A'].
                List<IndexRecord> idxRecordAry = new List<IndexRecord>();
                idxRecordAry.AddRange(idxFileData.Record);
                if (-1 < idx)
                {
                    // 登録済みデータを削除
                    idxRecordAry.Remove(idxFileData.Record[idx]);
                }
                idxRecordAry.AddRange(records);
                IndexFileData fileData = new IndexFileData(idxRecordAry.ToArray());

                // ファイル保存
                SaveToIndexFile(fileData);

            }
            catch (FileFalsifiedException ex)
            {
                // Already repaired in the inner catch, so it is only passed on.
                throw ex;
            }
            catch (FileNotExistException ex)
            {
                // A data file missing at the hash step surfaces as InternalFileAccessException.
                throw new InternalFileAccessException(ex);
            }
            catch (FileAccessException ex)
            {
                throw new InternalFileAccessException(ex);
            }
            catch (InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
        }

        /// <summary>
        /// 論理ファイル名取得
        /// </summary>
        /// <param name="indexData">索引情報</param>
        /// <returns>論理ファイル名</returns>
        protected abstract string GetLogicalName(IndexData indexData);

        /// <summary>
        /// 索引レコード取得
        /// </summary>
        /// <param name="idxFileDataRecords">索引ファイルデータ詳細情報</param>
        /// <param name="fileName">ファイル名</param>
        /// <returns>該当する索引レコードのインデックス</returns>
        private int GetRecordIndex(IndexRecord[] idxFileDataRecords, string fileName)
        {
            // Linear search for the first record whose logical name equals the given name under
            // String.Equals, which is ordinal and null-safe; returns -1 for a null array or no
            // match.
            int index = -1;

            if (idxFileDataRecords != null)
            {
                for (int i = 0; i < idxFileDataRecords.Length; i++)
                {
                    if (String.Equals(fileName, idxFileDataRecords[i].LogicalFileName))
                    {
                        index = i;
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// 索引ファイルデータ読込
        /// </summary>
        /// <returns>索引ファイルデータ</returns>
        private IndexFileData GetIndexFileData()
        {
            // Loads and decrypts the whole index file. Decryption, format and missing-file errors
            // become FileFalsifiedException, which leads callers to rewrite the index; a read
            // error becomes InternalFileAccessException and any other failure is fatal.
            IndexFileData idxFileData = null;
            try
            {
                // 索引ファイルのデータ取得
                IndexFileInfo idxFileInfo = new IndexFileInfo();
                idxFileInfo.FileType = "02010004";
                idxFileInfo.FilePath = fileNameBankInfoIndexFull;
                idxFileInfo.CryptMethod = CryptMethod.Decrypt;

                // If the loaded data is not IndexFileData, the cast throws InvalidCastException,
                // which the catch-all turns into a fatal error.
                idxFileData = (IndexFileData)FileController.Load(idxFileInfo);

            }
            catch (FileCryptException ex)
            {
                throw new FileFalsifiedException("02010004", ex);
            }
            catch (FileFormatException ex)
            {
                throw new FileFalsifiedException("02010004", ex);
            }
            catch (FileNotExistException ex)
            {
                throw new FileFalsifiedException("02010004", ex);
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

            return idxFileData;
        }

        /// <summary>
        /// 索引ファイル保存
        /// </summary>
        /// <param name="fileData">ファイルデータ</param>
        private void SaveToIndexFile(IndexFileData fileData)
        {
            // Encrypts and writes the given records as the index; every caller passes the complete
            // set of records to store.
            try
            {
                // 銀行情報索引ファイル情報生成
                IndexFileInfo idxFileInfo = new IndexFileInfo();
                idxFileInfo.FileType = "02010004";
                idxFileInfo.FilePath = fileNameBankInfoIndexFull;
                idxFileInfo.FileData = fileData;
                idxFileInfo.CryptMethod = CryptMethod.Encrypt;

                // 銀行情報索引ファイル保存
                FileController.Save(idxFileInfo);
            }
            catch (FileWriteException ex)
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

        }

        /// <summary>
        /// 初期データ保存
        /// </summary>
        private void SaveToInitialFile()
        {
            // Writes an index holding only the initial record: the subclass's own logical and
            // physical names, empty digest and version, and DateTime.MinValue as text.
            // GetInitialRecordIndex looks for this record.
            try
            {
                // 論理ファイル名取得
                string logicalName = this.logicalFileName;
                string physicalFileName = this.physicalFileName;
                string hashCodeBase64 = String.Empty;
                string downLoadDate = String.Empty;

                // 初期化データ
                IndexRecord idxRecords = new IndexRecord(logicalName, physicalFileName, hashCodeBase64, downLoadDate, DateTime.MinValue.ToString());
                IndexRecord[] records = new IndexRecord[] { idxRecords };
                IndexFileData fileData = new IndexFileData(records);

                //ファイル保存
                this.SaveToIndexFile(fileData);
            }
            catch(InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="fileData">IDファイルデータ</param>
        /// <param name="recordIndex">レコードインデックス</param>
        private void Initialize(IndexFileData fileData, int recordIndex)
        {
            try
            {
                // With loaded data and a valid index only that record is dropped and the rest
                // saved; otherwise, e.g. when the index could not be read or no record was found,
                // the file is reset to the initial record.
                if (fileData != null && 0 <= recordIndex)
                {
                    // ファイルデータ作成
                    List<IndexRecord> fileDataList = new List<IndexRecord>();
                    fileDataList.AddRange(fileData.Record);
                    // Removes the record at recordIndex by reference.
                    fileDataList.Remove(fileData.Record[recordIndex]);
                    IndexRecord[] records = fileDataList.ToArray();
                    IndexFileData makeFileData = new IndexFileData(records);

                    // ファイル保存
                    this.SaveToIndexFile(makeFileData);
                }
                else
                {
                    // 初期化ファイル保存
                    this.SaveToInitialFile();
                }
            }
            catch (InternalFileAccessException ex)
            {
                throw ex;
            }
            catch (FatalApplicationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
        }

        /// <summary>
        /// 索引レコード生成
        /// </summary>
        /// <param name="setLogicFileName">論理ファイル名</param>
        /// <returns>索引レコード</returns>
        private IndexRecord CreateIndex(IndexRecord[] records, string setLogicFileName)
        {
            // Builds, without saving, a record for a new logical name, with a random physical name
            // that no stored record uses and an empty digest and version.
            string generateFileName = null;

            // 物理ファイルが重複かどうかを判断する。
            bool isCheckFile = false;
            // Draws random names of IDX_FILE_NAME_LENGTH with FILE_EXTENSION until one differs
            // from every stored physical name; only the index records are checked, not files
            // already in the folder.
            while (isCheckFile == false)
            {
                // ファイル名を作成
                generateFileName = FileUtilities.GetRandomNumberString(IDX_FILE_NAME_LENGTH, FILE_EXTENSION);

                isCheckFile = true;

                if (records != null)
                {
                    foreach (IndexRecord record in records)
                    {
                        //ファイル名をチェックする
                        bool check = generateFileName.Equals(record.PhysicalFileName);

                        if (check == true)
                        {
                            //ファイル名と一致した場合
                            isCheckFile = false;
                            break;
                        }
                    }
                }
            }

            // ファイルが重複ではない場合
            string logicName = setLogicFileName;
            string physicalFileName = generateFileName;
            string hashCodeBase64 = String.Empty;
            string downLoadDate = String.Empty;
            IndexRecord idxRecord = new IndexRecord(logicName, physicalFileName, hashCodeBase64, downLoadDate, DateTime.MinValue.ToString());

            return idxRecord;
        }
        /// <summary>
        /// 初期レコード取得
        /// </summary>
        /// <param name="records">索引レコード配列</param>
        /// <returns>初期レコードのインデックス</returns>
        private int GetInitialRecordIndex(IndexRecord[] records)
        {
            // Finds the initial record by the subclass's logicalFileName; -1 marks an index that
            // has lost it, which callers treat as falsified.
            int retIndex = -1;

            if (records != null)
            {
                for(int i = 0;  i < records.Length;  i++)
                {
                    if (logicalFileName.Equals(records[i].LogicalFileName))
                    {
                        retIndex = i;
                        break;
                    }
                }
            }

            return retIndex;
        }


    }
}
