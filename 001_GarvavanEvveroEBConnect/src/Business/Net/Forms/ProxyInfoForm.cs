/*
 * Shows a prompt for proxy credentials. The caller passes the proxy host name and stored user name
 * and password bytes; the form decrypts those bytes and pre-fills the text boxes. On OK it
 * encrypts the typed text back into the same fields, where the caller reads it through UserName,
 * Password and ChkPasswordChecked. The byte fields hold encrypted Shift_JIS text going in and
 * coming out, and only the text boxes hold plain text. Cancelling, by button or by the Escape key,
 * asks for confirmation, and OK stays disabled while the user name is empty.
 */
using System;
using System.Drawing;
using System.Web;
using System.Windows.Forms;
using Garvavan.Evvero.EBConnect.Common;
using Garvavan.Evvero.EBConnect.FileIO;
using Garvavan.Evvero.EBConnect.Utilities;

namespace Garvavan.Evvero.EBConnect.Business.Net.Forms
{
    /*************************************************************************/
    /// <summary>
    /// プロキシ認証
    /// </summary>
    /*************************************************************************/
    internal partial class ProxyInfoForm : System.Windows.Forms.Form
    {
        // ラベル固定メッセージ
        private const string LABEL_FIXED_MSG_1 = "インターネットに接続する際、プロキシサーバ({0})から認証を求められました。";

        // 確認メッセージ
        private const string CANCEL_CONFIRM_TEXT = "認証をキャンセルした場合、今回のお取引は実施できず、" + "\r\n"
                                                 + "通信エラーとなります。よろしいですか？";

        // キャプション
        private const string CANCEL_CONFIRM_CAPTION = "プロキシ認証のキャンセル";

        // ライブラリ・リソースファイルのアイコンファイル名
        private const string RESOURCE_NAME_ICON_KEYS = "rsc.Icons.keys.ico";

        // 改行位置
        private const int HOSTNAME_SPLIT_POINT = 18;

        // ホスト名
        private string hostName;

        // ユーザ名
        private byte[] userName;

        // パスワード
        private byte[] password;


        /*********************************************************************/
        /// <summary>
        /// ユーザ名を取得します
        /// </summary>
        /// <returns>
        /// ユーザ名
        /// </returns>
        /*********************************************************************/
        public byte[] UserName
        {
            // Returns the field itself, not a copy. After OK it is the newly encrypted user name;
            // otherwise it is the array the constructor received.
            get
            {
                return this.userName;
            }
        }

        /*********************************************************************/
        /// <summary>
        /// パスワードを取得します
        /// </summary>
        /// <returns>
        /// パスワード
        /// </returns>
        /*********************************************************************/
        public byte[] Password
        {
            // Like UserName, this returns the encrypted password array. After OK it is replaced
            // even when the password box was left empty.
            get
            {
                return this.password;
            }
        }

        /*********************************************************************/
        /// <summary>
        /// パスワード保存フラグを取得します
        /// </summary>
        /// <returns>
        /// パスワード保存チェックボックスのチェック状態
        /// </returns>
        /*********************************************************************/
        public bool ChkPasswordChecked
        {
            // Reads the check box at the moment of the call rather than a stored copy, so it
            // answers even after a cancel. It starts unchecked because the designer never sets
            // Checked.
            get
            {
                return chkPassword.Checked;
            }
        }

        #region コンストラクタ
        /*********************************************************************/
        /// <summary>
        /// 新しいインスタンスを初期化します
        /// </summary>
        /// <param name="hostName">
        /// ホスト名
        /// </param>
        /// <param name="userName">
        /// ユーザ名
        /// </param>
        /// <param name="password">
        /// パスワード
        /// </param>
        /*********************************************************************/
        public ProxyInfoForm(string hostName, byte[] userName, byte[] password)
        {
            // InitializeComponent must run first because Init writes to the controls it creates.
            // The fields must be assigned before Init because Init reads them.
            this.InitializeComponent();
            this.hostName = hostName;
            this.userName = userName;
            this.password = password;
            // The designer has already attached txtUserName_TextChanged, so the user name that
            // Init fills in raises that handler and enables OK when the decrypted name is
            // non-empty.
            this.Init();
        }
        #endregion


        /*********************************************************************/
        /// <summary>
        /// コントロールの初期化を行います。
        /// </summary>
        /*********************************************************************/
        private void Init()
        {
            // ホスト名設定
            if (this.hostName != null)
            {
                // 改行位置を抽出
                string hostNames = this.hostName;

                // 指定した長さを超える場合
                if (HOSTNAME_SPLIT_POINT < this.hostName.Length)
                {
                    // A host name longer than 18 characters gets a line break after its 18th
                    // character. For example, a 30-character name becomes its first 18 characters,
                    // a newline, then the remaining 12. A name of exactly 18 characters stays on
                    // one line.
                    hostNames = this.hostName.Substring(0, HOSTNAME_SPLIT_POINT)
                                + Environment.NewLine
                                + this.hostName.Substring(HOSTNAME_SPLIT_POINT);
                }
                else
                {
                    hostNames = this.hostName;
                }

                // The host is inserted at the {0} placeholder. When hostName is null this whole
                // step is skipped, and the designer's text, which names no host, stays on the
                // label.
                this.lblFixedMsg1.Text = string.Format(LABEL_FIXED_MSG_1, hostNames);
            }

            //ユーザ名設定
            if (this.userName != null)
            {
                // The stored bytes are decrypted with DataUtilities.ByteArrayToCryptData and read
                // as Shift_JIS. That is the same encoding btnOk_Click uses when it turns the text
                // back into bytes.
                this.txtUserName.Text = CommonConstants.ENCODING_SHIFT_JIS.GetString(
                                             DataUtilities.ByteArrayToCryptData(
                                                  CryptMethod.Decrypt, this.userName));
            }

            // パスワード設定
            if (this.password != null)
            {
                // The password is decrypted the same way as the user name. A null password leaves
                // the box empty, and the box masks its text with the system password character.
                this.txtPassword.Text = CommonConstants.ENCODING_SHIFT_JIS.GetString(
                                              DataUtilities.ByteArrayToCryptData(
                                                   CryptMethod.Decrypt, this.password));
            }

            // アイコン設定
            this.picIcon.Image = new Bitmap(typeof(CAConnectAPI),
              RESOURCE_NAME_ICON_KEYS);
        }

        /*********************************************************************/
        /// <summary>
        /// [OK]ボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        /*********************************************************************/
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // 暗号化したユーザ名をプロパティにセット
            this.userName
                = DataUtilities.ByteArrayToCryptData(
                      CryptMethod.Encrypt,
                      CommonConstants.ENCODING_SHIFT_JIS.GetBytes(this.txtUserName.Text));


            // 暗号化したパスワードをプロパティにセット
            this.password
                = DataUtilities.ByteArrayToCryptData(
                      CryptMethod.Encrypt,
                      CommonConstants.ENCODING_SHIFT_JIS.GetBytes(
                          this.txtPassword.Text));

            // ダイアログ結果の終了値
            this.DialogResult = DialogResult.OK;

            // フォームのクローズ
            this.Close();
        }

        /*********************************************************************/
        /// <summary>
        /// [キャンセル]ボタンクリックイベントハンドラ
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        /*********************************************************************/
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // キャンセル確認メッセージを表示
            // キャンセルの場合キャンセルをセットする
            if (MessageBox.Show(this, CANCEL_CONFIRM_TEXT, CANCEL_CONFIRM_CAPTION,
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                // The Cancel button's DialogResult has already set the form's result to Cancel
                // before this handler runs, and that result would close the form. Resetting it to
                // None keeps the form open unless the user answers Yes. No is the default button,
                // and Escape reaches this handler too, through CancelButton.
                this.DialogResult = DialogResult.None;
            }
        }

        /*********************************************************************/
        /// <summary>
        /// テキスト変更イベントにより制御
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベントデータ</param>
        /*********************************************************************/
        private void txtUserName_TextChanged(object sender, System.EventArgs e)
        {
            // OK depends only on the user name; an empty password is allowed. A name made only of
            // spaces counts as non-empty.
            if (this.txtUserName.Text.Length == 0)
            {
                this.btnOk.Enabled = false;
            }
            else
            {
                this.btnOk.Enabled = true;
            }
        }
    }
}
