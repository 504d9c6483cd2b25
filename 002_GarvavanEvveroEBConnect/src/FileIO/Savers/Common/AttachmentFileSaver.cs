using System;
using System.IO;
using System.Text;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Common
{
    /// <summary>
    /// Class to create attachment files.
    /// </summary>
    internal class AttachmentFileSaver : BaseFileSaver
    {
        /// <summary>
        /// Page break mark.
        /// </summary>
        private const string PAGE_BREAK = "PAGE_BREAK";

        /// <summary>
        /// The save.
        /// </summary>
        /// <param name="fileInfo">The file info.</param>
        public override void Save(IFileInfo fileInfo)
        {
            // Save is overridden so the attachment stream is copied straight to disk;
            // FileDataToByteArray is not used for this type.
            try
            {
                System.IO.FileMode writeMode = System.IO.FileMode.Create;
                // Any mode other than Append truncates or creates the file, so an existing
                // attachment is replaced.
                if (fileInfo.FileMode == FileIOConstants.F_OUTPUT_MODE_APPEND)
                {
                    writeMode = System.IO.FileMode.Append;
                }

                AttachmentFileInfo attachmentFileInfo = (AttachmentFileInfo)fileInfo;
                AttachmentFileData data = attachmentFileInfo.FileData;

                // Only the first stream in Record is written, and it is disposed when the copy
                // ends.
                using (Stream inputStream = data.Record[0])
                {
                    // Remove end mark
                    byte[] endMark = new byte[] { 26 };
                    // The final byte is dropped when it equals 26, so the written length is one
                    // byte short of the stream.
                    long streamLength = inputStream.Length;
                    if (DataUtilities.ContainsByteArray(inputStream, streamLength - endMark.Length, endMark))
                    {
                        // Lowering streamLength makes the copy loop stop before the end mark.
                        streamLength -= endMark.Length;
                    }

                    try
                    {
                        // Clear the attributes of an existing file in the data directory, before
                        // the stream opens it, so that a read-only file can be overwritten
                        if (File.Exists(fileInfo.FilePath) &&
                            fileInfo.FilePath.StartsWith(FileEnvironments.DirData)
                            )
                        {
                            File.SetAttributes(fileInfo.FilePath, FileAttributes.Normal);
                        }
                        // Create a file stream that represents the save destination
                        using (FileStream fsReceiveFile = new FileStream(fileInfo.FilePath, writeMode))
                        {
                            // Read in 128 KB intervals before writing
                            long readInterval = 128 * 1024;

                            // Read until you reach the end of the input stream
                            while (inputStream.Position < streamLength)
                            {
                                byte[] inData = new byte[readInterval];
                                // On the last chunk the buffer shrinks to the remainder; with
                                // streamLength 300000, chunks are 131072, 131072 and then 300000 %
                                // 131072 = 37856.
                                if (streamLength < readInterval + inputStream.Position)
                                {
                                    // The modulo gives the true remainder only because every
                                    // earlier chunk was a full 131072 bytes.
                                    readInterval = streamLength % readInterval;
                                    inData = new byte[readInterval];
                                }

                                // The return value of Read is ignored, so a short read would still
                                // write readInterval bytes.
                                inputStream.Read(inData, 0, (int)readInterval);

                                fsReceiveFile.Write(inData, 0, (int)readInterval);

                                // Immediate purge
                                fsReceiveFile.Flush();
                            }

                            // Append a page break line
                            if (attachmentFileInfo.FileEditInfo == FileEditFlags.PageBreak)
                            {
                                // The marker is wrapped in CRLF so it sits on its own line even
                                // when the attachment lacks a trailing newline.
                                string strOutPut = "\r\n" + AttachmentFileSaver.PAGE_BREAK + "\r\n";
                                byte[] bPageBreakLine = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(strOutPut);
                                fsReceiveFile.Write(bPageBreakLine, 0, bPageBreakLine.Length);
                                // Immediate purge
                                fsReceiveFile.Flush();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Failures while opening or writing become FileWriteException, which the
                        // outer handler passes on unwrapped.
                        throw new FileWriteException(fileInfo.FileType, e);
                    }
                }
            }
            catch (FileWriteException fe)
            {
                // This is rethrown as-is so the catch below does not wrap a write failure a second
                // time.
                throw fe;
            }
            catch (Exception e)
            {
                // Any other failure, such as a bad cast or a failed read of the input stream,
                // becomes FileIOException.
                throw new FileIOException(fileInfo.FileType, e);
            }
        }

        /// <summary>
        /// Overrides because it is not used in FileDataToByteArray.
        /// </summary>
        /// <param name="fileInfo">IFileInfo object.</param>
        /// <returns>Byte array containing file data.</returns>
        protected override byte[] FileDataToByteArray(IFileInfo fileInfo)
        {
            // Returns an empty array because Save writes the bytes itself.
            return new byte[0];
        }
    }
}
