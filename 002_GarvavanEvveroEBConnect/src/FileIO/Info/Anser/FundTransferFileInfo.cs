/*
 * Mutable settings holder that pairs a FundTransferFileData payload with path, type label, output
 * mode, delimiter code, quoting and item-header flags and an ItemEditPattern. Every property is a
 * bare accessor over its own field, with no checks or side effects, so callers must keep values
 * within the ranges the field comments give. A new instance starts with null references and every
 * short at 0.
 */
using System.Windows.Forms;


namespace Garvavan.Evvero.EBConnect.FileIO.Info.Anser
{
  /**
   * <summary>錠館照会、振込入力、振込＆支払入力で使用するファイル情報を格納します。</summary>
   *
   * @version 2.0.0
   */
  internal class FundTransferFileInfo
    : IAnserFormattableFileInfo
  {

    // ファイル繧ｿ繧､繝・
    private string fileType;

    // ファイルパス
    private string filePath;

    // 出力モード(0:通常出力, 1:フォーマット保持出力)
    private short outputMode;

    // ファイルデータ
    private Garvavan.Evvero.EBConnect.FileIO.Data.Anser.FundTransferFileData fileData;

    // 区切り文字
    private short delimiter;

    // ダブルクォーテーションデータ有無フラグ(0:不要, 1:データ項目で編集, 2:全項目で編集)
    private short doubleQuotRequired;

    // 項目名データ有無フラグ(0:不要, 1:データ項目で編集, 2:全項目で編集)
    private short itemNameRequired;

    // 項目属性有無フラグ（0：不要、1：データ項目あり）
    private short itemAttributeRequired;

    // 項目長有無フラグ（0：不要、1：データ項目あり）
    private short itemLengthRequired;

    // ファイル編集用パターン
    private ItemEditPattern itemEditPattern;


    /// <value>ファイル繧ｿ繧､繝・</value>
    public string FileType
    {
      // When this info goes through BaseFileLoader.Load, FileType is the label attached to each
      // exception Load creates. Any string, null included, is accepted.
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
      // Load opens this path with FileMode.Open and read access. A missing file becomes
      // FileNotExistException, and a null path fails inside FileStream and comes back as
      // FileReadException.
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
      // Backed by the outputMode field; despite the name it has nothing to do with
      // System.IO.FileMode.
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
    public Garvavan.Evvero.EBConnect.FileIO.Data.Anser.FundTransferFileData FileData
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

    /// <value>区切り文字</value>
    public short Delimiter
    {
      // A short code, not a character; nothing in this class maps it to one.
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
      // The field comment allows 0, 1 or 2, but the setter stores any short unchanged.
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

    /// <value>ファイル編集用パターン</value>
    public ItemEditPattern ItemEditPattern
    {
      // Of the Anser info classes here, only this one and MultiTransferConfirmFileInfo implement
      // IAnserFormattableFileInfo and carry an ItemEditPattern.
      get
      {
        return itemEditPattern;
      }
      set
      {
        this.itemEditPattern = value;
      }
    }

  }
}
