/*
 * Turns the stored bytes of an index file back into an IndexFileData. The bytes pass through
 * ByteArrayToCryptData with the file info's CryptMethod and are read as Shift_JIS text. Each line
 * is split on tab into a record of exactly five fields, in the same order IndexFileSaver writes
 * them. Crypt failures leave as FileCryptException and layout problems as FileFormatException.
 * Anything else leaves as FileIOException, each tagged with the file type.
 */
using System;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Common
{
	/// <summary>
	/// インデックスファイルローダクラスです。
	/// </summary>
    internal class IndexFileLoader : BaseFileLoader
	{
		/// <summary>
		/// レコードの項目数を表す定数です。
		/// </summary>
		private const int RECORD_LENGTH = 5;

		/// <summary>
		/// コンテンツ論理名のインデックスを表す定数
		/// </summary>
		private const int REC_IDX_LOGICAL_FILE_NAME = 0;

        /// <summary>
        /// コンテンツ物理名のインデックスを表す定数
        /// </summary>
        private const int REC_IDX_PHYSICAL_FILE_NAME = 1;

        /// <summary>
        /// コンテンツバージョンのインデックスを表す定数
        /// </summary>
        private const int REC_IDX_VER = 2;

        /// <summary>
        /// 配信ファイルのメッセージダイジェスト値のインデックスを表す定数
        /// </summary>
        private const int REC_IDX_MESSAGE_DIGEST = 3;

        /// <summary>
        /// 配信ファイルのダウンロード有無チェック日時のインデックスを表す定数
        /// </summary>
        private const int REC_IDX_DOWNLOAD_CHECK_DATE = 4;



        /// <summary>
        /// バイト配列をファイルデータに変換します。
        /// </summary>
        /// <param name="byteArray">変換するバイト配列</param>
        /// <returns>ファイルデータ</returns>
        protected override IFileData ConvertToFileData(byte[] byteArray)
        {
            IndexFileData fileData = null;

            try
            {
                // The inherited fileInfo must be an IndexFileInfo. Any other type fails the cast
                // here and surfaces as FileIOException.
                IndexFileInfo indexFileInfo = (IndexFileInfo)fileInfo;

                // ファイル内容格納配列初期化
                IndexRecord[] records = null;

                // 暗号方式により、復号メソッドを判定
                if (0 < byteArray.Length)
                {
                    // バイト配列を復号し、文字列化
                    byte[] decryptArray = ByteArrayToCryptData(indexFileInfo.CryptMethod, byteArray);

                    // If the decrypted result has zero bytes, the loop never runs and the result
                    // is an empty, non-null record array.
                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream(decryptArray))
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(ms, CommonConstants.ENCODING_SHIFT_JIS))
                    {
                        System.Collections.ArrayList recordList = new System.Collections.ArrayList();

                        // 1レコードずつ取り込み
                        while (0 <= sr.Peek())
                        {
                            // レコード情報を取得
                            string line = sr.ReadLine();
                            // A line such as "a\tb\tc\td\te" gives five fields, while a blank line
                            // gives one field and is rejected. ReadLine consumes the CRLF the
                            // saver puts after each record, so the final record leaves no empty
                            // trailing line.
                            string[] items = line.Split(FileIOConstants.DELIMITER_TAB);

                            // レコードチェック
                            if (items.Length != RECORD_LENGTH)
                            {
                                throw new FileFormatException(fileInfo.FileType);
                            }

                            IndexRecord record = new IndexRecord(items[REC_IDX_LOGICAL_FILE_NAME], items[REC_IDX_PHYSICAL_FILE_NAME], items[REC_IDX_VER], items[REC_IDX_MESSAGE_DIGEST], items[REC_IDX_DOWNLOAD_CHECK_DATE]);

                            recordList.Add(record);
                        }

                        // ToArray with the element type yields a real IndexRecord[] rather than
                        // object[], which the cast requires.
                        records = (IndexRecord[])recordList.ToArray(typeof(IndexRecord));
                    }
                }
                else
                {
                    // An input of zero length is treated as a format error, not as an empty index.
                    throw new FileFormatException(fileInfo.FileType);
                }

                fileData = new IndexFileData(records);
            }
            catch (Utilities.CryptException e)
            {
                throw new FileCryptException(fileInfo.FileType, e);
            }
            catch (FileFormatException e)
            {
                // This clause exists so that a FileFormatException passes out unchanged instead of
                // being caught by the general clause below and wrapped as FileIOException.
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
