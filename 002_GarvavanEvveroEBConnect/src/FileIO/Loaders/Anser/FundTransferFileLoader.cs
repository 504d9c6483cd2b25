/*
 * Turns a downloaded payment result file (Shift-JIS, one record per line) into a
 * FundTransferFileData that holds the 38-field detail records and the control record.
 * ConvertToFileData overrides the base loader's hook. It reads the bytes line by line and splits
 * each line with the inherited SplitRecordString. The first field of each line decides what
 * happens to it: build a record, store the control line, skip it, or reject the file. The base
 * class's fileInfo supplies the file type for every exception. Format errors propagate unchanged,
 * and any other failure is wrapped in FileIOException.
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
	internal class FundTransferFileLoader : BaseFileLoader
	{
		#region 定数定義

		// レコード
		private const int RECORD_LENGTH = 38;				// データレコード項目数

		// 制御レコード
		private const int CTRL_RECORD_LENGTH_MIN = 2;		// 制御レコード最小項目数
		/// <summary>
		/// A control line may hold 2 to 4 fields; anything after the first two is passed on as
		/// extra items.
		/// </summary>
		private const int CTRL_RECORD_LENGTH_MAX = 4;		// 制御レコード最大項目数

		//　レコードのインデックス
		private const int REC_IDX_RECORD_TYPE		= 0;	// レコード種別インデックス
		/// <summary>
		/// Zero-based field positions in a detail line. Fields 0 to 9 are read by literal index in
		/// the record construction below, so these values must stay equal to those literals.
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
		private const int REC_IDX_TRANSFER_TYPE		= 11;	// 振込（振替）種別インデックス
		private const int REC_IDX_ACCEPT_NO_MONTH	= 12;	// 受付番号月インデックス
		private const int REC_IDX_ACCEPT_NO_DAY		= 13;	// 受付番号日インデックス
		private const int REC_IDX_ACCEPT_NO			= 14;	// 受付番号インデックス
		private const int REC_IDX_STATUS			= 15;	// 取引状態名称インデックス
		private const int REC_IDX_CONDITION			= 16;	// 処理状態名称インデックス
		private const int REC_IDX_ACCEPT_TYPE		= 17;	// 受付区分インデックス
		private const int REC_IDX_APPOINT_MONTH		= 18;	// 振込指定日月インデックス
		private const int REC_IDX_APPOINT_DAY		= 19;	// 振込指定日日インデックス
		private const int REC_IDX_TO_NAME			= 20;	// 振込先名称インデックス
		private const int REC_IDX_TO_BANK_NAME		= 21;	// 振込先銀行名インデックス
		private const int REC_IDX_TO_BRANCH_NAME	= 22;	// 振込先支店名インデックス
		private const int REC_IDX_TO_ACCOUNT_TYPE	= 23;	// 振込先口座種別インデックス
		private const int REC_IDX_TO_ACCOUNT_NO		= 24;	// 振込先口座番号インデックス
		private const int REC_IDX_DEPOSIT_NO		= 25;	// 預り通番インデックス
		private const int REC_IDX_DEPOSIT_NUM		= 26;	// 預り件数インデックス
		private const int REC_IDX_AMOUNT_TYPE		= 27;	// 金額種別インデックス
		private const int REC_IDX_AMOUNT			= 28;	// 金額インデックス
		private const int REC_IDX_FEE_TITLE			= 29;	// 手数料項目インデックス
		private const int REC_IDX_FEE				= 30;	// 手数料インデックス
		private const int REC_IDX_TAX				= 31;	// 消費税インデックス
		private const int REC_IDX_INTEREST			= 32;	// 利息インデックス
		private const int REC_IDX_INTEREST_WITHOUT_TAX	= 33;	//利息（税抜）インデックス
		private const int REC_IDX_NATIONAL_TAX		= 34;	// 利息（国税）インデックス
		private const int REC_IDX_LOCAL_TAX			= 35;	// 利息（地方税）インデックス
		private const int REC_IDX_MSG				= 36;	// メッセージインデックス
		private const int REC_IDX_REMARK			= 37;	// 備考インデックス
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
			// Assigned only once parsing succeeds; any exception leaves no result.
			DataAnser.FundTransferFileData retData = null;
			try
			{
				// レコードのインスタンス
				DataAnser.FundTransferRecord[]	records		= null;		// 情報ファイルレコード配列
				// Only the last control line read is kept, because each later one replaces it.
				DataAnser.InputControlRecord	controlRecord	= null;		// 制御レコード

				// データレンジが0の場合はレコードデータが存在しない
				if (0 < byteArray.Length)
				{
					// ダウンロードデータのバイト配列をメモリストリームに格納し読み込む
					using (MemoryStream stream = new MemoryStream(byteArray))
					using (StreamReader reader = new StreamReader(stream, CommonConstants.ENCODING_SHIFT_JIS))
					{
						// Gathers records in file order; it is copied to a typed array once the
						// stream is exhausted.
						ArrayList dataArray = new ArrayList();	// 情報ファイルレコード一時格納用配列
						// Peek returns -1 only at end of stream, so every line is consumed,
						// including a final line with no line break.
						while (0 <= reader.Peek())
						{
							// 明細行を読み込む
							string stringLine = reader.ReadLine();

							// タブ文字単位でレコード配列へ分割
							string[] recArray = SplitRecordString(stringLine);

							// Detail and remarks lines fall through to record creation. Control
							// lines are stored, header lines are skipped, and any other first
							// field rejects the whole file.
							switch (recArray[0])
							{
								// （先頭項目）が「明細」「備考」
								case "明細":
								case "備考":
									// 項目数が不正な場合
									if (recArray.Length != RECORD_LENGTH)
									{
										// One detail or remarks line with a field count other than
										// 38 fails the entire load, not just that line.
										throw new FileFormatException(fileInfo.FileType);
									}
									break;

								// （先頭項目）が「制御」
								case "制御":
									// 項目数が不正な場合
									if (recArray.Length < CTRL_RECORD_LENGTH_MIN ||
										CTRL_RECORD_LENGTH_MAX < recArray.Length)
									{
										// Fewer than 2 or more than 4 fields is a format error.
										throw new FileFormatException(fileInfo.FileType);
									}
									// Stays null when the control line has exactly 2 fields.
									string[] arrayFurigana = null;
									if (CTRL_RECORD_LENGTH_MIN < recArray.Length)
									{
										// 制御レコードの追加項目を取り出す。
										arrayFurigana = new string[recArray.Length - CTRL_RECORD_LENGTH_MIN];
										// Copies from index 2 onward; a 4-field line yields a
										// 2-element array of its third and fourth fields.
										Array.Copy(recArray, CTRL_RECORD_LENGTH_MIN, arrayFurigana, 0, (arrayFurigana.Length));
									}

									controlRecord = new DataAnser.InputControlRecord(recArray[0], recArray[1], arrayFurigana);
									// continue bypasses record creation, so a control line never
									// becomes a detail record.
									continue;

								// （先頭項目）が「項目名称」「属性情報」「項目長」
								case "項目名称":
								case "属性情報":
								case "項目長":
									// 項目数が正しい場合は処理対象外のため
									// 処理を行わず次の行を確認する。
									if (recArray.Length == RECORD_LENGTH)
									{
										// Header lines are ignored only when they have the full 38
										// fields; any other count falls through to the throw
										// below.
										continue;
									}
									throw new FileFormatException(fileInfo.FileType);

								// 上記以外
								default:
									throw new FileFormatException(fileInfo.FileType);
							}

							// 支払結果情報ファイルレコード配列へセット
							DataAnser.FundTransferRecord rec = new DataAnser.FundTransferRecord(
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
								recArray[REC_IDX_TRANSFER_TYPE],
								recArray[REC_IDX_ACCEPT_NO_MONTH],
								recArray[REC_IDX_ACCEPT_NO_DAY],
								recArray[REC_IDX_ACCEPT_NO],
								recArray[REC_IDX_STATUS],
								recArray[REC_IDX_CONDITION],
								recArray[REC_IDX_ACCEPT_TYPE],
								recArray[REC_IDX_APPOINT_MONTH],
								recArray[REC_IDX_APPOINT_DAY],
								recArray[REC_IDX_TO_NAME],
								recArray[REC_IDX_TO_BANK_NAME],
								recArray[REC_IDX_TO_BRANCH_NAME],
								recArray[REC_IDX_TO_ACCOUNT_TYPE],
								recArray[REC_IDX_TO_ACCOUNT_NO],
								recArray[REC_IDX_DEPOSIT_NO],
								recArray[REC_IDX_DEPOSIT_NUM],
								recArray[REC_IDX_AMOUNT_TYPE],
								recArray[REC_IDX_AMOUNT],
								recArray[REC_IDX_FEE_TITLE],
								recArray[REC_IDX_FEE],
								recArray[REC_IDX_TAX],
								recArray[REC_IDX_INTEREST],
								recArray[REC_IDX_INTEREST_WITHOUT_TAX],
								recArray[REC_IDX_NATIONAL_TAX],
								recArray[REC_IDX_LOCAL_TAX],
								recArray[REC_IDX_MSG],
								recArray[REC_IDX_REMARK]
							);
							// Only lines that reached the break above get here, so the list holds
							// detail and remarks records only.
							dataArray.Add(rec);
						}
						// With no detail lines this is an empty array. records stays null only
						// when the input has no bytes.
						records = (DataAnser.FundTransferRecord[])dataArray.ToArray(typeof(DataAnser.FundTransferRecord));
					}
				}
				// For empty input, this receives null for both the records and the control record.
				retData = new DataAnser.FundTransferFileData(records, controlRecord);
			}
			catch (FileFormatException fe)
			{
				// Caught before the general handler so that format errors reach the caller
				// unwrapped.
				throw fe;
			}
			catch (Exception e)
			{
				// Any other exception from decoding or record construction is wrapped with the
				// file type.
				throw new FileIOException(fileInfo.FileType, e);
			}
			return retData;
		}

		#endregion
	}
	#endregion
}
