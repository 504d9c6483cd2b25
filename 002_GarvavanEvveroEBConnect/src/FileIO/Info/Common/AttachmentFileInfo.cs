/*
 * Settings holder with path, type label, output mode, an AttachmentFileData payload and a
 * FileEditFlags value. Instead of separate delimiter and quote shorts, it groups its edit settings
 * in FileEditInfo, and every property is a bare field accessor with no checks.
 */
using System.Windows.Forms;

namespace Garvavan.Evvero.EBConnect.FileIO.Info.Common
{
  /**
   * <summary>証明書取得レスポンスファイル及び署名検証レスポンスファイルで使用するファイル情報を格納します。</summary>
   *
   * @version 2.0.0
   */
  internal class AttachmentFileInfo
    : IFileInfo
  {

    // ファイルタイプ
    private string fileType;

    // ファイルパス
    private string filePath;

    // 出力モード(0:通常出力, 1:フォーマット保持出力)
    private short outputMode;

    // ファイルデータ
    private Garvavan.Evvero.EBConnect.FileIO.Data.Common.AttachmentFileData fileData;

    // ファイル編集用情報
    private FileEditFlags fileEditInfo;


    /// <value>ファイルタイプ</value>
    public string FileType
    {
      // Load uses this as the label on each exception it creates.
      get
      {
        return fileType;
      }
      set
      {
        this.fileType = value;
      }
    }

    /// <value>ファイルパス</value>
    public string FilePath
    {
      get
      {
        return filePath;
      }
      set
      {
        this.filePath = value;
      }
    }

    /// <value>出力モード</value>
    public short FileMode
    {
      get
      {
        return outputMode;
      }
      set
      {
        this.outputMode = value;
      }
    }

    /// <value>ファイルデータ</value>
    public Garvavan.Evvero.EBConnect.FileIO.Data.Common.AttachmentFileData FileData
    {
      get
      {
        return this.fileData;
      }
      set
      {
        this.fileData = value;
      }
    }

    /// <value>ファイル編集用情報</value>
    public FileEditFlags FileEditInfo
    {
      // Unset until assigned; it takes the place of the per-flag shorts found on most sibling
      // classes.
      get
      {
        return fileEditInfo;
      }
      set
      {
        this.fileEditInfo = value;
      }
    }

  }
}
