/*
 * Balance-inquiry record: the shared header values go to BizHeaderRecord, and the 21 balance
 * values are stored here, each exposed through a getter with no setter, so nothing changes them
 * after construction. All values are kept as the raw strings passed in, with no parsing, trimming
 * or length checks, so amounts, types and dates stay in the form the caller supplied, and null
 * stays null. The constructor's balance arguments follow positions 12 to 32 of BalanceFileData's
 * tables, which give each field's attribute letter and length. RECORD_TYPE_LISTING is declared as
 * a record-type constant, but nothing in this class compares against it.
 */
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    /// <summary>
    /// 当ライブラリで使用する 残高照会情報を取り扱うレコードを定義したデータクラスです。
    /// </summary>
    internal class BalanceRecord : BizHeaderRecord
    {
        //アンサー電文定数-レコード種別
        /// <summary>レコードの種類(明細の場合)</summary>
        public const string RECORD_TYPE_LISTING = "明細";

        /// <summary>当日月[2]</summary>
        private string nowMonth = null;
        /// <summary>当日日[2]</summary>
        private string nowDay = null;
        /// <summary>当日残高区分[8]</summary>
        private string nowBalanceType = null;
        /// <summary>当日残高[12]</summary>
        private string nowBalance = null;
        /// <summary>引出可能金額[11]</summary>
        private string nowSolvency = null;
        /// <summary>残高中小切手金額[11]</summary>
        private string nowCheck = null;
        /// <summary>残高中他店券金額[11]</summary>
        private string nowOtherCheck = null;
        /// <summary>前日月[2]</summary>
        private string preMonth = null;
        /// <summary>前日日[2]</summary>
        private string preDay = null;
        /// <summary>前日残高区分[8]</summary>
        private string preBalanceType = null;
        /// <summary>前日残高[12]</summary>
        private string preBalance = null;
        /// <summary>前月[2]</summary>
        private string preMonMonth = null;
        /// <summary>前月末残高区分[8]</summary>
        private string preMonBalanceType = null;
        /// <summary>前月末残高[12]</summary>
        private string preMonBalance = null;
        /// <summary>残高確定月[2]</summary>
        private string baseMonth = null;
        /// <summary>残高確定日[2]</summary>
        private string baseDay = null;
        /// <summary>残高確定時[2]</summary>
        private string baseHour = null;
        /// <summary>残高確定分[2]</summary>
        private string baseMinute = null;
        /// <summary>他店券残高[11]</summary>
        private string otherCheck = null;
        /// <summary>呈示済他店券残高[11]</summary>
        private string finishing = null;
        /// <summary>本日資金化予定額[11]</summary>
        private string fund = null;

        /// <summary>
        /// 残高照会情報を取り扱うレコードを定義したデータクラスの初期化を実行します。
        /// </summary>
        /// <param name="recordType">処理区分</param>
        /// <param name="month">データ作成月</param>
        /// <param name="day">データ作成日</param>
        /// <param name="hour">データ作成時刻上2桁</param>
        /// <param name="minute">データ作成時刻下2桁</param>
        /// <param name="contactName">連絡先名</param>
        /// <param name="bankName">金融機関名</param>
        /// <param name="branchName">支店名</param>
        /// <param name="accountTitle">口座名義</param>
        /// <param name="accountType">口座種別</param>
        /// <param name="accountNo">口座番号</param>
        /// <param name="accountSubNo">口座枝番号</param>
        /// <param name="nowMonth">当日月</param>
        /// <param name="nowDay">当日日</param>
        /// <param name="nowBalanceType">当日残高区分</param>
        /// <param name="nowBalance">当日残高</param>
        /// <param name="nowSolvency">引出可能金額</param>
        /// <param name="nowCheck">残高中小切手金額</param>
        /// <param name="nowOtherCheck">残高中他店券金額</param>
        /// <param name="preMonth">前日月</param>
        /// <param name="preDay">前日日</param>
        /// <param name="preBalanceType">前日残高区分</param>
        /// <param name="preBalance">前日残高</param>
        /// <param name="preMonMonth">前月</param>
        /// <param name="preMonBalanceType">前月末残高区分</param>
        /// <param name="preMonBalance">前月末残高</param>
        /// <param name="baseMonth">残高確定月</param>
        /// <param name="baseDay">残高確定日</param>
        /// <param name="baseHour">残高確定時</param>
        /// <param name="baseMinute">残高確定分</param>
        /// <param name="otherCheck">他店券残高</param>
        /// <param name="finishing">呈示済他店券残高</param>
        /// <param name="fund">本日資金化予定額</param>
		public BalanceRecord(
			string recordType,
			string month,
			string day,
			string hour,
			string minute, 
			string contactName,
			string bankName,
			string branchName,
			string accountTitle,
			string accountType,
			string accountNo,
			string accountSubNo,
			string nowMonth,
			string nowDay,
			string nowBalanceType,
			string nowBalance,
			string nowSolvency,
			string nowCheck,
			string nowOtherCheck,
			string preMonth,
			string preDay,
			string preBalanceType,
			string preBalance,
			string preMonMonth,
			string preMonBalanceType,
			string preMonBalance,
			string baseMonth,
			string baseDay,
			string baseHour,
			string baseMinute,
			string otherCheck,
			string finishing,
			string fund 
		) : base(recordType, month, day, hour, minute, contactName, bankName, branchName, accountTitle, accountType, accountNo, accountSubNo)
		{
			// The first twelve arguments go to the base constructor in the same order, and the
			// rest are copied one to one into same-named fields. Because every argument is a
			// string, swapping two of them at a call site compiles without complaint and silently
			// shifts the data.
			this.nowMonth = nowMonth;
			this.nowDay = nowDay;
			this.nowBalanceType = nowBalanceType;
			this.nowBalance = nowBalance;
			this.nowSolvency = nowSolvency;
			this.nowCheck = nowCheck;
			this.nowOtherCheck = nowOtherCheck;
			this.preMonth = preMonth;
			this.preDay = preDay;
			this.preBalanceType = preBalanceType;
			this.preBalance = preBalance;
			this.preMonMonth = preMonMonth;
			this.preMonBalanceType = preMonBalanceType;
			this.preMonBalance = preMonBalance;
			this.baseMonth = baseMonth;
			this.baseDay = baseDay;
			this.baseHour = baseHour;
			this.baseMinute = baseMinute;
			this.otherCheck = otherCheck;
			this.finishing = finishing;
			this.fund = fund;
		}

        /// <summary>
        /// 当日月[2]を取得します。
        /// </summary>
        public string NowMonth
        {
            // Current-day group, positions 12 to 18 in BalanceFileData: month and day are
            // two-character N fields, the balance type is an 8-character C field, the balance is a
            // 12-character M field, and the three amounts after it are 11-character M fields.
            get
            {
                return nowMonth;
            }
        }

        /// <summary>
        /// 当日日[2]を取得します。
        /// </summary>
        public string NowDay
        {
            get
            {
                return nowDay;
            }
        }

        /// <summary>
        /// 当日残高区分[8]を取得します。
        /// </summary>
        public string NowBalanceType
        {
			get
			{
				return nowBalanceType;
			}
        }

        /// <summary>
        /// 当日残高[12]を取得します。
        /// </summary>
        public string NowBalance
        {
			get
			{
				return nowBalance;
			}
        }

        /// <summary>
        /// 引出可能金額[11]を取得します。
        /// </summary>
        public string NowSolvency
        {
			get
			{
				// Like every getter here, this returns the stored reference directly; strings
				// cannot be changed, so no copy is needed, unlike the arrays handed out by
				// BalanceFileData.
				return nowSolvency;
			}
        }

        /// <summary>
        /// 残高中小切手金額[11]を取得します。
        /// </summary>
        public string NowCheck
        {
			get
			{
				return nowCheck;
			}
        }

        /// <summary>
        /// 残高中他店券金額[11]を取得します。
        /// </summary>
        public string NowOtherCheck
        {
			get
			{
				return nowOtherCheck;
			}
        }

        /// <summary>
        /// 前日月[2]を取得します。
        /// </summary>
        public string PreMonth
        {
			// Previous-day group, positions 19 to 22: month and day are two-character N fields,
			// the balance type is an 8-character C field, and the balance is a 12-character M
			// field.
			get
			{
				return preMonth;
			}
        }

        /// <summary>
        /// 前日日[2]を取得します。
        /// </summary>
        public string PreDay
        {
			get
			{
				return preDay;
			}
        }

        /// <summary>
        /// 前日残高区分[8]を取得します。
        /// </summary>
        public string PreBalanceType
        {
			get
			{
				return preBalanceType;
			}
        }

        /// <summary>
        /// 前日残高[12]を取得します。
        /// </summary>
        public string PreBalance
        {
			get
			{
				return preBalance;
			}
        }

        /// <summary>
        /// 前月[2]を取得します。
        /// </summary>
        public string PreMonMonth
        {
			// Previous-month group, positions 23 to 25. It has no day field, only the month as a
			// two-character N field, the month-end balance type as an 8-character C field and the
			// balance as a 12-character M field.
			get
			{
				return preMonMonth;
			}
        }

        /// <summary>
        /// 前月末残高区分[8]を取得します。
        /// </summary>
        public string PreMonBalanceType
        {
			get
			{
				return preMonBalanceType;
			}
        }

        /// <summary>
        /// 前月末残高[12]を取得します。
        /// </summary>
        public string PreMonBalance
        {
			get
			{
				return preMonBalance;
			}
        }

        /// <summary>
        /// 残高確定月[2]を取得します。
        /// </summary>
        public string BaseMonth
        {
			// The balance-fixed time, positions 26 to 29, is split into four two-character N
			// fields, in the same way as the creation time in BizHeaderRecord, and no year is
			// stored.
			get
			{
				return baseMonth;
			}
        }

        /// <summary>
        /// 残高確定日[2]を取得します。
        /// </summary>
        public string BaseDay
        {
			get
			{
				return baseDay;
			}
        }

        /// <summary>
        /// 残高確定時[2]を取得します。
        /// </summary>
        public string BaseHour
        {
			get
			{
				return baseHour;
			}
        }

        /// <summary>
        /// 残高確定分[2]を取得します。
        /// </summary>
        public string BaseMinute
        {
			get
			{
				return baseMinute;
			}
        }

        /// <summary>
        /// 他店券残高[11]を取得します。
        /// </summary>
        public string OtherCheck
        {
			// The last three amounts, positions 30 to 32, are each an M field of length 11.
			get
			{
				return otherCheck;
			}
        }

        /// <summary>
        /// 呈示済他店券残高[11]を取得します。
        /// </summary>
        public string Finishing
        {
			get
			{
				return finishing;
			}
        }

        /// <summary>
        /// 本日資金化予定額[11]を取得します。
        /// </summary>
        public string Fund
        {
			get
			{
				return fund;
			}
        }
    }
}
