/*
 * Parses a Shift-JIS, tab-separated list of available banks into AvailableBankInfoRecord entries.
 * Each entry pairs one bank (a BCD line) with its service-hour rows (the SCD lines that follow
 * it). State is held across lines in the current bank record, a list of its time records, the
 * media codes already seen for that bank, and a flag set by any SCD line. A new BCD line flushes
 * the previous bank into the result list and resets that state. The last bank is flushed after the
 * loop. Lines of any other type are ignored.
 */
using System;
using System.IO;
using System.Collections;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using DataCommon = Garvavan.Evvero.EBConnect.FileIO.Data.Common;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Common
{
	#region 取扱可能銀行情報ファイルローダー
	/// <summary>
	/// 取扱可能銀行情報ファイルローダ設定クラスです。
	/// </summary>
	/// <since>1.0.0</since>
	internal class AvailableBankFileLoader : BaseFileLoader
	{
		#region 定数定義
		// 銀行情報
		/// <summary>
		/// 取扱可能銀行情報(BCD)のレコード数：３
		/// </summary>
		private const int BANK_RECORD_LENGTH = 3;			// 銀行情報：総項目数
		/// <summary>
		/// 取扱可能銀行情報(BCD)のレコードインデックス(レコードタイプ)
		/// </summary>
		private const int REC_IDX_RECORD_TYPE = 0;		// 銀行情報：レコード種別インデックス
		/// <summary>
		/// 取扱可能銀行情報(BCD)のレコードインデックス(銀行コード)
		/// </summary>
		private const int REC_IDX_BANK_CD = 1;			// 銀行情報：銀行コードインデックス
		/// <summary>
		/// 取扱可能銀行情報(BCD)のレコードインデックス(銀行名)
		/// </summary>
		private const int REC_IDX_BANK_NAME = 2;			// 銀行情報：銀行名称インデックス

		// 時間帯
		/// <summary>
		/// 取扱可能銀行情報(SCD)のレコード数：１２
		/// </summary>
		private const int TIME_RECORD_LENGTH = 12;			// 時間帯：総項目数

		/// <summary>
		/// 取扱可能銀行情報(SCD)のレコードインデックス(媒体種類)
		/// </summary>
		private const int REC_IDX_MEDIA_TYPE = 1;			// 時間帯：パソコン版インデックス
		/// <summary>
		/// Indexes 2 to 11 are open/close pairs for weekday, Saturday, Sunday, holiday and year-end
		/// hours; this is why a time line needs at least 12 fields.
		/// </summary>
		private const int REC_IDX_OPEN_TIME = 2;			// 時間帯：平日営業開始インデックス
		private const int REC_IDX_CLOSE_TIME = 3;			// 時間帯：平日営業終了インデックス
		private const int REC_IDX_OPEN_TIME_SAT = 4;		// 時間帯：土曜営業開始インデックス
		private const int REC_IDX_CLOSE_TIME_SAT = 5;		// 時間帯：土曜営業終了インデックス
		private const int REC_IDX_OPEN_TIME_SUN = 6;		// 時間帯：日曜営業開始インデックス
		private const int REC_IDX_CLOSE_TIME_SUN = 7;		// 時間帯：日曜営業終了インデックス
		private const int REC_IDX_OPEN_TIME_HOL = 8;		// 時間帯：祝日営業開始インデックス
		private const int REC_IDX_CLOSE_TIME_HOL = 9;		// 時間帯：祝日営業終了インデックス
		private const int REC_IDX_OPEN_TIME_EOY = 10;		// 時間帯：年末年始営業開始インデックス
		private const int REC_IDX_CLOSE_TIME_EOY = 11;		// 時間帯：年末年始営業終了インデックス
		#endregion

		#region BaseFileLoader オーバーライドメソッド
		/// <summary>
		/// 取扱可能銀行情報ファイルローダ変換処理です。
		/// </summary>
		/// <param name="byteArray">ダウンロードデータのバイト配列</param>
		/// <returns>取扱可能銀行情報ファイルデータ</returns>
		protected override IFileData ConvertToFileData(Byte[] byteArray)
		{
			// Stays null if an exception is thrown.
			DataCommon.AvailableBankFileData retData = null;
			try
			{
				// Remains null when the input is empty.
				DataCommon.AvailableBankInfoRecord[] records = null;

				// ダウンロードデータのバイト配列をメモリストリームに格納し読み込む
				if (0 < byteArray.Length)
				{
					using (MemoryStream stream = new MemoryStream(byteArray))
					using (StreamReader reader = new StreamReader(stream, CommonConstants.ENCODING_SHIFT_JIS))
					{
						// Reused for each flushed bank.
						DataCommon.AvailableBankInfoRecord bankInfoRecord = null;

						// Collects one combined bank-plus-hours entry per bank, in file order.
						ArrayList arrBankInfoRecord = new ArrayList();

						// 1行ごとに銀行情報取引可能時間帯情報配列に格納する
						DataCommon.AvailableBankRecord bankRecord = null;
						// Filled with every bank line but not used in building the result.
						ArrayList arrBankRecord = new ArrayList();
						DataCommon.AvailableBankTimeRecord timeRecord = null;
						// Time records for the current bank only; cleared on each flush.
						ArrayList arrTimeRecord = new ArrayList();
						// Media codes seen for the current bank, used to reject duplicates within
						// that bank.
						ArrayList arrMediaCd = new ArrayList();
						// Set by any SCD line; a bank must have one before the next BCD line
						// flushes it.
						bool flg = false;

						while (0 <= reader.Peek())
						{
							// タブ文字単位の配列にする
							string stringLine = reader.ReadLine();
							// Splits on tab directly rather than through SplitRecordString.
							string[] recArray = stringLine.Split('\t');

							// Any other record type falls to the default branch and is skipped
							// silently.
							switch (recArray[REC_IDX_RECORD_TYPE])
							{
								// 種別が"BCD"の場合
								case "BCD":
									// Null only before the first BCD line, so the first bank has
									// nothing to flush.
									if (bankRecord != null)
									{
										// For example, BCD, BCD with no SCD between them throws
										// here when the second BCD arrives.
										if (!flg)
										{
											// 媒体種類がPCの情報がない場合エラー
											throw new FileFormatException(fileInfo.FileType);
										}

										// Snapshots the current time rows, because the list is
										// cleared just after.
										DataCommon.AvailableBankTimeRecord[] arrTime
											= (DataCommon.AvailableBankTimeRecord[])arrTimeRecord.ToArray(typeof(DataCommon.AvailableBankTimeRecord));
										bankInfoRecord = new DataCommon.AvailableBankInfoRecord(bankRecord, arrTime);
										arrBankInfoRecord.Add(bankInfoRecord);
										// All three resets start the next bank with no time rows,
										// no media codes and the flag off.
										arrTimeRecord.Clear();
										arrMediaCd.Clear();
										flg = false;
									}

									// 項目が足りない場合
									if (recArray.Length < BANK_RECORD_LENGTH)
									{
										// Bank lines may carry extra fields; only fewer than 3 is
										// rejected.
										throw new FileFormatException(fileInfo.FileType);
									}

									bankRecord = new DataCommon.AvailableBankRecord(
										recArray[REC_IDX_RECORD_TYPE],
										recArray[REC_IDX_BANK_CD],
										recArray[REC_IDX_BANK_NAME]);

									arrBankRecord.Add(bankRecord);
									break;

								// 種別が"SCD"の場合
								case "SCD":

									// The duplicate check reads index 1 before the length check
									// below. For example, BCD, SCD PC, SCD PC fails on the second
									// SCD.
									if (arrMediaCd.Contains(recArray[REC_IDX_MEDIA_TYPE]))
									{
										// 媒体種類が重複している場合
										throw new FileFormatException(fileInfo.FileType);
									}
									// The flag is set before the length check, but a short line
									// throws anyway.
									flg = true;

									// 項目が足りない場合
									if (recArray.Length < TIME_RECORD_LENGTH)
									{
										// Extra fields beyond 12 are accepted and ignored.
										throw new FileFormatException(fileInfo.FileType);
									}

									// 時間帯配列に格納
									timeRecord = new DataCommon.AvailableBankTimeRecord(
										recArray[REC_IDX_RECORD_TYPE],
										recArray[REC_IDX_MEDIA_TYPE],
										recArray[REC_IDX_OPEN_TIME],
										recArray[REC_IDX_CLOSE_TIME],
										recArray[REC_IDX_OPEN_TIME_SAT],
										recArray[REC_IDX_CLOSE_TIME_SAT],
										recArray[REC_IDX_OPEN_TIME_SUN],
										recArray[REC_IDX_CLOSE_TIME_SUN],
										recArray[REC_IDX_OPEN_TIME_HOL],
										recArray[REC_IDX_CLOSE_TIME_HOL],
										recArray[REC_IDX_OPEN_TIME_EOY],
										recArray[REC_IDX_CLOSE_TIME_EOY]);

									arrTimeRecord.Add(timeRecord);

									// Recorded so that a second SCD line with the same media code
									// under this bank is rejected.
									arrMediaCd.Add(recArray[REC_IDX_MEDIA_TYPE]);
									break;

								default:
									break;
							}
						}
						// The list is created above and never set to null, so the final bank is
						// always flushed here.
						if (arrTimeRecord != null)
						{
							// 最後の時間帯レコードをセットし終わっていない場合
							DataCommon.AvailableBankTimeRecord[] arrTime
								= (DataCommon.AvailableBankTimeRecord[])arrTimeRecord.ToArray(typeof(DataCommon.AvailableBankTimeRecord));
							// The final bank is added without the SCD check applied on a BCD
							// flush. It pairs whatever bankRecord holds, which is null if no BCD
							// line appeared.
							bankInfoRecord = new DataCommon.AvailableBankInfoRecord(bankRecord, arrTime);
							arrBankInfoRecord.Add(bankInfoRecord);
							records = (DataCommon.AvailableBankInfoRecord[])arrBankInfoRecord.ToArray(typeof(DataCommon.AvailableBankInfoRecord));
						}
					}
				}
				// records is null when the input has no bytes.
				retData = new DataCommon.AvailableBankFileData(records);
			}
			catch (FileFormatException e)
			{
				// Format errors reach the caller as they are.
				throw e;
			}
			catch (Exception e)
			{
				// Any other exception is wrapped with the file type.
				throw new FileIOException(fileInfo.FileType, e);
			}
			return retData;
		}
		#endregion
	}
	#endregion
}
