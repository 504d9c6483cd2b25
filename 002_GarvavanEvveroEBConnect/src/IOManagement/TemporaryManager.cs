/*
 * Manages work files in the temporary directory whose names start with an 18-character prefix
 * derived from a data folder name, followed by an 8-digit file type, a 1-digit item edit pattern
 * and an extension. Initialize must run first, since every path and listing uses the singleton's
 * prefix and directory. SaveToHoldingFile splits the tmp file into encrypted holding files of up
 * to MAX_BYTE, numbered 001 upward, and then deletes it; RestoreToOriginalFile appends them back
 * in number order. The type and pattern are not kept in fields but found each time by matching
 * directory names against FILE_NAME_PATTERN.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Services;

namespace Garvavan.Evvero.EBConnect.IOManagement
{
    /// <summary>
    /// テンポラリーファイル管理クラス
    /// </summary>
    /// <remarks>
    /// <para>Version     : 1.0.0</para>
    /// <para>Since       : 1.0.0</para>
    /// <para>Date        : 2009/04/20</para>
	/// </remarks>
	internal class TemporaryManager
    {
        /// <summary>
        /// テンポラリーファイル最大サイズ
        /// </summary>
        private const int MAX_BYTE = 2 * 1024 * 1024;

        /// <summary>
        /// ドット
        /// </summary>
        private const string DOT = ".";

        /// <summary>
        /// 退避ファイル拡張子のフォーマット
        /// </summary>
        private const string HOLDING_FILE_EXTN_FORMAT = "000";

        /// <summary>
        /// 検索パターン
        /// </summary>
        private const string SEARCH_PATTERN = "*.*";

        /// <summary>
        /// 次の１件のインデックス
        /// </summary>
        private const int IDX_NEXT = 1;

        /// <summary>
        /// 予約ファイル（eImg用ファイル）拡張子
        /// </summary>
        private const string RESERVED_FILE_EXTENSION = "001";

        /// <summary>
        /// テンポラリーファイル拡張子
        /// </summary>
        private const string TEMPORARY_FILE_EXTENSION = "tmp";

        /// <summary>
        /// テンポラリーファイルが存在しないときの値
        /// </summary>
        private const int TEMPORARY_FILE_COUNT_MIN = 0;

        /// <summary>
        /// 「帳表種別」パターングループ名
        /// </summary>
        private const string PATTERN_GROUP_FILE_TYPE = "FileType";

        /// <summary>
        /// 「帳表項目編集パターン」パターングループ名
        /// </summary>
        private const string PATTERN_GROUP_EDIT_PATTERN = "EditPattern";

        /// <summary>
        /// ファイル名の形式チェック用の正規表現
        /// </summary>
        private const string FILE_NAME_PATTERN = "^[0-9a-zA-Z]{18}"
                                               + "(?<" + PATTERN_GROUP_FILE_TYPE + ">[0-9]{8})"
                                               + "(?<" + PATTERN_GROUP_EDIT_PATTERN + ">[0-9]{1})"
                                               + "\\.(" + TEMPORARY_FILE_EXTENSION + "|" + RESERVED_FILE_EXTENSION + ")$";

        /// <summary>
        /// テンポラリファイル名
        /// </summary>
        private string temporaryFileName;

        /// <summary>
        /// テンポラリファイルパス
        /// </summary>
        private string temporaryFilePath;

        /// <summary>
        /// テンポラリーファイル情報
        /// </summary>
        private static TemporaryManager manager;

        /// <summary>
        /// テンポラリーファイル管理クラスのコンストラクタです。
        /// </summary>
		private TemporaryManager(string dataFolderName)
        {
            // テンポラリファイルパスを取得
            temporaryFilePath = FileEnvironments.DirTemporary;
            // テンポラリファイル名を生成
			temporaryFileName = CreateTempName(dataFolderName);
        }

        /// <summary> 
        /// テンポラリファイルを生成します。
        /// </summary>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでテンポラリファイル操作に失敗した場合発生します。 
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// テンポラリファイル作成でアプリレベルでの致命的な問題が発生した場合に発生します。
        /// </exception>
        public static void Initialize(string dataFolderName)
        {
            try
            {
                // Calling Initialize again replaces the singleton, and with it the prefix that
                // every later path and listing uses. A null dataFolderName fails in CreateTempName
                // and comes out as FatalApplicationException.
                manager = new TemporaryManager(dataFolderName);
                // ディレクトリ存在チェック
                if (!Directory.Exists(FileEnvironments.DirTemporary))
                {
                    // ディレクトリ作成
                    Directory.CreateDirectory(FileEnvironments.DirTemporary);
                }

            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
        }

        /// <summary>
        /// テンポラリーファイルを保存します。<para />
        /// 事前に作成済みの、ファイル情報（<see cref="IFileInfo"/>継承クラス）を使用し、テンポラリーファイルを保存します。<para />
        /// 保存時のファイル名は、拡張子を"tmp"としたディレクトリキー情報で生成します。
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでファイル操作に失敗した場合発生します。 
        /// </exception>
        /// <exception cref="InternalFileFormatException">
        /// ファイルの形式が不正な場合に発生します。 
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// ファイル保存でアプリレベルでの致命的な問題が発生した場合に発生します。
        /// </exception>
        public static void SaveToFile(IFileInfo fileInfo)
        {
            try
            {
                // Files whose info carries no item edit pattern are named with None's value. The
                // pattern goes into the name as a decimal string, and FILE_NAME_PATTERN accepts
                // one digit there, so only values 0 to 9 give a name that GetFileType and
                // GetItemPatternValue can read back.
                string itemEditPtn = ((int)ItemEditPattern.None).ToString();
                IAnserFormattableFileInfo anserFormattableFileInfo = fileInfo as IAnserFormattableFileInfo;
                if (anserFormattableFileInfo != null)
                {
                    itemEditPtn = ((int)anserFormattableFileInfo.ItemEditPattern).ToString();
                }
                // Overwrites whatever FilePath the caller set. Example with made-up values: prefix
                // P of 18 characters, type 12345678 and pattern 0 give DirTemporary + P +
                // "123456780.tmp".
                fileInfo.FilePath = CreateFileName(fileInfo.FileType, TemporaryManager.TEMPORARY_FILE_EXTENSION, itemEditPtn);
                SaveToTemporaryFile(fileInfo);
            }
            catch (InternalFileAccessException e)
            {
                throw e;
            }
            catch (InternalFileFormatException e)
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
        }

        /// <summary>
        /// テンポラリーファイルを保存します。<para />
        /// 事前に作成済みの、ファイル情報（<see cref="IFileInfo"/>継承クラス）を使用し、テンポラリーファイルを保存します。<para />
        /// 保存時のファイル名は、引数で指定された拡張子、ディレクトリキー情報で生成します。
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="fileExtension">拡張子</param>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでファイル操作に失敗した場合発生します。 
        /// </exception>
        /// <exception cref="InternalFileFormatException">
        /// ファイルの形式が不正な場合に発生します。 
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// ファイル保存でアプリレベルでの致命的な問題が発生した場合に発生します。
        /// </exception>
        public static void SaveToFile(IFileInfo fileInfo, string fileExtension)
        {
            try
            {
                string itemEditPtn = ((int)ItemEditPattern.None).ToString();
                IAnserFormattableFileInfo anserFormattableFileInfo = fileInfo as IAnserFormattableFileInfo;
                if (anserFormattableFileInfo != null)
                {
                    itemEditPtn = ((int)anserFormattableFileInfo.ItemEditPattern).ToString();
                }
                // Same as the overload above except that the caller chooses the extension; an
                // extension other than tmp or 001 gives a name FILE_NAME_PATTERN does not match,
                // so GetFileType, GetItemPatternValue and ExistsHoldingFile do not see that file.
                fileInfo.FilePath = CreateFileName(fileInfo.FileType, fileExtension, itemEditPtn);
                SaveToTemporaryFile(fileInfo);
            }
            catch (InternalFileAccessException e)
            {
                throw e;
            }
            catch (InternalFileFormatException e)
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
        }

        /// <summary>
        /// テンポラリーファイル管理クラスに格納しているファイル種類を取得して返却します。
        /// </summary>
        /// <returns>ファイル種類</returns>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでファイル操作に失敗した場合発生します。 
        /// </exception>
        /// <exception cref="InternalFileFormatException">
        /// ファイルの形式が不正な場合に発生します。 
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// テンポラリーファイル取得でアプリレベルでの致命的な問題が発生した場合に発生します。
        /// </exception>
        public static string GetOriginalFileType()
        {
            // Returns the type from the first file name that matches FILE_NAME_PATTERN, or null
            // when none does.
            string fileType = GetFileType();
            return fileType;
        }

        /// <summary>
        /// テンポラリーファイル管理クラスに格納しているテンポラリーファイルの項目編集パターンを取得して返却します。
        /// </summary>
        /// <returns>項目編集パターン</returns>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでファイル操作に失敗した場合発生します。 
        /// </exception>
        /// <exception cref="InternalFileFormatException">
        /// ファイルの形式が不正な場合に発生します。 
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// テンポラリーファイル取得でアプリレベルでの致命的な問題が発生した場合に発生します。
        /// </exception>
        public static ItemEditPattern GetOriginalItemPattern()
        {
            string itemPattern = GetItemPatternValue();
            // GetItemPatternValue returns either a digit that is a defined ItemEditPattern or
            // None's value, so this parse and cast always give a defined member.
            ItemEditPattern editPattern = (ItemEditPattern)int.Parse(itemPattern);
            return editPattern;
        }

        /// <summary>
        /// 指定した新しいパスに、テンポラリーファイルを移動します。
        /// </summary>
        /// <param name="filePath">移動先ファイルパス</param>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでファイル操作に失敗した場合発生します。 
        /// </exception>
        /// <exception cref="TemporaryFileMoveException">
        /// テンポラリーファイルの移動に失敗した場合に発生します。 
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// テンポラリーファイル移動でアプリレベルでの致命的な問題が発生した場合に発生します。
        /// </exception>
        public static void MoveFile(string filePath)
        {
            // This call sits before the try block, so an exception from listing the directory here
            // leaves the method without the mapping the catches below apply.
            string fileType = GetFileType();
            try
            {
                string itemPattern = GetItemPatternValue();
                // The source path joins the type and pattern found in the directory with the tmp
                // extension, so only the main work file is moved, never a holding file.
                ExtendedFileSystemInfo fileInfo = new ExtendedFileSystemInfo("02010006",
                    CreateFileName(fileType, TemporaryManager.TEMPORARY_FILE_EXTENSION, itemPattern));
                if (fileInfo.Exists)
                {
                    fileInfo.MoveTo(filePath);
                }
                else
                {
                    // Thrown when no tmp file exists; the first catch passes it through instead of
                    // the last catch wrapping it as fatal.
                    throw new InternalFileAccessException(null, "02010006", null);
                }
            }
            catch (InternalFileAccessException e)
            {
                throw e;
            }
            catch (FileAccessException e)
            {
                throw new InternalFileAccessException(e);
            }
            catch (FileMoveException e)
            {
                throw new TemporaryFileMoveException(e.ReasonCd, fileType, e);
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
        }

        /// <summary>
        /// テンポラリーファイルを取得して返却します。
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <returns>ファイルデータ</returns>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでファイル操作に失敗した場合発生します。 
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// テンポラリーファイル取得でアプリレベルでの致命的な問題が発生した場合に発生します。
        /// </exception>
        public static IFileData GetFileData(IFileInfo fileInfo)
        {
            IFileData fileData = null;
            try
            {
                string itemPattern = GetItemPatternValue();
                // The file type comes from the caller's fileInfo while the edit pattern comes from
                // the directory scan; the built path overwrites fileInfo.FilePath before the load.
                fileInfo.FilePath = CreateFileName(fileInfo.FileType, TemporaryManager.TEMPORARY_FILE_EXTENSION, itemPattern);
                fileData = GetTemporaryFileData(fileInfo);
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
            return fileData;
        }

        /// <summary>
        /// テンポラリーファイルを取得して返却します。
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <param name="fileExtension">拡張子</param>
        /// <returns>ファイルデータ</returns>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでファイル操作に失敗した場合発生します。 
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// テンポラリーファイル取得でアプリレベルでの致命的な問題が発生した場合に発生します。
        /// </exception>
        public static IFileData GetFileData(IFileInfo fileInfo, string fileExtension)
        {
            IFileData fileData = null;
            try
            {
                string itemPattern = GetItemPatternValue();
                // As in the overload above, but the extension is the caller's, so passing "001"
                // reads the first holding file by the same naming rule.
                fileInfo.FilePath = CreateFileName(fileInfo.FileType, fileExtension, itemPattern);
                fileData = GetTemporaryFileData(fileInfo);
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
            return fileData;
        }

        /// <summary>
        /// テンポラリーファイルの情報を退避ファイルに保存します。
        /// </summary>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでファイル操作に失敗した場合発生します。 
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// テンポラリーファイル取得でアプリレベルでの致命的な問題が発生した場合に発生します。
        /// </exception>
        public static void SaveToHoldingFile()
        {
            ApplicationExceptionList exceptionList = null;
            try
            {
                try
                {
                    // Holding files left from an earlier run are removed first, so numbering
                    // starts again at 001 and RestoreToOriginalFile cannot pick up a stale
                    // higher-numbered file after the new ones.
                    DeleteHoldingFile();

                    // 帳表種別を取得
                    string fileType = GetFileType();
                    string itemPattern = GetItemPatternValue();

                    string tmpPath = CreateFileName(fileType, TEMPORARY_FILE_EXTENSION, itemPattern);

                    TemporaryFileInfo fileInfo = new TemporaryFileInfo();
                    fileInfo.FileType = "02010006";
                    fileInfo.FilePath = tmpPath;
                    // Each pass loads one window of the tmp file: DataCount is the window size
                    // MAX_BYTE, 2 * 1024 * 1024 = 2097152, and DataOffset moves forward by that
                    // amount on every pass.
                    fileInfo.DataCount = MAX_BYTE;

                    // Holdingファイルのコピー処理開始
                    int count = 0;
                    while (true)
                    {
                        // ファイルの情報を修正
                        fileInfo.DataOffset = MAX_BYTE * count;

                        // A null record stops the loop at once, while an empty record stops it
                        // only after the first pass, so an empty tmp file still produces holding
                        // file 001, which RestoreToOriginalFile requires. A record shorter than
                        // MAX_BYTE is saved and then ends the loop. Example, with each load
                        // returning up to MAX_BYTE: two and a half windows give 001, 002 and 003,
                        // stopping on the short third; exactly two full windows give 001 and 002,
                        // then the third pass loads nothing and breaks.
                        TemporaryFileData fileData = (TemporaryFileData)FileController.Load(fileInfo);

                        // ファイルの行数が0行かつ、holding以外のファイルが存在しない場合（0レコードのファイルの時）
                        if (fileData.DataRecord == null || (fileData.DataRecord.Length == 0 && 0 < count))
                        {
                            break;
                        }

                        // ファイルの作成
                        // 拡張子は「HOLDING_FILE_EXTN_FORMAT(000)」形式の連番
                        count++;
                        // count is raised before the name is built, so the first holding file is
                        // 001. The "000" format pads to three digits and grows to four from 1000.
                        // Extension 001 is also the one FILE_NAME_PATTERN accepts besides tmp, so
                        // holding file 001 is itself found by the name scans.
                        string tempHoldingFilePath = CreateFileName(fileType, count.ToString(TemporaryManager.HOLDING_FILE_EXTN_FORMAT), itemPattern);

                        // Holding files are written encrypted, and RestoreToOriginalFile reads
                        // them back with Decrypt.
                        FileController.Save(new TemporaryFileInfo
                        {
                            FileType = "02019002",
                            FilePath = tempHoldingFilePath,
                            FileData = fileData,
                            CryptMethod = CryptMethod.Encrypt
                        });

                        if (fileData.DataRecord.Length < MAX_BYTE)
                        {
                            break;
                        }
                    }

                    // ファイルの削除
                    ExtendedFileSystemInfo inputFileInfo = new ExtendedFileSystemInfo("02010006", tmpPath);
                    // The tmp file is deleted only after every holding file has been written, so a
                    // failure earlier leaves it in place.
                    inputFileInfo.Delete();
                }
                catch (Exception e)
                {
                    // On any failure the holding files written so far are deleted.
                    // DeleteHoldingFile keeps the tmp path out of its delete list, so the source
                    // file survives, and an error from this cleanup is added to the list.
                    exceptionList = new ApplicationExceptionList(e);
                    try
                    {
                        DeleteHoldingFile();
                    }
                    catch (Exception ex)
                    {
                        exceptionList.Add(ex);
                    }

                    // The entry that Current names is rethrown and mapped by the outer catches;
                    // the finally block removes that entry and logs the rest.
                    throw exceptionList.Current;
                }
            }
            catch (FileAccessException e)
            {
                // The listed file-layer types become InternalFileAccessException; any other
                // exception, whether thrown directly or rethrown from the inner catch, becomes
                // FatalApplicationException.
                throw new InternalFileAccessException(e);
            }
            catch (FileDeleteException e)
            {
                throw new InternalFileAccessException(e);
            }
            catch (FileReadException e)
            {
                throw new InternalFileAccessException(e);
            }
            catch (FileNotExistException e)
            {
                throw new InternalFileAccessException(e);
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
            finally
            {
                if (exceptionList != null && 0 < exceptionList.Count)
                {
                    exceptionList.Remove(exceptionList.Current);
                    foreach (BaseApplicationException e in exceptionList)
                    {
                        LoggingService.ErrorLog(e);
                    }
                }
            }
        }

        /// <summary>
        /// テンポラリーファイルへ情報を保存します。
        /// </summary>
        /// <param name="fileType">ファイル種類</param>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでファイル操作に失敗した場合発生します。 
        /// </exception>
        /// <exception cref="TemporaryFileMoveException">
        /// テンポラリーファイルの移動に失敗した場合に発生します。 
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// テンポラリーファイルを退避ファイル作成でアプリレベルでの致命的な問題が発生した場合に発生します。
        /// </exception>
        public static void RestoreToOriginalFile(string fileType)
        {
            ApplicationExceptionList exceptionList = null;
            try
            {
                try
                {
                    // The fileType argument chooses the names checked here, while the edit pattern
                    // still comes from the directory scan.
                    string itemPattern = GetItemPatternValue();

                    // テンポラリーファイルの存在チェック
                    string temporaryFilePath = CreateFileName(fileType, TEMPORARY_FILE_EXTENSION, itemPattern);
                    // The temporaryFilePath declared just above is a local that hides the field of
                    // the same name for the rest of this method.
                    bool isTemporaryFileExist = File.Exists(temporaryFilePath);

                    // 退避ファイルの存在チェック
                    int fileExistCount = 1;
                    // Only holding file 001 is checked here; the loop below looks for each
                    // following number in turn and stops at the first gap.
                    bool isHoldingFileExist
                        = File.Exists(CreateFileName(fileType, fileExistCount.ToString(HOLDING_FILE_EXTN_FORMAT), itemPattern));

                    // テンポラリーファイルが存在する場合、もうリストアする必要がないので退避ファイル削除
                    if (isTemporaryFileExist)
                    {
                        // An existing tmp file is taken as already complete, so the holding files
                        // are just deleted and nothing is appended.
                        if (isHoldingFileExist)
                        {
                            // 退避ファイルを削除
                            DeleteHoldingFile();
                        }
                    }
                    else
                    {
                        // テンポラリーファイルが存在せず、退避ファイルが存在しない場合は、例外を返却する
                        if (!isHoldingFileExist)
                        {
                            // With neither a tmp file nor holding file 001 there is nothing to
                            // restore from.
                            throw new InternalFileAccessException(null, "02019002", null);
                        }

                        // 元の保存ファイルにリネーム
                        // 退避ファイル分ループ
                        while (isHoldingFileExist)
                        {
                            string holdingPath = CreateFileName(fileType, fileExistCount.ToString(HOLDING_FILE_EXTN_FORMAT), itemPattern);

                            // ファイルの読み込み
                            ExtendedFileSystemInfo inputFile = new ExtendedFileSystemInfo("02019002", holdingPath);

                            TemporaryFileInfo inputFileInfo = new TemporaryFileInfo();
                            inputFileInfo.FileType = "02019002";
                            inputFileInfo.FilePath = holdingPath;
                            inputFileInfo.DataOffset = 0;
                            // Each holding file is read whole: DataOffset is 0 and DataCount is
                            // its length on disk, cast to int.
                            inputFileInfo.DataCount = (int)inputFile.Length;
                            inputFileInfo.CryptMethod = CryptMethod.Decrypt;

                            TemporaryFileData fileData = (TemporaryFileData)FileController.Load(inputFileInfo);

                            // ファイルの書き込み且つ次の退避ファイルの存在チェック
                            fileExistCount++;
                            // Example: with 001 and 002 on disk, the first pass appends 001 and
                            // finds 002; the second appends 002, finds no 003, and the loop ends.
                            isHoldingFileExist
                                = File.Exists(CreateFileName(fileType, fileExistCount.ToString(HOLDING_FILE_EXTN_FORMAT), itemPattern));

                            // Append mode adds each chunk after the one before it, so the rebuilt
                            // tmp file follows the holding files' number order.
                            FileController.Save(new TemporaryFileInfo
                            {
                                FileType = "02010006",
                                FilePath = CreateFileName(fileType, TemporaryManager.TEMPORARY_FILE_EXTENSION, itemPattern),
                                FileData = fileData,
                                FileMode = FileIO.FileIOConstants.F_OUTPUT_MODE_APPEND
                            });
                        }

                        // 退避ファイル削除
                        DeleteHoldingFile();
                    }
                }
                catch (FileCryptException e)
                {
                    // A holding file that cannot be decrypted leads to deleting every file with
                    // this prefix, the tmp file and the holding files alike, before the error is
                    // rethrown; an error from that delete is added to the list and logged by the
                    // finally block.
                    exceptionList = new ApplicationExceptionList(e);
                    try
                    {
                        string[] tmpFileNames = GetDirectoryFiles();
                        ExtendedFileSystemInfo.Delete("02010006", tmpFileNames);
                    }
                    catch (Exception ex)
                    {
                        exceptionList.Add(ex);
                    }

                    throw exceptionList.Current;
                }
            }
            catch (InternalFileAccessException e)
            {
                // The exception thrown when neither the tmp file nor 001 exists passes through
                // here unchanged.
                throw e;
            }
            catch (FileAccessException e)
            {
                throw new InternalFileAccessException(e);
            }
            catch (FileDeleteException e)
            {
                throw new InternalFileAccessException(e);
            }
            catch (FileReadException e)
            {
                throw new InternalFileAccessException(e);
            }
            catch (FileNotExistException e)
            {
                throw new InternalFileAccessException(e);
            }
            catch (FileMoveException e)
            {
                throw new TemporaryFileMoveException(e.ReasonCd, fileType, e);
            }
            catch (FileIOException e)
            {
                throw new FatalApplicationException(e.ExceptionCd, e.FileType, e);
            }
            catch (Exception e)
            {
                throw new FatalApplicationException(e);
            }
            finally
            {
                if (exceptionList != null && 0 < exceptionList.Count)
                {
                    exceptionList.Remove(exceptionList.Current);
                    foreach (BaseApplicationException e in exceptionList)
                    {
                        LoggingService.ErrorLog(e);
                    }
                }
            }
        }

        /// <summary>
        /// テンポラリーファイルが存在するかどうか調べます。
        /// </summary>
        /// <returns>
        ///		true    : 存在する<para />
        /// 	false   : 存在しない
        /// </returns>
        public static bool ExistsHoldingFile()
        {
            bool fileIsExist = false;
            // Returns true when any prefixed file matches FILE_NAME_PATTERN. The pattern accepts
            // the tmp file and holding file 001 but not 002 or later, so a directory holding only
            // later-numbered files gives false.
            string[] tmpFileNames = GetDirectoryFiles();
            FileInfo fileInfo = null;
            foreach (string tmpFileName in tmpFileNames)
            {
                if (tmpFileName != null)
                {
                    fileInfo = new FileInfo(tmpFileName);

                    // ファイル名形式チェック
                    if (Regex.IsMatch(fileInfo.Name, FILE_NAME_PATTERN))
                    {
                        fileIsExist = true;
                        break;
                    }
                }
            }
            return fileIsExist;
        }

        /// <summary>
        /// テンポラリーファイルを削除します。
        /// </summary>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでファイル操作に失敗した場合発生します。 
        /// </exception>
        public static void DeleteFile()
        {
            try
            {
                // ディレクトリ配下のファイルを取得する
                string[] tmpFileNames = GetDirectoryFiles();
                // ファイルを削除する
                if (0 < tmpFileNames.Length)
                {
                    // Removes every file whose name starts with the prefix, the tmp file and all
                    // holding files; the length check skips the call when the listing is empty.
                    ExtendedFileSystemInfo.Delete("02010006", tmpFileNames);
                }
            }
            catch (FileAccessException e)
            {
                throw new InternalFileAccessException(e);
            }
            catch (FileDeleteException e)
            {
                throw new InternalFileAccessException(e);
            }
        }

        /// <summary>
        /// テンポラリーファイル名からファイル種類を取得して返却します。
        /// </summary>
        /// <returns>ファイル種類</returns>
        private static string GetFileType()
        {
            string fileType = null;
            // Takes the type group of whichever matching file Directory.GetFiles lists first, and
            // that method promises no order. Because 001 also matches, the type can come from
            // holding file 001 when no tmp file exists. Example: a name of the prefix followed by
            // "123456780.tmp" yields "12345678".
            string[] tmpFileNames = GetDirectoryFiles();
            FileInfo fileInfo = null;
            System.Text.RegularExpressions.Match match = null;
            System.Text.RegularExpressions.Group group = null;
            foreach (string tmpFileName in tmpFileNames)
            {
                if (tmpFileName != null)
                {
                    fileInfo = new FileInfo(tmpFileName);

                    // ファイル名形式チェック
                    match = Regex.Match(fileInfo.Name, FILE_NAME_PATTERN);
                    if (match.Success)
                    {
                        group = match.Groups[PATTERN_GROUP_FILE_TYPE];
                        fileType = group.Value;
                        break;
                    }
                }
            }
            return fileType;
        }

        /// <summary>
        /// ディレクトリキー情報を使用しテンポラリーファイルの項目編集パターンを取得して返却します。
        /// </summary>
        /// <returns>項目編集パターン</returns>
        private static string GetItemPatternValue()
        {
            // Starts from None's value and keeps it when no prefixed file matches or when no
            // matched digit is a defined ItemEditPattern; otherwise the first defined digit found
            // is returned. Example: a name ending "123456780.tmp" gives "0" if 0 is a defined
            // member.
            string itemPattern = ((int)ItemEditPattern.None).ToString();
            string[] tmpFileNames = GetDirectoryFiles();
            FileInfo fileInfo = null;
            System.Text.RegularExpressions.Match match = null;
            System.Text.RegularExpressions.Group group = null;
            int itemEditPtn;
            foreach (string tmpFileName in tmpFileNames)
            {
                if (tmpFileName != null)
                {
                    fileInfo = new FileInfo(tmpFileName);

                    // ファイル名形式チェック
                    match = Regex.Match(fileInfo.Name, FILE_NAME_PATTERN);
                    if (match.Success)
                    {
                        group = match.Groups[PATTERN_GROUP_EDIT_PATTERN];
                        itemEditPtn = int.Parse(group.Value);
                        if (Enum.IsDefined(typeof(Garvavan.Evvero.EBConnect.FileIO.ItemEditPattern), itemEditPtn))
                        {
                            itemPattern = group.Value;
                            break;
                        }
                    }
                }
            }
            return itemPattern;
        }

        /// <summary>
        /// 退避ファイルを削除します。
        /// </summary>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでファイル操作に失敗した場合発生します。 
        /// </exception>
        private static void DeleteHoldingFile()
        {
            try
            {
                // ファイル種類の取得
                string fileType = GetFileType();

                // Type and pattern are read from the directory so that the tmp path can be rebuilt
                // and left out of the delete. If no file matches, fileType is null and the rebuilt
                // path lacks the type digits, so it leaves out no normally named file.
                string itemPattern = GetItemPatternValue();

                // ディレクトリ配下のファイルを取得する
                string[] directoryFiles = GetDirectoryFiles();

                // 退避ファイルパスを取得
                ArrayList deleteFilesPath = new ArrayList(directoryFiles);
                // テンポラリーファイルのパスを削除する
                deleteFilesPath.Remove(CreateFileName(fileType, TemporaryManager.TEMPORARY_FILE_EXTENSION, itemPattern));
                // ArrayList.Remove compares strings for equality and removes only the first match,
                // so the tmp file is kept only when CreateFileName produces exactly the path
                // string that Directory.GetFiles returned for it.
                string[] filesPath = (string[])deleteFilesPath.ToArray(typeof(string));
                ExtendedFileSystemInfo.Delete("02019002", filesPath);
            }
            catch (FileDeleteException e)
            {
                throw new InternalFileAccessException(e);
            }
        }

        /// <summary>
        /// テンポラリーファイル名を生成して返却します。
        /// </summary>
        /// <param name="fileType">ファイル種類</param>
        /// <param name="extension">拡張子</param>
        /// <returns>テンポラリーファイル名を</returns>
        private static string CreateFileName(string fileType, string extension, string itemEditPtn)
        {
            // The parts are joined by plain concatenation with no separator added, so DirTemporary
            // must already end with one for the file to land inside that directory. Example:
            // directory D, prefix P, type 12345678, pattern 0 and extension 002 give D + P +
            // "123456780.002".
            StringBuilder fileName = new StringBuilder();
            // ディレクトリパスを追加
            fileName.Append(manager.temporaryFilePath);
            // 固定テンポラリーファイル名
            fileName.Append(manager.temporaryFileName);
            // ファイル種類
            fileName.Append(fileType);
            // 項目編集パターン
            fileName.Append(itemEditPtn);
            // ドット
            fileName.Append(DOT);
            // 拡張子を追加
            fileName.Append(extension);

            return fileName.ToString();
        }

        /// <summary>
        /// 作成ファイルディレクトリ配下のファイルパスの配列を取得して返却します。
        /// </summary>
        private static string[] GetDirectoryFiles()
        {
            // Lists files that start with the prefix and match *.*, which covers the tmp file, the
            // holding files and any other file sharing the prefix; callers therefore either filter
            // with FILE_NAME_PATTERN or delete them all.
            string[] fileNames = Directory.GetFiles(FileEnvironments.DirTemporary, manager.temporaryFileName + SEARCH_PATTERN);
            return fileNames;
        }

        /// <summary>
        /// テンポラリーファイル名を作成して返却します。
        /// </summary>
        /// <returns>テンポラリーファイル名</returns>
        private static string CreateTempName(string dataFolderName)
        {
            StringBuilder tmpName = new StringBuilder();
            // strbs is the 36-symbol alphabet used for shifting. The loop inserts one symbol for
            // each of the 18 entries in defStr, so the result is always 18 alphabet symbols, which
            // the 18-character head of FILE_NAME_PATTERN requires.
            string[] strbs = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
            string[] defStr = { "Z", "N", "D", "M", "D", "7", "B", "B", "X", "L", "W", "0", "F", "B", "H", "2", "9", "7" };
            for (int i = 0; i < defStr.Length; ++i)
            {
                string destStr = null;
                // Positions past the end of dataFolderName take defStr's own symbol unchanged, and
                // folder name characters after the 18th are never read.
                if (i < dataFolderName.Length)
                {
                    destStr = dataFolderName.Substring(i, 1);
                    string upperDestStr = destStr.ToUpper();
                    // The lookup uses the upper-case form, so 'a' and 'A' give the same result; a
                    // character not in the 36 symbols is mapped to a symbol from its character code.
                    int destStrIndex = Array.IndexOf(strbs, upperDestStr);
                    if (0 <= destStrIndex)
                    {
                        int defStrIndex = Array.IndexOf(strbs, defStr[i]);
                        // Shift by the position of defStr[i] in the alphabet, modulo 36. Example:
                        // a folder character at alphabet index 10 paired with a defStr symbol at
                        // index 35 gives (10 + 35) % 36 = 9, the symbol "9".
                        int destStrOrigIndex = (destStrIndex + defStrIndex) % strbs.Length;
                        destStr = strbs[destStrOrigIndex];
                    }
                    else
                    {
                        // The char is widened to its UTF-16 code as an int before the addition,
                        // and the modulo keeps the index inside the alphabet. Example: '-' has
                        // code 45, so with a defStr index of 35, (45 + 35) % 36 = 8 gives the
                        // symbol "8".
                        destStr = strbs[(destStr[0] + Array.IndexOf(strbs, defStr[i])) % strbs.Length];
                    }
                }
                else
                {
                    destStr = defStr[i];
                }
                // Inserting at index 0 reverses the order, so the symbol made from the folder
                // name's first character ends up last in the prefix.
                tmpName.Insert(0, destStr);
            }
            return tmpName.ToString();
        }

        /// <summary>
        /// テンポラリファイルを作成します。
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでファイル操作に失敗した場合発生します。 
        /// </exception>
        /// <exception cref="InternalFileFormatException">
        /// ファイルの形式が不正な場合に発生します。 
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// ファイル保存でアプリレベルでの致命的な問題が発生した場合に発生します。
        /// </exception>
        private static void SaveToTemporaryFile(IFileInfo fileInfo)
        {
            // Write and format errors become the matching internal exception types, and any other
            // FileIOException becomes FatalApplicationException with its code and file type; other
            // exception types are not caught here and are wrapped as fatal by the public
            // SaveToFile overloads.
            try
            {
                // ファイルを保存する
                FileController.Save(fileInfo);
            }
            catch (FileWriteException e)
            {
                throw new InternalFileAccessException(e);
            }
            catch (FileFormatException e)
            {
                throw new InternalFileFormatException(e);
            }
            catch (FileIOException e)
            {
                throw new FatalApplicationException(e.ExceptionCd, e.FileType, e);
            }
            catch (FatalApplicationException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// テンポラリファイルを取得します。
        /// </summary>
        /// <param name="fileInfo">ファイル情報</param>
        /// <returns>ファイルデータ</returns>
        /// <exception cref="InternalFileAccessException">
        /// 業務アプリ上起きうる何らかの内部エラーでファイル操作に失敗した場合発生します。 
        /// </exception>
        /// <exception cref="FatalApplicationException">
        /// テンポラリーファイル取得でアプリレベルでの致命的な問題が発生した場合に発生します。
        /// </exception>
        private static IFileData GetTemporaryFileData(IFileInfo fileInfo)
        {
            IFileData fileData = null;
            try
            {
                // Missing or unreadable files become InternalFileAccessException and other
                // FileIOException codes become FatalApplicationException; nothing here recreates
                // or repairs the file.
                fileData = FileController.Load(fileInfo);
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
                throw new FatalApplicationException(e.ExceptionCd, e.FileType, e);

            }
            catch (FatalApplicationException e)
            {
                throw e;
            }
            return fileData;
        }
    }
}
