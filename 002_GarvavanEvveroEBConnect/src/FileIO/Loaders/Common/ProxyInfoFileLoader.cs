/*
 * Loads a proxy authentication file holding a user ID field and a password field. Each field is an
 * encoded byte array: a 4-digit length followed by two hex digits per byte. The input is passed
 * through ByteArrayToCryptData using the CryptMethod of the ProxyInfoFileInfo cast from fileInfo.
 * Only the first line is read and split on tab. Each field is decoded by GetByteArrayFromString
 * into the two arrays held by ProxyInfoFileData. Empty input, a wrong field count or a length
 * mismatch raise FileFormatException, and crypt errors raise FileCryptException.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using DataCommon = Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using InfoCommon = Garvavan.Evvero.EBConnect.FileIO.Info.Common;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Common
{
	#region プロキシ認証情報ファイルローダ
	/// <summary>
	/// プロキシ認証情報ファイルローダ設定クラスです。
	/// </summary>
	/// <since>7.0.0</since>
	internal class ProxyInfoFileLoader : BaseFileLoader
	{
		#region 定数定義
		/// <summary>
		/// Exactly two fields: the user ID, then the password.
		/// </summary>
		private const int RECORD_LENGTH = 2;                // 項目数
		private const int REC_IDX_USER_ID = 0;              // ユーザＩＤ格納位置
		private const int REC_IDX_PASSWORD = 1;             // パスワード格納位置
		/// <summary>
		/// The leading decimal length takes 4 characters, and the hex data starts right after it at
		/// index 4.
		/// </summary>
		private const int BYTE_AR_DATA_LEN_LENGTH = 4;		// byte配列データ長格納領域の長さ
		private const int BYTE_AR_DATA_DAT_START_IDX = 4;	// byte配列データ格納開始位置
		private const int BYTE_DATA_IDX_OFFSET = 2;			// byte配列データ格納位置位置（※私専）
		/// <summary>
		/// Each byte is encoded as 2 hex characters.
		/// </summary>
		private const int BYTE_DATA_LENGTH = 2;				// byte配列格納領域の長さ（※私専）
		#endregion

		#region BaseFileLoader オーバーライドメソッド
		/// <summary>
		/// プロキシ認証情報ファイルローダの変換処理です。
		/// </summary>
		/// <param name="byteArray">ダウンロードデータのバイト配列</param>
		/// <returns>プロキシ認証情報ファイルデータ</returns>
		protected override IFileData ConvertToFileData(byte[] byteArray)
		{
			// Null unless both fields decode.
			DataCommon.ProxyInfoFileData retData = null;
			try
			{
				// サブIF情報に分割格納
				InfoCommon.ProxyInfoFileInfo proxyInfo = (InfoCommon.ProxyInfoFileInfo)fileInfo;
				// This initial array is replaced by the split result, or the else branch throws
				// first.
				string[] records = new string[1];
				// byte型のデータを文字列に変更する。
				if (0 < byteArray.Length)
				{
					// 暗号化方式を使用して、byte配列に格納する。
					byte[] cryptedBA = ByteArrayToCryptData(proxyInfo.CryptMethod, byteArray);
					
					// Reads the bytes returned by ByteArrayToCryptData.
					using (MemoryStream stream = new MemoryStream(cryptedBA))
					using (StreamReader reader = new StreamReader(stream, CommonConstants.ENCODING_SHIFT_JIS))
					{
						//プロキシ認証ファイル（prxgen.txt)は改行コードは存在しない。
						// 読み込む
						string stringLine = reader.ReadLine();
						// タブ文字単位でレコード配列へ分割
						records = stringLine.Split('\t');
						// 項目数が不正な場合
						if (records.Length != RECORD_LENGTH)
						{
							// For example, three tab-separated fields throws here.
							throw new FileFormatException(fileInfo.FileType);
						}
					}
				}
				else
				{
					// レコードデータが存在しない場合
					throw new FileFormatException(fileInfo.FileType);
				}

				// Both fields go through the same length-prefixed hex decoding.
				byte[] recordUserID = GetByteArrayFromString(records[REC_IDX_USER_ID]);
				byte[] recordPassword = GetByteArrayFromString(records[REC_IDX_PASSWORD]);

				retData = new DataCommon.ProxyInfoFileData(recordUserID, recordPassword);
			}
			catch (CryptException e)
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
			return retData;
		}

		/// <summary>
		/// 先頭のデータ長情報をもとに、指定された文字列からbyte配列を取得する。
		/// </summary>
		/// <param name="byteArrayStr">文字列</param>
		/// <returns>バイト配列</returns>
		private byte[] GetByteArrayFromString(string byteArrayStr)
		{
			// Collects decoded bytes in order.
			ArrayList arrByte = new ArrayList();

			// A field shorter than 4 characters makes Substring throw, which ends up as
			// FileIOException.
			string strLenData = byteArrayStr.Substring(0, BYTE_AR_DATA_LEN_LENGTH); // データ格納領域長
			string strData = byteArrayStr.Substring(BYTE_AR_DATA_DAT_START_IDX);    // データ格納開始位置

			// The prefix is parsed as decimal; non-digit text throws and is wrapped as
			// FileIOException.
			int bytSz = int.Parse(strLenData);							// データ格納領域長(4文字変換)
			// Four prefix characters plus two per byte; for example, "0002ABCD" needs 4 + 2 × 2 =
			// 8 characters.
			int mustLength = BYTE_AR_DATA_DAT_START_IDX + (bytSz * 2);	// 必要なレングス(4) + 指定レングス(bytSz * 2)の計算値。

			// 文字列の長さが必要なレングスと一致しない場合はエラー
			if (byteArrayStr.Length != mustLength)
			{
				// Rejects both truncated and over-long fields.
				throw new FileFormatException(fileInfo.FileType);
			}

			for (int i = 0; i < bytSz; i++)
			{
				// Byte i comes from characters 2i and 2i+1 of the data part.
				string str = strData.Substring((i * 2), (BYTE_DATA_LENGTH));

				// Parsed as hex; "0002ABCD" yields bytes 0xAB and 0xCD.
				arrByte.Add(byte.Parse(str, System.Globalization.NumberStyles.HexNumber));
			}
			// A zero length prefix ("0000") yields an empty array.
			return (byte[])arrByte.ToArray(typeof(byte));
		}

		#endregion
	}
	#endregion
}
