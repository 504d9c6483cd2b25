/*
 * Turns decrypted file bytes into a UriFileData holding one text field, with the bytes supplied by
 * the inherited Load. ConvertToFileData decrypts with the CryptMethod of the UriFileInfo held in
 * the inherited fileInfo field. It then reads the first line as Shift-JIS and requires that line
 * to split on tabs into exactly one item.
 */
using System.IO;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Common
{
	/// <summary>
	/// URLファイルローダクラスです。
	/// </summary>
	internal class UriFileLoader : BaseFileLoader
	{
		private const int RECORD_LENGTH = 1;				// レコード長

		private const int REC_IDX_ACCESS_METHOD = 0;		// アクセスメソッド

		/// <summary>
		/// 読み込んだデータをファイルデータクラスに変換する処理
		/// </summary>
		/// <param name="byteArray">読み込んだデータを格納しているバイト配列</param>
		/// <returns>ファイルデータクラス</returns>
		protected override IFileData ConvertToFileData(byte[] byteArray)
		{
			UriFileData fileClass = null;						// ファイルデータ
			try
			{
				UriFileInfo concreteClass = (UriFileInfo) fileInfo;
				string[] array = new string[RECORD_LENGTH];		// レコード(アクセスメソッド【1】)

				#region デコードしたデータをテキストに変更
				// Empty input is a format error; a null array throws at Length and leaves through
				// the last catch as FileIOException.
				if (0 < byteArray.Length)
				{
					byte[] readByte = ByteArrayToCryptData(concreteClass.CryptMethod, byteArray);					// 読み込みバイト
					using (MemoryStream ms = new MemoryStream(readByte))
					using (StreamReader reader = new StreamReader(ms, CommonConstants.ENCODING_SHIFT_JIS))
					{
						string modelString = reader.ReadLine();
						// Only the first line is read, and any tab in it produces more than one
						// item and fails the check below.
						array = modelString.Split('\t');

						// フォーマットチェック
						if (array.Length != RECORD_LENGTH)
						{
							throw new FileFormatException(fileInfo.FileType);
						}
					}
				}
				else
				{
					throw new FileFormatException(fileInfo.FileType);
				}
				#endregion

				// ファイルデータ
				fileClass = new UriFileData(array[REC_IDX_ACCESS_METHOD]);
			}
			catch (CryptException ex)
			{
				throw new FileCryptException(fileInfo.FileType, ex);
			}
			catch (FileFormatException ex)
			{
				// It is rethrown unchanged so the last catch does not turn it into
				// FileIOException.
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
