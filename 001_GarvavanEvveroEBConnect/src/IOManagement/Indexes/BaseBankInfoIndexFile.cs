/*
 * Shared logic for encrypted index files. Each entry maps a logical name, which a subclass builds
 * from the request's keys, to a physical .txt file in one folder, together with its version,
 * Base64 hash and a date. Every index must contain a marker record whose logical name is
 * logicalFileName, and Initialize writes an index holding only that record when the file is
 * missing. GetIndexData and SaveToFile load the whole index and treat a missing marker or
 * unreadable content as tampering. GetIndexData also checks the physical file's hash against the
 * stored digest. On tampering they reset the index and rethrow FileFalsifiedException. Saves
 * rewrite the entire file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.IOManagement.Indexes
{
    // =============================================================================================
    /// <summary>
    /// 銀行情報用インデックスクラス基底
    /// </summary>
    // =============================================================================================
    abstract class BaseBankInfoIndexFile : IIndexFile
    {
        // ----------------------------------------
        // 定数
        // ----------------------------------------
        private const string F_SEARCH_PATTERN = "*.txt";
        /// <summary>
        /// Sentinel for "no record found"; parts of the code test the same value as the literal -1.
        /// </summary>
        private const int    IDX_NOT_EXIST    = -1;
        /// <summary>
        /// Length handed to the random name generator for new physical file names, along with the
        /// txt extension.
        /// </summary>
        private const int    IDX_FILE_NAME_LENGTH = 8;
        private const String FILE_EXTENSION = "txt";
        /// <summary>
        /// File type given to FileController and to every FileFalsifiedException raised about the
        /// index file itself.
        /// </summary>
        private const string FILE_TYPE_BANK_INFO_INDEX = "02010004";


        // ----------------------------------------
        // メンバ変数
        // ----------------------------------------
        protected string fileNameBankInfoIndexFull;
        /// <summary>
        /// Subclasses set these four fields in their constructors. folderName is prefixed to every
        /// physical file name, and logicalFileName and physicalFileName form the marker record.
        /// </summary>
        protected string folderName;
        protected string logicalFileName;
        protected string physicalFileName;


        // ----------------------------------------
        /// <summary>
        /// 初期化処理
        /// </summary>
        // ----------------------------------------
        public void Initialize()
        {
            try
            {
                // Only a missing file is handled here. An existing file with bad contents is
                // detected later, when GetIndexData or SaveToFile loads it.
                if ( !File.Exists(fileNameBankInfoIndexFull) )
                {
                    SaveToInitialFile();
                }
            }
            catch (InternalFileAccessException internalException)
            {
                throw internalException;
            }
            catch (FatalApplicationException fatalException)
            {
                throw fatalException;
            }
        }


        // ----------------------------------------
        /// <summary>
        /// インデックスデータ取得
        /// </summary>
        /// <remarks>ファイル改竄はこのベースが検知して例外を投げる。
        /// リカバリ処理は派生クラスが行う</remarks>
        /// <param name="indexData">取得するインデックスデータのキーになる値</param>
        /// <returns>生成したインデックスデータ</returns>
        // ----------------------------------------
        public IndexData GetIndexData(IndexData indexData)
        {
            IndexData returnData = null;
            IndexFileData fileData = null;
            // Stays -1 until the lookup runs. Tampering found while loading therefore makes the
            // outer catch rewrite the index with only the marker record, rather than drop a single
            // entry.
            int index = -1;

            try
            {
                IndexFileInfo indexFileInfo = new IndexFileInfo();
                indexFileInfo.FileType = FILE_TYPE_BANK_INFO_INDEX;
                indexFileInfo.FilePath = fileNameBankInfoIndexFull;
                
                try
                {
                    fileData = GetIndexFileData();
                    // An index that decrypts and parses but lacks its marker record is treated the
                    // same as one that cannot be read.
                    if( GetInitialRecordIndex(fileData.Record) == IDX_NOT_EXIST)
                    {
                        throw new FileFalsifiedException(FILE_TYPE_BANK_INFO_INDEX);
                    }
                }
                catch(FileFalsifiedException falsifiedException)
                {
                    //ファイル一覧の追加
                    falsifiedException.AddFileList(Directory.GetFiles(folderName, F_SEARCH_PATTERN));
                    // The exception collects every .txt file in the folder before reaching the
                    // outer catch. That catch then resets the whole index, because index is still
                    // -1.
                    throw falsifiedException;
                }

                //論理ファイル名
                String setLogicFileName = GetLogicalName(indexData);
                // The first record with an equal logical name wins; logical names are compared
                // case-sensitively.
                index = GetRecordIndex(fileData.Record, setLogicFileName);

                IndexRecord resultRecord = null;
                if ( index == IDX_NOT_EXIST )
                {
                    // For an unknown logical name, a record with a new random physical name, an
                    // empty version and the MinValue date is returned but not written. This call
                    // adds nothing to the index file.
                    resultRecord = CreateIndex(fileData.Record, setLogicFileName);
                }
                else
                {
                    resultRecord = fileData.Record[index];
                    //物理ファイルの整合性
                    byte[] bufHashCode = null;
                    try
                    {
                        // The stored physical file must still exist. If it is gone, the entry
                        // counts as tampered, and no file list is attached in that case.
                        bufHashCode = ExtendedFileSystemInfo.GetFileHashCode(folderName + resultRecord.PhysicalFileName);
                    }
                    catch (FileNotExistException notExistException)
                    {
                        throw new FileFalsifiedException(indexData.FileType, notExistException);
                    }
                    string encodeString = Convert.ToBase64String(bufHashCode);

                    // The Base64 form of the file's current hash must equal the MessageDigest
                    // stored when the entry was last saved. Any change to the file after it was
                    // saved therefore makes this check fail.
                    if ( !encodeString.Equals(fileData.Record[index].MessageDigest) )
                    {
                        // ハッシュ値が違う場合は改竄してあると判断する。
                        FileFalsifiedException falsifiedException = new FileFalsifiedException(indexData.FileType);
                        falsifiedException.AddFileList(new String[] { folderName + fileData.Record[index].PhysicalFileName });
                        throw falsifiedException;
                    }
                }

                //生成
                returnData = new IndexData(indexData.FileType, resultRecord.PhysicalFileName, folderName + resultRecord.PhysicalFileName, resultRecord.Ver, DateTime.Parse(resultRecord.DownloadCheckLastDate));
            }
            catch (FileFalsifiedException falsifiedException)
            {
                // Reset before rethrowing. With index 3, only record 3 is removed and the
                // remaining records are saved again; with index -1, the whole index is replaced by
                // the marker record. The physical file itself is left in place.
                Initialize(fileData, index);
                throw falsifiedException;
            }
            catch (InternalFileAccessException internalException)
            {
                // Internal access and fatal errors are rethrown ahead of the catch-all, so they
                // are not wrapped again.
                throw internalException;
            }
            catch (FatalApplicationException fatalException)
            {
                throw fatalException;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
            return returnData;
        }


        // ----------------------------------------
        /// <summary>
        /// インデックスデータ保存
        /// </summary>
        /// <remarks>ファイル改竄はこのベースが検知して例外を投げる。
        /// リカバリ処理は派生クラスが行う</remarks>
        /// <param name="indexData">保存するインデックスデータ</param>
        // ----------------------------------------
        public void SaveToFile(IndexData indexData)
        {
            try
            {
                IndexFileData fileData = null;
                // Never changes before the inner catch runs, so that catch always resets the index
                // to the marker record alone.
                int index = -1;
                try
                {
                    fileData = GetIndexFileData();
                    if( GetInitialRecordIndex(fileData.Record) == IDX_NOT_EXIST)
                    {
                        throw new FileFalsifiedException(FILE_TYPE_BANK_INFO_INDEX);
                    }
                }
                catch(FileFalsifiedException falsifiedException)
                {
                    Initialize(fileData, index);
                    List<string> fileList = new List<string>(Directory.GetFiles(folderName, F_SEARCH_PATTERN));
                    // The file named in the request is left out of the reported list. When
                    // FileName is null the path removed is the folder itself, which GetFiles never
                    // lists, so nothing is removed.
                    fileList.Remove(folderName + indexData.FileName);
                    falsifiedException.AddFileList(fileList.ToArray());
                    throw falsifiedException;
                }

                string setLogicalName = GetLogicalName(indexData);
                index = GetRecordIndex(fileData.Record, setLogicalName);

                byte[] bufHashCode = null;
                string setPhysicalFileName = null;
                string encodeString = null;

                // With a file name given, its hash is taken now, so the stored digest matches the
                // file as it is at save time and a later GetIndexData accepts it.
                if( indexData.FileName != null )
                {
                    try
                    {
                        setPhysicalFileName = indexData.FileName;
                        bufHashCode = ExtendedFileSystemInfo.GetFileHashCode(folderName + indexData.FileName);
                        encodeString = Convert.ToBase64String(bufHashCode);
                    }
                    catch (FileNotExistException notExistException)
                    {
                        //存在しない物理ファイルを設定しようとした場合
                        //初期化させる
                        if( -1 < index )
                        {
                            // An existing entry that would point at a missing file is dropped from
                            // the index before the error leaves. The outer catch then converts the
                            // FileNotExistException into an InternalFileAccessException.
                            Initialize(fileData, index);
                        }
                        throw notExistException;
                    }
                }
                //ファイル名が指定されない場合、既存レコードの値を引き継ぐ
                else if( indexData.FileName == null && -1 < index)
                {
                    setPhysicalFileName  = fileData.Record[index].PhysicalFileName;
                    encodeString = fileData.Record[index].MessageDigest;
                }

                string setVersion = null;
                // A null version likewise keeps the stored one. For a new entry the given value is
                // used, even when it is null.
                if( indexData.Version == null && -1 < index )
                {
                    setVersion = fileData.Record[index].Ver;
                }
                else
                {
                    setVersion = indexData.Version;
                }

                // 設定レコード生成
                IndexRecord setRecord = new IndexRecord(setLogicalName, setPhysicalFileName, setVersion, encodeString, DateTime.Today.ToString());
                IndexRecord[] setIndexRecord = new IndexRecord[] { setRecord };

                // 設定リスト生成　既にあるものは削除
                List<IndexRecord> indexRecordList = new List<IndexRecord>();
                // The list is rebuilt from the loaded records: the old entry is removed and the
                // new one appended. An updated entry therefore moves to the end, and the marker
                // record is kept.
                indexRecordList.AddRange(fileData.Record);
                if( -1 < index )
                {
                    indexRecordList.Remove(fileData.Record[index]);
                }
                indexRecordList.AddRange(setIndexRecord);

                // 設定データ生成
                IndexFileData indexFileData = new IndexFileData(indexRecordList.ToArray());

                // ファイル保存
                SaveToIndexFile(indexFileData);
            }
            catch ( FileFalsifiedException falsifiedException )
            {
                throw falsifiedException;
            }
            catch (FileNotExistException notExistException)
            {
                // Missing files and access failures leave SaveToFile as
                // InternalFileAccessException. Tampering, internal and fatal errors pass through
                // unchanged, and anything else becomes fatal.
                throw new InternalFileAccessException(notExistException);
            }
            catch (FileAccessException accessException)
            {
                throw new InternalFileAccessException(accessException);
            }
            catch ( InternalFileAccessException internalException )
            {
                throw internalException;
            }
            catch ( FatalApplicationException fatalException )
            {
                throw fatalException;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }

        }


        // ----------------------------------------
        /// <summary>
        /// レコード配列内でファイル名に一致するインデックスを返す
        /// </summary>
        /// <param name="idxFileDataRecords">インデックスレコード配列</param>
        /// <param name="fileName">比較するファイル名</param>
        /// <returns>ファイル名が一致するインデックス</returns>
        // ----------------------------------------
        private int GetRecordIndex(IndexRecord[] idxFileDataRecords, string fileName)
        {
            int returnValue = IDX_NOT_EXIST;

            // A null record array returns -1 without scanning.
            if ( idxFileDataRecords != null )
            {
                for ( int i = 0; i < idxFileDataRecords.Length; i++ )
                {
                    if ( string.Equals(fileName, idxFileDataRecords[i].LogicalFileName) )
                    {
                        returnValue = i;
                        break;
                    }
                }
            }

            return returnValue;
        }


        // ----------------------------------------
        /// <summary>
        /// インデックスファイルデータ取得
        /// </summary>
        /// <returns>保存されているファイルデータ</returns>
        // ----------------------------------------
        private IndexFileData GetIndexFileData()
        {
            IndexFileData fileData = null;
            try
            {
                // The cast expects FileController to return an IndexFileData for this file type.
                // Decryption is requested because SaveToIndexFile always writes the file
                // encrypted.
                fileData = (IndexFileData)FileController.Load(new IndexFileInfo()
                {
                    FileType = FILE_TYPE_BANK_INFO_INDEX,
                    FilePath = fileNameBankInfoIndexFull,
                    CryptMethod = CryptMethod.Decrypt
                });
            }
            catch (FileCryptException cryptException)
            {
                // Decryption, format and missing-file failures all count as tampering, so an index
                // file that has disappeared is also reset by the callers.
                throw new FileFalsifiedException(FILE_TYPE_BANK_INFO_INDEX, cryptException);
            }
            catch (FileFormatException fileFormatException)
            {
                throw new FileFalsifiedException(FILE_TYPE_BANK_INFO_INDEX, fileFormatException);
            }
            catch (FileNotExistException fileNotExistException)
            {
                throw new FileFalsifiedException(FILE_TYPE_BANK_INFO_INDEX, fileNotExistException);
            }
            catch (FileReadException fileReadException)
            {
                // Read failures are treated as access problems, not tampering, so the callers
                // leave the index as it is.
                throw new InternalFileAccessException(fileReadException);
            }
            catch (FileIOException fileIOException)
            {
                // Any other file-layer error is fatal.
                throw new FatalApplicationException(fileIOException);
            }
            catch (FatalApplicationException fatalException)
            {
                throw fatalException;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
            return fileData;
        }


        // ----------------------------------------
        /// <summary>
        /// インデックスファイルデータ保存
        /// </summary>
        /// <param name="fileData">保存するファイルデータ</param>
        // ----------------------------------------
        private void SaveToIndexFile(IndexFileData fileData)
        {
            try
            {
                // The whole record set is written at once, encrypted, to the same path that
                // GetIndexFileData reads.
                FileController.Save(new IndexFileInfo()
                {
                    FileType = FILE_TYPE_BANK_INFO_INDEX,
                    FilePath = fileNameBankInfoIndexFull,
                    FileData = fileData,
                    CryptMethod = CryptMethod.Encrypt
                });
            }
            catch (FileWriteException fileWriteException)
            {
                // Write failures become InternalFileAccessException.
                throw new InternalFileAccessException(fileWriteException);
            }
            catch (FileIOException fileIOException)
            {
                throw new FatalApplicationException(fileIOException);
            }
            catch (FatalApplicationException fatalException)
            {
                throw fatalException;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
        }


        // ----------------------------------------
        /// <summary>
        /// インデックスファイルの初回データ保存
        /// </summary>
        // ----------------------------------------
        private void SaveToInitialFile()
        {
            // The marker record has an empty version and digest, and DateTime.MinValue as text in
            // the date field.
            try
            {
                // ファイルレコード生成 
                IndexRecord writeRecord = new IndexRecord(
                    logicalFileName,
                    physicalFileName,
                    string.Empty,
                    string.Empty,
                    DateTime.MinValue.ToString());
                IndexRecord[] fileRecord = new IndexRecord[] { writeRecord };

                // ファイルデータ生成
                IndexFileData fileData = new IndexFileData(fileRecord);

                // ファイル保存
                this.SaveToIndexFile(fileData);

            }
            catch (InternalFileAccessException internalException)
            {
                throw internalException;
            }
            catch (FatalApplicationException fatalException)
            {
                throw fatalException;
            }
        }


        // ----------------------------------------
        /// <summary>
        /// インデックスの初期化処理
        /// </summary>
        /// <remarks>指定されたレコードを配列から削除する</remarks>
        /// <param name="fileData">処理対象のファイルデータ</param>
        /// <param name="recordIndex">破棄するレコード番号</param>
        // ----------------------------------------
        private void Initialize(IndexFileData fileData, int recordIndex)
        {
            try
            {
                // A loaded index with a real record number removes just that record. A null
                // fileData or an index of -1 falls through to rewriting the file with the marker
                // alone, which discards all other entries.
                if ( fileData != null && IDX_NOT_EXIST < recordIndex )
                {
                    // インデックスレコードリストの作成
                    List<IndexRecord> writeIndexRecordList = new List<IndexRecord>();

                    writeIndexRecordList.AddRange(fileData.Record);
                    // 初期化対象の要素を取り除く
                    writeIndexRecordList.Remove(fileData.Record[recordIndex]);

                    IndexRecord[] writeIndexRecord = writeIndexRecordList.ToArray();

                    // 初期化データ生成
                    IndexFileData writeFileData = new IndexFileData(writeIndexRecord);

                    // ファイル保存
                    SaveToIndexFile(writeFileData);

                }
                else
                {
                    SaveToInitialFile();
                }
            }
            catch (InternalFileAccessException internalException)
            {
                throw internalException;
            }
            catch (FatalApplicationException fatalException)
            {
                throw fatalException;
            }
            catch (Exception ex)
            {
                throw new FatalApplicationException(ex);
            }
        }


        // ----------------------------------------
        /// <summary>
        /// 新しいインデックスレコード生成
        /// </summary>
        /// <param name="records">インデックスレコード配列</param>
        /// <param name="setLogicFileName">論理ファイル名</param>
        /// <returns>生成したインデックスレコード</returns>
        // ----------------------------------------
        private IndexRecord CreateIndex(IndexRecord[] records, string setLogicFileName)
        {
            // Candidate names are drawn until none matches a physical name already in the index.
            // Files on disk that are not listed in the index are not checked.
            string randomString = null;
            // 物理ファイル名の衝突が回避できるまで繰り返す
            bool result = false;

            while (!result)
            {
                randomString = FileUtilities.GetRandomNumberString(IDX_FILE_NAME_LENGTH, FILE_EXTENSION);
                result = true;

                // With no records, the first candidate is accepted.
                if (records == null)
                {
                    break;
                }

                foreach (IndexRecord record in records )
                {
                    // 同一のファイルが生成されてしまった場合は再生成して存在チェックする。
                    bool conflictResult
                        = randomString.Equals(record.PhysicalFileName);
                    if( conflictResult )
                    {
                        result = false;
                        break;
                    }
                }
            }

            // New records have an empty version and digest and the MinValue date, the same
            // defaults as the marker record.
            IndexRecord fileRecord = new IndexRecord(
                setLogicFileName,
                randomString,
                string.Empty,
                string.Empty,
                DateTime.MinValue.ToString());

            return fileRecord;
        }


        // ----------------------------------------
        /// <summary>
        /// 初期レコードを検索して返す
        /// </summary>
        /// <param name="records">インデックスレコード配列</param>
        /// <returns>初期レコードの検索結果インデックス</returns>
        // ----------------------------------------
        private int GetInitialRecordIndex(IndexRecord[] records)
        {
            int index = IDX_NOT_EXIST;

            if ( records != null )
            {
                for ( int i = 0; i < records.Length; i++ )
                {
                    // logicalFileName is the receiver of Equals, so a subclass must set it before
                    // any load; a null value would throw here.
                    if ( logicalFileName.Equals(records[i].LogicalFileName) )
                    {
                        index = i;
                        break;
                    }
                }
            }

            return index;
        }


        // ----------------------------------------
        /// <summary>
        /// 論理名取得
        /// </summary>
        /// <param name="indexData">元になるインデックスデータ</param>
        /// <returns>論理ファイル名</returns>
        // ----------------------------------------
        protected abstract string GetLogicalName(IndexData indexData);
    }
}
