/*
 * Base form for the certificate expiry dialogs. It keeps the serial number that the checker's
 * Disposed handlers read back, and gives subclasses two formatters: one joins content names, the
 * other turns a UTC expiry into local display text.
 */
using System;
using System.Collections.Generic;


namespace Garvavan.Evvero.EBConnect.Notification.Forms {
    /// <summary>
    /// クライアント証明書有効期限チェック画面の基底クラス
    /// </summary>
    /// 
    internal class BaseClientCertExpiryDateForm : System.Windows.Forms.Form {

        /// <summary>
        /// コンテンツ名のフォーマット
        /// </summary>
        protected const string FORMAT_CONTENT_NAME = "（{0}）";


        /// <summary>
        /// 有効期限のフォーマット
        /// </summary>
        protected const string FORMAT_EXPIRY_DATE = "サービス利用可能期限：yyyy年MM月dd日 HH時mm分";


        /// <summary>
        /// 句読点
        /// </summary>
        protected const string PUNCTUATION_MARK = "、";


        /// <summary>
        /// Null when the parameterless constructor is used.
        /// </summary>
        private string serialNo;



        /// <summary>
        /// なにもしないコンストラクタ
        /// </summary>
        public BaseClientCertExpiryDateForm() {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="serialNo">シリアル番号</param>
        public BaseClientCertExpiryDateForm(string serialNo) {
            this.serialNo = serialNo;
        }


        /// <summary>
        /// シリアル番号
        /// </summary>
        public string SerialNo {
            get {
                return serialNo;
            }
        }


        /// <summary>
        /// 画面表示用のコンテンツ名が格納されたリストを元に、出力する文字列を作成する。
        /// </summary>
        protected String FormatDispContentName(string[] contentNames) {
            String message = string.Empty;
            // Null and empty names are dropped, and the rest are joined with 、 and wrapped in
            // full-width parentheses, so {"A", null, "", "B"} gives （A、B）. A null array or one
            // with no usable names gives an empty string.
            if (null != contentNames) {
                List<string> contentNameList = new List<string>();
                foreach (string contentName in contentNames) {
                    if (null != contentName && 0 < contentName.Length) {
                        contentNameList.Add(contentName);
                    }
                }
                message = string.Join(PUNCTUATION_MARK, contentNameList.ToArray());
                if (0 < message.Length) {
                    message = string.Format(FORMAT_CONTENT_NAME, message);
                }
            }
            return message;
        }


        /// <summary>
        /// 利用可能期限をフォーマットする
        /// </summary>
        protected String FormatServiceExpiryDate(DateTime utcExpiryDate) {
            // ToLocalTime treats Kind Unspecified as UTC and leaves a Local value unchanged; in
            // the format string only the y, M, d, H and m letters are replaced and the Japanese
            // text stays literal.
            DateTime localTime = utcExpiryDate.ToLocalTime();
            string ret = localTime.ToString(FORMAT_EXPIRY_DATE);
            return ret;
        }
    }
}
