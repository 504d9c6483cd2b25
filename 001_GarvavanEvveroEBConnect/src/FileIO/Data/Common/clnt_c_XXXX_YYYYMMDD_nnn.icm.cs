/*
 * Holds the records of a client certificate list file, along with fixed header rows for its
 * columns. ClientCertListFileData keeps an array of ClientCertListRecord, and each record keeps
 * the eight string fields of one certificate in the same order as the header columns. The header
 * getters and Record return copies, so callers cannot change the static rows or the stored array
 * through them.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// クライアント証明書一覧情報ファイルデータ
    /// </summary>
    internal class ClientCertListFileData : IFileData
    {
        #region 定数
             
        /// <summary>
        /// Element 0 is the row label, and elements 1 to 8 name the columns in the order of
        /// ClientCertListRecord's constructor parameters. The attribute and length arrays follow
        /// the same positions; for example, 証明書ID sits at index 3 with attribute C and length 8.
        /// </summary>
        private static readonly string[] ITEM_NAME_INFO =
            {"項目名称", "証明書ニックネーム", "企業ID", "証明書ID", "証明書シリアル番号", "有効期間開始日",
                            "有効期間終了日", "サービス利用可能期限", "証明書更新可能開始日時"};

        private static readonly string[] ITEM_ATTRIBUTE_INFO =
                        {"属性情報", "C", "C", "C", "C", "C", "C", "C", "C"};

        /// <summary>
        /// Lengths are kept as strings, with * in the serial number position in place of a number.
        /// </summary>
        private static readonly string[] ITEM_LENGTH_INFO =
                        {"項目長", "20", "12", "8", "*", "19", "19", "19", "19"};

        #endregion

        #region メンバ

        private ClientCertListRecord[] record;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Stores the array by reference; a null array makes Record return null.
        /// </summary>
        public ClientCertListFileData(ClientCertListRecord[] record)
        {
            this.record = record;
        }

        #endregion

        #region IFileDataメンバ

        /// <summary>
        /// 項目名称情報
        /// </summary>
        public string[] ItemNameInfo
        {
            get
            {
                string[] cp = new string[ITEM_NAME_INFO.Length];
                ITEM_NAME_INFO.CopyTo(cp, 0);
                return cp;
            }
        }

        /// <summary>
        /// 属性情報
        /// </summary>
        public string[] ItemAttributeInfo
        {
            get
            {
                string[] cp = new string[ITEM_ATTRIBUTE_INFO.Length];
                ITEM_ATTRIBUTE_INFO.CopyTo(cp, 0);
                return cp;
            }
        }

        /// <summary>
        /// 項目長
        /// </summary>
        public string[] ItemLengthInfo
        {
            get
            {
                string[] cp = new string[ITEM_LENGTH_INFO.Length];
                ITEM_LENGTH_INFO.CopyTo(cp, 0);
                return cp;
            }
        }

        #endregion

        #region プロパティ

        public ClientCertListRecord[] Record
        {
            get
            {
                // Copies only the array, so the record objects are shared. They expose getters
                // only, so they cannot be changed through the copy.
                ClientCertListRecord[] cp = null;
                if (record != null)
                {
                    cp = new ClientCertListRecord[record.Length];
                    record.CopyTo(cp, 0);
                }
                return cp;
            }
        }
        #endregion
    }

    /// <summary>
    /// クライアント証明書情報レコード
    /// </summary>
    internal class ClientCertListRecord
    {
        #region 定数

        /// <summary>
        /// Every record reports this same RecordType.
        /// </summary>
        private const string RECORD_TYPE = "証明書情報";

        #endregion

        #region メンバ

        private string nickname;
        private string corpID;
        private string certID;
        private string serialNo;
        private string validityPeriodNotBefore;
        private string validityPeriodNotAfter;
        private string serviceEndDate;
        private string certUpdatableStartDate;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Keeps all eight values exactly as passed, with no format or length check, including the
        /// date fields.
        /// </summary>
        public ClientCertListRecord(
            string nickname,
            string corpID,
            string certID,
            string serialNo,
            string validityPeriodNotBefore,
            string validityPeriodNotAfter,
            string serviceEndDate,
            string certUpdatableStartDate)
        {
            this.nickname = nickname;
            this.corpID = corpID;
            this.certID = certID;
            this.serialNo = serialNo;
            this.validityPeriodNotBefore = validityPeriodNotBefore;
            this.validityPeriodNotAfter = validityPeriodNotAfter;
            this.serviceEndDate = serviceEndDate;
            this.certUpdatableStartDate = certUpdatableStartDate;
        }

        #endregion

        #region プロパティ

        public string RecordType
        {
            get
            {
                return RECORD_TYPE;
            }
        }

        public string Nickname
        {
            get
            {
                return nickname;
            }
        }

        public string CorpID
        {
            get
            {
                return corpID;
            }
        }

        public string CertID
        {
            get
            {
                return certID;
            }
        }

        public string SerialNo
        {
            get
            {
                return serialNo;
            }
        }

        public string ValidityPeriodNotBefore
        {
            get
            {
                return validityPeriodNotBefore;
            }
        }

        public string ValidityPeriodNotAfter
        {
            get
            {
                return validityPeriodNotAfter;
            }
        }

        public string ServiceEndDate
        {
            get
            {
                return serviceEndDate;
            }
        }

        public string CertUpdatableStartDate
        {
            get
            {
                return certUpdatableStartDate;
            }
        }
        #endregion
    }
}
