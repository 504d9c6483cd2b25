/*
 * Turns a downloaded Shift-JIS transfer confirmation file into a MultiTransferConfirmFileData
 * holding 24-field detail records and the control record. The flow matches the other result
 * loaders. Each line is split with the inherited SplitRecordString and classified by its first
 * field. Detail lines become records, the control line is kept, and header lines are skipped when
 * their field count is right. Any other line rejects the file. FileFormatException propagates
 * unchanged, and other failures become FileIOException carrying the base class's fileInfo file
 * type.
 */
using System;
using System.Collections;
using System.IO;

using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO.Data;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using DataAnser = Garvavan.Evvero.EBConnect.FileIO.Data.Anser;

namespace Garvavan.Evvero.EBConnect.FileIO.Loaders.Anser
{
	#region 支払結果情報ファイルローダ
	/// <summary>
	/// 支払結果情報ファイルローダ設定クラスです。
	/// </summary>
	/// <since>1.0.0</since>
	internal class MultiTransferConfirmFileLoader : BaseFileLoader
	{
		#region 定数定義

		// レコード
		private const int RECORD_LENGTH = 24;				// データレコード項目数

		// 制御レコード
		private const int CTRL_RECORD_LENGTH_MIN = 2;		// 制御レコード最小項目数
		/// <summary>
		/// The control line is validated against the range 2 to 4 fields; fields beyond the first
		/// two go to the control record as extras.
		/// </summary>
		private const int CTRL_RECORD_LENGTH_MAX = 4;		// 制御レコード最大項目数

		//　レコードのインデックス
		private const int REC_IDX_RECORD_TYPE		= 0;	// レコード種別インデックス
		/// <summary>
		/// Zero-based positions in a 24-field detail line. Indexes 1 to 9 are read below by
		/// literal, so they must match these values.
		/// </summary>
		private const int REC_IDX_MONTH				= 1;	// 月インデックス
		private const int REC_IDX_DAY				= 2;	// 日インデックス
		private const int REC_IDX_HOUR				= 3;	// 時インデックス
		private const int REC_IDX_MINUTE			= 4;	// 分インデックス
		private const int REC_IDX_CONTACT_NAME		= 5;	// 取引先名インデックス
		private const int REC_IDX_BANK_NAME			= 6;	// 銀行名インデックス
		private const int REC_IDX_BRANCH_NAME		= 7;	// 支店名インデックス
		private const int REC_IDX_ACCOUNT_TITLE		= 8;	// 取引口座科目名インデックス
		private const int REC_IDX_ACCOUNT_TYPE		= 9;	// 取引口座の口座番号インデックス
		private const int REC_IDX_ACCOUNT_NO		= 10;	// 取引口座の口座番号インデックス
		/// <summary>
		/// From here on the layout differs from the fund transfer file: a request number, then the
		/// designated date and the accept date, each split into year, month and day.
		/// </summary>
		private const int REC_IDX_REQUEST_NO		= 11;	// 依頼書番号インデックス
		private const int REC_IDX_STATUS			= 12;	// 取引状態名称インデックス
		private const int REC_IDX_TRANSFER_TITLE	= 13;	// 振込指定日科目名インデックス
		private const int REC_IDX_APPOINT_YEAR		= 14;	// 振込指定日年インデックス
		private const int REC_IDX_APPOINT_MONTH		= 15;	// 振込指定日月インデックス
		private const int REC_IDX_APPOINT_DAY		= 16;	// 振込指定日日インデックス
		private const int REC_IDX_TOTAL_NUM			= 17;	// 合計件数インデックス
		private const int REC_IDX_TOTAL_AMOUNT		= 18;	// 合計金額インデックス
		private const int REC_IDX_ACCEPT_TITLE		= 19;	// 受付日科目名インデックス
		private const int REC_IDX_ACCEPT_YEAR		= 20;	// 受付日年インデックス
		private const int REC_IDX_ACCEPT_MONTH		= 21;	// 受付日月インデックス
		private const int REC_IDX_ACCEPT_DAY		= 22;	// 受付日日インデックス
		private const int REC_IDX_REMARK			= 23;	// 備考インデックス
		private const int REC_IDX_CHOICES_INFO		= 1;	// 選択情報インデックス
		#endregion

		#region BaseFileLoader オーバーライドメソッド
		/// <summary>
		/// 支払結果情報ファイルローダの変換処理です。
		/// </summary>
		/// <param name="byteArray">ダウンロードデータのバイト配列</param>
		/// <returns>支払結果情報ファイルデータ（結果IF」）</returns>
		protected override IFileData ConvertToFileData(byte[] byteArray)
		{
			// Remains null unless the whole input parses.
			DataAnser.MultiTransferConfirmFileData retData = null;
			try
			{
				// レコードのインスタンス
				DataAnser.MultiTransferConfirmRecord[]	records		= null;		// 情報ファイルレコード配列
				// A later control line overwrites an earlier one.
				DataAnser.InputControlRecord	controlRecord	= null;		// 制御レコード

				// データレンジが0の場合はレコードデータが存在しない
				if (0 < byteArray.Length)
				{
					// ダウンロードデータのバイト配列をメモリストリームに格納し読み込む
					using (MemoryStream stream = new MemoryStream(byteArray))
					using (StreamReader reader = new StreamReader(stream, CommonConstants.ENCODING_SHIFT_JIS))
					{
						// Holds records in file order until the stream ends.
						ArrayList dataArray = new ArrayList();	// 情報ファイルレコード一時格納用配列
						// Loops until Peek reports end of stream (-1).
						while (0 <= reader.Peek())
						{
							// 明細行を読み込む
							string stringLine = reader.ReadLine();

							// タブ文字単位でレコード配列へ分割
							string[] recArray = SplitRecordString(stringLine);

							// Only detail lines create records here; this file type has no remarks
							// case.
							switch (recArray[0])
							{
								// （先頭項目）が「明細」
								case "明細":
									// 項目数が不正な場合
									if (recArray.Length != RECORD_LENGTH)
									{
										// Any detail line without exactly 24 fields aborts the
										// whole load.
										throw new FileFormatException(fileInfo.FileType);
									}
									break;

								// （先頭項目）が「制御」
								case "制御":
									// 項目数が不正な場合
									if (recArray.Length < CTRL_RECORD_LENGTH_MIN ||
										CTRL_RECORD_LENGTH_MAX < recArray.Length)
									{
										// Rejects control lines with fewer than 2 or more than 4
										// fields.
										throw new FileFormatException(fileInfo.FileType);
									}
									// Null when only the two required fields are present.
									string[] arrayFurigana = null;
									if (CTRL_RECORD_LENGTH_MIN < recArray.Length)
									{
										// 制御レコードの追加項目を取り出す。
										arrayFurigana = new string[recArray.Length - CTRL_RECORD_LENGTH_MIN];
										// For a 3-field line this copies one element, recArray[2].
										Array.Copy(recArray, CTRL_RECORD_LENGTH_MIN, arrayFurigana, 0, (arrayFurigana.Length));
									}

									controlRecord = new DataAnser.InputControlRecord(recArray[0], recArray[1], arrayFurigana);
									// Skips record creation for the control line.
									continue;

								// （先頭項目）が「項目名称」「属性情報」「項目長」
								case "項目名称":
								case "属性情報":
								case "項目長":
									// 項目数が正しい場合は処理対象外のため
									// 処理を行わず次の行を確認する。
									if (recArray.Length == RECORD_LENGTH)
									{
										// A header line with 24 fields is skipped; any other
										// length throws on the next line.
										continue;
									}
									throw new FileFormatException(fileInfo.FileType);

								// 上記以外
								default:
									// An unrecognised first field fails the file.
									throw new FileFormatException(fileInfo.FileType);
							}

							// 支払結果情報ファイルレコード配列へセット
							DataAnser.MultiTransferConfirmRecord rec = new DataAnser.MultiTransferConfirmRecord(
								recArray[0],
								recArray[1],
								recArray[2],
								recArray[3],
								recArray[4],
								recArray[5],
								recArray[6],
								recArray[7],
								recArray[8],
								recArray[9],
								recArray[REC_IDX_ACCOUNT_NO],
								recArray[REC_IDX_REQUEST_NO],
								recArray[REC_IDX_STATUS],
								recArray[REC_IDX_TRANSFER_TITLE],
								recArray[REC_IDX_APPOINT_YEAR],
								recArray[REC_IDX_APPOINT_MONTH],
								recArray[REC_IDX_APPOINT_DAY],
								recArray[REC_IDX_TOTAL_NUM],
								recArray[REC_IDX_TOTAL_AMOUNT],
								recArray[REC_IDX_ACCEPT_TITLE],
								recArray[REC_IDX_ACCEPT_YEAR],
								recArray[REC_IDX_ACCEPT_MONTH],
								recArray[REC_IDX_ACCEPT_DAY],
								recArray[REC_IDX_REMARK]
							);
							// Reached only after a detail line passes its length check.
							dataArray.Add(rec);
						}
						// Empty when the file has only control or header lines; null only for a
						// zero-length input.
						records = (DataAnser.MultiTransferConfirmRecord[])dataArray.ToArray(typeof(DataAnser.MultiTransferConfirmRecord));
					}
				}
				// Built even for empty input, with null records and a null control record.
				retData = new DataAnser.MultiTransferConfirmFileData(records, controlRecord);
			}
			catch (FileFormatException fe)
			{
				// Keeps format errors distinct from the general wrap below.
				throw fe;
			}
			catch (Exception e)
			{
				// Wraps every other exception with the file type.
				throw new FileIOException(fileInfo.FileType, e);
			}
			return retData;
		}

		#endregion
	}
	#endregion
}
