/*
 * Reads a proxy credentials file back into a ProxyInfoFileData that holds the user ID and password
 * as byte arrays. The bytes pass through ByteArrayToCryptData with the file info's CryptMethod,
 * and the first Shift_JIS line is split on tab into exactly two fields. GetByteArrayFromString
 * then decodes each field from the count-plus-hex form that ProxyInfoFileSaver writes. Crypt
 * errors become FileCryptException, layout errors become FileFormatException, and other failures
 * become FileIOException.
 */
using System;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Common
{
	/// <summary>
	/// プロキシ情報ファイルローダクラスです。
	/// </summary>
    internal class ProxyInfoFileLoader : BaseFileLoader
	{
		/// <summary>
		/// レコードの項目数を表す定数です。<br />
		/// ・プロキシ認証ユーザID<br />
		/// ・プロキシ認証パスワード<br />
		/// </summary>
		private const int RECORD_LENGTH = 2;

		/// <summary>
		/// プロキシ認証ユーザIDのインデックスを表す定数
		/// </summary>
		private const int REC_IDX_USER_ID = 0;

		/// <summary>
		/// プロキシ認証パスワードのインデックスを表す定数
		/// </summary>
		private const int REC_IDX_PASSWORD = 1;


		/// <summary>
		/// バイト配列の情報長を表す </summary>
		private const int BYTE_AR_DATA_LEN_LENGTH = 4;

		/// <summary>
		/// バイト配列長の開始インデックスの値</summary>
		private const int BYTE_AR_DATA_DAT_START_IDX = 4;

		/// <summary>
		/// 値のオフセットを表す</summary>
		private const int BYTE_DATA_IDX_OFFSET = 2;

		/// <summary>
		/// １byte長を表す </summary>
		private const int BYTE_DATA_LENGTH = 2;



		/// <summary>
		/// バイト配列をファイルデータに変換します。
		/// </summary>
		/// <param name="byteArray">変換するバイト配列</param>
		/// <returns>ファイルデータ</returns>
		protected override IFileData ConvertToFileData(byte[] byteArray)
		{
			ProxyInfoFileData fileData = null;

			try
			{
				ProxyInfoFileInfo proxyInfoFileInfo = (ProxyInfoFileInfo)fileInfo;

				// ファイル内容格納配列初期化
				string[] dat = new string[1];

				// 暗号方式により、復号メソッドを判定
				if (0 < byteArray.Length)
				{
					// バイト配列を復号し、文字列化
					byte[] decryptArray = ByteArrayToCryptData(proxyInfoFileInfo.CryptMethod, byteArray);

					// Only the first line is read, and anything after it is ignored. If the
					// decrypted text is empty, ReadLine returns null, the Split call fails, and
					// the error ends as FileIOException.
					using (System.IO.MemoryStream ms = new System.IO.MemoryStream(decryptArray))
					using (System.IO.StreamReader sr = new System.IO.StreamReader(ms, CommonConstants.ENCODING_SHIFT_JIS))
					{
						// 1レコード情報のみ取得
						string line = sr.ReadLine();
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
					throw new FileFormatException(fileInfo.FileType);
				}

				// Both fields are decoded only after the two-field check has passed, so indexes 0
				// and 1 are known to exist.
				byte[] encUserName = GetByteArrayFromString(dat[REC_IDX_USER_ID]);
				byte[] encPassword = GetByteArrayFromString(dat[REC_IDX_PASSWORD]);

				fileData = new ProxyInfoFileData(encUserName, encPassword);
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



		/// <summary>
		/// 文字列からバイト配列情報を取得します。
		/// </summary>
		/// <param name="byteArrayStr">バイト配列情報文字列</param>
		/// <returns>バイト配列</returns>
		private byte[] GetByteArrayFromString(string byteArrayStr)
		{
			// A field is four decimal digits giving a byte count, then two hex digits per byte.
			// For example, "0003414243" has count 3 and expected length 4 + 3 * 2 = 10, and
			// decodes to the bytes 0x41, 0x42 and 0x43. "0000" decodes to an empty array.
			System.Collections.ArrayList byteArrList = new System.Collections.ArrayList();

			// バイト配列の情報長
			string byteDataLenStr = byteArrayStr.Substring(0, BYTE_AR_DATA_LEN_LENGTH);

			// バイト配列の情報値
			string byteDataStr = byteArrayStr.Substring(BYTE_AR_DATA_DAT_START_IDX);

			// バイト配列の情報長から、実際のバイト配列の長さを算出する
			int orgByteCount = int.Parse(byteDataLenStr);
			// A count that disagrees with the hex text fails here with FileFormatException, for
			// example "0002" followed by six hex digits. A field shorter than four characters
			// already fails in Substring and surfaces from the caller as FileIOException.
			int checkByteCount = BYTE_AR_DATA_DAT_START_IDX + orgByteCount * BYTE_DATA_LENGTH;

			// レコードチェック
			if (byteArrayStr.Length != checkByteCount)
			{
				throw new FileFormatException(fileInfo.FileType);
			}

			for (int i = 0; i < orgByteCount; i++)
			{
				string data = byteDataStr.Substring(i * BYTE_DATA_LENGTH, BYTE_DATA_LENGTH);
				// byte.Parse with HexNumber accepts both upper-case and lower-case digits. A pair
				// that is not hex throws FormatException, which the caller wraps as
				// FileIOException.
				byteArrList.Add(byte.Parse(data, System.Globalization.NumberStyles.HexNumber));
			}
			return (byte[])byteArrList.ToArray(typeof(byte));
		}
	}
}
