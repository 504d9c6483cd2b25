/*
 * Holds an attachment's content entirely in memory as a byte array, built either from an array or
 * by reading a stream to its end.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net.Message.Attachments
{
  using System.IO;

  internal class Attachment
  {
    #region 定数定義

    private const int TEMPORARY_BUFFER_SIZE = 4096;

    #endregion

    private byte[] data;

    public Attachment(byte[] data)
    {
      this.data = data;
    }

    /// <summary>
    /// 添付ファイルの返却情報を初期化する
    /// </summary>
    public Attachment(Stream attachmentFileStream)
    {
      // ファイルストリームの読み込み
      byte[] buffer = new byte[TEMPORARY_BUFFER_SIZE];
      using (MemoryStream ms = new MemoryStream())
      {
        while (true)
        {
          // Reads 4096-byte chunks from the stream's current position until Read returns 0; the
          // source stream is not closed here.
          int readLength = attachmentFileStream.Read(buffer, 0, buffer.Length);
          if (0 >= readLength)
          {
            break;
          }
          ms.Write(buffer, 0, readLength);
        }
        data = ms.ToArray();
      }
    }
    public Stream Stream
    {
      get
      {
        // Each call returns a new stream positioned at 0 over the same array, so separate readers
        // do not share a position.
        return new MemoryStream(data);
      }
    }

    public byte[] ByteData
    {
      get
      {
        return this.data;
      }
    }



  }
}
