/*
 * Holds the type code, path, output mode and EnvironmentFileData for an environment settings file,
 * through plain get/set properties with no validation. It has no delimiter, quoting or crypt
 * settings, and EnvironmentFileLoader reads the file bytes without decoding them.
 */
using Garvavan.Evvero.EBConnect;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;

namespace Garvavan.Evvero.EBConnect.FileIO.Info.Common
{
	/// <summary>
	/// EnvironmentFileInfo の概要の説明です。
	/// </summary>
	internal class EnvironmentFileInfo : IFileInfo
	{
		/// <summary>ファイル種別</summary>
		private string					fileType;//!< ファイル種別

		///<summary>ファイルパス</summary>
		private string					filePath;//!< ファイルパス

		///<summary>アクセスモード</summary>
		private short					outputMode;//!< アクセスモード

		/// <summary>ファイルデータ</summary>
		private EnvironmentFileData		fileData;//!< ファイルデータ

		/// <summary>ファイル種別</summary>
		public string					FileType
		{
			set{fileType = value;}
			get{return fileType;}
		}

		///<summary>ファイルパス</summary>
		public string					FilePath
		{
			set{filePath = value;}
			get{return filePath;}
		}

		///<summary>アクセスモード</summary>
		public short					FileMode
		{
			set{outputMode = value;}
			get{return outputMode;}
		}

		///<summary>ファイルデータ</summary>
		public EnvironmentFileData		FileData
		{
			// Stays null until a caller assigns it; EnvironmentFileLoader returns its result
			// rather than storing it here.
			set{fileData = value;}
			get{return fileData;}
		}
	}
}
