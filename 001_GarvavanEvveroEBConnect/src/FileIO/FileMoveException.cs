using System;
using Garvavan.Evvero.EBConnect;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO
{
	/// <summary>
	/// FileMoveException の概要の説明です。
	/// </summary>
	internal class FileMoveException : FileIOException
	{
		/// <summary>エラーコード値</summary>
		public  const string			EXCEPTION_CD						 = "FileMove";//!< エラーコード値

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FileMoveException()
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="innerException">内部例外クラス</param>
		public FileMoveException(Exception innerException) : base(innerException)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="fileType">ファイル種別</param>
		public FileMoveException(string fileType)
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
		public FileMoveException(string fileType, Exception innerException) : base(innerException)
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
			// Returns the class constant, so every move failure reports the same code "FileMove"
			// whatever file type it carries.
			get {return EXCEPTION_CD;}
		}
	}
}
