/*
 * Represents one Zengin checkpoint row: bank code, center code bytes, service code, checkpoint
 * data, connection phone number and address, plus a data record identifier and length. Values are
 * fixed at construction and read through getters. CenterCd is the only byte array and is copied on
 * read, while the string fields are returned directly. RecordType returns a class constant rather
 * than anything from the row.
 */
namespace Garvavan.Evvero.EBConnect.FileIO.Data.Zengin
{
    /// <summary>
    /// 全銀用チェックポイント情報ファイルのレコードを保持するクラス
    /// </summary>
    internal class CheckPointZenginRecord
    {
        /// <summary>
        /// レコード種類
        /// </summary>
        private const string RECORD_TYPE = "チェックポイント情報";

        /// <summary>
        /// 参加金融機関コード
        /// </summary>
        private string bankCd;

        /// <summary>
        /// センター試験局コード
        /// </summary>
        private byte[] centerCd;

        /// <summary>
        /// サービス区分コード
        /// </summary>
        private string serviceCd;

        /// <summary>
        /// チェックポイントデータ
        /// </summary>
        private string checkPointData;

        /// <summary>
        /// 参加金融機関接続先電話番号
        /// </summary>
        private string accessPointTel;

        /// <summary>
        /// 参加金融機関接続先アドレス
        /// </summary>
        private string accessPointAddress;

        /// <summary>
        /// データレコード識別子
        /// </summary>
        private string recordId;

        /// <summary>
        /// データレコード長
        /// </summary>
        private string recordLength;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        public CheckPointZenginRecord(
            string bankCd,
            byte[] centerCd,
            string serviceCd,
            string checkPointData,
            string accessPointTel,
            string accessPointAddress,
            string recordId,
            string recordLength
            )
        {
            //**********************************
            //引数割り当て
            //**********************************
            this.bankCd = bankCd;
            // The caller's byte array is stored by reference, so changes made to it after
            // construction show up through CenterCd; only the getter copies.
            this.centerCd = centerCd;
            this.serviceCd = serviceCd;
            this.checkPointData = checkPointData;
            this.accessPointTel = accessPointTel;
            this.accessPointAddress = accessPointAddress;
            this.recordId = recordId;
            // recordLength is kept as a string, not a number. Nothing here parses it or compares
            // it with the other fields.
            this.recordLength = recordLength;
        }
        /// <summary>
        /// recordTypeへのアクセスアクセッサ
        /// </summary>
        public string RecordType
        {
            get
            {
                return (CheckPointZenginRecord.RECORD_TYPE);
            }
        }

        /// <summary>
        /// bankCdへのアクセスアクセッサ
        /// </summary>
        public string BankCd
        {
            get
            {
                return (this.bankCd);
            }
        }

        /// <summary>
        /// centerCdへのアクセスアクセッサ
        /// </summary>
        public byte [] CenterCd
        {
            get
            {
                // Null gives null. Otherwise each call returns a new byte array, so editing the
                // result never alters the stored center code.
                byte[] retCenterCd = null;
                if (this.centerCd != null)
                {
                    retCenterCd = new byte[this.centerCd.Length];
                    this.centerCd.CopyTo(retCenterCd, 0);
                }
                return (retCenterCd);
            }
        }

        /// <summary>
        /// serviceCdへのアクセスアクセッサ
        /// </summary>
        public string ServiceCd
        {
            get
            {
                return (this.serviceCd);
            }
        }

        /// <summary>
        /// checkPointDataへのアクセスアクセッサ
        /// </summary>
        public string CheckPointData
        {
            get
            {
                // The checkpoint data is held as text exactly as passed to the constructor.
                return (this.checkPointData);
            }
        }

        /// <summary>
        /// accessPointTelへのアクセスアクセッサ
        /// </summary>
        public string AccessPointTel
        {
            get
            {
                return (this.accessPointTel);
            }
        }

        /// <summary>
        /// accessPointAddressへのアクセスアクセッサ
        /// </summary>
        public string AccessPointAddress
        {
            get
            {
                return (this.accessPointAddress);
            }
        }

        /// <summary>
        /// recordIdへのアクセスアクセッサ
        /// </summary>
        public string RecordId
        {
            get
            {
                return (this.recordId);
            }
        }

        /// <summary>
        /// recordLengthへのアクセスアクセッサ
        /// </summary>
        public string RecordLength
        {
            get
            {
                return (this.recordLength);
            }
        }
    }
}
