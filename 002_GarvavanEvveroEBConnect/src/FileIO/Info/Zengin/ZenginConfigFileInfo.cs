/*
 * Minimal settings holder for the configuration file: only path, type label and output mode, with
 * no payload property, each a plain field accessor.
 */
using System.Windows.Forms;

namespace Garvavan.Evvero.EBConnect.FileIO.Info.Zengin
{
  /**
   * <summary>全銀設定ファイルの読込/書込で使用するファイル情報を格納します。</summary>
   *
   * @version 2.0.0
   */
  internal class ZenginConfigFileInfo
    : IFileInfo
  {

    // ファイル繧ｿ繧､繝・
    private string fileType;

    // ファイルパス
    private string filePath;

    // 出力モード(0:通常出力, 1:フォーマット保持出力)
    private short outputMode;


    /// <value>ファイル繧ｿ繧､繝・</value>
    public string FileType
    {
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
      // For BaseFileLoader.Load, this path must name an existing file, since Load opens it
      // read-only.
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
      // Backed by outputMode; 0 on a new instance.
      get
      {
        return outputMode;
      }
      set
      {
        this.outputMode = value;
      }
    }

  }
}
