/*
 * Loads an index file listing logical and physical file names with version, message digest and
 * download check date. Each line must have exactly five tab-separated fields. The bytes first go
 * through ByteArrayToCryptData with the CryptMethod of the IndexFileInfo that the base fileInfo is
 * cast to. The result is an IndexFileData of records in file order. Empty input is a format error,
 * decryption errors become FileCryptException, and other failures become FileIOException.
 */
using System;
using System.Collections;
using System.IO;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using DataCommon = Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using InfoCommon = Garvavan.Evvero.EBConnect.FileIO.Info.Common;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Common
{
	#region 索引ファイルローダ
	/// <summary>
	/// 索引ファイルローダ設定クラスです。
	/// </summary>
	/// <since>1.0.0</since>
	internal class IndexFileLoader : BaseFileLoader
	{
		#region 定数定義
		/// <summary>
		/// Each line is checked for exactly this count.
		/// </summary>
		private const int RECORD_LENGTH = 5;				// ひとつのレコード内の項目数
		private const int REC_IDX_LOGICAL_FILE_NAME = 0;	// 論理ファイル名インデックス
		private const int REC_IDX_PHYSICAL_FILE_NAME = 1;	// 物理ファイル名インデックス
		private const int REC_IDX_VER = 2;					// バージョンインデックス
		private const int REC_IDX_MESSAGE_DIGEST = 3;		// メッセージダイジェストインデックス
		private const int REC_IDX_DOWNLOAD_CHECK_DATE = 4;	// ダウンロードチェック日付インデックス
		#endregion

		#region BaseFileLoader オーバーライドメソッド
		/// <summary>
		/// 索引ファイルローダの変換処理です。
		/// </summary>
		/// <param name="byteArray">ダウンロードデータのバイト配列</param>
		/// <returns>索引ファイルデータ</returns>
		protected override IFileData ConvertToFileData(byte[] byteArray)
		{
			// Left null if any step throws.
			DataCommon.IndexFileData retData = null;
			try
			{

				// サブIF情報に分割格納
				InfoCommon.IndexFileInfo indexFileInfo = (InfoCommon.IndexFileInfo)fileInfo;
				// Assigned only on the non-empty path; the else branch throws.
				DataCommon.IndexRecord[] records = null;	// 索引レコード配列

				// ダウンロードデータのバイト配列をメモリストリームに格納し読み込む
				if (0 < byteArray.Length)
				{
					// byte型のデータを文字列に変更する
					byte[] cryptedBA = ByteArrayToCryptData(indexFileInfo.CryptMethod, byteArray);

					// Parses the data returned by ByteArrayToCryptData rather than the raw bytes.
					using (MemoryStream stream = new MemoryStream(cryptedBA))
					using (StreamReader reader = new StreamReader(stream, CommonConstants.ENCODING_SHIFT_JIS))
					{
						// Preserves line order in the final array.
						ArrayList dataArray = new ArrayList();	// 索引情報ファイルレコード一時格納用配列
						// Runs until Peek reports end of stream.
						while (0 <= reader.Peek())
						{
							// 行を読み込む
							string stringLine = reader.ReadLine();

							// タブ文字単位でレコード配列へ分割
							string[] recArray = stringLine.Split('\t');

							// 項目数が不正な場合
							if (recArray.Length != RECORD_LENGTH)
							{
								// One bad line rejects the whole file; no partial list is
								// returned.
								throw new FileFormatException(fileInfo.FileType);
							}

							// 索引情報ファイルレコード配列へセット
							DataCommon.IndexRecord rec = new DataCommon.IndexRecord(
								recArray[REC_IDX_LOGICAL_FILE_NAME],
								recArray[REC_IDX_PHYSICAL_FILE_NAME],
								recArray[REC_IDX_VER],
								recArray[REC_IDX_MESSAGE_DIGEST],
								recArray[REC_IDX_DOWNLOAD_CHECK_DATE]
							);
							dataArray.Add(rec);
						}

						// Empty only if the processed data contains no lines.
						records = (DataCommon.IndexRecord[])dataArray.ToArray(typeof(DataCommon.IndexRecord));
					}
				}
				else
				{
					// レコードデータが存在しない場合
					throw new FileFormatException(fileInfo.FileType);
				}
				retData = new DataCommon.IndexFileData(records);
			}
			catch (CryptException e)
			{
				// Errors from the decryption step are reported separately from format and IO
				// errors.
				throw new FileCryptException(fileInfo.FileType, e);
			}
			catch (FileFormatException e)
			{
				// Format errors are not wrapped.
				throw e;
			}
			catch (Exception e)
			{
				// Everything else is wrapped with the file type.
				throw new FileIOException(fileInfo.FileType, e);
			}
			return retData;
		}

		#endregion
	}
	#endregion
}
