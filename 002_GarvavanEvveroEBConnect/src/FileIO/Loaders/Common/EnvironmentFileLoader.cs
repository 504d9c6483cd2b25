/*
 * Reads an INI-style settings file and returns the name/value lines from its last [MODE] block
 * whose names are in a fixed list. Every line is kept in order. Heading lines are upper-cased and
 * trimmed, and their positions are recorded. The block runs from the line after the last "[MODE]"
 * heading up to the next heading, or to the end of the file when it is the final block. Empty
 * input or a file with no [MODE] block yields EnvironmentFileData with a null collection.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using DataCommon = Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Common
{
	#region 環境設定ファイルローダ
	/// <summary>
	/// 環境設定ファイルローダ設定クラスです。
	/// </summary>
	/// <since>1.0.0</since>
	internal class EnvironmentFileLoader : BaseFileLoader
	{
		#region 定数定義
		/// <summary>
		/// Compared with headings after they are upper-cased and trimmed, so "[mode]" also matches.
		/// </summary>
		private const string BLOCK_MODE = "[MODE]";				// 動作モード情報
		/// <summary>
		/// A heading is a bracketed line, with optional spaces or tabs around it.
		/// </summary>
		private const string PATTERN_BLOCK_INFO = "^[ \\t]*[[].*[]][ \\t]*$";	// ブロック見出し行パターン
		/// <summary>
		/// Separator passed to GetNameAndValue for splitting a line into name and value.
		/// </summary>
		private string EDIT_STRING_EQUAL = "=";					// 項目名と値の区切り文字

		#endregion

		#region BaseFileLoader オーバーライドメソッド
		/// <summary>
		/// 環境設定ファイルローダ変換処理です。
		/// </summary>
		/// <param name="byteArray">ダウンロードデータのバイト配列</param>
		/// <returns>環境設定ファイルデータ</returns>
		protected override IFileData ConvertToFileData(byte[] byteArray)
		{
			// There is only one catch below, so every error, format ones included, reaches the
			// caller as FileIOException.
			DataCommon.EnvironmentFileData retData = null;
			try
			{
				// メンバ定義
				NameValueCollection environment = null;					// 環境設定情報

				// 環境設定ファイルの内容を文字列配列に格納する
				List<string> fileContents = new List<string>();			// 環境設定ファイル
				// Indexes in fileContents where each heading line sits, in ascending order.
				List<int> blockTopIndexes = new List<int>();			// ブロック先頭行番号
				// Ends up holding the index of the last heading in the file.
				int booleanModeTop = 0;									// 最終ブロック先頭行番号

				if (0 < byteArray.Length)
				{
					// MemoryStreamにbyte配列のデータを格納する
					using (MemoryStream stream = new MemoryStream(byteArray))
					using (StreamReader reader = new StreamReader(stream, CommonConstants.ENCODING_SHIFT_JIS))
					{
						while (0 <= reader.Peek())
						{
							string line = reader.ReadLine();
							// Only heading lines are normalised; other lines are stored exactly as
							// read.
							if (Regex.IsMatch(line, PATTERN_BLOCK_INFO))
							{
								line = line.ToUpper().Trim();
								// Both values are set before the line is added, so they equal that
								// line's own index.
								booleanModeTop = fileContents.Count;
								blockTopIndexes.Add(fileContents.Count);
							}
							fileContents.Add(line);
						}
					}

					// LastIndexOf picks the final [MODE] block when there are several.
					int modeLastIndex = fileContents.LastIndexOf(BLOCK_MODE);		// 動作モード情報先頭行番号

					bool modeExistFlg = (modeLastIndex >= 0);						// 動作モード情報存在フラグ

					if (modeExistFlg)
					{
						environment = new NameValueCollection();

						int lastLine = booleanModeTop;
						// When the MODE heading is the last heading, its block runs to the end of
						// the file.
						if (booleanModeTop == modeLastIndex)
						{
							lastLine = fileContents.Count;
						}
						else
						{
							int index = blockTopIndexes.IndexOf(modeLastIndex);
							lastLine = (int)blockTopIndexes[++index];
						}

						// Only lines whose name is in this list are kept.
						string[] arrModeValue =
						{
							"TEST",							// テストモード区分
							"EB_URL",						// 最新ファイル取得用URL
							"CA_URL_NEW",					// クライアント証明書ファイル取得用URL
							"CA_URL_UPD",					// クライアント証明書更新用URL
							"CA_URL_TRN",					// 発行局証明書トラストパス情報取得用URL
							"EB_IP",						// 最新ファイル取得用プロキシサーバIP
							"CA_IP_NEW",					// クライアント証明書ファイル取得用プロキシサーバIP
							"CA_IP_UPD",					// クライアント証明書更新用プロキシサーバIP
							"CA_IP_TRN",					// 発行局証明書トラストパス情報取得用プロキシサーバIP
							"CA_RETRY",						// クライアント証明書申請リトライ回数
							"ZENGIN_INTERVAL_DEFAULT",		// 全銀追加通信 待機時間（規定値）
							"ZENGIN_INTERVAL_MAX",			// 全銀追加通信 待機時間（上限値）
							"ZENGIN_INTERVAL_RATE"			// 全銀追加通信 待機時間エラー区分
						};
						// Starts after the heading and stops before the end index, so heading
						// lines themselves are never parsed.
						for (int i = modeLastIndex + 1; i < lastLine; i++)
						{
							// 対象の項目名を含む行のみ取り込む。
							NameValueCollection column = DataUtilities.GetNameAndValue(
																fileContents[i], EDIT_STRING_EQUAL, null);

							foreach (String key in arrModeValue)
							{
								// The collection is added once as soon as one listed key is
								// present.
								if (column[key] != null)
								{
									// Adds every entry of the parsed line. Names repeated across
									// lines accumulate as multiple values under one key.
									environment.Add(column);
									break;
								}
							}
						}
					}
				}
				// environment is null when the input is empty or has no [MODE] heading.
				retData = new DataCommon.EnvironmentFileData(environment);
			}
			catch (Exception e)
			{
				throw new FileIOException(fileInfo.FileType, e);
			}
			return retData;
		}
		#endregion
	}
	#endregion
}
