/*
 * Settings holder for the status file, shaped like ZenginResultFileInfo but with a
 * ZenginStatusFileData payload: path, type label, output mode and data, each a plain field
 * accessor that accepts any value.
 */
using System.Windows.Forms;

namespace Garvavan.Evvero.EBConnect.FileIO.Info.Zengin
{
  /**
   * <summary>ステータスファイルの読込/書込で使用するファイル情報を格納します。</summary>
   *
   * @version 2.0.0
   */
  internal class ZenginStatusFileInfo
    : IFileInfo
  {

    // ファイル繧ｿ繧､繝・
    private string fileType;

    // ファイルパス
    private string filePath;

    // 出力モード(0:通常出力, 1:フォーマット保持出力)
    private short outputMode;

    // ファイルデータ
    private Garvavan.Evvero.EBConnect.FileIO.Data.Zengin.ZenginStatusFileData fileData;


    /// <value>ファイル繧ｿ繧､繝・</value>
    public string FileType
    {
      // The label Load attaches to FileNotExistException, FileReadException and FileIOException.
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
      // Must name an existing file when Load runs; the setter does no I/O.
      get
      {
        return filePath;
      }
      set
      {
        this.filePath = value;
      }
    }

    /// <value>出力モード(0:通常出力, 1:フォーマット保持出力)</value>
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
    public Garvavan.Evvero.EBConnect.FileIO.Data.Zengin.ZenginStatusFileData FileData
    {
      // Null until a caller assigns it.
      get
      {
        return this.fileData;
      }
      set
      {
        this.fileData = value;
      }
    }

  }
}
