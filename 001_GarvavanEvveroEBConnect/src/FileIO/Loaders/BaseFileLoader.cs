/*
 * Base class for typed file loaders. Load reads the whole file at fileInfo.FilePath into one byte
 * array, then hands it to the subclass's ConvertToFileData, which builds the IFileData. Load
 * stores fileInfo in a protected field before reading, so ConvertToFileData and the helpers can
 * reach it; an instance therefore serves one load at a time. A missing file becomes
 * FileNotExistException and other read failures FileReadException. FileIOException subclasses pass
 * through unchanged, and anything else is wrapped in FileIOException with the file type.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Garvavan.Evvero.EBConnect;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders
{
	/// <summary>
	/// BaseFileLoader の概要の説明です。
	/// </summary>
	internal abstract class BaseFileLoader
	{
		/// <summary>条件判定用パターン 囲み文字</summary>
		private const string		PATTERN_CLOSURES_FORMAT				=@"^[{0}].*[{0}]$";//!< 条件判定用パターン 囲み文字

		//条件判定用パターン カンマ区切り
		private const string		PATTERN_COMMA						=@""",""";//!< 条件判定用パターン カンマ区切り

		//条件判定用パターン タブ
		private const string		PATTERN_TAB							="\"\t\"";//!< 条件判定用パターン タブ

		/// <summary>変換パターンの配列要素 タブ</summary>
		private const int			IDX_TAB								= 0;//!< 変換パターンの配列要素 タブ

		/// <summary>変換パターンの配列要素 カンマ</summary>
		private const int			IDX_DBL_QUOT						= 1;//!< 変換パターンの配列要素 カンマ

		/// <summary>ファイル情報</summary>
		protected IFileInfo fileInfo;//!< ファイル情報

		/// <summary>
		/// ファイルデータ変換
		/// </summary>
		/// <returns>ファイルデータ</returns>
		protected abstract IFileData ConvertToFileData(Byte[] byteArray);

		/// <summary>
		/// ファイル読込
		/// </summary>
		/// <returns>ファイルデータ</returns>
		public virtual IFileData Load(IFileInfo fileInfo)
		{
			IFileData fileData = null;

			try
			{
				// This must be set before ConvertToFileData runs, because subclasses cast and read
				// this field rather than taking a parameter.
				this.fileInfo = fileInfo;

				byte[]	readBuf;
				//EOF
				byte[] eofByte = new byte[]{FileIOConstants.EOF_BYTE};

				// ファイルの読込み
				readBuf = null;

				try
				{
					using (FileStream fs = new FileStream(fileInfo.FilePath, System.IO.FileMode.Open, FileAccess.Read))
					{
						//読込み処理
						long fileLength = fs.Length;
						// The buffer is sized from the stream length, so an empty file yields a
						// zero-length array, which is still passed to ConvertToFileData.
						readBuf = new byte[fileLength];
						fs.Read(readBuf,0,readBuf.Length);
					}
				}
				catch(FileNotFoundException fe)
				{
					throw new FileNotExistException(fileInfo.FileType,fe);
				}
				catch(Exception oe)
				{
					throw new FileReadException(fileInfo.FileType,oe);
				}

				//// 1.3 ファイルデータ変換
				fileData = ConvertToFileData(readBuf);
			}
			catch(FileNotExistException fe)
			{
				throw fe;
			}
			catch(FileReadException re)
			{
				throw re;
			}
			catch(FileCryptException ce)
			{
				throw ce;
			}
			catch(FileFormatException fe)
			{
				throw fe;
			}
			catch(FileIOException ie)
			{
				throw ie;
			}
			catch(Exception oe)
			{
				throw new FileIOException(fileInfo.FileType, oe);
			}

			return fileData;
		}

		/// <summary>
		/// レコード文字列分割
		/// </summary>
		/// <param name="target">対象文字列</param>
		/// <returns>分割したレコードデータ</returns>
		protected String[] SplitRecordString(String target)
		{
			String[] items = null;

			// Quoted separators are turned into tabs before the split on tab. For example, "a","b"
			// becomes "a"<tab>"b", then splits into "a" and "b" with their quotes. Unquoted
			// tab-separated lines split directly. A null target returns null.
			if(target != null)
			{
				//カンマ区切りであるダブルクォートをタブに変更
				target = Regex.Replace(target,PATTERN_COMMA,PATTERN_TAB);

				// 分割
				items = target.Split(FileIOConstants.F_EDIT_DELIMITER[IDX_TAB][0]);

				//括り文字をトリムする
				string pattern = String.Format(BaseFileLoader.PATTERN_CLOSURES_FORMAT,FileIOConstants.F_EDIT_ENCLOSURE[IDX_DBL_QUOT]);
				// Only the first item decides whether quotes are trimmed. If it starts and ends
				// with a double quote, every item loses its leading and trailing quotes; Trim
				// removes all consecutive ones, not just one.
				if(Regex.IsMatch(items[0], pattern))
				{
					for(int i = 0; i < items.Length; i ++)
					{
						items[i] = items[i].Trim(FileIOConstants.F_EDIT_ENCLOSURE[IDX_DBL_QUOT][0]);
					}
				}
			}

			return items;
		}

		/// <summary>
		/// バイト配列の暗号化
		/// </summary>
		/// <param name="cryptMethod">暗号化方式</param>
		/// <param name="byteArray">変換対象のバイト配列</param>
		/// <returns>復号化後のバイト配列</returns>
		protected byte[] ByteArrayToCryptData(CryptMethod cryptMethod, byte[] byteArray)
		{
			byte[] cryptData = null;

			try
			{
				// The work is delegated to DataUtilities. CryptException is rethrown to the
				// subclass, and ClientCertFileLoader maps it to FileCryptException.
				cryptData = DataUtilities.ByteArrayToCryptData(cryptMethod, byteArray);
			}
			catch(CryptException ce)
			{
				throw ce;
			}

			return cryptData;
		}
	}
}
