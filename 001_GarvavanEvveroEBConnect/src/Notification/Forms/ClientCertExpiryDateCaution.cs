/*
 * Caution dialog shown when a certificate's service expiry is near. It shows the bound content
 * names and the expiry date, and optionally a checkbox for skipping the caution until a later
 * threshold. Closing the dialog adjusts NextCautionDaysIndex, which ClientCertChecker reads when
 * the form is disposed to decide the next stored message timing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garvavan.Evvero.EBConnect.Notification.Forms
{
    /// <summary>
    /// クライアント証明書の有効期限の検証結果の表示画面（注意）。
    /// </summary>
    internal class ClientCertExpiryDateCaution : BaseClientCertExpiryDateForm
    {
        private const string FORMAT_CAUTION_MESSAGE = "ご利用いただいている証明書{0}のサービス利用可能期限が近づいています。";
        private const string FORMAT_NEXT_EXPIRY_DATE = "サービス利用可能期限の{0}日前になるまで、このメッセージを表示しない。";

        /// <summary>
        /// A zero-based index into the caution day thresholds. It is decremented on close unless
        /// the user asked to skip ahead.
        /// </summary>
        private int nextCautionDaysIndex;
        /// <summary>
        /// Distinguishes closing with OK from closing by any other means, such as the window's
        /// close button or a cancel from ClientCertChecker.
        /// </summary>
        private bool isClosedByOkButton;
        private Label lblMessage01;
        private Label lblMessage02;
        private Label lblMessage03;
        private CheckBox chkNextCaution;
        private Button btnOk;
        private PictureBox picIcon;
        private Label lblExpiryDate;

        private System.ComponentModel.Container components = null;

        public ClientCertExpiryDateCaution(string serialNo, string[] contentNames, DateTime utcExpiryDate,
                int nextCautionDaysIndex, short nextCautionDay, bool cautionCheckVisibility)
            : base(serialNo)
        {
            InitializeComponent();
            String dispContentName = FormatDispContentName(contentNames);
            this.lblMessage01.Text = String.Format(FORMAT_CAUTION_MESSAGE, dispContentName);
            this.lblExpiryDate.Text = FormatServiceExpiryDate(utcExpiryDate);
            this.nextCautionDaysIndex = nextCautionDaysIndex;

            // The day count is shown in the checkbox only when it can be used. When the checkbox
            // is hidden, closing leaves the index unchanged.
            if (cautionCheckVisibility)
            {
                this.chkNextCaution.Text = String.Format(FORMAT_NEXT_EXPIRY_DATE, nextCautionDay.ToString());
            }
            else
            {
                this.chkNextCaution.Visible = false;
            }

            // Runs when the form closes, before ShowDialog returns, so the index is final by the
            // time the form is disposed.
            this.Closed += new EventHandler(OnClientCertExpiryDateCautionClosed);
        }

        /// <summary>
        /// 使用しているリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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

        /// <summary>
        /// クライアント証明書警告回数。
        /// </summary>
        public int NextCautionDaysIndex { get { return nextCautionDaysIndex; } }

        /// <summary>
        /// Designer サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new System.Windows.Forms.Button();
            this.lblMessage01 = new System.Windows.Forms.Label();
            this.lblMessage02 = new System.Windows.Forms.Label();
            this.lblMessage03 = new System.Windows.Forms.Label();
            this.chkNextCaution = new System.Windows.Forms.CheckBox();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.lblExpiryDate = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.btnOk.Location = new System.Drawing.Point(214, 250);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(86, 26);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseCompatibleTextRendering = true;
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.OnBtnOkClick);
            // 
            // lblMessage01
            // 
            this.lblMessage01.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblMessage01.Location = new System.Drawing.Point(60, 16);
            this.lblMessage01.Name = "lblMessage01";
            this.lblMessage01.Size = new System.Drawing.Size(442, 48);
            this.lblMessage01.TabIndex = 0;
            this.lblMessage01.Text = "ご利用いただいている証明書のサービス利用可能期限が近づいています。";
            this.lblMessage01.UseCompatibleTextRendering = true;
            // 
            // lblMessage02
            // 
            this.lblMessage02.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblMessage02.Location = new System.Drawing.Point(60, 113);
            this.lblMessage02.Name = "lblMessage02";
            this.lblMessage02.Size = new System.Drawing.Size(442, 48);
            this.lblMessage02.TabIndex = 0;
            this.lblMessage02.Text = "サービス利用可能期限を過ぎると、お取引を行うことができません。\r\nご利用いただいている証明書を更新するか、別の有効な証明書の再設定を行っ" +
                "てください。";
            this.lblMessage02.UseCompatibleTextRendering = true;
            // 
            // lblMessage03
            // 
            this.lblMessage03.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblMessage03.Location = new System.Drawing.Point(60, 178);
            this.lblMessage03.Name = "lblMessage03";
            this.lblMessage03.Size = new System.Drawing.Size(442, 16);
            this.lblMessage03.TabIndex = 0;
            this.lblMessage03.Text = "※証明書の更新はサービス利用可能期限の30日前から行えます。";
            this.lblMessage03.UseCompatibleTextRendering = true;
            // 
            // chkNextCaution
            // 
            this.chkNextCaution.Location = new System.Drawing.Point(77, 211);
            this.chkNextCaution.Name = "chkNextCaution";
            this.chkNextCaution.Size = new System.Drawing.Size(397, 19);
            this.chkNextCaution.TabIndex = 1;
            this.chkNextCaution.Text = "サービス利用可能期限の[99]日前になるまで、このメッセージを表示しない。";
            this.chkNextCaution.UseCompatibleTextRendering = true;
            // 
            // picIcon
            // 
            this.picIcon.Location = new System.Drawing.Point(16, 16);
            this.picIcon.Margin = new System.Windows.Forms.Padding(0);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(32, 32);
            this.picIcon.TabIndex = 18;
            this.picIcon.TabStop = false;
            this.picIcon.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPicIconPaint);
            // 
            // lblExpiryDate
            // 
            this.lblExpiryDate.Font = new System.Drawing.Font("MS UI Gothic", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Regular | System.Drawing.FontStyle.Bold))));
            this.lblExpiryDate.Location = new System.Drawing.Point(74, 77);
            this.lblExpiryDate.Name = "lblExpiryDate";
            this.lblExpiryDate.Size = new System.Drawing.Size(400, 20);
            this.lblExpiryDate.TabIndex = 0;
            this.lblExpiryDate.Text = FORMAT_EXPIRY_DATE;
            this.lblExpiryDate.UseCompatibleTextRendering = true;
            // 
            // ClientCertExpiryDateCaution
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.ClientSize = new System.Drawing.Size(514, 288);
            this.Controls.Add(this.picIcon);
            this.Controls.Add(this.chkNextCaution);
            this.Controls.Add(this.lblMessage03);
            this.Controls.Add(this.lblMessage02);
            this.Controls.Add(this.lblMessage01);
            this.Controls.Add(this.lblExpiryDate);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClientCertExpiryDateCaution";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ご利用中の証明書について";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// アイコンを描画する。
        /// </summary>
        /// <param name="sender">送信元オブジェクト。</param>
        /// <param name="e">PaintEventArgsオブジェクト。</param>
        private void OnPicIconPaint(object sender, PaintEventArgs e)
        {
            // Uses the system warning icon, in contrast to the error icon used by the warning
            // dialog.
            Icon writingIcon = new Icon(SystemIcons.Warning, SystemIcons.Warning.Width, SystemIcons.Warning.Height);
            e.Graphics.DrawIcon(writingIcon, 0, 0);
        }

        /// <summary>
        /// OKボタン押下時の動作を定義する。
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void OnBtnOkClick(object sender, EventArgs e)
        {
            this.isClosedByOkButton = true;
            this.Close();
        }

        /// <summary>
        /// クライアント証明書の有効期限の検証結果の表示画面（注意）の終了時の動作を定義する。
        /// クライアント証明書警告回数を更新する。
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント</param>
        private void OnClientCertExpiryDateCautionClosed(object sender, EventArgs e)
        {
            if (this.chkNextCaution.Visible)
            {
                // The index is kept only when OK is pressed with the box ticked. For example,
                // index 1 stays 1 (stored as 2) when the box is ticked, and otherwise drops to 0
                // (stored as 1), so the same threshold applies next time.
                if ((this.isClosedByOkButton && !this.chkNextCaution.Checked) || !isClosedByOkButton)
                {
                    this.nextCautionDaysIndex--;
                }
            }
            // Cleared so that a later close of the same form is not treated as an OK press.
            this.isClosedByOkButton = false;
        }
    }
}
