/*
 * Represents one certificate row: nickname, company ID, certificate ID, serial number and four
 * date strings. The values are set once in the constructor and exposed through read-only
 * properties, so one record can sit in several arrays at once, as ClientCertListFileData's Record
 * getter produces, and none of the holders can change it. Dates stay as text; nothing here parses
 * or compares them.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// 利用者証明書情報ファイルの証明書情報ルーチンを保持するクラス
    /// </summary>
    internal class ClientCertListRecord
    {
        /// <summary>
        /// レコード種類
        /// </summary>
        private const string RECORD_TYPE = "証明書情報";

        /// <summary>
        /// 証明書ニックネーム
        /// </summary>
        private string nickname;
        /// <summary>
        /// 企業ID
        /// </summary>
        private string corpID;

        /// <summary>
        /// 証明書ID
        /// </summary>
        private string certID;

        /// <summary>
        /// 証明書シリアル番号
        /// </summary>
        private string serialNo;

        /// <summary>
        /// 有効期間開始日
        /// </summary>
        private string validityPeriodNotBefore;

        /// <summary>
        /// 有効期間終了日
        /// </summary>
        private string validityPeriodNotAfter;

        /// <summary>
        /// サービス利用可能期限
        /// </summary>
        private string serviceEndDate;

        /// <summary>
        /// 証明書更新可能開始日時
        /// </summary>
        private string certUpdatableStartDate;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="nickname">証明書ニックネーム</param>
        /// <param name="corpID">企業ID</param>
        /// <param name="certID">証明書ID</param>
        /// <param name="serialNo">証明書シリアル番号</param>
        /// <param name="validityPeriodNotBefore">有効期間開始日</param>
        /// <param name="validityPeriodNotAfter">有効期間終了日</param>
        /// <param name="serviceEndDate">サービス利用可能期限</param>
        /// <param name="certUpdatableStartDate">証明書更新可能開始日時</param>
        public ClientCertListRecord(string nickname,
            string corpID,
            string certID,
            string serialNo,
            string validityPeriodNotBefore,
            string validityPeriodNotAfter,
            string serviceEndDate,
            string certUpdatableStartDate)
        {
            //**********************************
            //引数割り当て
            //**********************************
            this.nickname = nickname;
            // Arguments are stored as given, including null or empty strings. The field order
            // matches the column order of ClientCertListFileData's static tables.
            this.corpID = corpID;
            this.certID = certID;
            this.serialNo = serialNo;
            this.validityPeriodNotBefore = validityPeriodNotBefore;
            this.validityPeriodNotAfter = validityPeriodNotAfter;
            this.serviceEndDate = serviceEndDate;
            this.certUpdatableStartDate = certUpdatableStartDate;
        }

        /// <summary>
        /// recordTypeへのアクセスアクセッサ
        /// </summary>
        public string RecordType
        {
            get
            {
                // One constant for the class, not a per-instance value.
                return (ClientCertListRecord.RECORD_TYPE);
            }
        }

        /// <summary>
        /// nicknameへのアクセスアクセッサ
        /// </summary>
        public string Nickname
        {
            get
            {
                // Returns the stored reference; strings are immutable, so no copy is needed.
                return (nickname);
            }
        }

        /// <summary>
        /// corpIDへのアクセスアクセッサ
        /// </summary>
        public string CorpID
        {
            get
            {
                return (corpID);
            }
        }

        /// <summary>
        /// certIDへのアクセスアクセッサ
        /// </summary>
        public string CertID
        {
            get
            {
                return (this.certID);
            }
        }

        /// <summary>
        /// serialNoへのアクセスアクセッサ
        /// </summary>
        public string SerialNo
        {
            get
            {
                return (this.serialNo);
            }
        }

        /// <summary>
        /// validityPeriodNotBeforeへのアクセスアクセッサ
        /// </summary>
        public string ValidityPeriodNotBefore
        {
            get
            {
                // Validity start and end are separate strings, and nothing here checks that the
                // start comes before the end.
                return (this.validityPeriodNotBefore);
            }
        }

        /// <summary>
        /// validityPeriodNotAfterへのアクセスアクセッサ
        /// </summary>
        public string ValidityPeriodNotAfter
        {
            get
            {
                return (this.validityPeriodNotAfter);
            }
        }

        /// <summary>
        /// serviceEndDateへのアクセスアクセッサ
        /// </summary>
        public string ServiceEndDate
        {
            get
            {
                // The service end date is held apart from ValidityPeriodNotAfter, so the two
                // values may differ.
                return (this.serviceEndDate);
            }
        }

        /// <summary>
        /// certUpdatableStartDateへのアクセスアクセッサ
        /// </summary>
        public string CertUpdatableStartDate
        {
            get
            {
                // Its doc comment calls it a date and time, but it is held as an unparsed string
                // like the other date fields.
                return (this.certUpdatableStartDate);
            }
        }
    }
}
