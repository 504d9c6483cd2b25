/*
 * Shows an error dialog for a client certificate whose service period has passed or which cannot
 * be found. The constructor chooses the message by expiryDateVisibility. With the date shown, it
 * fills the expired message and the formatted expiry date. Without it, it hides the date label,
 * uses the not-found message and moves the lower controls up to close the gap. Pressing OK only
 * closes the dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garvavan.Evvero.EBConnect.Notification.Forms
{
    /// <summary>
    /// クライアント証明書の利用可能期限切れの警告を表示するダイアログを表します。
    /// </summary>
    internal class ClientCertExpiryDateWarning : BaseClientCertExpiryDateForm
    {
        #region 定数

        /// <summary>
        /// 警告メッセージのフォーマットです。
        /// </summary>
        private const string FORMAT_WARNING_MESSAGE
            = "ご利用いただいている証明書{0}のサービス利用可能期限を過ぎているため、お取引が行えない可能性があります。";

        /// <summary>
        /// 警告メッセージのフォーマットです。
        /// </summary>
        private const string FORMAT_WARNING_MESSAGE_NO_CERT
            = "ご利用いただいている証明書{0}が見つからないため、お取引が行えません。";

        #endregion

        #region フィールド

        /// <summary>
        /// Laid out by InitializeComponent; lblMessage01 and lblExpiryDate get their final text in
        /// the constructor.
        /// </summary>
        private System.Windows.Forms.PictureBox picIcon;
        private System.Windows.Forms.Label lblMessage02;
        private System.Windows.Forms.Label lblMessage01;
        private System.Windows.Forms.Label lblExpiryDate;
        private System.Windows.Forms.Button btnOk;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components;

        #endregion

        #region 生成

        /// <summary>
        /// 証明書情報を指定してインスタンスを生成します。
        /// </summary>
        /// <param name="serialNo">シリアル番号</param>
        /// <param name="contentNames">コンテンツ名の配列</param>
        /// <param name="utcExpiryDate">サービス利用可能期限</param>
        /// <param name="expiryDateVisibility">サービス利用可能期限の表示可否</param>
        public ClientCertExpiryDateWarning(string serialNo, string[] contentNames, DateTime utcExpiryDate,
                                           bool expiryDateVisibility)
            : base(serialNo)
        {
            // Creates the labels and button before the constructor writes to them or moves them.
            InitializeComponent();

            string disContentName = FormatDispContentName(contentNames);

            if(expiryDateVisibility)
            {
                lblMessage01.Text = string.Format(FORMAT_WARNING_MESSAGE, disContentName);
                lblExpiryDate.Text = FormatServiceExpiryDate(utcExpiryDate);
                // Returns early so that the layout shift below only runs when the date label is
                // hidden.
                return;
            }

            lblExpiryDate.Visible = false;
            lblMessage01.Text = string.Format(FORMAT_WARNING_MESSAGE_NO_CERT, disContentName);

            // Negative with the designer layout: lblMessage01 ends at 16 + 48 = 64 and
            // lblMessage02 starts at 112, giving -48.
            int offsetHeight = lblMessage01.Bottom - lblMessage02.Top;
            // Adding the offset moves lblMessage02 up to 64 and the OK button from 170 to 122. The
            // form shrinks by 48, which removes the space the hidden date label used.
            lblMessage02.Top += offsetHeight;
            btnOk.Top += offsetHeight;
            this.Height += offsetHeight;
        }

        #endregion

        #region Disposeの実装

        /// <summary>
        /// このクラスによって使用されている全てのリソースを解放します。
        /// </summary>
        /// <param name="disposing">
        /// マネージ リソースとアンマネージ リソースの両方を解放する場合は true。
        /// アンマネージ リソースだけを解放する場合は false
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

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

        #region イベントハンドラ

        /// <summary>
        /// 警告アイコン描画時に発生します。
        /// </summary>
        private void OnPicIconPaint(object sender, PaintEventArgs e)
        {
            // Draws the system error icon, not the caution dialog's warning icon, at the picture
            // box's origin on each repaint.
            Icon icon = new Icon(SystemIcons.Error, SystemIcons.Error.Width, SystemIcons.Error.Height);
            e.Graphics.DrawIcon(icon, 0, 0);
        }

        /// <summary>
        /// 「OK」ボタンクリック時に発生します。
        /// </summary>
        private void OnBtnOkClick(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion
    }
}
