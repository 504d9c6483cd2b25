/*
 * Opens the received attachment file for reading and wraps the open FileStream in a
 * ZenginAttachmentFileData without reading any of its bytes.
 */
using System.IO;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Zengin;
using Garvavan.Evvero.EBConnect.FileIO.Info;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Zengin
{
	/// <summary>
	/// 受信添付ファイルローダークラスです。
	/// </summary>
	internal class ZenginAttachmentFileLoader : BaseFileLoader
	{
		/// <summary>
		/// 処理を実行します。
		/// </summary>
		/// <param name="fileInfo">ファイル情報データクラス</param>
		/// <returns>ファイルデータクラス</returns>
		public override IFileData Load(IFileInfo fileInfo)
		{
			ZenginAttachmentFileData fileClass = null;		// ファイルデータ

			try
			{
				// The stream is not disposed here; it stays open inside the returned data, so
				// whoever holds that object has to close it.
				FileStream fs = new FileStream(fileInfo.FilePath, FileMode.Open, FileAccess.Read);
				fileClass = new ZenginAttachmentFileData(new FileStream[] { fs });
			}
			catch (FileNotFoundException ex)
			{
				throw new FileNotExistException(fileInfo.FileType, ex);
			}
			catch (System.Exception ex)
			{
				throw new FileReadException(fileInfo.FileType, ex);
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
			// Load builds its result directly without any byte conversion, so this returns null.
			return null;
		}
	}
}
