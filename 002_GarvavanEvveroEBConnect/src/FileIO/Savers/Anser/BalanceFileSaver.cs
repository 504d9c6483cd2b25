/*
 * Writes deposit-balance records as delimited Shift-JIS text. FileDataToByteArray takes the
 * delimiter, enclosure and row settings from the BalanceFileInfo. It first emits the optional
 * item-name, item-attribute and item-length header rows, then one row per BalanceRecord, all built
 * through the base class's CreateRecordString. The header rows are skipped when FileMode is 1,
 * which Save treats as appending.
 */
using System.Text;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.Utilities;
using Garvavan.Evvero.EBConnect.FileIO.Info;
using Garvavan.Evvero.EBConnect.FileIO.Info.Anser;

namespace Garvavan.Evvero.EBConnect.FileIO.Savers.Anser
{
	/// <summary>
	/// 預金残高データフォーマット（入出力ファイル）のセーバークラスです。
	/// </summary>
	internal class BalanceFileSaver : BaseFileSaver
	{
		/// <summary>
		/// Holds one flag per output column, in the order the 33 record fields are passed below.
		/// StringEmpty columns are written as empty text, and the base class applies this pattern
		/// only when its length equals the item count.
		/// </summary>
		private static readonly ItemEditFlags[] ITEM_EDIT_PATTERN = {
			/*  i1:*/ ItemEditFlags.None,
			/*  i2:*/ ItemEditFlags.None,
			/*  i3:*/ ItemEditFlags.None,
			/*  i4:*/ ItemEditFlags.StringEmpty,
			/*  i5:*/ ItemEditFlags.StringEmpty,
			/*  i6:*/ ItemEditFlags.StringEmpty,
			/*  i7:*/ ItemEditFlags.None,
			/*  i8:*/ ItemEditFlags.StringEmpty,
			/*  i9:*/ ItemEditFlags.StringEmpty,
			/* i10:*/ ItemEditFlags.None,
			/* i11:*/ ItemEditFlags.None,
			/* i12:*/ ItemEditFlags.None,
			/* i13:*/ ItemEditFlags.StringEmpty,
			/* i14:*/ ItemEditFlags.StringEmpty,
			/* i15:*/ ItemEditFlags.None,
			/* i16:*/ ItemEditFlags.None,
			/* i17:*/ ItemEditFlags.None,
			/* i18:*/ ItemEditFlags.None,
			/* i19:*/ ItemEditFlags.None,
			/* i20:*/ ItemEditFlags.None,
			/* i21:*/ ItemEditFlags.None,
			/* i22:*/ ItemEditFlags.None,
			/* i23:*/ ItemEditFlags.None,
			/* i24:*/ ItemEditFlags.None,
			/* i25:*/ ItemEditFlags.None,
			/* i26:*/ ItemEditFlags.None,
			/* i27:*/ ItemEditFlags.StringEmpty,
			/* i28:*/ ItemEditFlags.StringEmpty,
			/* i29:*/ ItemEditFlags.StringEmpty,
			/* i30:*/ ItemEditFlags.StringEmpty,
			/* i31:*/ ItemEditFlags.StringEmpty,
			/* i32:*/ ItemEditFlags.StringEmpty,
			/* i33:*/ ItemEditFlags.StringEmpty
		};

		/// <summary>
		/// ファイルデータクラスをバイト配列に変換する処理
		/// </summary>
		/// <param name="fileInfo">ファイル情報データクラス</param>
		/// <returns>変換後のデータを格納しているバイト配列</returns>
		protected override byte[] FileDataToByteArray(IFileInfo fileInfo)
		{
			byte[] byteStr = null;												// 変換後のデータ
			try
			{
				StringBuilder builder = new StringBuilder();
				BalanceFileInfo concreteClass = (BalanceFileInfo) fileInfo;
				Data.Anser.BalanceFileData fileData = concreteClass.FileData;

				// Both settings are enum values used as indexes into the constant arrays, so a
				// value outside those arrays throws and is reported as FileIOException.
				string delimiter = FileIOConstants.F_EDIT_DELIMITER[(int) concreteClass.Delimiter];
				string enclosure = FileIOConstants.F_EDIT_ENCLOSURE[(int) concreteClass.DoubleQuotRequired];

				// 項目編集出力フラグ
				bool itemNameRequired = System.Convert.ToBoolean(concreteClass.ItemNameRequired);					// 項目名の要否
				bool itemAttributeRequired = System.Convert.ToBoolean(concreteClass.ItemAttributeRequired);			// 項目属性の要否
				bool itemLengthRequired = System.Convert.ToBoolean(concreteClass.ItemLengthRequired);				// 項目長の要否

				#region 項目編集出力フラグ
				ItemEditFlags[] editPattern = null;
				// Any pattern other than Pattern1 leaves editPattern null, so no column is
				// blanked.
				if (concreteClass.ItemEditPattern == ItemEditPattern.Pattern1)
				{
					// The copy keeps the shared static array from being handed to other code.
					editPattern = new ItemEditFlags[ITEM_EDIT_PATTERN.Length];
					ITEM_EDIT_PATTERN.CopyTo(editPattern, 0);
				}
				#endregion

				#region 項目名、項目属性、項目長
				// 追記モード（1）以外の場合
				if (concreteClass.FileMode != 1)
				{
					// 項目名の出力
					if (itemNameRequired)
					{
						// Header rows are written only when the file is created, so appending does
						// not repeat them inside existing data. Each header row gets the same edit
						// pattern as the data rows.
						string s = CreateRecordString(delimiter, enclosure, FileIOConstants.F_EDIT_REC_DELIMITER, editPattern, fileData.ItemNameInfo);
						builder.Append(s);
					}

					// 項目属性の出力
					if (itemAttributeRequired)
					{
						string s = CreateRecordString(delimiter, enclosure, FileIOConstants.F_EDIT_REC_DELIMITER, editPattern, fileData.ItemAttributeInfo);
						builder.Append(s);
					}

					// 項目長の出力
					if (itemLengthRequired)
					{
						string s = CreateRecordString(delimiter, enclosure, FileIOConstants.F_EDIT_REC_DELIMITER, editPattern, fileData.ItemLengthInfo);
						builder.Append(s);
					}
				}
				#endregion

				#region 本体データの、指定で築いた区切り文字で結合します。
				// With no records, only the header rows are written, if any; an empty builder
				// gives a zero-length array.
				if (fileData.Record != null)
				{
					foreach (Data.Anser.BalanceRecord currRecord in fileData.Record)
					{
						// ItemLengthInfo also serves as the truncation table here. Each value is
						// cut to the Shift-JIS byte length given for its column, provided that row
						// has one entry per column.
						string record =
							CreateRecordString(delimiter, enclosure,
								FileIOConstants.F_EDIT_REC_DELIMITER, fileData.ItemLengthInfo, editPattern,
								currRecord.RecordType,
								DataUtilities.ConvertNumericString(currRecord.Month),
								DataUtilities.ConvertNumericString(currRecord.Day),
								DataUtilities.ConvertNumericString(currRecord.Hour),
								DataUtilities.ConvertNumericString(currRecord.Minute),
								currRecord.ContactName,
								currRecord.BankName,
								currRecord.BranchName,
								currRecord.AccountTitle,
								currRecord.AccountType,
								currRecord.AccountNo,
								currRecord.AccountSubNo,
								DataUtilities.ConvertNumericString(currRecord.NowMonth),
								DataUtilities.ConvertNumericString(currRecord.NowDay),
								currRecord.NowBalanceType,
								DataUtilities.ConvertNumericString(currRecord.NowBalance),
								DataUtilities.ConvertNumericString(currRecord.NowSolvency),
								DataUtilities.ConvertNumericString(currRecord.NowCheck),
								DataUtilities.ConvertNumericString(currRecord.NowOtherCheck),
								DataUtilities.ConvertNumericString(currRecord.PreMonth),
								DataUtilities.ConvertNumericString(currRecord.PreDay),
								currRecord.PreBalanceType,
								DataUtilities.ConvertNumericString(currRecord.PreBalance),
								DataUtilities.ConvertNumericString(currRecord.PreMonMonth),
								currRecord.PreMonBalanceType,
								DataUtilities.ConvertNumericString(currRecord.PreMonBalance),
								DataUtilities.ConvertNumericString(currRecord.BaseMonth),
								DataUtilities.ConvertNumericString(currRecord.BaseDay),
								DataUtilities.ConvertNumericString(currRecord.BaseHour),
								DataUtilities.ConvertNumericString(currRecord.BaseMinute),
								DataUtilities.ConvertNumericString(currRecord.OtherCheck),
								DataUtilities.ConvertNumericString(currRecord.Finishing),
								DataUtilities.ConvertNumericString(currRecord.Fund));
		
						builder.Append(record);
					}
				}
				#endregion

				{
					string byteBuilder = builder.ToString();
					// The text is encoded as Shift-JIS, the same encoding the base class uses when
					// measuring truncation lengths.
					byteStr = CommonConstants.ENCODING_SHIFT_JIS.GetBytes(byteBuilder);
				}

			}
			catch (System.Exception ex)
			{
				// Any failure, including a FileInfo of another type at the cast, is reported as
				// FileIOException.
				throw new FileIOException(fileInfo.FileType, ex);
			}
			return byteStr;
		}
	}
}
