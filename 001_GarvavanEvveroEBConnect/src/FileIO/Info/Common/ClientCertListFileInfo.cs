/*
 * Property bag for a client-certificate list file: type code, path, output mode, parsed
 * ClientCertListFileData and the delimiter, quoting and header-row switches. Unlike
 * ClientCertFileInfo it has no CryptMethod. All properties are plain get/set with no validation or
 * defaults, so the caller must set whatever the saver or loader for this type reads.
 */
using Garvavan.Evvero.EBConnect;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;

namespace Garvavan.Evvero.EBConnect.FileIO.Info.Common
{
	/// <summary>
	/// ClientCertListFileInfo の概要の説明です。
	/// </summary>
	internal class ClientCertListFileInfo : IFileInfo
	{
		private string					fileType;//!< ファイル種別
		private string					filePath;//!< ファイルパス
		/// <summary>
		/// Exposed through the FileMode property; F_OUTPUT_MODE_APPEND (1) is one code defined in
		/// FileIOConstants.
		/// </summary>
		private short					outputMode;//!< アクセスモード
		private ClientCertListFileData	fileData;//!< ファイルデータ
		/// <summary>
		/// A numeric code, not the separator character; it is stored as given without a range
		/// check.
		/// </summary>
		private short					delimiter;//!< 区切り文字
		private short					doubleQuotRequired;//!< ダブルクォート要否
		/// <summary>
		/// Item-name, attribute and length row switches are shorts stored as given; a default of 0
		/// is kept if never set.
		/// </summary>
		private short					itemNameRequired;//!< 項目名称行要否
		private short					itemAttributeRequired;//!< 属性行要否
		private short					itemLengthRequired;//!< 項目長行要否

		/// <summary>ファイル種別</summary>
		public string				FileType
		{
			set{fileType = value;}
			get{return fileType;}
		}

		/// <summary>ファイルパス</summary>
		public string				FilePath
		{
			set{filePath = value;}
			get{return filePath;}
		}

		/// <summary>アクセスモード</summary>
		public short				FileMode
		{
			set{outputMode = value;}
			get{return outputMode;}
		}

		/// <summary>ファイルデータ</summary>
		public ClientCertListFileData	FileData
		{
			set{fileData = value;}
			get{return fileData;}
		}

		/// <summary>区切り文字</summary>
		public short				Delimiter
		{
			set{delimiter = value;}
			get{return delimiter;}
		}

		/// <summary>ダブルクォート要否</summary>
		public short				DoubleQuotRequired
		{
			set{doubleQuotRequired = value;}
			get{return doubleQuotRequired;}
		}

		/// <summary>項目名称行要否</summary>
		public short				ItemNameRequired
		{
			set{itemNameRequired = value;}
			get{return itemNameRequired;}
		}

		/// <summary>属性行要否</summary>
		public short				ItemAttributeRequired
		{
			set{itemAttributeRequired = value;}
			get{return itemAttributeRequired;}
		}

		/// <summary>項目長行要否</summary>
		public short				ItemLengthRequired
		{
			set{itemLengthRequired = value;}
			get{return itemLengthRequired;}
		}
	}
}
