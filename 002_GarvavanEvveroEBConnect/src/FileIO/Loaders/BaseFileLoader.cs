/*
 * Base for file loaders. Load reads a whole file into memory, hands the bytes to the subclass's
 * ConvertToFileData, and maps failures onto the module's file exceptions, tagging the ones it
 * creates with the info's FileType. Subclasses also get SplitRecordString for quoted delimited
 * records and ByteArrayToCryptData for byte conversion. The fileInfo field is set at the start of
 * Load so that ConvertToFileData can read the current settings, which means concurrent Load calls
 * on one instance would share that field.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders
{
  /**
   * <summary>File Loaderの親クラスです。</summary>
   *
   * @version 2.0.0
   */
  internal abstract class BaseFileLoader
  {
    // ダブルクォーテーション囲み判定用の正規表現書式文字列
    private const string PATTERN_CLOSURES_FORMAT = @"^[{0}].*[{0}]$";

    // カンマ-ダブルクオート区切り文字列、タブ-ダブルクオート区切り文字列
    private const string PATTERN_COMMA = @""",""";
    /// <summary>
    /// The quotes stay and only the comma becomes a tab, so the tab split that follows cuts between
    /// fields.
    /// </summary>
    private const string PATTERN_TAB   = "\"\t\"";

    /// <summary>
    /// Indexes into FileIOConstants.F_EDIT_DELIMITER and F_EDIT_ENCLOSURE. The split only lines up
    /// with PATTERN_TAB if entry 0 of the delimiter array is a tab.
    /// </summary>
    private const int IDX_TAB      = 0;
    private const int IDX_DBL_QUOT = 1;


    protected Garvavan.Evvero.EBConnect.FileIO.Info.IFileInfo fileInfo;


    protected abstract Garvavan.Evvero.EBConnect.FileIO.Data.IFileData ConvertToFileData(byte[] byteArray);


    /**
     * <summary>ファイルを読み込みます。</summary>
     *
     * @param fileInfo ファイル情報<br />
     * @return ファイルデータ<br />
     * @exception FileNotExistException ファイルが存在しない場合発生<br />
     * @exception FileReadException     ファイル読込エラーの場合発生<br />
     * @exception FileFormatException   フォーマットエラーの場合発生<br />
     * @exception FileIOException       ファイル読込にて予期しない例外が発生した場合<br />
     */
    public virtual Garvavan.Evvero.EBConnect.FileIO.Data.IFileData Load(Garvavan.Evvero.EBConnect.FileIO.Info.IFileInfo fileInfo)
    {
      Garvavan.Evvero.EBConnect.FileIO.Data.IFileData res = null;

      try
      {
        // Stored first so that ConvertToFileData can read this call's settings.
        this.fileInfo = fileInfo;

        byte[] byteArray = null;

        try
        {
          // バイナリデータ取得
          using (FileStream fs = new FileStream(fileInfo.FilePath, FileMode.Open, FileAccess.Read))
          {
            long fileSize = fs.Length;
            byteArray     = new byte[fileSize];
            fs.Read(byteArray, 0, byteArray.Length);
          }
        }
        // ファイル未配置
        catch (FileNotFoundException e)
        {
          // Only FileNotFoundException maps here; a missing directory raises
          // DirectoryNotFoundException and falls through to FileReadException.
          throw new FileNotExistException(fileInfo.FileType, e);
        }
        // ファイル読込
        catch (Exception e)
        {
          throw new FileReadException(fileInfo.FileType, e);
        }

        // バイナリデータからファイルデータに変換
        res = ConvertToFileData(byteArray);
      }
      // ファイル未配置、ファイル読込、暗号化、フォーマット
      catch (FileNotExistException fe) { throw fe; }
      catch (FileReadException      fe) { throw fe; }
      catch (FileCryptException     fe) { throw fe; }
      catch (FileFormatException    fe) { throw fe; }
      catch (FileIOException        fe) { throw fe; }
      // 予期しない例外
      catch (Exception e)
      {
        // The known file exceptions are rethrown above so they are not wrapped twice; anything
        // else, including other errors from ConvertToFileData, becomes FileIOException.
        throw new FileIOException(fileInfo.FileType, e);
      }

      return res;
    }

    /**
     * <summary>指定された文字列を区切り文字で分割し文字列配列を返します。</summary>
     *
     * <p>
     * 先に、指定された文字列のカンマ-ダブルクオート("\",\"")区切り文字をタブ-ダブルクオート("\"\t\"") に置き換えた後、<br />
     * 先頭データの先頭・かつ末尾が枠囲文字(ダブルクオート)である場合、<br />
     * 各データのダブルクオーテーション囲み文字をトリムします。<br />
     * </p>
     *
     * @param target 文字列<br />
     * @return 文字列配列<br />
     */
    protected string[] SplitRecordString(string target)
    {
      string[] data = null;

      // A null record yields null, and an empty one yields a single empty field.
      if (target != null)
      {
        // カンマ-ダブルクオート区切りをタブ-ダブルクオート区切りに置き換える
        target =  Regex.Replace(target, PATTERN_COMMA, PATTERN_TAB);
        data   =  target.Split(char.Parse(FileIOConstants.F_EDIT_DELIMITER[IDX_TAB]));
        string re = string.Format(PATTERN_CLOSURES_FORMAT, FileIOConstants.F_EDIT_ENCLOSURE[IDX_DBL_QUOT]);

        // Only the first field decides. With a double-quote enclosure, the record "a","b" becomes
        // "a", a tab, then "b", splits into two quoted fields, and both trim to a and b. If the
        // first field is unquoted, no field is trimmed.
        if (Regex.IsMatch(data[0], re))
        {
          for (int i = 0; i < data.Length; i++)
          {
            // Trim removes every leading and trailing enclosure character, not just one pair.
            data[i] = data[i].Trim(char.Parse(FileIOConstants.F_EDIT_ENCLOSURE[IDX_DBL_QUOT]));
          }
        }
      }

      return data;
    }

    /**
     * <summary>バイナリデータを暗号方式に従って変換します。</summary>
     *
     * @param byteArray 変換するバイトデータ<br />
     * @param cryptMethod 暗号方式<br />
     * @return 変換後のバイトデータ<br />
     * @exception CryptException 暗号処理でエラーが発生した場合発生<br />
     */
    protected byte[] ByteArrayToCryptData(CryptMethod cryptMethod, byte[] byteArray)
    {
      byte[] res = null;

      try
      {
        // バイナリデータ→暗号方式に従ったバイナリデータ
        res = Garvavan.Evvero.EBConnect.Utilities.DataUtilities.ByteArrayToCryptData(cryptMethod, byteArray);
      }
      // 暗号化エラー
      catch (CryptException e)
      {
        // Inside Load, a CryptException passes through unchanged only if it is one of the file
        // exception types Load rethrows; otherwise Load wraps it in FileIOException.
        throw e;
      }

      return res;
    }
  }
}
