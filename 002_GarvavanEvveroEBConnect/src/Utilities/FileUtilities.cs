/*
 * Classifies a path as an existing file, an existing directory or a path under an existing parent,
 * and builds random numeric file names with an optional extension. The static constructor builds
 * one regex character class from the platform's invalid path characters. ExistsFileAndDirectory
 * rejects any path containing one of those characters, and GetRandomNumberString uses the same
 * class to drop an unsuitable extension. Apart from that class string, the methods keep no state.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Garvavan.Evvero.EBConnect.Utilities
{
    /// <summary>
    /// ファイル操作ユーティリティクラス。
    /// </summary>
    internal class FileUtilities
    {
        #region 定数
        private const int RANDOM_LENGTH_MIN = 1;
        /// <summary>
        /// GetRandomNumberString clamps the requested digit count into this range.
        /// </summary>
        private const int RANDOM_LENGTH_MAX = 10;

        private const string PADDING_ZERO = "0";
        private const string FILE_IDENTIFY_DOT = ".";
        private const string CHARS_FORMAT = "[{0}]";

        private const int FILE_PATH_LENGTH_MIN = 3;
        /// <summary>
        /// A trimmed path shorter than 3 or longer than 256 characters is classed as Illegal
        /// without touching the file system.
        /// </summary>
        private const int FILE_PATH_LENGTH_MAX = 256;

        private const string FORMAT_DATE_NUM = "yyyyMMdd";
        /// <summary>
        /// GetRandomNumberString parses both formatted values as integers and adds them to seed
        /// Random.
        /// </summary>
        private const string FORMAT_TIME_NUM = "hhmmssfff";

        private const char SINGLE_BYTE_WHITESPACE = ' ';
        #endregion // 定数 //

        #region プライベート変数
        private static readonly string INVALID_PATH_CHARS;
        #endregion // プライベート変数 //

        #region コンストラクタ
        static FileUtilities()
        {
            // Wraps the invalid characters in brackets to form a single-character class, which
            // matches if any one of them appears.
            INVALID_PATH_CHARS = string.Format(CHARS_FORMAT, new string(Path.GetInvalidPathChars()));
        }

        #region FileUtilities メソッド
        private FileUtilities()
        {
            // 呼び出し禁止 //
        }
        #endregion // FileUtilities メソッド //
        #endregion // コンストラクタ //

        #region メソッド

        #region パブリックメソッド

        #region ExistsFileAndDirectory メソッド
        /// <summary>
        /// ファイルディレクトリの存在を確認する。
        /// </summary>
        /// <param name="targetPath">確認対象のファイルパス。</param>
        /// <returns>
        /// オブジェクトの存在確認の結果。
        /// <param>1.ファイルが存在する。</param>
        /// <param>2.ディレクトリが存在する。</param>
        /// <param>3.親階層のディレクトリが存在する。</param>
        /// <param>4.存在しない。</param>
        /// </returns>
        public static FileDirResult ExistsFileAndDirectory(string targetPath)
        {
            // 初期化 //
            FileDirResult resultVal = FileDirResult.None;

            // 不正パス判別用 //
            string confirmObject = null;
            if (null != targetPath)
            {
                // Only ASCII spaces are trimmed; tabs and other whitespace stay and count toward
                // the length.
                confirmObject = targetPath.Trim(SINGLE_BYTE_WHITESPACE);
            }

            // パスの最大最小が決められているため、事前チェックで不正にしておく。 //
            if (null == confirmObject)
            {
                resultVal = FileDirResult.Illegal;
            }
            // 3より短い、または256より長い名前指定時は不正。 //
            else if (FILE_PATH_LENGTH_MIN > confirmObject.Length ||
                     FILE_PATH_LENGTH_MAX < confirmObject.Length)
            {
                resultVal = FileDirResult.Illegal;
            }
            // ファイルパス使用不可文字が使われているかチェックする。 //
            else if (Regex.IsMatch(confirmObject, INVALID_PATH_CHARS))
            {
                resultVal = FileDirResult.Illegal;
            }
            // パス指定となっている場合、ファイルかどうかの確認をする。 //
            else if (File.Exists(confirmObject))
            {
                // The checks run in order, so a path that is a file is never reported as Directory
                // or ParentDirectory.
                resultVal = FileDirResult.File;
            }
            // パス指定となっている場合、ディレクトリかどうかの確認をする。 //
            else if (Directory.Exists(confirmObject))
            {
                resultVal = FileDirResult.Directory;
            }
            // 親ディレクトリであるか確認する。 //
            else if (Directory.Exists(Path.GetDirectoryName(confirmObject)))
            {
                // Covers a path that does not exist itself but whose parent does, such as a file
                // not yet created. A path with no directory part gets None, because
                // Directory.Exists returns false for what GetDirectoryName yields.
                resultVal = FileDirResult.ParentDirectory;
            }

            // None remains only when nothing exists and the path was not judged Illegal.
            return resultVal;
        }
        #endregion // ExistsFileAndDirectory メソッド //

        #region GetRandomNumberString メソッド
        /// <summary>
        /// 指定された桁数(left[1-10])から、ランダムな整数を文字列で返す。
        /// </summary>
        /// <param name="length">ランダム番号を生成する桁数。</param>
        /// <param name="extension">拡張子。</param>
        /// <returns>生成したランダム番号を含める識別コード付きファイル名。</returns>
        public static string GetRandomNumberString(int length, string extension)
        {
            string resultVal = string.Empty;
            string dotName = string.Empty;

            // 取得する桁数を正確に作成する。 //
            if (RANDOM_LENGTH_MIN > length)
            {
                // For example, 0 becomes 1 and 15 becomes 10.
                length = RANDOM_LENGTH_MIN;
            }
            else if (RANDOM_LENGTH_MAX < length)
            {
                length = RANDOM_LENGTH_MAX;
            }

            // 時間をつかって、重複が出ないような乱数シードを採用する。 //
            DateTime currentTime = DateTime.Now;
            int timeSeedNum = int.Parse(currentTime.ToString(FORMAT_TIME_NUM)) + int.Parse(currentTime.ToString(FORMAT_DATE_NUM));
            Random rnd = new Random(timeSeedNum);

            ulong randomNumber = 0;
            do
            {
                double randomBaseNum = rnd.NextDouble();
                // NextDouble returns a value in [0, 1), so the truncated product lies between 0
                // and 10^length - 1, and a result of 0 is drawn again. With length 4 and a draw of
                // 0.0372, the value is 372.
                randomNumber = (ulong)(randomBaseNum * Math.Pow(10, length));
            } while (0 >= randomNumber);

            // 文字列にして、フォーマットを整える。 //
            if (null != extension && !string.Empty.Equals(extension))
            {
                Match invalidMatch = Regex.Match(extension, INVALID_PATH_CHARS);
                // An extension containing any invalid path character is silently dropped, which
                // leaves a name with no dot.
                if (!invalidMatch.Success)
                {
                    dotName = FILE_IDENTIFY_DOT + extension;
                }
            }
            // Left-padding restores the digit count, so 372 at length 4 with extension "txt"
            // becomes "0372.txt".
            resultVal = randomNumber.ToString().PadLeft(length, char.Parse(PADDING_ZERO)) + dotName;

            return resultVal;
        }
        #endregion // GetRandomNumberString メソッド //
        #endregion // パブリックメソッド //
        #endregion // メソッド //
    }
}
