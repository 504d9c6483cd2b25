/*
 * Holds the type code, path, output mode, ProxyInfoFileData and crypt method for a proxy settings
 * file, through plain get/set properties. Nothing is validated or defaulted here.
 */
using Garvavan.Evvero.EBConnect;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;

namespace Garvavan.Evvero.EBConnect.FileIO.Info.Common
{
	/// <summary>
	/// ProxyInfoFileInfo の概要の説明です。
	/// </summary>
	internal class ProxyInfoFileInfo : IFileInfo
	{
		private string						fileType;//!< ファイル種別
		private string						filePath;//!< ファイルパス
		private short						outputMode;//!< アクセスモード
		private	ProxyInfoFileData			fileData;//!< ファイルデータ
		/// <summary>
		/// Stored as given; an unset field keeps the enum's default value, which is then passed on
		/// unchanged.
		/// </summary>
		private CryptMethod					cryptMethod;//!< 暗号化方式

		///<summary>ファイル種別</summary>
		public string FileType
		{
			set{fileType = value;}
			get{return fileType;}
		}

		///<summary>ファイルパス</summary>
		public string FilePath
		{
			set{filePath = value;}
			get{return filePath;}
		}

		///<summary>アクセスモード</summary>
		public short FileMode
		{
			set{outputMode = value;}
			get{return outputMode;}
		}

		///<summary>ファイルデータ</summary>
		public ProxyInfoFileData FileData
		{
			set{fileData = value;}
			get{return fileData;}
		}

		/// <summary>暗号化方式</summary>
		public CryptMethod CryptMethod
		{
			set{cryptMethod = value;}
			get{return cryptMethod;}
		}
	}
}
