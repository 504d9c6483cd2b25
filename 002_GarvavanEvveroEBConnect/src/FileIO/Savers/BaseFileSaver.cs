/*
 * Provides the write path shared by file savers. Save asks the subclass's FileDataToByteArray for
 * the complete output, then writes it with FileMode.Create, or FileMode.Append when FileMode is 1.
 * Every CreateRecordString overload leads to CreateItemRecordString. That method copies the items,
 * cuts them to byte lengths in FormatItemList, blanks flagged columns in EditItemList and joins
 * the result in JoinRecordString.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.FileIO.Info;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers
{
	/// <summary>
	/// ファイルセーバの抽象クラスです。
	/// </summary>
	internal abstract class BaseFileSaver
	{
		/// <summary>
		/// Regex.IsMatch succeeds when this pattern finds a single digit anywhere in a length
		/// entry; int.Parse then reads the whole entry.
		/// </summary>
		private const string NUMBER = "[0-9]";					// 正規表現（数値のみ）

		/// <summary>
		/// 処理を実行します。
		/// </summary>
		/// <param name="fileInfo">ファイル情報データクラス</param>
		public virtual void Save(IFileInfo fileInfo)
		{
			try
			{
				// ファイルの編集モード（1：追記）
				FileMode fileMode = FileMode.Create;
				if (fileInfo.FileMode == 1)
				{
					fileMode = FileMode.Append;
				}

				#region ファイル出力
				// The data is built before the file is opened, so a conversion failure leaves an
				// existing file untouched even in Create mode, which truncates on open.
				byte[] outputData = FileDataToByteArray(fileInfo);
				try
				{
					// Attributes such as read-only are reset only for existing files under
					// FileEnvironments.DirData, so that the open below can write to them.
					if (File.Exists(fileInfo.FilePath) && fileInfo.FilePath.StartsWith(FileEnvironments.DirData))
					{
						File.SetAttributes(fileInfo.FilePath, FileAttributes.Normal);
					}

					using (FileStream fs = new FileStream(fileInfo.FilePath, fileMode))
					{
						fs.Write(outputData, 0, outputData.Length);
					}
				}
				catch (System.Exception ex)
				{
					// Every failure from the attribute reset, the open or the write becomes
					// FileWriteException.
					throw new FileWriteException(fileInfo.FileType, ex);
				}
				#endregion
			}
			catch (FileWriteException ex)
			{
				// This catch and the next three rethrow exceptions already in the expected
				// families unchanged, so only unexpected ones are wrapped by the last catch.
				throw ex;
			}
			catch (FileCryptException ex)
			{
				throw ex;
			}
			catch (FileFormatException ex)
			{
				throw ex;
			}
			catch (FileIOException ex)
			{
				throw ex;
			}
			catch (System.Exception ex)
			{
				throw new FileIOException(fileInfo.FileType, ex);
			}
		}

		/// <summary>
		/// ファイルデータクラスをバイト配列に変換する処理
		/// </summary>
		/// <param name="fileInfo">ファイル情報データクラス</param>
		/// <returns>変換後のデータを格納しているバイト配列</returns>
		protected abstract byte[] FileDataToByteArray(IFileInfo fileInfo);

		/// <summary>
		/// レコードを組み立てる処理
		/// </summary>
		/// <param name="itemDelimiter">区切り文字</param>
		/// <param name="itemQuotation">囲い文字</param>
		/// <param name="recordSeparator">レコード行区切り文字</param>
		/// <param name="itemList">出力対象項目</param>
		/// <returns></returns>
		protected string CreateRecordString(string itemDelimiter, string itemQuotation, string recordSeparator, params string[] itemList)
		{
			// The four overloads differ only in which of the length list and edit pattern they
			// pass as null.
			string recordString = CreateItemRecordString(itemDelimiter, itemQuotation, recordSeparator, null, null, itemList);
			return recordString;
		}

		/// <summary>
		/// レコードを組み立てる処理
		/// </summary>
		/// <param name="itemDelimiter">区切り文字</param>
		/// <param name="itemQuotation">囲い文字</param>
		/// <param name="recordSeparator">レコード行区切り文字</param>
		/// <param name="itemLengthList">項目長一覧</param>
		/// <param name="itemList">出力対象項目</param>
		/// <returns></returns>
		protected string CreateRecordString(string itemDelimiter, string itemQuotation, string recordSeparator, string[] itemLengthList, params string[] itemList)
		{
			string recordString = CreateItemRecordString(itemDelimiter, itemQuotation, recordSeparator, itemLengthList, null, itemList);
			return recordString;
		}

		/// <summary>
		/// レコードを組み立てる処理
		/// </summary>
		/// <param name="itemDelimiter">区切り文字</param>
		/// <param name="itemQuotation">囲い文字</param>
		/// <param name="recordSeparator">レコード行区切り文字</param>
		/// <param name="itemEditPattern">項目編集フラグ配列</param>
		/// <param name="itemList">出力対象項目</param>
		/// <returns></returns>
		protected string CreateRecordString(string itemDelimiter, string itemQuotation, string recordSeparator, ItemEditFlags[] itemEditPattern, params string[] itemList)
		{
			string recordString = CreateItemRecordString(itemDelimiter, itemQuotation, recordSeparator, null, itemEditPattern, itemList);
			return recordString;
		}

		/// <summary>
		/// レコードを組み立てる処理
		/// </summary>
		/// <param name="itemDelimiter">区切り文字</param>
		/// <param name="itemQuotation">囲い文字</param>
		/// <param name="recordSeparator">レコード行区切り文字</param>
		/// <param name="itemLengthList">項目長一覧</param>
		/// <param name="itemEditPattern">項目編集フラグ配列</param>
		/// <param name="itemList">出力対象項目</param>
		/// <returns></returns>
		protected string CreateRecordString(string itemDelimiter, string itemQuotation, string recordSeparator, string[] itemLengthList, ItemEditFlags[] itemEditPattern, params string[] itemList)
		{
			string recordString = CreateItemRecordString(itemDelimiter, itemQuotation, recordSeparator, itemLengthList, itemEditPattern, itemList);
			return recordString;
		}

		/// <summary>
		/// 引数で指定された編集パターンに基づいて編集を行い、指定された文字を結合して返します。
		/// </summary>
		/// <param name="itemDelimiter">区切り文字</param>
		/// <param name="itemQuotation">囲い文字</param>
		/// <param name="recordSeparator">レコード行区切り文字</param>
		/// <param name="itemLengthList">項目長一覧</param>
		/// <param name="itemEditPattern">項目編集フラグ配列</param>
		/// <param name="itemList">出力対象項目</param>
		/// <returns>索引付けされた要素を置き換えた複合書式設定済みの文字列。</returns>
		private string CreateItemRecordString(string itemDelimiter, string itemQuotation, string recordSeparator, string[] itemLengthList, ItemEditFlags[] itemEditPattern, params string[] itemList)
		{
			string recordString = string.Empty;
			// A null item list yields an empty string, without even the record separator.
			if (itemList != null)
			{
				// It works on a copy because callers pass arrays they keep, such as a header row
				// from the file data, and truncation or blanking would otherwise change them.
				string[] copyItem = new string[itemList.Length];
				itemList.CopyTo(copyItem, 0);

				#region 編集処理
				FormatItemList(copyItem, itemLengthList);
				EditItemList(copyItem, itemEditPattern);
				#endregion

				recordString = JoinRecordString(itemDelimiter, itemQuotation, recordSeparator, copyItem);
			}
			return recordString;
		}

		/// <summary>
		/// 出力対象データを編集する処理
		/// </summary>
		/// <param name="itemList">出力対象項目一覧</param>
		/// <param name="itemLengthList">項目編集一覧</param>
		private void FormatItemList(string[] itemList, string[] itemLengthList)
		{
			// Lengths apply only when there is one entry per item; otherwise every item keeps its
			// full length.
			if ((itemList != null) && (itemLengthList != null) && (itemList.Length == itemLengthList.Length))
			{
				for (int i = 0; i < itemList.Length; i++)
				{
					// An entry that is null or contains no digit leaves cutLen at -1, which means
					// no cut.
					int cutLen = -1;			// -1：無視、0～：切る長さ
					if ((itemLengthList[i] != null) && Regex.IsMatch(itemLengthList[i], NUMBER))
					{
						cutLen = int.Parse(itemLengthList[i]);
					}

					string item = itemList[i];
					if (item != null)
					{
						byte[] srcByte = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(item);
						// コードの長さが編集の長さと合致しない場合、編集処理を行います。
						if ((0 <= cutLen) && (cutLen < srcByte.Length))
						{
							// カット
							byte[] disByte = new byte[cutLen];
							// Items are measured in Shift-JIS bytes, not characters. An item of
							// three double-byte characters is 6 bytes, so a length of 3 keeps 3
							// bytes here.
							Array.Copy(srcByte, disByte, disByte.Length);
							Decoder decoder = CommonConstants.ENCODING_SHIFT_JIS.GetDecoder();
							char[] disChars = new char[disByte.Length];
							// Without a flush the decoder holds back a lead byte whose partner was
							// cut off. In that example charLen is 1 and no half character is
							// output.
							int charLen = decoder.GetChars(disByte, 0, disByte.Length, disChars, 0);
							item = new string(disChars, 0, charLen);
						}
					}
					itemList[i] = item;
				}
			}
		}

		/// <summary>
		/// 出力対象データを編集する処理
		/// </summary>
		/// <param name="itemList">出力対象項目一覧</param>
		/// <param name="itemEditPattern">項目編集フラグ一覧</param>
		private void EditItemList(string[] itemList, ItemEditFlags[] itemEditPattern)
		{
			// As with lengths, the pattern is ignored unless it has exactly one flag per item.
			if ((itemEditPattern != null) && (itemList != null) && (itemEditPattern.Length == itemList.Length))
			{
				for (int i = 0; i < itemEditPattern.Length; i++)
				{
					if (itemEditPattern[i] == ItemEditFlags.StringEmpty)
					{
						itemList[i] = string.Empty;
					}
				}
			}
		}

		/// <summary>
		/// レコードの各項目を指定された文字で結合する処理
		/// </summary>
		/// <param name="itemDelimiter">区切り文字</param>
		/// <param name="itemQuotation">囲い文字</param>
		/// <param name="recordSeparator">レコード行区切り文字</param>
		/// <param name="itemList">出力対象項目</param>
		/// <returns>結合後の文字列</returns>
		private string JoinRecordString(string itemDelimiter, string itemQuotation, string recordSeparator, params string[] itemList)
		{
			StringBuilder recordString = new StringBuilder();
			if (itemList != null && 0 < itemList.Length)
			{
				// With delimiter , and a double quote as quotation, items a and b join as "a","b"
				// before the record separator.
				string join = itemQuotation + itemDelimiter + itemQuotation;
				recordString.Append(string.Join(join, itemList));
				recordString.Insert(0, itemQuotation);
				recordString.Append(itemQuotation);
			}
			// The separator is appended even for an empty item list, giving a row that holds only
			// the separator.
			recordString.Append(recordSeparator);
			return recordString.ToString();
		}

		/// <summary>
		/// 指定した暗号化方式に基づいてバイト配列を暗号化する処理
		/// </summary>
		/// <param name="cryptMethod">暗号化種別</param>
		/// <param name="byteArray">バイト配列</param>
		/// <returns>暗号化後のバイト配列</returns>
		protected byte[] ByteArrayToCryptData(CryptMethod cryptMethod, byte[] byteArray)
		{
			byte[] cryptByte = null;
			try
			{
				// Only CryptException is caught here, and it is rethrown unchanged, so this method
				// adds no handling of its own.
				cryptByte = DataUtilities.ByteArrayToCryptData(cryptMethod, byteArray);
			}
			catch (CryptException ex)
			{
				throw ex;
			}
			return cryptByte;
		}
	}
}
