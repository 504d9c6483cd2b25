/*
 * Settings holder for reading and writing the index file: path, type label, output mode, an
 * IndexFileData payload and a CryptMethod, each a bare field accessor with no checks. It has no
 * delimiter or quote flags.
 */
using System.Windows.Forms;

namespace Garvavan.Evvero.EBConnect.FileIO.Info.Common
{
  /**
   * <summary>インデックスファイルの読込/書込で使用するファイル情報を格納します。</summary>
   *
   * @version 2.0.0
   */
  internal class IndexFileInfo
    : IFileInfo
  {

    // ファイル繧ｿ繧､繝・
    private string fileType;

    // ファイルパス
    private string filePath;

    // 出力モード(0:通常出力, 1:フォーマット保持出力)
    private short outputMode;

    // ファイルデータ
    private Garvavan.Evvero.EBConnect.FileIO.Data.Common.IndexFileData fileData;

    // 暗号化方式
    private CryptMethod cryptMethod;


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
      // Passed to FileStream by BaseFileLoader.Load; any open failure other than file-not-found
      // comes back as FileReadException.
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
    public Garvavan.Evvero.EBConnect.FileIO.Data.Common.IndexFileData FileData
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

    /// <value>暗号化方式</value>
    public CryptMethod CryptMethod
    {
      // Unset until assigned; ByteArrayToCryptData in BaseFileLoader takes a value of this type
      // along with the raw bytes.
      get
      {
        return cryptMethod;
      }
      set
      {
        this.cryptMethod = value;
      }
    }
  }
}
