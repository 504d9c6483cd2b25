/*
 * Saves the temporary file's raw DataRecord bytes after passing them through ByteArrayToCryptData
 * with the info's CryptMethod. There is no text formatting or encoding step. Crypt failures are
 * rethrown as FileCryptException, and any other error, such as a failed cast to TemporaryFileInfo,
 * as FileIOException.
 */
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Common
{
    /// <summary>
    /// Class to create a temporary file.
    /// </summary>
    internal class TemporaryFileSaver : BaseFileSaver
    {
        /// <summary>
        /// Create a file data.
        /// </summary>
        /// <param name="fileInfo">FileInfo object.</param>
        /// <returns>Byte array containing file data.</returns>
        protected override byte[] FileDataToByteArray(IFileInfo fileInfo)
        {
            byte[] ret = null;
            try
            {
                TemporaryFileInfo info = (TemporaryFileInfo)fileInfo;
                TemporaryFileData data = info.FileData;

                // The bytes are passed as they are, so their layout and encoding are whatever was
                // put into DataRecord.
                ret = ByteArrayToCryptData(info.CryptMethod, data.DataRecord);
            }
            catch (CryptException cre)
            {
                throw new FileCryptException(fileInfo.FileType, cre);
            }
            catch (System.Exception e)
            {
                throw new FileIOException(fileInfo.FileType, e);
            }

            return ret;
        }
    }
}
