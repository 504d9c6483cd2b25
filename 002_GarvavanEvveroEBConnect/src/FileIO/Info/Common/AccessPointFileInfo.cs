/*
 * Settings holder for reading and writing the access-point information file: an
 * AccessPointFileData payload plus path, type label, output mode, delimiter code, and the quote,
 * item name, attribute and length flags. Every property is a plain accessor over its own field
 * with no checks, and no crypt method is carried. A fresh instance has null references and every
 * flag at 0.
 */
using System.Windows.Forms;

namespace Garvavan.Evvero.EBConnect.FileIO.Info.Common
{
  /**
   * <summary>アクセスポイント情報ファイルの読込/書込で使用するファイル情報を格納します。</summary>
   *
   * @version 2.0.0
   */
  internal class AccessPointFileInfo
    : IFileInfo
  {

    // ファイル繧ｿ繧､繝・
    private string fileType;

    // ファイルパス
    private string filePath;

    // 出力モード(0:通常出力, 1:フォーマット保持出力)
    private short outputMode;

    // ファイルデータ
    private Garvavan.Evvero.EBConnect.FileIO.Data.Common.AccessPointFileData fileData;

    // 区切り文字
    private short delimiter;

    // ダブルクォーテーションデータ有無フラグ(0:不要, 1:データ項目あり)
    private short doubleQuotRequired;

    // 項目名データ有無フラグ(0:不要, 1:データ項目あり)
    private short itemNameRequired;

    // 項目属性有無フラグ（0：不要、1：データ項目あり）
    private short itemAttributeRequired;

    // 項目長有無フラグ（0：不要、1：データ項目あり）
    private short itemLengthRequired;


    /// <value>ファイル繧ｿ繧､繝・</value>
    public string FileType
    {
      // In BaseFileLoader.Load, this value is the label passed to FileNotExistException,
      // FileReadException and FileIOException.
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

    /// <value>ファイルデータ</value>
    public Garvavan.Evvero.EBConnect.FileIO.Data.Common.AccessPointFileData FileData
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

    /// <value>区切り文字</value>
    public short Delimiter
    {
      // A short code rather than a char, stored as given.
      get
      {
        return delimiter;
      }
      set
      {
        this.delimiter = value;
      }
    }
    /// <value>囲み文字有無</value>
    public short DoubleQuotRequired
    {
      // Its field comment lists only 0 and 1, where most sibling classes also list 2; the setter
      // accepts any short either way.
      get
      {
        return this.doubleQuotRequired;
      }
      set
      {
        this.doubleQuotRequired = value;
      }
    }
    /// <value>項目名有無</value>
    public short ItemNameRequired
    {
      get
      {
        return this.itemNameRequired;
      }
      set
      {
        this.itemNameRequired = value;
      }
    }
    /// <value>項目属性有無</value>
    public short ItemAttributeRequired
    {
      get
      {
        return this.itemAttributeRequired;
      }
      set
      {
        this.itemAttributeRequired = value;
      }
    }
    /// <value>項目長さ有無</value>
    public short ItemLengthRequired
    {
      get
      {
        return this.itemLengthRequired;
      }
      set
      {
        this.itemLengthRequired = value;
      }
    }
  }
}
