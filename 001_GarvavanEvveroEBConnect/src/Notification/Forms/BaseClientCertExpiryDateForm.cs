/*
 * Base form for the certificate expiry dialogs. It holds the certificate serial number that
 * ClientCertChecker reads back when a dialog is disposed, and it formats the bound content names
 * and the service expiry date for display.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Garvavan.Evvero.EBConnect.Notification.Forms
{
    /// <summary>
    /// クライアント証明書の有効期限の検証結果の表示画面のベースクラス。
    /// </summary>
    internal class BaseClientCertExpiryDateForm : Form
    {
        protected const string FORMAT_CONTENT_NAME = "（{0}）";
        protected const string FORMAT_EXPIRY_DATE = "サービス利用可能期限：yyyy年MM月dd日 HH時mm分";
        protected const string PUNCTUATION_MARK = "、";

        private string serialNo;

        public BaseClientCertExpiryDateForm()
            : base()
        {
        }

        /// <summary>
        /// The serial number is stored unchanged and read back through SerialNo. It may be null or
        /// empty for bindings that have no certificate serial.
        /// </summary>
        public BaseClientCertExpiryDateForm(string serialNo)
            : base()
        {
            this.serialNo = serialNo;
        }

        /// <summary>
        /// クライアント証明書シリアル番号。
        /// </summary>
        public string SerialNo { get { return serialNo; } }

        /// <summary>
        /// 画面上に表示する内容名を整形する。
        /// </summary>
        /// <param name="contentNames">内容名の配列</param>
        /// <returns>画面上に表示する内容名</returns>
        protected string FormatDispContentName(string[] contentNames)
        {
            string dispContentName = String.Empty;

            // For example, {"A", "", null, "B"} becomes "（A、B）". A null array, or one in which
            // every name is blank, yields an empty string, so the message shows no names.
            if (contentNames != null)
            {
                List<string> nonBlankContentNames = new List<string>();
                foreach (string contentName in contentNames)
                {
                    if (contentName != null && 0 < contentName.Length)
                    {
                        nonBlankContentNames.Add(contentName);
                    }
                }
                dispContentName = String.Join(PUNCTUATION_MARK, nonBlankContentNames.ToArray());

                if (0 < dispContentName.Length)
                {
                    dispContentName = String.Format(FORMAT_CONTENT_NAME, dispContentName);
                }
            }

            return dispContentName;
        }

        /// <summary>
        /// 画面上に表示するクライアント証明書のサービス利用可能期限を整形する。
        /// </summary>
        /// <param name="utcExpiryDate">クライアント証明書紐づけ情報のサービス利用可能期限（UTC）</param>
        /// <returns>画面上に表示するクライアント証明書のサービス利用可能期限</returns>
        protected string FormatServiceExpiryDate(DateTime utcExpiryDate)
        {
            // The stored value is treated as UTC and shown in local time. The Japanese characters
            // in the format string are copied through as literal text.
            DateTime expiryDate = utcExpiryDate.ToLocalTime();
            string expiryDateText = expiryDate.ToString(FORMAT_EXPIRY_DATE);
            return expiryDateText;
        }
    }
}
