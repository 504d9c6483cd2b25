/*
 * Warning dialog for a certificate that is missing or past its service expiry. The constructor
 * chooses between the expired message with its date and the no-certificate message, and in the
 * second case it pulls the lower controls up to fill the space left by the hidden date label. Its
 * SerialNo identifies the binding whose timing ClientCertChecker resets when the form is disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garvavan.Evvero.EBConnect.Notification.Forms
{
    /// <summary>
    /// クライアント証明書の有効期限の検証結果の表示画面（警告）。
    /// </summary>
    internal class ClientCertExpiryDateWarning : BaseClientCertExpiryDateForm
    {
        private const string FORMAT_WARNING_MESSAGE = "ご利用いただいている証明書{0}のサービス利用可能期限を過ぎているため、お取引が行えない可能性があります。";
        private const string FORMAT_WARNING_MESSAGE_NO_CERT = "ご利用いただいている証明書{0}が見つからないため、お取引が行えません。";

        private PictureBox picIcon;
        private Label lblMessage02;
        private Label lblMessage01;
        private Label lblExpiryDate;
        private Button btnOk;

        private System.ComponentModel.Container components = null;

        public ClientCertExpiryDateWarning(string serialNo, string[] contentNames, DateTime utcExpiryDate, bool expiryDateVisibility)
            : base(serialNo)
        {
            InitializeComponent();
            String dispContentName = FormatDispContentName(contentNames);
            // ClientCertChecker passes true only when a certificate exists but has expired. A
            // missing certificate arrives with false and DateTime.MinValue, and that date is never
            // formatted.
            if (expiryDateVisibility)
            {
                this.lblMessage01.Text = String.Format(FORMAT_WARNING_MESSAGE, dispContentName);
                this.lblExpiryDate.Text = FormatServiceExpiryDate(utcExpiryDate);
            }
            else
            {
                this.lblExpiryDate.Visible = false;
                this.lblMessage01.Text = String.Format(FORMAT_WARNING_MESSAGE_NO_CERT, dispContentName);
                // With the designer layout, topMove is (16 + 48) - 112 = -48. lblMessage02 moves
                // up to 64, the OK button moves up to 122, and the form becomes 48 pixels shorter.
                int topMove = lblMessage01.Bottom - this.lblMessage02.Top;
                this.lblMessage02.Top = this.lblMessage02.Top + topMove;
                this.btnOk.Top = this.btnOk.Top + topMove;
                this.Height = this.Height + topMove;
            }
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.lblMessage02 = new System.Windows.Forms.Label();
            this.lblMessage01 = new System.Windows.Forms.Label();
            this.lblExpiryDate = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // picIcon
            // 
            this.picIcon.Location = new System.Drawing.Point(16, 16);
            this.picIcon.Margin = new System.Windows.Forms.Padding(0);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(32, 32);
            this.picIcon.TabIndex = 10;
            this.picIcon.TabStop = false;
            this.picIcon.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPicIconPaint);
            // 
            // lblMessage02
            // 
            this.lblMessage02.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblMessage02.Location = new System.Drawing.Point(60, 112);
            this.lblMessage02.Name = "lblMessage02";
            this.lblMessage02.Size = new System.Drawing.Size(442, 32);
            this.lblMessage02.TabIndex = 0;
            this.lblMessage02.Text = "証明書を新規取得するか、別の有効な証明書の再設定を行ってください。";
            this.lblMessage02.UseCompatibleTextRendering = true;
            // 
            // lblMessage01
            // 
            this.lblMessage01.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblMessage01.Location = new System.Drawing.Point(60, 16);
            this.lblMessage01.Name = "lblMessage01";
            this.lblMessage01.Size = new System.Drawing.Size(442, 48);
            this.lblMessage01.TabIndex = 0;
            this.lblMessage01.Text = "ご利用いただいている証明書のサービス利用可能期限を過ぎているため、お取引が行えない可能性があります。";
            this.lblMessage01.UseCompatibleTextRendering = true;
            // 
            // lblExpiryDate
            // 
            this.lblExpiryDate.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
            this.lblExpiryDate.Location = new System.Drawing.Point(74, 77);
            this.lblExpiryDate.Name = "lblExpiryDate";
            this.lblExpiryDate.Size = new System.Drawing.Size(400, 20);
            this.lblExpiryDate.TabIndex = 0;
            this.lblExpiryDate.Text = FORMAT_EXPIRY_DATE;
            this.lblExpiryDate.UseCompatibleTextRendering = true;
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.btnOk.Location = new System.Drawing.Point(214, 170);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(86, 26);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseCompatibleTextRendering = true;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.OnBtnOkClick);
            // 
            // ClientCertExpiryDateWarning
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(514, 208);
            this.Controls.Add(this.lblMessage02);
            this.Controls.Add(this.lblMessage01);
            this.Controls.Add(this.lblExpiryDate);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClientCertExpiryDateWarning";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ご利用中の証明書について";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// アイコンを描画する。
        /// </summary>
        /// <param name="sender">送信元オブジェクト。</param>
        /// <param name="e">PaintEventArgsオブジェクト。</param>
        private void OnPicIconPaint(object sender, PaintEventArgs e)
        {
            // The error icon marks this as more severe than the caution dialog, which uses the
            // warning icon.
            Icon writingIcon = new Icon(SystemIcons.Error, SystemIcons.Error.Width, SystemIcons.Error.Height);
            e.Graphics.DrawIcon(writingIcon, 0, 0);
        }

        /// <summary>
        /// OKボタン押下時の動作を定義する。
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void OnBtnOkClick(object sender, EventArgs e)
        {
            // Closing ends ShowDialog on the dialog thread. Disposal there then resets the
            // binding's timing in ClientCertChecker.
            this.Close();
        }
    }
}
