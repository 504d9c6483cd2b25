/*
 * Parses an INI-style environment file: the bytes are decoded with
 * CommonConstants.ENCODING_SHIFT_JIS, with no decryption step. Bracketed section lines are
 * uppercased and trimmed, then the lines of the last [MODE] section are scanned for name=value
 * pairs. Only lines whose parsed pairs include one of thirteen known keys are kept, and the result
 * is wrapped in EnvironmentFileData. An empty file, or one with no [MODE] section, produces
 * EnvironmentFileData built with a null collection. Any exception is wrapped in FileIOException.
 */
using System;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Garvavan.Evvero.EBConnect;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Common
{
	/// <summary>
	/// EnvironmentFileLoader の概要の説明です。
	/// </summary>
	internal class EnvironmentFileLoader : BaseFileLoader
	{
		/// <summary>条件判定用パターン モードブロック</summary>
		private const string		BLOCK_MODE							 = "[MODE]";//!< 条件判定用パターン モードブロック
		/// <summary>条件判定用パターン ブロック情報</summary>
		private const string		PATTERN_BLOCK_INFO					 =@"^[ \t]*[[].*[]][ \t]*$";//!< 条件判定用パターン ブロック情報

		private string EDIT_STRING_EQUAL = "=";

		/// <summary>
		/// ファイルデータ変換
		/// </summary>
		/// <returns>ファイルデータ</returns>
		protected override IFileData ConvertToFileData(byte[] byteArray)
		{
			EnvironmentFileData fileData = null;

			try
			{
				NameValueCollection environment = null;

				List<string> fileLineRead = new List<string>();
				List<int> blockRow = new List<int>();

				// Tracks the index of the most recent section header, so after the loop it holds
				// the start of the file's final section.
				int modeBlockRow = 0;

				//ファイルストリーム解析
				if(0 < byteArray.Length)
				{
					using (MemoryStream ms = new MemoryStream(byteArray))
					using (StreamReader sr = new StreamReader(ms,CommonConstants.ENCODING_SHIFT_JIS))
					{
						while(sr.Peek() >= 0)
						{
							// Section headers such as " [mode] " are uppercased and trimmed, so
							// the [MODE] lookup ignores case and surrounding spaces or tabs.
							string lineString = sr.ReadLine();

							// Section headers such as " [mode]" are uppercased and trimmed, so the
							// lookup for "[MODE]" ignores case and surrounding spaces or tabs.
							if(Regex.IsMatch(lineString, PATTERN_BLOCK_INFO))
							{
								// ブロック情報の行は大文字化
								lineString = lineString.ToUpper().Trim();
								// ブロック情報の行番号登録
								modeBlockRow = fileLineRead.Count;
								// blockRow lists header line indexes in file order; it is used
								// below to find the header that follows [MODE].
								blockRow.Add(fileLineRead.Count);
							}

							fileLineRead.Add(lineString);
						}
					}

					//[MODE]ブロックの開始行位置を参照する。
					int	modeBlockStart = fileLineRead.LastIndexOf(BLOCK_MODE);

					if(0 <= modeBlockStart)
					{
						environment = new NameValueCollection();

						int	modeBlockEnd = modeBlockRow;
						//ブロックを対象としたデータ取込処理
						if(modeBlockRow == modeBlockStart)
						{
							//[MODE]が最終行のブロックの場合、保持した行の行数までをモードブロックの終了行として代入する。
							modeBlockEnd = fileLineRead.Count;
						}
						else
						{
							//[MODE]が末尾行以外のブロックの場合、次のブロック開始行をモードブロックの終了行とする。
							int modeBlockSearch = blockRow.IndexOf(modeBlockStart);
							// A next entry always exists here, because this branch runs only when
							// [MODE] is not the last header recorded.
							modeBlockEnd = blockRow[++modeBlockSearch];
						}

						// Only these keys are accepted; a line whose name is none of them is
						// dropped.
						string[] format = {
							"TEST",
							"EB_URL",
							"CA_URL_NEW",
							"CA_URL_UPD",
							"CA_URL_TRN",
							"EB_IP",
							"CA_IP_NEW",
							"CA_IP_UPD",
							"CA_IP_TRN",
							"CA_RETRY",
							"ZENGIN_INTERVAL_DEFAULT",
							"ZENGIN_INTERVAL_MAX",
							"ZENGIN_INTERVAL_RATE"
						};

						//参照開始行が確定している場合、次の[]ブロックの行数を参照する。
						//確定した範囲内に存在する有効パラメータを環境情報に取り込む
						for(int i = (modeBlockStart + 1); i < modeBlockEnd; i ++)
						{
							// Each line is split on "=" by DataUtilities. The whole returned
							// collection is added once if any of the known keys appears in it.
							NameValueCollection nvc = DataUtilities.GetNameAndValue(fileLineRead[i], EDIT_STRING_EQUAL, null);

							foreach(string key in format)
							{
								if(nvc[key] != null)
								{
									// NameValueCollection.Add merges all pairs from nvc, so a key
									// that appears on several lines keeps every value under that
									// name.
									environment.Add(nvc);
									 break;
								}
							}
						}
					}
				}

				// environment is still null when the file is empty or has no [MODE] section.
				fileData = new EnvironmentFileData(environment);
			}
			catch(Exception oe)
			{
				throw new FileIOException(fileInfo.FileType, oe);
			}

			return fileData;
		}
	}
}
