/*
 * Settings holder for reading and writing an attachment file. Besides path, type label, output
 * mode and a ZenginAttachmentFileData payload, it stores a record ID, a record count, separate
 * separator and EOF strings for received and sent records, and an IBlockData. The Common namespace
 * import is what brings IBlockData into scope. Every property is a bare field accessor, so every
 * string starts null and nothing checks its contents.
 */
using System.Windows.Forms;
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.FileIO.Info.Zengin
{
  /**
   * <summary>添付ファイルの読込/書込で使用するファイル情報を格納します。</summary>
   *
   * @version 2.0.0
   */
  internal class ZenginAttachmentFileInfo
    : IFileInfo
  {

    // ファイル繧ｿ繧､繝・
    private string fileType;

    // ファイルパス
    private string filePath;

    // 出力モード(0:通常出力, 1:フォーマット保持出力)
    private short outputMode;

    // ファイルデータ
    private Garvavan.Evvero.EBConnect.FileIO.Data.Zengin.ZenginAttachmentFileData fileData;

    // レコードID
    private string recordID;

    // 件数
    private string recordCount;

    // 受信データ用レコード共通の区切り文字
    private string receivedRecordSeparator;

    // 受信データ用レコード共通のEOF
    private string receivedRecordEof;

    // 送信データ用レコード共通の区切り文字
    private string sentRecordSeparator;

    // 送信データ用レコード共通のEOF
    private string sentRecordEof;

    // ブロックデータ
    private IBlockData blockData;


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
    public Garvavan.Evvero.EBConnect.FileIO.Data.Zengin.ZenginAttachmentFileData FileData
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

    /// <value>レコードID</value>
    public string RecordID
    {
      // Any string, null included, is stored.
      get
      {
        return this.recordID;
      }
      set
      {
        this.recordID = value;
      }
    }

    /// <value>件数</value>
    public string RecordCount
    {
      // The count is kept as a string, so no numeric parsing or range check happens here.
      get
      {
        return this.recordCount;
      }
      set
      {
        this.recordCount = value;
      }
    }

    /// <value>受信データ用レコード共通の区切り文字</value>
    public string ReceivedRecordSeparator
    {
      // Received and sent records each have their own separator and EOF. The four values are
      // independent, and none defaults to another.
      get
      {
        return this.receivedRecordSeparator;
      }
      set
      {
        this.receivedRecordSeparator = value;
      }
    }

    /// <value>受信データ用レコード共通のEOF</value>
    public string ReceivedRecordEof
    {
      get
      {
        return this.receivedRecordEof;
      }
      set
      {
        this.receivedRecordEof = value;
      }
    }

    /// <value>送信データ用レコード共通の区切り文字</value>
    public string SentRecordSeparator
    {
      // Kept apart from the received-record separator; setting one does not change the other.
      get
      {
        return this.sentRecordSeparator;
      }
      set
      {
        this.sentRecordSeparator = value;
      }
    }

    /// <value>送信データ用レコード共通のEOF</value>
    public string SentRecordEof
    {
      get
      {
        return this.sentRecordEof;
      }
      set
      {
        this.sentRecordEof = value;
      }
    }

    /// <value>ブロックデータ</value>
    public IBlockData BlockData
    {
      // Held as the IBlockData interface, so any implementation may be stored; unset until
      // assigned.
      get
      {
        return this.blockData;
      }
      set
      {
        this.blockData = value;
      }
    }

  }
}
