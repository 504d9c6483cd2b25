/*
 * Reads a byte range from a file, decrypts it and wraps the result in a TemporaryFileData. Load
 * opens the file itself and takes DataOffset and DataCount from the TemporaryFileInfo. It stores
 * that info in the inherited fileInfo field and then passes the bytes to ConvertToFileData, which
 * reads the field back to get the crypt method. Failures come out as FileNotExistException,
 * FileReadException, FileCryptException or, for anything else, FileIOException.
 */
using System.IO;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Common
{
	/// <summary>
	/// 一時ファイルローダクラスです。
	/// </summary>
	internal class TemporaryFileLoader : BaseFileLoader
	{
		private const int READ_OFFSET_ZERO = 0;
		private const int READ_DATA_ALL = 0;

		/// <summary>
		/// 処理を実行します。
		/// </summary>
		/// <param name="fileInfo">ファイル情報データクラス</param>
		/// <returns>ファイルデータクラス</returns>
		public override IFileData Load(IFileInfo fileInfo)
		{
			IFileData fileClass = null;

			try
			{
				TemporaryFileInfo concreteClass = (TemporaryFileInfo) fileInfo;
				// This must be set before ConvertToFileData runs, because that method casts this
				// field, not a parameter, to get CryptMethod.
				this.fileInfo = concreteClass;					// ファイル情報破棄用
				int dataOffset = concreteClass.DataOffset;		// 開始位置
				byte[] readByte = null;							// 読み込みバイト

				try
				{
					using (FileStream fs = new FileStream(fileInfo.FilePath, FileMode.Open, FileAccess.Read))
					{
						// An offset past the end leaves readByte null, and ConvertToFileData then
						// builds the data from an empty array.
						if (dataOffset <= fs.Length)
						{
							int dataCount = 0;
							// A positive DataCount is used as given and zero means the whole file;
							// a negative value leaves dataCount at 0.
							if (READ_DATA_ALL < concreteClass.DataCount)
							{
								dataCount = concreteClass.DataCount;	// 指定データ数
							}
							else if (concreteClass.DataCount == READ_DATA_ALL)
							{
								dataCount = (int) fs.Length;			// ファイルのサイズ
							}

							if (READ_OFFSET_ZERO < dataOffset)
							{
								// The stream is still at position 0 here, so seeking from Current
								// lands on dataOffset.
								fs.Seek(dataOffset, SeekOrigin.Current);
							}

							// This clamps the count to the bytes left after the offset. With a
							// 100-byte file, offset 10 and DataCount 0, dataCount starts at 100;
							// 110 is at least 100, so 90 bytes are read.
							if (fs.Length <= (dataOffset + dataCount))
							{
								dataCount = (int) fs.Length - dataOffset;		// ファイルの終端まで
							}
							readByte = new byte[dataCount];
							fs.Read(readByte, 0, readByte.Length);
						}
					}
				}
				catch (FileNotFoundException ex)
				{
					throw new FileNotExistException(fileInfo.FileType, ex);
				}
				catch (System.Exception ex)
				{
					throw new FileReadException(fileInfo.FileType, ex);
				}

				fileClass = ConvertToFileData(readByte);
			}
			catch (FileNotExistException ex)
			{
				// It is rethrown as is so the final catch does not wrap it into FileIOException;
				// the two catches below do the same.
				throw ex;
			}
			catch (FileReadException ex)
			{
				throw ex;
			}
			catch (FileCryptException ex)
			{
				throw ex;
			}
			catch (System.Exception ex)
			{
				throw new FileIOException(fileInfo.FileType, ex);
			}

			return fileClass;
		}

		/// <summary>
		/// 読み込んだデータをファイルデータクラスに変換する処理
		/// </summary>
		/// <param name="byteArray">読み込んだデータを格納しているバイト配列</param>
		/// <returns>ファイルデータクラス</returns>
		protected override IFileData ConvertToFileData(byte[] byteArray)
		{
			TemporaryFileData fileClass = null;		// ファイルデータ

			try
			{
				TemporaryFileInfo concreteClass = (TemporaryFileInfo) fileInfo;

				byte[] readByte = new byte[0];		// 読み込みバイト
				// Null or empty input skips decryption, so an offset past the end still yields a
				// TemporaryFileData holding an empty array.
				if ((byteArray != null) && (0 < byteArray.Length))
				{
					readByte = ByteArrayToCryptData(concreteClass.CryptMethod, byteArray);
				}

				fileClass = new TemporaryFileData(readByte);
			}
			catch (CryptException ex)
			{
				throw new FileCryptException(fileInfo.FileType, ex);
			}
			catch (System.Exception ex)
			{
				throw new FileIOException(fileInfo.FileType, ex);
			}
			return fileClass;
		}
	}
}
