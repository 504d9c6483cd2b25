/*
 * Parses a client-certificate file. The bytes first pass through ByteArrayToCryptData with the
 * info's CryptMethod and are decoded with CommonConstants.ENCODING_SHIFT_JIS. Only the first line
 * is read, and it must split on tab into exactly six items. Those items alternate string values
 * and numeric attributes and become ClientCertFileData(record, attribute). An empty file or a
 * wrong item count raises FileFormatException; CryptException becomes FileCryptException, and
 * other failures are wrapped in FileIOException.
 */
using System;
using System.Collections;
using System.IO;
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
	/// ClientCertFileLoader の概要の説明です。
	/// </summary>
	internal class ClientCertFileLoader : BaseFileLoader
	{
		/// <summary>ファイルレコードの項目数</summary>
		private const int			RECORD_LENGTH						 = 6;//!< ファイルレコードの項目数

		/// <summary>
		/// ファイルデータ変換
		/// </summary>
		/// <returns>ファイルデータ</returns>
		protected override IFileData ConvertToFileData(byte[] byteArray)
		{
			ClientCertFileData fileData = null;

			try
			{
				// The cast assumes the factory paired this loader with a ClientCertFileInfo; any
				// other IFileInfo throws InvalidCastException, which is wrapped below as
				// FileIOException.
				ClientCertFileInfo clientCertFileInfo = (ClientCertFileInfo)fileInfo;
				string[] record = null;
				short[] attribute = null;

				//ファイルデータをCSV形式に変換
				if(0 < byteArray.Length)
				{
					/*/////////////////////////////////
					 * ファイルを暗号化して保存しているので
					 * 保存したファイルを暗号化して、読み込む処理を追加
					 *//////////////////////////////////
					byte[] cryptData = ByteArrayToCryptData(clientCertFileInfo.CryptMethod,byteArray);
					// Later lines are ignored. If the decoded data has no line, ReadLine returns
					// null and the Split call throws, which ends up as FileIOException, not
					// FileFormatException.
					using (MemoryStream ms = new MemoryStream(cryptData))
					using (StreamReader sr = new StreamReader(ms,CommonConstants.ENCODING_SHIFT_JIS))
					{

						//レコード取得
						string recordString = sr.ReadLine();

						//分割
						string[] items = recordString.Split(FileIOConstants.F_EDIT_CHAR_TAB);

						//項目数チェック
						if(RECORD_LENGTH != items.Length)
						{
							//項目数異常
							throw new FileFormatException(fileInfo.FileType);
						}

						//タブで分割して項目数チェック
						ArrayList strRecord = new ArrayList();
						ArrayList shortAttribute = new ArrayList();
						for(int i = 0;i < items.Length;i ++)
						{
							// Even indexes go to record and odd ones to attribute. For example, a,
							// 3, b, x, c, 5 gives record {a, b, c} and attribute {3, 0, 5}: x
							// fails the Number check and is replaced with 0.
							if(1 == i % 2)
							{
								if(false == DataUtilities.IsValidDataAttr(items[i], DataAttributeTypes.Number))
								{
									items[i] = "0";
								}

								//偶数データ
								shortAttribute.Add(short.Parse(items[i]));
							}
							else
							{
								//奇数データ
								strRecord.Add(items[i]);
							}
						}
						//共通クラスデータ作成
						record = (string[])strRecord.ToArray(typeof(string));
						attribute = (short[])shortAttribute.ToArray(typeof(short));
					}
				}
				else
				{
					//項目数異常
					throw new FileFormatException(fileInfo.FileType);
				}

				//ファイルデータ作成
				fileData = new ClientCertFileData(record,attribute);
			}
			catch(CryptException e)
			{
				// Decryption failures from ByteArrayToCryptData are reported as FileCryptException
				// with this file's type.
				throw new FileCryptException(fileInfo.FileType,e);
			}
			catch(FileFormatException fe)
			{
				throw fe;
			}
			catch(Exception oe)
			{
				throw new FileIOException(fileInfo.FileType, oe);
			}

			return fileData;
		}
	}
}
