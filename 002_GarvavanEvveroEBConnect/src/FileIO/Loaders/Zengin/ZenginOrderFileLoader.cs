/*
 * Splits the received request file into exactly two records at the record delimiter. It returns
 * them, undecrypted, as the two byte arrays of a ZenginOrderFileData. Record lengths are measured
 * first, and the bytes are then read in one sequential pass.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.FileIO.Info;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Zengin
{
	/// <summary>
	/// 全銀受信依頼ファイルローダークラスです。
	/// </summary>
	internal class ZenginOrderFileLoader : BaseFileLoader
	{
		private const int CHECK_BYTES = 2;		// 改行文字チェック用
		private const int REC_IDX_FIRST = 0;	// 1件目
		private const int REC_IDX_SECOND = 1;	// 2件目
		private const int RECORD_COUNT_DEFAULT = 2;		// データの件数

		/// <summary>
		/// 読み込んだデータをファイルデータクラスに変換する処理
		/// </summary>
		/// <param name="byteArray">読み込んだデータを格納しているバイト配列</param>
		/// <returns>ファイルデータクラス</returns>
		protected override IFileData ConvertToFileData(byte[] byteArray)
		{
			ZenginOrderFileData fileClass = null;		// ファイルデータ
			try
			{
				Hashtable table = new Hashtable();

				// Empty input leaves the table empty, so both records reach the data class as
				// null.
				if (0 < byteArray.Length)
				{
					using (MemoryStream ms = new MemoryStream(byteArray))
					{
						byte[] checkByte = new byte[CHECK_BYTES];
						byte[] seperator = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(FileIOConstants.F_EDIT_REC_DELIMITER);

						ArrayList positionList = new ArrayList();
						int shiftPosition = 0;
						int iLength = (int) ms.Length;

						for (int i = 0; i <= iLength - CHECK_BYTES; i++)
						{
							ms.Position = i;
							ms.Read(checkByte, 0, CHECK_BYTES);

							if (DataUtilities.CompareBytes(seperator, checkByte))
							{
								// The length runs from the end of the previous delimiter through
								// this one. For "X", delimiter, "YZ", delimiter (6 bytes), matches
								// at 1 and 4 give 1 - 0 + 2 = 3 and 4 - 3 + 2 = 3.
								positionList.Add(i - shiftPosition + CHECK_BYTES);
								shiftPosition = i + CHECK_BYTES;
							}
							else if (i == (iLength - CHECK_BYTES))
							{
								// This runs only when the last window is not the delimiter, and it
								// adds the unterminated tail.
								positionList.Add(iLength - shiftPosition);
							}
						}

						// Anything but two records, such as a one-line file, is a format error.
						if (positionList.Count != RECORD_COUNT_DEFAULT)
						{
							throw new FileFormatException(fileInfo.FileType);
						}

						// Reading restarts at 0 so the lengths, which together cover the stream,
						// map onto consecutive records.
						ms.Position = 0;
						for (int i = 0; i < positionList.Count; i++)
						{
							int position = (int) positionList[i];
							byte[] recordData = new byte[position];
							ms.Read(recordData, 0, position);
							table.Add(i, recordData);
						}
					}
				}

				// ファイルデータ
				fileClass = new ZenginOrderFileData((byte[]) table[REC_IDX_FIRST], (byte[]) table[REC_IDX_SECOND]);
			}
			catch (FileFormatException ex)
			{
				throw ex;
			}
			catch (System.Exception ex)
			{
				throw new FileIOException(fileInfo.FileType, ex);
			}
			return fileClass;
		}
	}
}
