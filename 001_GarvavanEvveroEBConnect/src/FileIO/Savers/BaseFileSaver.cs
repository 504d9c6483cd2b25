/*
 * Base for writers that turn a file info object into bytes and write them to disk. Save asks the
 * subclass for the bytes through FileDataToByteArray, then opens the path in create or append mode
 * and writes them in one call. The CreateRecordString overloads all lead into
 * CreateItemRecordString. There the items are copied, cut to byte lengths in Shift_JIS, optionally
 * blanked, and then joined with delimiter, quotation and a record separator.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;
using Info = Garvavan.Evvero.EBConnect.FileIO.Info;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers
{
	/// <summary>
    /// ファイルセーブ基底クラスです。
	/// </summary>
	/// <remarks>
	/// 本クラスを親クラスとして、ファイル種別に応じた派生クラスを作成してください。
	/// </remarks>
    internal abstract class BaseFileSaver
	{
		/// <summary>
		/// 数字形式を定数<br />
		/// ※記号記述時の「\」はエスケープ文字を表しています
		/// </summary>
		private const string NUMBER = "[0-9]";



		/// <summary>
		/// ファイルデータをバイト配列に変換する処理を実装するメソッドです。<br />
		/// 派生クラスで処理を実装してください。
		/// </summary>
		/// <param name="fileInfo"></param>
		/// <returns></returns>
		protected abstract byte[] FileDataToByteArray(Info.IFileInfo fileInfo);



		/// <summary>
        /// ファイルを保存します。
		/// </summary>
        /// <param name="fileInfo">ファイル情報</param>
		public virtual void Save(Info.IFileInfo fileInfo)
		{
            try
            {
                // A FileMode value of 1 selects appending. Any other value recreates the file and
                // replaces its existing content.
                FileMode fileMode = FileMode.Create;
				if (fileInfo.FileMode == 1)
				{
					fileMode = FileMode.Append;
				}
                
                // The bytes are built before the file is touched, so a conversion failure leaves
                // an existing file as it was.
                byte[] data = FileDataToByteArray(fileInfo);
                try
                {
                    // Attributes are reset to Normal, which clears read-only among others. This is
                    // done only for files that exist and whose path string begins with
                    // FileEnvironments.DirData.
                    if (File.Exists(fileInfo.FilePath) && fileInfo.FilePath.StartsWith(FileEnvironments.DirData))
                    {
                        File.SetAttributes(fileInfo.FilePath, FileAttributes.Normal);
                    }
                    using (FileStream fs = new FileStream(fileInfo.FilePath, fileMode))
                    {
                        fs.Write(data, 0, data.Length);
                    }
                }
                catch (Exception e)
                {
                    // Only failures of the attribute reset, the open or the write itself become
                    // FileWriteException.
                    throw new FileWriteException(fileInfo.FileType, e);
                }
            }
            catch (FileWriteException e)
            {
                // These clauses pass exceptions that are already classified out unchanged. Only
                // unexpected ones reach the final clause and become FileIOException.
                throw e;
            }
            catch (FileCryptException e)
            {
                throw e;
            }
            catch (FileFormatException e)
            {
                throw e;
            }
            catch (FileIOException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new FileIOException(fileInfo.FileType, e);
            }
		}



		/// <summary>
		/// 区切り文字で区切られたレコード情報を作成する。
		/// 
		/// 区切られた情報ごとのダブルクォーテーション有無を指定する項目なし
		/// </summary>
		/// <param name="itemDelimiter">区切り文字</param>
		/// <param name="itemQuotation">文字列ダブルクォーテーション定数</param>
		/// <param name="recordSeparator">レコードセパレータ</param>
		/// <param name="itemList">組編集した各対象文字列</param>
		/// <returns>レコード情報</returns>
		protected string CreateRecordString(string itemDelimiter, string itemQuotation, string recordSeparator, params string[] itemList)
		{
			// Passing null for both lists means no item is cut and no item is blanked.
			string rtnStr = CreateItemRecordString(itemDelimiter, itemQuotation, recordSeparator, null, null, itemList);

			return rtnStr;
		}

		/// <summary>
		/// 区切り文字で区切られたレコード情報を作成する。
		/// 
		/// 区切られた情報ごとのダブルクォーテーション有無を指定する項目なし
		/// </summary>
		/// <param name="itemDelimiter">区切り文字</param>
		/// <param name="itemQuotation">文字列ダブルクォーテーション定数</param>
		/// <param name="recordSeparator">レコードセパレータ</param>
		/// <param name="itemLengthList">組丸め処理する項目長 ※項目と項目長数は一致させること</param>
		/// <param name="itemList">組編集した各対象文字列</param>
		/// <returns>レコード情報</returns>
		protected string CreateRecordString(string itemDelimiter, string itemQuotation, string recordSeparator, string[] itemLengthList, params string[] itemList)
		{
			string rtnStr = CreateItemRecordString(itemDelimiter, itemQuotation, recordSeparator, itemLengthList, null, itemList);

			return rtnStr;
		}

		/// <summary>
		/// 区切り文字で区切られたレコード情報を作成する。
		/// 
		/// 区切られた情報の
		/// ・ダブルクォーテーション有無
		/// ・空文字置換処理
		/// を指定する。
		/// </summary>
		/// <param name="itemDelimiter">区切り文字</param>
		/// <param name="itemQuotation">文字列ダブルクォーテーション定数</param>
		/// <param name="recordSeparator">レコードセパレータ</param>
		/// <param name="itemEditPattern">組編集パターン　※項目と項目数は一致させること</param>
		/// <param name="itemList">組編集した各対象文字列</param>
		/// <returns>レコード情報</returns>
		protected string CreateRecordString(string itemDelimiter, string itemQuotation, string recordSeparator, ItemEditFlags[] itemEditPattern, params string[] itemList)
		{
			string rtnStr = CreateItemRecordString(itemDelimiter, itemQuotation, recordSeparator, null, itemEditPattern, itemList);

			return rtnStr;
		}

		/// <summary>
		/// 区切り文字で区切られたレコード情報を作成する。
		/// 
		/// ・区切られた情報ごとのダブルクォーテーション有無を指定する項目あり
		/// ・丸め処理を行う
		/// </summary>
		/// <param name="itemDelimiter">区切り文字</param>
		/// <param name="itemQuotation">文字列ダブルクォーテーション定数</param>
		/// <param name="recordSeparator">レコードセパレータ</param>
		/// <param name="itemLengthList">組丸め処理する項目長 ※項目と項目長数は一致させること</param>
		/// <param name="itemEditPattern">組編集パターン ※項目と項目数は一致させること</param>
		/// <param name="itemList">データ内容</param>
		/// <returns>レコード情報</returns>
		protected string CreateRecordString(string itemDelimiter, string itemQuotation, string recordSeparator, string[] itemLengthList, ItemEditFlags[] itemEditPattern, params string[] itemList)
		{
			string rtnStr = CreateItemRecordString(itemDelimiter, itemQuotation, recordSeparator, itemLengthList, itemEditPattern, itemList);

			return rtnStr;
		}

		/// <summary>
		/// 区切り文字で区切られたレコード情報を作成する。
		/// 
		/// ・区切られた情報ごとのダブルクォーテーション有無を指定する項目あり
		/// ・丸め処理を行う
		/// </summary>
		/// <param name="itemDelimiter">区切り文字</param>
		/// <param name="itemQuotation">文字列ダブルクォーテーション定数</param>
		/// <param name="itemLengthList">組丸め処理する項目長 ※項目と項目長数は一致させること</param>
		/// <param name="recordSeparator">レコードセパレータ</param>
		/// <param name="itemEditPattern">組編集パターン ※項目と項目数は一致させること</param>
		/// <param name="itemList">データ内容</param>
		/// <returns>レコード情報</returns>
		private string CreateItemRecordString(string itemDelimiter, string itemQuotation, string recordSeparator, string[] itemLengthList, ItemEditFlags[] itemEditPattern, params string[] itemList)
		{
			string rtnStr = string.Empty;
			// A null item array returns an empty string with no record separator.
			// JoinRecordString, by contrast, still appends the separator for an empty array.
			if (itemList != null)
			{
				string[] editedList = new string[itemList.Length];
				// Working on a copy keeps the caller's array unchanged while items are cut or
				// blanked.
				itemList.CopyTo(editedList, 0);

				// Cutting runs before blanking, so a blanked item ends up empty whatever its
				// length entry says.
				this.FormatItemList(editedList, itemLengthList);
				this.EditItemList(editedList, itemEditPattern);
				rtnStr = JoinRecordString(itemDelimiter, itemQuotation, recordSeparator, editedList);
			}
			return rtnStr;
		}

		/// <summary>
		/// 文字列項目の丸め処理を行う
		/// </summary>
		/// <param name="itemList">項目列</param>
		/// <param name="itemLengthList">項目長項目列</param>
		private void FormatItemList(string[] itemList, string[] itemLengthList)
		{
			if (itemList != null && itemLengthList != null)
			{
				//項目長指定のある項目の桁落とし（0は残さない）
				if (itemList.Length == itemLengthList.Length)
				{
					for (int i = 0; i < itemList.Length; i++)
					{
						int length = -1;
						// IsMatch succeeds when the entry contains any digit, so "20" gives a
						// limit of 20. A null entry, or one with no digit, keeps -1 and leaves the
						// item whole.
						if (itemLengthList[i] != null && Regex.IsMatch(itemLengthList[i], NUMBER))
						{
							//バイト数数値以外で項目長にnullが指定された場合、もしくは項目長が数値ではない場合は、切りすて無し（何もしない）とみなす
							length = int.Parse(itemLengthList[i]);
						}

						string item = itemList[i];
						if (item != null)
						{
							byte[] bytes = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(item);
							// A limit of 0 empties the item. For example, three full-width
							// characters take 6 bytes in Shift_JIS, and a limit of 5 keeps five
							// bytes, which decode to two characters.
							if (0 <= length && length < bytes.Length)
							{
								byte[] newBytes = new byte[length];
								Array.Copy(bytes, 0, newBytes, 0, newBytes.Length);

								// A cut in the middle of a two byte character leaves a half byte,
								// which the decoder holds back, so the half character is dropped.
								Decoder decoder = CommonConstants.ENCODING_SHIFT_JIS.GetDecoder();
								char[] newChars = new char[newBytes.Length];
								item = new string(newChars, 0, decoder.GetChars(newBytes, 0, newBytes.Length, newChars, 0));
							}
						}
						// Null items stay null at this point, and string.Join later writes them as
						// empty text.
						itemList[i] = item;
					}
				}
			}
		}

		/// <summary>
		/// 文字列項目の編集処理を行う
		/// </summary>
		/// <param name="itemList">項目列</param>
		/// <param name="itemEditPattern">編集パターン</param>
		private void EditItemList(string[] itemList, ItemEditFlags[] itemEditPattern)
		{
			if (itemEditPattern != null && itemList != null)
			{
				// As with the length list, a pattern array of a different size from the items is
				// ignored entirely.
				if (itemEditPattern.Length == itemList.Length)
				{
					for (int i = 0; i < itemEditPattern.Length; i++)
					{
						// Only StringEmpty has an effect here. Any other flag value leaves the
						// item as it is.
						if (itemEditPattern[i] == ItemEditFlags.StringEmpty)
						{
							//空文字置換
							itemList[i] = string.Empty;
						}
					}
				}
			}
		}

		/// <summary>
		/// 情報文字列からレコード情報を作成する。
		/// 
		/// ・区切られた情報ごとのダブルクォーテーション有無を指定する項目あり
		/// </summary>
		/// <param name="itemDelimiter">区切り文字</param>
		/// <param name="itemQuotation">文字列ダブルクォーテーション定数</param>
		/// <param name="recordSeparator">レコードセパレータ</param>
		/// <param name="itemList">データ内容</param>
		/// <returns>ファイル内容</returns>
		private string JoinRecordString(string itemDelimiter, string itemQuotation, string recordSeparator, params string[] itemList)
		{
			StringBuilder sb = new StringBuilder();

			if (itemList != null && 0 < itemList.Length)
			{
				// For example, items a and b with delimiter "," and quotation "\"" give "a","b"
				// followed by the separator. With an empty quotation the same items give a,b.
				string replaceDelimiter = itemQuotation + itemDelimiter + itemQuotation;

				sb.Append(string.Join(replaceDelimiter, itemList));
				// Adding quotation at both ends completes the quoting of the first and last items,
				// which the joined delimiter does not cover.
				sb.Insert(0, itemQuotation);
				sb.Append(itemQuotation);
			}
			// The separator is appended even when there are no items, which yields an empty line.
			sb.Append(recordSeparator);

			return sb.ToString();
		}

		/// <summary>
		/// バイト配列を暗号化する
		/// </summary>
		/// <param name="cryptMethod">暗号方式</param>
		/// <param name="byteArray">変換するバイト配列</param>
		/// <returns>バイナリデータ</returns>
		protected byte[] ByteArrayToCryptData(CryptMethod cryptMethod, byte[] byteArray)
		{
			byte[] encrypt = null;

			try
			{
				// The catch only rethrows, so CryptException reaches the subclass, and the
				// subclass wraps it as FileCryptException.
				encrypt = DataUtilities.ByteArrayToCryptData(cryptMethod, byteArray);
			}
			catch(CryptException e)
			{
				throw e;
			}

			return encrypt;
		}
    }
}
