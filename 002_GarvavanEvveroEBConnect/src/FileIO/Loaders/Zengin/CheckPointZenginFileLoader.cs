/*
 * Parses decrypted check-point data into CheckPointZenginRecord objects. ConvertToFileData
 * decrypts with the CryptMethod of the CheckPointZenginFileInfo held in the inherited fileInfo
 * field and cuts the result into lines at the two-byte record delimiter. Each line goes to
 * CreateRecordItemArray, which uses SplitTabByte to break it into byte fields. Every line must
 * yield exactly eight fields: seven are decoded as Shift-JIS and the center code is passed on as
 * raw bytes. Empty input produces a CheckPointZenginFileData with a null record array.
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
using Garvavan.Evvero.EBConnect.FileIO.Info.Zengin;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Zengin
{
	/// <summary>
	/// チェックポイント店舗データローダクラスです。
	/// </summary>
	internal class CheckPointZenginFileLoader : BaseFileLoader
    {
		private const int RECORD_LENGTH = 8;				// レコード長

		private const int DIMENSION_ONE = 0;				// 配列が1次元
		private const int SEP_BYTE_LENGTH = 2;				// 区切り文字長（改行）

		private const int REC_IDX_BANK_CD = 0;				// 金融機関コード
		private const int REC_IDX_CENTER_CD = 1;			// 拠点コード
		private const int REC_IDX_SERVICE_CD = 2;			// サービスコード
		private const int REC_IDX_CHECK_POINT_DATA = 3;		// 取扱店データ
		private const int REC_IDX_ACCESS_POINT_TEL = 4;		// 属性欄（電話番号）
		private const int REC_IDX_ACCESS_POINT_ADDRESS = 5;	// 属性欄（道順・地図）
		private const int REC_IDX_RECORD_ID = 6;			// レコードID
		private const int REC_IDX_RECORD_LENGTH = 7;		// 行長

		private const int ITEM_LENGTH_TAB = 1;				// TAB長
		private const int ITEM_LENGTH_BANK_CD = 4;			// 金融機関コード長
		private const int ITEM_LENGTH_CENTER_CD = 7;		// 拠点コード長

		/// <summary>
		/// 読み込んだデータをファイルデータクラスに変換する処理
		/// </summary>
		/// <param name="byteArray">読み込んだデータを格納しているバイト配列</param>
		/// <returns>ファイルデータクラス</returns>
		protected override IFileData ConvertToFileData(byte[] byteArray)
        {
			CheckPointZenginFileData fileClass = null;			// ファイルデータ
			try
            {
				CheckPointZenginFileInfo concreteClass = (CheckPointZenginFileInfo) fileInfo;

				// 受信データ復号
				byte[] decodedByte = ByteArrayToCryptData(concreteClass.CryptMethod, byteArray);

				CheckPointZenginRecord[] array = null;					// 取扱店データ配列

				// データがある場合
				if (0 < byteArray.Length)
				{
					using (MemoryStream ms = new MemoryStream(decodedByte))
					{
						ArrayList readList = new ArrayList();

						Encoding encode = CommonConstants.ENCODING_SHIFT_JIS;		// エンコード
						// startIndex is kept one byte past the start of the current line, so
						// startIndex - 1 is where that line begins.
						int startIndex = ITEM_LENGTH_TAB;							// 文字列の開始位置

						// 区切り文字を取得します。
						byte[] byteSep = new byte[SEP_BYTE_LENGTH];

						// 改行で区切られた文字列を取得します。
						int i;
						string strTempSep;
						byte[] byteTemp;
						byte[][] arrByteItem;
						// i only limits the number of passes. The stream position does the
						// scanning, moving one byte per pass or jumping past a delimiter when one
						// is found.
						for (i = 0; i < ms.Length; i++)
						{
							if ((ms.Position + (SEP_BYTE_LENGTH - 1)) < ms.Length)
							{
								ms.Read(byteSep, 0, SEP_BYTE_LENGTH);
								// Stepping back one byte after the two-byte read means every byte
								// is tried as the start of a delimiter.
								ms.Position = ms.Position - (SEP_BYTE_LENGTH - 1);
								strTempSep = encode.GetString(byteSep);

								// 改行文字列だった場合
								if (FileIOConstants.F_EDIT_REC_DELIMITER.Equals(strTempSep))
								{
									// 行データ（改行含まない）のbyte数
									int len = (int) ms.Position - startIndex;

									// Worked example for "AB", delimiter, "CD" (6 bytes). The
									// delimiter starts at 2, the position after the step back is
									// 3, len is 3 - 1 = 2, and reading from 0 gives "AB".
									byteTemp = new byte[len];

									ms.Position = (startIndex - 1);
									ms.Read(byteTemp, 0, byteTemp.Length);

									// アイテムに区切ります。
									arrByteItem = CreateRecordItemArray(byteTemp); 

									// 区切った文字列の配列を取得します。
									readList.Add(arrByteItem);

									// After the read, the position sits on the delimiter and the
									// next line starts two bytes later. In the example startIndex
									// becomes 2 + 2 + 1 = 5 and scanning resumes at 4.
									startIndex = (int) ms.Position + SEP_BYTE_LENGTH + ITEM_LENGTH_TAB;
									ms.Position = ms.Position + SEP_BYTE_LENGTH;
								}
							}
						}

						// 改行が見つからなかった場合（startIndex - 1 は 0）、または最終行の後に改行が無い場合
						if (readList.Count == 0 || (startIndex - 1) < ms.Length)
						{
							// In the example startIndex - 1 is 4, which is below the length 6, so
							// "CD" becomes the last line. A file ending with the delimiter has
							// startIndex - 1 equal to its length and adds nothing more.
							ms.Position = (startIndex - 1);
							byteTemp = new byte[ms.Length - ms.Position];
							ms.Read(byteTemp, 0, byteTemp.Length);

							arrByteItem = CreateRecordItemArray(byteTemp); 
							readList.Add(arrByteItem);
						}

						ArrayList zenginList = new ArrayList();

						// 読み込んだ文字列を分解して、取扱店データを作成します。
						foreach (object arrByteTemp in readList)
						{
							// バイト配列に変換
							byte[][] arrByte = (byte[][]) arrByteTemp;

							// 配列の長さチェック
							if (arrByte.GetLength(DIMENSION_ONE) != RECORD_LENGTH)
							{
								throw new FileFormatException(fileInfo.FileType);
							}

							// 取扱店データ
							CheckPointZenginRecord zenginFileClass = new CheckPointZenginRecord(
								encode.GetString(arrByte[REC_IDX_BANK_CD]),			// 金融機関コード
								arrByte[REC_IDX_CENTER_CD],							// 拠点コード
								encode.GetString(arrByte[REC_IDX_SERVICE_CD]),		// サービスコード
								encode.GetString(arrByte[REC_IDX_CHECK_POINT_DATA]),// 取扱店データ
								encode.GetString(arrByte[REC_IDX_ACCESS_POINT_TEL]),// 属性欄（電話番号）
								encode.GetString(arrByte[REC_IDX_ACCESS_POINT_ADDRESS]),// 属性欄（道順・地図）
								encode.GetString(arrByte[REC_IDX_RECORD_ID]),		// レコードID
								encode.GetString(arrByte[REC_IDX_RECORD_LENGTH]));	// 行長

							// リストに追加
							zenginList.Add(zenginFileClass);
						}

						// 配列へ
						array = (CheckPointZenginRecord[]) zenginList.ToArray(typeof(CheckPointZenginRecord));
					}
				}

				// ファイルデータ
				fileClass = new CheckPointZenginFileData(array);
			}
			catch (CryptException ex)
			{
				throw new FileCryptException(fileInfo.FileType, ex);
			}
			catch (FileFormatException ex)
			{
				// Format errors, including those raised in CreateRecordItemArray, are rethrown
				// unchanged rather than wrapped into FileIOException.
				throw ex;
			}
			catch (System.Exception ex)
            {
				throw new FileIOException(fileInfo.FileType, ex);
            }
			return fileClass;
        }

		/// <summary>
		/// 取扱店情報データのレコード配列を作成します。
		/// </summary>
		/// <param name="recordData">取扱店情報データの1レコード</param>
		/// <returns>
		/// バイト配列
		/// 0：金融機関コード
		/// 1：拠点コード
		/// 2：サービスコード
		/// 3：取扱店データ
		/// 4：属性欄（電話番号）
		/// 5：属性欄（道順・地図）
		/// 6：レコードID
		/// 7：行長
		/// </returns>
		/// <remarks>
		/// レコードのデータにｺｰﾄﾞを含む場合コードの直後の文字がﾀﾌﾞになる可能性がある。
		/// その場合はｺｰﾄﾞの後は、固定長ｺｰﾄﾞで決められている桁数読み取る。
		/// </remarks>
		private byte[][] CreateRecordItemArray(byte[] recordData)
		{
			// Only the first byte of the encoded tab is compared, and both helpers treat that
			// single byte as the field separator.
			byte[] tempTab = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(FileIOConstants.F_EDIT_TAB);
			byte byteTab = tempTab[0];
			ArrayList arrayList = new ArrayList();

			// レコードIDを取得
			byte[] recordId = new byte[ITEM_LENGTH_BANK_CD];
			// The first four bytes decide the layout. A line shorter than four bytes makes
			// Array.Copy throw, which reaches the caller as FileIOException.
			Array.Copy(recordData, 0, recordId, 0, ITEM_LENGTH_BANK_CD);
			string id = CommonConstants.ENCODING_SHIFT_JIS.GetString(recordId);

			// 「CPLZ」でないレコードの場合
			if (!FileIOConstants.INIT_BANK_CD_CPLZ.Equals(id))
			{
				// 金融機関コード
				byte byteBankCd = 0;

				// 拠点コード
				byte[] byteCenterCd = new byte[ITEM_LENGTH_CENTER_CD];

				// サービスコード以降のレコード
				byte byteServiceCd = 0;
				// Any other record has a fixed layout: bank code at bytes 0–3, tab at 4, center
				// code at 5–11, tab at 12, then tab-separated fields. A line shorter than 13 bytes
				// makes this size negative and throws.
				byte[] byteTempRecord = new byte[recordData.Length - ITEM_LENGTH_BANK_CD - ITEM_LENGTH_TAB - ITEM_LENGTH_CENTER_CD - ITEM_LENGTH_TAB];


				// 金融機関コードとTAB
				byteBankCd = recordData[ITEM_LENGTH_BANK_CD];
				if (!byteTab.Equals(byteBankCd))
				{
					throw new FileFormatException(fileInfo.FileType);
				}

				// 拠点コードとTAB
				Array.Copy(recordData, ITEM_LENGTH_BANK_CD + ITEM_LENGTH_TAB, byteCenterCd, 0, ITEM_LENGTH_CENTER_CD);
				byteServiceCd = recordData[ITEM_LENGTH_BANK_CD + ITEM_LENGTH_TAB + ITEM_LENGTH_CENTER_CD];
				if (!byteTab.Equals(byteServiceCd))
				{
					throw new FileFormatException(fileInfo.FileType);
				}

				// サービスコード以降絵のレコード
				Array.Copy(recordData, ITEM_LENGTH_BANK_CD + ITEM_LENGTH_TAB + ITEM_LENGTH_CENTER_CD + ITEM_LENGTH_TAB, byteTempRecord,
					0, recordData.Length - (ITEM_LENGTH_BANK_CD + ITEM_LENGTH_TAB + ITEM_LENGTH_CENTER_CD + ITEM_LENGTH_TAB));

				// TABで区切られたバイト配列
				byte[][] arrayTemp = SplitTabByte(byteTempRecord);

				// レコードIDを追加
				arrayList.Add(recordId);

				// Bank code and center code come first, so six split fields are needed to reach
				// the eight the caller checks; a 13-byte line yields only two.
				arrayList.Add(byteCenterCd);

				// TAB以降のレコード
				arrayList.AddRange(arrayTemp);
			}
			else
			{
				// TABで区切られたバイト配列
				byte[][] arrayTemp = SplitTabByte(recordData);

				// The record whose first four bytes equal INIT_BANK_CD_CPLZ is split on every tab
				// byte, center code included.
				arrayList.AddRange(arrayTemp);
			}
			byte[][] array = (byte[][]) arrayList.ToArray(typeof(byte[]));
			return array;
		}

		/// <summary>
		/// byte配列に格納されたデータをbyteで指定した文字列で区切り、2次元byte配列にして返します。
		/// </summary>
		/// <param name="recordData">元データ</param>
		/// <returns>2次元byte配列</returns>
		private byte[][] SplitTabByte(byte[] recordData)
		{
			// Tabを取得
			byte[] tempTab = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(FileIOConstants.F_EDIT_TAB);
			byte byteTab = tempTab[0];

			ArrayList arrayList = new ArrayList();
			int startIndex = 0;

			// Each tab byte closes the field from startIndex up to it, and at the last byte the
			// remainder is added. For "a", tab, "b", the tab at 1 yields "a" and the last byte
			// yields "b".
			for (int i = 0; i < recordData.Length; i++)
			{
				ArrayList byteArrayList = new ArrayList();

				if (recordData[i] == byteTab)
				{
					for (int j = startIndex; j < i; j++)
					{
						byteArrayList.Add(recordData[j]);
					}
					byte[] data = (byte[]) byteArrayList.ToArray(typeof(byte));

					arrayList.Add(data);
					startIndex = i + tempTab.Length;
				}

				if (i == (recordData.Length - ITEM_LENGTH_TAB))
				{
					for (int j = startIndex; j <= i; j++)
					{
						byteArrayList.Add(recordData[j]);
					}
					byte[] data = (byte[]) byteArrayList.ToArray(typeof(byte));

					arrayList.Add(data);
				}

			}
			// Empty input never enters the loop and returns an empty array.
			byte[][] array = (byte[][]) arrayList.ToArray(typeof(byte[]));

			return array;

		}
	}
}
