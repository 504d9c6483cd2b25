using System;
using Garvavan.Evvero.EBConnect;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO
{
	/// <summary>
	/// FileCryptException の概要の説明です。
	/// </summary>
	internal class FileCryptException : FileIOException
	{
		/// <summary>エラーコード値</summary>
		public  const string			EXCEPTION_CD						 = "FileCrypt";//!< エラーコード値

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FileCryptException()
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="innerException">内部例外クラス</param>
		public FileCryptException(Exception innerException) : base(innerException)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="fileType">ファイル種別</param>
		public FileCryptException(string fileType)
		{
			// Only the file type is set here; no inner exception is attached, so callers see the
			// type but no underlying cause.
			this.fileType			= fileType;
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="fileType">ファイル種別</param>
		/// <param name="innerException">内部例外クラス</param>
		public FileCryptException(string fileType,Exception innerException) : base(innerException)
		{
			// The inner exception goes to the base constructor, while the file type is kept in the
			// field the base class exposes.
			this.fileType			= fileType;
		}

		/// <summary>
		/// エラーコード値を取得します。
		/// </summary>
		public override string ExceptionCd
		{
			// Returns the class constant, so every encryption or decryption failure reports the
			// code "FileCrypt".
			get {return EXCEPTION_CD;}
		}
	}
}
