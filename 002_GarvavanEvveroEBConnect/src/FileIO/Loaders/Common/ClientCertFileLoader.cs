/*
 * Reads a client certificate file of exactly six tab-separated fields into parallel arrays of
 * names and version numbers. The bytes are first passed through the inherited
 * ByteArrayToCryptData, using the CryptMethod from the ClientCertFileInfo that the base fileInfo
 * is cast to. Only the first line is read. An empty input is a format error. CryptException
 * becomes FileCryptException, format errors pass through, and anything else becomes
 * FileIOException.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using DataCommon = Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using InfoCommon = Garvavan.Evvero.EBConnect.FileIO.Info.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Common
{
	#region クライアント証明書ファイルローダ
	/// <summary>
	/// クライアント証明書ファイルローダ設定クラスです。
	/// </summary>
	/// <since>1.0.0</since>
	internal class ClientCertFileLoader : BaseFileLoader
	{
		#region 定数定義
		/// <summary>
		/// Three name/version pairs.
		/// </summary>
		private const int RECORD_LENGTH = 6;				// 項目数6想定
		#endregion

		#region BaseFileLoader オーバーライドメソッド
		/// <summary>
		/// クライアント証明書ファイルローダの変換処理です。
		/// </summary>
		/// <param name="byteArray">ダウンロードデータのバイト配列</param>
		/// <returns>クライアント証明書ファイルデータ</returns>
		protected override IFileData ConvertToFileData(byte[] byteArray)
		{
			// Null unless every step succeeds.
			DataCommon.ClientCertFileData retData = null;
			try
			{
				// サブIF情報に分割格納
				InfoCommon.ClientCertFileInfo clientCertFileInfo = (InfoCommon.ClientCertFileInfo)fileInfo;
				// Even-index fields go to names and odd-index fields go to version numbers.
				string[] names = null;	// 項目名格納用配列
				short[] verNos = null;	// バージョン番号格納用配列

				// ダウンロードデータのバイト配列をメモリストリームに格納し読み込む
				if (0 < byteArray.Length)
				{
					// byte型のデータを文字列に変更する
					byte[] cryptedBA = ByteArrayToCryptData(clientCertFileInfo.CryptMethod, byteArray);

					// Reads the output of ByteArrayToCryptData, not the raw download.
					using (MemoryStream stream = new MemoryStream(cryptedBA))
					using (StreamReader reader = new StreamReader(stream, CommonConstants.ENCODING_SHIFT_JIS))
					{
						//クライアント証明書ファイル（bkclcc.txt)には改行コードは存在しない。

						// 読み込む
						string stringLine = reader.ReadLine();
						// タブ文字単位でレコード配列へ分割
						string[] recArray = stringLine.Split('\t');
						// 項目数が不正な場合
						if (recArray.Length != RECORD_LENGTH)
						{
							// A six-field count is required; for example, five fields throws here.
							throw new FileFormatException(fileInfo.FileType);
						}

						// 項目名とバージョン番号に分割格納
						ArrayList arrNames = new ArrayList();
						ArrayList arrVerNos = new ArrayList();
						// With six fields this yields three names and three versions, in pair
						// order.
						for (int i = 0; i < recArray.Length; i++)
						{
							// Odd indexes 1, 3 and 5 hold versions.
							if (i % 2 == 1)
							{
								// 異常データが来た場合は、初期値に置換
								if (!DataUtilities.IsValidDataAttr(recArray[i], DataAttributeTypes.Number))
								{
									// A value that fails the number check becomes 0; for example
									// "A\t3\tB\tx\tC\t12" gives versions 3, 0 and 12.
									recArray[i] = "0";
								}
								// A value that passes the check but is outside the short range
								// makes short.Parse throw, which is wrapped as FileIOException.
								arrVerNos.Add(short.Parse(recArray[i]));
							}
							else
							{
								arrNames.Add(recArray[i]);
							}
						}
						names = (string[])arrNames.ToArray(typeof(string));
						verNos = (short[])arrVerNos.ToArray(typeof(short));
					}
				}
				else
				{
					// レコードデータが存在しない場合
					throw new FileFormatException(fileInfo.FileType);
				}
				// Both arrays hold three elements here, because the empty-input path has already
				// thrown.
				retData = new DataCommon.ClientCertFileData(names, verNos);
			}
			catch (CryptException e)
			{
				// Failures in the decryption step are reported as FileCryptException.
				throw new FileCryptException(fileInfo.FileType, e);
			}
			catch (FileFormatException e)
			{
				throw e;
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
