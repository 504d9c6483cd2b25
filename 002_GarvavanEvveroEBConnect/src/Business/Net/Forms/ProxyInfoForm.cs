/*
 * Modal dialog that asks for the proxy user name and password. The credentials arrive and leave as
 * encrypted byte arrays. Init decrypts them and decodes them as Shift_JIS into the text boxes, and
 * OK encodes and encrypts the typed text back into the same fields. The caller then reads those
 * fields, and the save-password check box, through the public properties after the dialog closes.
 */
namespace Garvavan.Evvero.EBConnect.Business.Net.Forms
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using Garvavan.Evvero.EBConnect.Common;
  using Garvavan.Evvero.EBConnect.FileIO;
  using Garvavan.Evvero.EBConnect.Utilities;

  /// <summary>
  /// プロキシ認証情報入力画面
  /// </summary>
  internal class ProxyInfoForm : Form
  {
    #region 定数定義

    private const string LABEL_FIXED_MSG_1 = "インターネットに接続する際、プロキシサーバ({0})から認証を求められました。";

    private const string CANCEL_CONFIRM_TEXT = "認証をキャンセルした場合、今回のお取引は実施できず、\r\n通信エラーとなります。よろしいですか？";
    private const string CANCEL_CONFIRM_CAPTION = "プロキシ認証のキャンセル";

    private const string RESOURCE_NAME_ICON_KEYS = "rsc.Icons.keys.ico";

    /// <summary>
    /// A host name longer than this many characters is split onto two lines in the message label.
    /// </summary>
    private const int HOSTNAME_SPLIT_POINT = 18;

    #endregion

    #region フィールド

    /// <summary>
    /// プロキシサーバ情報
    /// </summary>
    private string hostName;

    /// <summary>
    /// ユーザ名
    /// </summary>
    private byte[] userName;
    /// <summary>
    /// パスワード
    /// </summary>
    private byte[] password;

    #endregion

    private System.ComponentModel.IContainer components;

    #region コントロールのプロパティ宣言

    /// <summary>
    /// ユーザ名
    /// </summary>
    public byte[] UserName
    {
      // Before OK this is the encrypted array passed to the constructor; after OK it is the newly
      // encrypted typed text.
      get
      {
        return this.userName;
      }
    }

    /// <summary>
    /// パスワード
    /// </summary>
    public byte[] Password
    {
      get
      {
        return this.password;
      }
    }

    /// <summary>
    /// パスワードを保存する　の状態
    /// </summary>
    public bool ChkPasswordChecked {
      // Reads the check box directly; this form does nothing else with its value.
      get
      {
        return this.chkPassword.Checked;
      }
    }

    #endregion

    private TextBox txtUserName;
    private TextBox txtPassword;
    private Label lblUserName;
    private Label lblPassword;
    private Label lblFixedMsg1;
    private Label lblFixedMsg2;
    private CheckBox chkPassword;
    private Button btnOk;
    private Button btnCancel;
    private PictureBox picIcon;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="hostName">プロキシサーバ情報</param>
    /// <param name="userName">ユーザ名</param>
    /// <param name="password">パスワード</param>
    public ProxyInfoForm(string hostName, byte[] userName, byte[] password)
    {
      // InitializeComponent must run before Init, because Init writes into the controls and relies
      // on the TextChanged handler already being attached to enable OK.
      InitializeComponent();
      this.hostName = hostName;
      this.userName = userName;
      this.password = password;
      Init();
    }

    /// <summary>
    /// 初期表示
    /// </summary>
    private void Init()
    {
      // プロキシサーバ情報の表示
      if (hostName != null)
      {
        string tmpstr = hostName;
        // For example, a 25-character host becomes its first 18 characters, a line break, and then
        // the remaining 7.
        if (HOSTNAME_SPLIT_POINT < hostName.Length)
        {
          tmpstr = hostName.Substring(0, HOSTNAME_SPLIT_POINT) + Environment.NewLine + hostName.Substring(HOSTNAME_SPLIT_POINT);
        }
        else
        {
          tmpstr = hostName;
        }
        this.lblFixedMsg1.Text = string.Format(LABEL_FIXED_MSG_1, tmpstr);
      }

      // ユーザ名の表示
      if (userName != null)
      {
        // Setting a non-empty user name here raises TextChanged and enables OK; an empty decrypted
        // name leaves OK disabled.
        txtUserName.Text = CommonConstants.ENCODING_SHIFT_JIS.GetString(
          DataUtilities.ByteArrayToCryptData(CryptMethod.Decrypt, userName));
      }
      // パスワードの表示
      if (password != null)
      {
        txtPassword.Text = CommonConstants.ENCODING_SHIFT_JIS.GetString(
          DataUtilities.ByteArrayToCryptData(CryptMethod.Decrypt, password));
      }

      // Loads the icon from an embedded resource found in EBConnectAPI's assembly under that
      // type's namespace.
      picIcon.Image = new System.Drawing.Bitmap(typeof(EBConnectAPI), RESOURCE_NAME_ICON_KEYS);
    }

    /// <summary>
    /// OKボタン押下時の処理
    /// </summary>
    /// <param name="sender">コントロール</param>
    /// <param name="e">イベント情報</param>
    private void btnOk_Click(object sender, EventArgs e)
    {
      // Both values are re-encrypted from the current text even when unchanged, and a blank
      // password still goes through encryption as zero bytes.
      userName = DataUtilities.ByteArrayToCryptData(CryptMethod.Encrypt, CommonConstants.ENCODING_SHIFT_JIS.GetBytes(txtUserName.Text));
      password = DataUtilities.ByteArrayToCryptData(CryptMethod.Encrypt, CommonConstants.ENCODING_SHIFT_JIS.GetBytes(txtPassword.Text));
      this.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.Close();
    }

    /// <summary>
    /// キャンセルボタン押下時の処理
    /// </summary>
    /// <param name="sender">コントロール</param>
    /// <param name="e">イベント情報</param>
    private void btnCancel_Click(object sender, EventArgs e)
    {
      // btnCancel's DialogResult is Cancel, so the form closes after this handler unless the
      // result is reset. No is the default button, so an accidental Enter does not cancel.
      DialogResult ret = MessageBox.Show(this,
        CANCEL_CONFIRM_TEXT,
        CANCEL_CONFIRM_CAPTION,
        MessageBoxButtons.YesNo,
        MessageBoxIcon.Warning,
        MessageBoxDefaultButton.Button2);

      // いいえ押下
      if (ret != System.Windows.Forms.DialogResult.Yes)
      {
        // Resetting to None keeps the dialog open when the user declines.
        DialogResult = System.Windows.Forms.DialogResult.None;
      }
      // はい押下
    }

    /// <summary>
    /// ユーザ名の入力チェック
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void txtUserName_TextChanged(object sender, EventArgs e)
    {
      // OK is enabled only while the user name is non-empty; the password may be empty.
      if (0 == txtUserName.Text.Length)
      {
        btnOk.Enabled = false;
      }
      else
      {
        btnOk.Enabled = true;
      }
    }


    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region コンポーネント デザイナで生成されたコード

    /// <summary>
    /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
    /// コード エディタで変更しないでください。
    /// </summary>
    private void InitializeComponent()
    {
      this.txtUserName = new System.Windows.Forms.TextBox();
      this.txtPassword = new System.Windows.Forms.TextBox();
      this.lblUserName = new System.Windows.Forms.Label();
      this.lblPassword = new System.Windows.Forms.Label();
      this.lblFixedMsg1 = new System.Windows.Forms.Label();
      this.lblFixedMsg2 = new System.Windows.Forms.Label();
      this.chkPassword = new System.Windows.Forms.CheckBox();
      this.btnOk = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.picIcon = new System.Windows.Forms.PictureBox();
      ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
      this.SuspendLayout();
      // 
      // txtUserName
      // 
      this.txtUserName.Location = new System.Drawing.Point(163, 98);
      this.txtUserName.MaxLength = 128;
      this.txtUserName.Name = "txtUserName";
      this.txtUserName.Size = new System.Drawing.Size(256, 19);
      this.txtUserName.TabIndex = 2;
      this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
      // 
      // txtPassword
      // 
      this.txtPassword.Location = new System.Drawing.Point(163, 124);
      this.txtPassword.MaxLength = 128;
      this.txtPassword.Name = "txtPassword";
      this.txtPassword.Size = new System.Drawing.Size(256, 19);
      this.txtPassword.TabIndex = 4;
      this.txtPassword.UseSystemPasswordChar = true;
      // 
      // lblUserName
      // 
      this.lblUserName.AutoSize = true;
      this.lblUserName.Location = new System.Drawing.Point(80, 101);
      this.lblUserName.Name = "lblUserName";
      this.lblUserName.Size = new System.Drawing.Size(65, 12);
      this.lblUserName.TabIndex = 1;
      this.lblUserName.Text = "ユーザ名(&U):";
      // 
      // lblPassword
      // 
      this.lblPassword.AutoSize = true;
      this.lblPassword.Location = new System.Drawing.Point(80, 127);
      this.lblPassword.Name = "lblPassword";
      this.lblPassword.Size = new System.Drawing.Size(69, 12);
      this.lblPassword.TabIndex = 3;
      this.lblPassword.Text = "パスワード(&P):";
      // 
      // lblFixedMsg1
      // 
      this.lblFixedMsg1.Location = new System.Drawing.Point(80, 16);
      this.lblFixedMsg1.Name = "lblFixedMsg1";
      this.lblFixedMsg1.Size = new System.Drawing.Size(368, 48);
      this.lblFixedMsg1.TabIndex = 0;
      this.lblFixedMsg1.Text = "インターネットに接続する際、プロキシサーバから認証を求められました。";
      // 
      // lblFixedMsg2
      // 
      this.lblFixedMsg2.AutoSize = true;
      this.lblFixedMsg2.Location = new System.Drawing.Point(80, 68);
      this.lblFixedMsg2.Name = "lblFixedMsg2";
      this.lblFixedMsg2.Size = new System.Drawing.Size(291, 24);
      this.lblFixedMsg2.TabIndex = 0;
      this.lblFixedMsg2.Text = "認証に使用するユーザ名およびパスワードを入力してください。\r\n※不明な場合はネットワーク管理者にお問い合わせください。";
      // 
      // chkPassword
      // 
      this.chkPassword.AutoSize = true;
      this.chkPassword.Location = new System.Drawing.Point(80, 153);
      this.chkPassword.Name = "chkPassword";
      this.chkPassword.Size = new System.Drawing.Size(156, 16);
      this.chkPassword.TabIndex = 5;
      this.chkPassword.Text = "このパスワードを保存する(&S)";
      this.chkPassword.UseVisualStyleBackColor = true;
      // 
      // btnOk
      // 
      this.btnOk.Enabled = false;
      this.btnOk.Location = new System.Drawing.Point(281, 175);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(86, 21);
      this.btnOk.TabIndex = 6;
      this.btnOk.Text = "OK";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(373, 175);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(88, 21);
      this.btnCancel.TabIndex = 7;
      this.btnCancel.Text = "キャンセル";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // picIcon
      // 
      this.picIcon.Location = new System.Drawing.Point(12, 12);
      this.picIcon.Name = "picIcon";
      this.picIcon.Size = new System.Drawing.Size(48, 48);
      this.picIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.picIcon.TabIndex = 9;
      this.picIcon.TabStop = false;
      // 
      // ProxyInfoForm
      // 
      this.AcceptButton = this.btnOk;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(474, 208);
      this.ControlBox = false;
      this.Controls.Add(this.picIcon);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOk);
      this.Controls.Add(this.chkPassword);
      this.Controls.Add(this.lblFixedMsg2);
      this.Controls.Add(this.lblFixedMsg1);
      this.Controls.Add(this.lblPassword);
      this.Controls.Add(this.lblUserName);
      this.Controls.Add(this.txtPassword);
      this.Controls.Add(this.txtUserName);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ProxyInfoForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "ネットワークパスワードの入力";
      this.TopMost = true;
      ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }


    #endregion

  }
}
