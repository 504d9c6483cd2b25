/*
 * Stores proxy credentials as one line: the user name and password, each written as a
 * length-prefixed hex string and joined by a tab. GetByteArrayString does the per-field encoding.
 * The joined text is then Shift_JIS-encoded and handed to ByteArrayToCryptData with the info's
 * CryptMethod. Crypt errors become FileCryptException and others FileIOException.
 */
using System.Text;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Common
{
    /// <summary>
    /// Class to create a proxy information file.
    /// </summary>
    internal class ProxyInfoFileSaver : BaseFileSaver
    {
        /// <summary>
        /// Constant that specifies the format when converting a byte array to a string.
        /// </summary>
        private const string BYTE_ARRAY_LENGTH_FORMAT = "0000";

        /// <summary>
        /// Constant for byte array length to hexadecimal letters.
        /// </summary>
        private const string FORMAT_SPECIFY_HEX = "X2";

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
                StringBuilder strBuilder = new StringBuilder();
                ProxyInfoFileInfo info = (ProxyInfoFileInfo)fileInfo;
                ProxyInfoFileData data = info.FileData;

                strBuilder.Append(this.GetByteArrayString(data.UserName));
                // The tab can only act as a separator, since each field contains nothing but
                // decimal digits and the hex digits 0-9 and A-F.
                strBuilder.Append('\t');
                strBuilder.Append(this.GetByteArrayString(data.Password));
                string outString = strBuilder.ToString();

                byte[] dataArray = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(outString);
                ret = ByteArrayToCryptData(info.CryptMethod, dataArray);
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

        /// <summary>
        /// Writes the byte count as at least four decimal digits, then two uppercase hex digits per
        /// byte: {0x0A, 0xFF} gives "0002" + "0AFF" = "00020AFF". Null gives "0000", the same as an
        /// empty array, so the output cannot tell the two apart. Counts above 9999 widen past four
        /// digits.
        /// </summary>
        private string GetByteArrayString(byte[] byteArray)
        {
            StringBuilder strBuilder = new StringBuilder();

            if (byteArray != null)
            {
                strBuilder.Append(byteArray.Length.ToString(ProxyInfoFileSaver.BYTE_ARRAY_LENGTH_FORMAT));
                foreach (byte data in byteArray)
                {
                    strBuilder.Append(data.ToString(ProxyInfoFileSaver.FORMAT_SPECIFY_HEX));
                }
            }
            else
            {
                int length = 0;
                strBuilder.Append(length.ToString(ProxyInfoFileSaver.BYTE_ARRAY_LENGTH_FORMAT));
            }

            return strBuilder.ToString();
        }
    }
}
