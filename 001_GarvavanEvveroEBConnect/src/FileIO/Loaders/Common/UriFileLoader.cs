/*
 * Reads a URI file back into a UriFileData that holds a single access method string. The bytes
 * pass through ByteArrayToCryptData with the file info's CryptMethod, and only the first Shift_JIS
 * line is used. That line must contain no tab, because exactly one field is allowed. Errors are
 * sorted into FileCryptException, FileFormatException or FileIOException.
 */
using System;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Common
{
	/// <summary>
	/// URIファイルローダクラスです。
	/// </summary>
    internal class UriFileLoader : BaseFileLoader
	{
		/// <summary>
		/// レコードの項目数を表す定数です。
		/// </summary>
		private const int RECORD_LENGTH = 1;

		/// <summary>
		/// アクセス方式のインデックスを表す定数
		/// </summary>
        private const int REC_IDX_ACCESS_METHOD = 0;


        /// <summary>
        /// バイト配列をファイルデータに変換します。
        /// </summary>
        /// <param name="byteArray">変換するバイト配列</param>
        /// <returns>ファイルデータ</returns>
        protected override IFileData ConvertToFileData(byte[] byteArray)
        {
            UriFileData fileData = null;

            try
            {
                UriFileInfo uriFileInfo = (UriFileInfo)fileInfo;

                // ファイル内容格納配列初期化
                string[] dat = new string[1];

                // 暗号方式により、復号メソッドを判定
                if (0 < byteArray.Length)
                {
                    // バイト配列を復号し、文字列化
                    byte[] decryptArray = ByteArrayToCryptData(uriFileInfo.CryptMethod, byteArray);

                    // Lines after the first are ignored. If the decrypted text is empty, the line
                    // is null, and the failing Split ends as FileIOException.
                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream(decryptArray))
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(ms, CommonConstants.ENCODING_SHIFT_JIS))
                    {
                        // 1レコード情報のみ取得
                        string line = sr.ReadLine();
                        // A line such as "x\ty" splits into two fields and is therefore rejected
                        // as a format error.
                        dat = line.Split(FileIOConstants.DELIMITER_TAB);

                        // レコードチェック
                        if (dat.Length != RECORD_LENGTH)
                        {
                            throw new FileFormatException(fileInfo.FileType);
                        }
                    }
                }
                else
                {
                    // Zero bytes of input counts as a format error, not as an empty access method.
                    throw new FileFormatException(fileInfo.FileType);
                }

                // The field is stored exactly as read. A blank first line splits into one empty
                // field and is accepted as an empty string.
                fileData = new UriFileData(dat[REC_IDX_ACCESS_METHOD]);
            }
            catch (Utilities.CryptException e)
            {
                throw new FileCryptException(fileInfo.FileType, e);
            }
            catch (FileFormatException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new FileIOException(fileInfo.FileType, e);
            }

            return fileData;
        }
    }
}
