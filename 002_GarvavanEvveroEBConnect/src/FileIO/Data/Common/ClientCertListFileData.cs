/*
 * Holds the certificate list read from a client certificate information file as an array of
 * ClientCertListRecord rows, plus three static column tables. The tables line up by index: index 0
 * is the row label, and indexes 1 to 8 follow the order of ClientCertListRecord's constructor
 * parameters, as their names show. Each getter returns a copy, whether of a table or of the record
 * array.
 */
using System;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// 利用者証明書情報ファイルの実データ部を保持するクラス
    /// </summary>
    internal class ClientCertListFileData : IFileData
    {
        /// <summary>
        /// 項目名称情報
        /// </summary>
        private static readonly string[] ITEM_NAME_INFO =
        {
            "項目名称",
            "証明書ニックネーム",
            "企業ID",
            "証明書ID",
            "証明書シリアル番号",
            "有効期間開始日",
            "有効期間終了日",
            "サービス利用可能期限",
            "証明書更新可能開始日時"
        };

        /// <summary>
        /// 属性情報
        /// </summary>
        private static readonly string[] ITEM_ATTRIBUTE_INFO =
        {
            "属性情報",
            "C",
            "C",
            "C",
            "C",
            "C",
            "C",
            "C",
            "C"
        };

        /// <summary>
        /// 項目長
        /// </summary>
        private static readonly string[] ITEM_LENGTH_INFO =
        {
            "項目長",
            "20",
            "12",
            "8",
            "*",
            "19",
            "19",
            "19",
            "19"
        };

        /// <summary>
        /// Holds the caller's array reference without copying it.
        /// </summary>
        private ClientCertListRecord[] record;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="record">証明書情報レコード</param>
        public ClientCertListFileData(ClientCertListRecord[] record)
        {
            this.record = record;
        }

        /// <summary>
        /// 項目名称情報へのアクセスアクセッサ
        /// </summary>
        public string[] ItemNameInfo
        {
            get
            {
                string[] itemNameInfo = new string[ClientCertListFileData.ITEM_NAME_INFO.Length];
                ClientCertListFileData.ITEM_NAME_INFO.CopyTo(itemNameInfo, 0);

                return (itemNameInfo);
            }
        }

        /// <summary>
        /// 属性情報へのアクセスアクセッサ
        /// </summary>
        public string[] ItemAttributeInfo
        {
            get
            {
                string[] itemAttri = new string[ClientCertListFileData.ITEM_ATTRIBUTE_INFO.Length];
                ClientCertListFileData.ITEM_ATTRIBUTE_INFO.CopyTo(itemAttri, 0);

                return (itemAttri);
            }
        }

        /// <summary>
        /// 項目長情報へのアクセスアクセッサ
        /// </summary>
        public string[] ItemLengthInfo
        {
            get
            {
                string[] itemLength = new string[ClientCertListFileData.ITEM_LENGTH_INFO.Length];
                ClientCertListFileData.ITEM_LENGTH_INFO.CopyTo(itemLength, 0);

                return (itemLength);
            }
        }

        /// <summary>
        /// recordへのアクセスアクセッサ
        /// </summary>
        public ClientCertListRecord[] Record
        {
            get
            {
                ClientCertListRecord[] retRecord = null;
                if (this.record != null)
                {
                    // Only the array is copied. Its slots still point to the same
                    // ClientCertListRecord objects, which expose getters only. A caller may
                    // reorder or replace entries in the copy without affecting this object.
                    retRecord = new ClientCertListRecord[record.Length];
                    this.record.CopyTo(retRecord, 0);
                }

                return (retRecord);
            }
        }
    }
}
