/*
 * Base record holding the twelve common header values of a received Anser record as raw strings.
 * The constructor sets them once, and they are exposed only through getters. BalanceRecord derives
 * from it and forwards its first twelve constructor arguments here. In BalanceFileData's layout
 * tables, positions 1 to 11 line up with these fields from Month through AccountSubNo, while
 * RecordType has no position there. The bracketed lengths in the property comments match those
 * tables, for example 48 for ContactName and 23 for BranchName, but nothing here checks or pads a
 * length.
 */
using Garvavan.Evvero.EBConnect.Services;
using Garvavan.Evvero.EBConnect.Common;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Anser
{
    /// <summary>
    /// 当ライブラリで使用する 受信データ共通部情報を取り扱うレコードを定義したデータクラスです。
    /// </summary>
    internal class BizHeaderRecord
    {
        /// <summary>処理区分</summary>
        private string recordType = null;
        /// <summary>データ作成月</summary>
        private string month = null;
        /// <summary>データ作成日</summary>
        private string day = null;
        /// <summary>データ作成時刻上2桁</summary>
        private string hour = null;
        /// <summary>データ作成時刻下2桁</summary>
        private string minute = null;
        /// <summary>連絡先名</summary>
        private string contactName = null;
        /// <summary>金融機関名</summary>
        private string bankName = null;
        /// <summary>支店名</summary>
        private string branchName = null;
        /// <summary>口座名義</summary>
        private string accountTitle = null;
        /// <summary>口座種別</summary>
        private string accountType = null;
        /// <summary>口座番号</summary>
        private string accountNo = null;
        /// <summary>口座枝番号</summary>
        private string accountSubNo = null;

        /// <summary>
        /// 受信データ共通部情報を取り扱うレコードを定義したデータクラスの初期化を実行します。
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
		public BizHeaderRecord(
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
			string accountSubNo 
		)
		{
			// Each argument is copied to its same-named field without validation, so null or
			// over-length values are stored as they are.
			this.recordType = recordType;
			this.month = month;
			this.day = day;
			this.hour = hour;
			this.minute = minute;
			this.contactName = contactName;
			this.bankName = bankName;
			this.branchName = branchName;
			this.accountTitle = accountTitle;
			this.accountType = accountType;
			this.accountNo = accountNo;
			this.accountSubNo = accountSubNo;
		}

        /// <summary>
        /// 処理区分[2]を取得します。
        /// </summary>
        public string RecordType
        {
            // No member of this class compares RecordType with anything;
            // BalanceRecord.RECORD_TYPE_LISTING is the record-type constant declared alongside it.
            get
            {
                return recordType;
            }
        }

        /// <summary>
        /// データ作成月[2]を取得します。
        /// </summary>
        public string Month
        {
            // Month, Day, Hour and Minute together give the creation time as four separate
            // two-character strings; no year is stored, and combining them into a timestamp is
            // left to the caller.
            get
            {
                return month;
            }
        }

        /// <summary>
        /// データ作成日[2]を取得します。
        /// </summary>
        public string Day
        {
            get
            {
                return day;
            }
        }

        /// <summary>
        /// データ作成時刻上2桁[2]を取得します。
        /// </summary>
        public string Hour
        {
            get
            {
                return hour;
            }
        }

        /// <summary>
        /// データ作成時刻下2桁[2]を取得します。
        /// </summary>
        public string Minute
        {
            get
            {
                return minute;
            }
        }

        /// <summary>
        /// 連絡先名[48]を取得します。
        /// </summary>
        public string ContactName
        {
            // ContactName, BankName and BranchName are C fields of lengths 48, 16 and 23 in the
            // layout tables; values longer or shorter than that are kept unchanged.
            get
            {
                return contactName;
            }
        }

        /// <summary>
        /// 金融機関名[16]を取得します。
        /// </summary>
        public string BankName
        {
            get
            {
                return bankName;
            }
        }

        /// <summary>
        /// 支店名[23]を取得します。
        /// </summary>
        public string BranchName
        {
            get
            {
                return branchName;
            }
        }

        /// <summary>
        /// 口座名義[8]を取得します。
        /// </summary>
        public string AccountTitle
        {
            // AccountTitle sits at position 8 of BalanceFileData's tables, an 8-character C field.
            get
            {
                return accountTitle;
            }
        }

        /// <summary>
        /// 口座種別[10]を取得します。
        /// </summary>
        public string AccountType
        {
            get
            {
                return accountType;
            }
        }

        /// <summary>
        /// 口座番号[12]を取得します。
        /// </summary>
        public string AccountNo
        {
            // Account number and sub-number are both 12-character C fields in the layout; they are
            // held as strings, so leading zeros are kept.
            get
            {
                return accountNo;
            }
        }

        /// <summary>
        /// 口座枝番号[12]を取得します。
        /// </summary>
        public string AccountSubNo
        {
            get
            {
                return accountSubNo;
            }
        }
    }
}
