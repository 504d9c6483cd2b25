/*
 * Holds the certificate serial numbers and message output timings read from a client-bound
 * certificate information file, along with fixed header rows that describe its columns. Each
 * header array starts with a row label, followed by one entry for each of the three serial number
 * columns. Every array getter returns a fresh copy, so callers cannot alter the static headers or
 * the stored values through it.
 */
using System.Collections.Generic;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// 括り付け証明書情報ファイルデータ
    /// </summary>
    internal class ClientCertFileData : IFileData
    {
        private const string RECORD_TYPE = "括り付け証明書情報";

        /// <summary>
        /// Element 0 is the row label; elements 1 to 3 name the three serial number columns and
        /// line up by position with ITEM_ATTRIBUTE_INFO and ITEM_LENGTH_INFO.
        /// </summary>
        private static readonly string[] ITEM_NAME_INFO =
                        {"項目名称", "証明書シリアル番号1（ANSER(SPC)）", "証明書シリアル番号2（ANSER(HT)）", "証明書シリアル番号3（全銀ファイル伝送）"};
    
        #region リスト情報

        private static readonly string[] ITEM_ATTRIBUTE_INFO =
                        {"属性情報", "C", "C", "C"};
                
        private static readonly string[] ITEM_LENGTH_INFO =
                        {"項目長", "*", "*", "*"};

        #endregion

        #region メンバ

        private string[] serialNo;
        /// <summary>
        /// Not described by the header arrays, which list only the serial number columns.
        /// </summary>
        private short[] messageOutputTiming;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Keeps the caller's arrays by reference, so changes the caller makes to them afterwards
        /// show up in later copies.
        /// </summary>
        public ClientCertFileData(string[] serialNo, short[] messageOutputTiming)
        {
            this.serialNo = serialNo;
            this.messageOutputTiming = messageOutputTiming;
        }

        #endregion

        #region IFileDataメンバ

        public string[] ItemNameInfo
        {
            get
            {
                string[] cp = new string[ITEM_NAME_INFO.Length];
                ITEM_NAME_INFO.CopyTo(cp, 0);
                return cp;
            }
        }

        public string[] ItemAttributeInfo
        {
            get
            {
                string[] cp = new string[ITEM_ATTRIBUTE_INFO.Length];
                ITEM_ATTRIBUTE_INFO.CopyTo(cp, 0);
                return cp;
            }
        }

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

        public string RecordType
        {
            get
            {
                return RECORD_TYPE;
            }
        }

        public string[] SerialNo
        {
            get
            {
                // Returns null when no array was given; otherwise returns a copy of the same
                // length.
                string[] cp = null;
                if (serialNo != null)
                {
                    cp = new string[serialNo.Length];
                    serialNo.CopyTo(cp, 0);
                }
                return cp;
            }
        }

        public short[] MessageOutputTiming
        {
            get
            {
                short[] cp = null;
                if(messageOutputTiming !=null)
                {
                    cp = new short[messageOutputTiming.Length];
                    messageOutputTiming.CopyTo(cp, 0);
                }
                return cp;
            }
        }
        #endregion
    }
}
