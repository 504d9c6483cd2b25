/*
 * Wraps a FileInfo for one path and tags every failure with a file-type string. Construction
 * errors become FileAccessException, move errors FileMoveException and delete errors
 * FileDeleteException, each carrying that type. Length, Exists and Name read the wrapped FileInfo,
 * not base-class state. Two static helpers also work on raw paths: one deletes a list of files,
 * and one hashes a file's contents. The hash helper maps a missing file to FileNotExistException
 * and any other failure to FatalApplicationException.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Garvavan.Evvero.EBConnect.FileIO
{
	/// <summary>
	/// ExtendedFileSystemInfo の概要の説明です。
	/// </summary>
	internal class ExtendedFileSystemInfo : FileSystemInfo
	{
		/// <summary>ファイル種別</summary>
		private string				fileType;//!< ファイル種別

		/// <summary>ファイルの情報を表します。</summary>
		private FileInfo			fileInfo;//!< ファイルの情報を表します。

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="fileType">ファイル種別</param>
		/// <param name="path">パス</param>
		public ExtendedFileSystemInfo(string fileType, string path)
		{
			// 1.1 初期化
			try
			{
				this.fileType			= fileType;
				// FullPath and OriginalPath are protected FileSystemInfo fields, so base members
				// that read them see the same path as fileInfo.
				FullPath				= path;
				OriginalPath			= path;
				// FileInfo's constructor rejects null, empty or malformed paths; the catch below
				// rewraps that as FileAccessException tagged with fileType.
				this.fileInfo			= new FileInfo(path);
			}
			catch(Exception oe)
			{
				throw new FileAccessException(fileType, oe);
			}
		}

		/// <summary>
		/// ファイルサイズ取得
		/// </summary>
		/// <returns></returns>
		public long Length
		{
			// Reads the wrapped FileInfo, which throws FileNotFoundException when the file is
			// absent; that exception is not wrapped here.
			get {return fileInfo.Length;}
		}

		/// <summary>
		/// このファイルが現在のディレクトリに存在するかどうかを示す値を取得する。
		/// </summary>
		public override bool Exists
		{
			get {return fileInfo.Exists;}
		}

		/// <summary>
		/// 名前プロパティを取得し、そのプロパティによって判別されたファイルの名前を返します。
		/// </summary>
		public override string Name
		{
			get {return fileInfo.Name;}
		}

		/// <summary>
		/// ファイルの移動
		/// </summary>
		/// <param name="destFilePath"></param>
		public void MoveTo(string destFilePath)
		{
			try
			{
				// 4.1 ファイル移動
				fileInfo.MoveTo(destFilePath);
			}
			catch(Exception oe)
			{
				throw new FileMoveException(fileType, oe);
			}
		}

		/// <summary>
		/// ファイルの削除
		/// </summary>
		public override void Delete()
		{
			try
			{
				// 3.1 ファイル削除
				if(File.Exists(fileInfo.FullName))
				{
					// Attributes are reset to Normal first so a read-only file can still be
					// deleted; a missing file is skipped without error.
					File.SetAttributes(fileInfo.FullName, FileAttributes.Normal);
					fileInfo.Delete();
				}
			}
			catch(Exception oe)
			{
				throw new FileDeleteException(fileType, oe);
			}
		}

		/// <summary>
		/// ファイルの削除
		/// </summary>
		/// <param name="fileType">ファイル種別</param>
		/// <param name="filePathList">ファイルパスリスト</param>
		public static void Delete(string fileType, string[] filePathList)
		{
			// Processing stops at the first path that fails: earlier paths stay deleted and later
			// ones are not tried. A null list also throws and is wrapped as FileDeleteException.
			try
			{
				//ファイル削除
				foreach(string filePath in filePathList)
				{
					if(File.Exists(filePath))
					{
						File.SetAttributes(filePath, FileAttributes.Normal);
						File.Delete(filePath);
					}
				}
			}
			catch(Exception oe)
			{
				throw new FileDeleteException(fileType, oe);
			}
		}

		/// <summary>
		/// ファイルのハッシュ値取得
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public static byte[] GetFileHashCode(string filePath)
		{
			byte[] rtnValue = null;

			try
			{
				// 3.2 ファイル読み込み
				HashAlgorithm hash = HashAlgorithm.Create();
				// The whole file is hashed with the algorithm HashAlgorithm.Create() returns. A
				// missing path raises FileNotFoundException, which is rethrown as
				// FileNotExistException without the file type.
				using(FileStream fs = new FileStream(filePath, FileMode.Open, System.IO.FileAccess.Read))
				{
					rtnValue = hash.ComputeHash(fs);
				}
			}
			catch(FileNotFoundException fe)
			{
				throw new FileNotExistException(fe);
			}
			catch(Exception oe)
			{
				throw new FatalApplicationException(oe);
			}

			return rtnValue;
		}
	}
}
