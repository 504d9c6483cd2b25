/*
 * Carries the contents of a client certificate information file: serial numbers and message output
 * timing flags, plus fixed tables that describe the columns. The three static tables line up by
 * index, with a heading label at index 0 and one entry for each of the three serial number columns
 * after it. Every array getter returns a fresh copy. Callers can therefore edit what they receive
 * without touching the shared static tables or this object's stored arrays.
 */
using System;

namespace Garvavan.Evvero.EBConnect.FileIO.Data.Common
{
    /// <summary>
    /// 利用者証明書情報ファイルの実データ部を保持するクラス
    /// </summary>
    internal class ClientCertFileData : IFileData
    {
        /// <summary>
        /// レコード種類
        /// </summary>
        private const string RECORD_TYPE = "括り付け証明書情報";

        /// <summary>
        /// 項目情報
        /// </summary>
        private static readonly string[] ITEM_NAME_INFO =
        {
            "項目名称",
            "証明書シリアル番号1（ANSER(SPC)）",
            "証明書シリアル番号2（ANSER(HT)）",
            "証明書シリアル番号3（全銀ファイル伝送）"
        };

        /// <summary>
        /// Attribute row: "C" for each of the three serial number columns, in the same positions as
        /// ITEM_NAME_INFO.
        /// </summary>
        private static readonly string[] ITEM_ATTRIBUTE_INFO =
        {
            "属性情報",
            "C",
            "C",
            "C"
        };

        /// <summary>
        /// Length row: every column uses "*" rather than a numeric length, unlike the numeric
        /// lengths in ClientCertListFileData.
        /// </summary>
        private static readonly string[] ITEM_LENGTH_INFO =
        {
            "項目長",
            "*",
            "*",
            "*"
        };

        /// <summary>
        /// Holds the caller's array reference. Changes the caller makes to that array after
        /// construction show up through SerialNo; only the getter copies.
        /// </summary>
        private string[] serialNo;

        /// <summary>
        /// Stored by reference in the same way as serialNo.
        /// </summary>
        private short[] messageOutputTiming;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="serialNo">1:データ，2:項目名称，3:属性情，4:項目長，5:現在の証明書シリアル番号</param>
        /// <param name="messageOutputTiming">1:データ，2:項目名称，3:属性情，4:項目長，5:メッセージ出力タイミングフラグ</param>
        public ClientCertFileData(string[] serialNo, short[] messageOutputTiming)
        {
            //**********************************
            //引数割り当て
            //**********************************
            this.serialNo = serialNo;
            this.messageOutputTiming = messageOutputTiming;
        }

        /// <summary>
        /// 項目名称情報へのアクセスアクセッサ
        /// </summary>
        public string[] ItemNameInfo
        {
            get
            {
                // Copies the shared static table, so a caller that writes into the returned array
                // cannot change the header that every other instance sees.
                string[] itemNameInfo = new string[ClientCertFileData.ITEM_NAME_INFO.Length];
                ClientCertFileData.ITEM_NAME_INFO.CopyTo(itemNameInfo, 0);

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
                string[] itemAttri = new string[ClientCertFileData.ITEM_ATTRIBUTE_INFO.Length];
                ClientCertFileData.ITEM_ATTRIBUTE_INFO.CopyTo(itemAttri, 0);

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
                string[] itemLength = new string[ClientCertFileData.ITEM_LENGTH_INFO.Length];
                ClientCertFileData.ITEM_LENGTH_INFO.CopyTo(itemLength, 0);

                return (itemLength);
            }
        }

        /// <summary>
        /// RECORD_TYPEへのアクセスアクセッサ
        /// </summary>
        public string RecordType
        {
            get
            {
                // The same constant for every instance; it is not taken from any input.
                return (ClientCertFileData.RECORD_TYPE);
            }
        }

        /// <summary>
        /// serialNoへのアクセスアクセッサ
        /// </summary>
        public string[] SerialNo
        {
            get
            {
                // A null field is returned as null rather than as an empty array, so callers must
                // check for it.
                string[] retSerialNo = null;
                if (this.serialNo != null)
                {
                    // A shallow copy is enough here, because strings cannot be modified. The copy
                    // fully separates the result from the stored array.
                    retSerialNo = new string[this.serialNo.Length];
                    this.serialNo.CopyTo(retSerialNo, 0);
                }

                return (retSerialNo);
            }
        }

        /// <summary>
        /// messageOutputTimingへのアクセスアクセッサ
        /// </summary>
        public short[] MessageOutputTiming
        {
            get
            {
                short[] retMessageOutputTiming = null;
                if (this.messageOutputTiming != null)
                {
                    // Shorts are value types and are copied outright, so edits to the returned
                    // array never reach the stored flags.
                    retMessageOutputTiming = new short[this.messageOutputTiming.Length];
                    this.messageOutputTiming.CopyTo(retMessageOutputTiming, 0);
                }

                return (retMessageOutputTiming);
            }
        }
    }
}
