/*
 * Shows a warning dialog that a client certificate's service period is nearing its end, filling
 * the message and expiry-date labels through base-class formatting helpers. An optional checkbox
 * offers to hold the warning back until a given number of days before expiry. The constructor
 * stores a days index, and the Closed handler lowers it by one unless the dialog was closed with
 * OK while the box was ticked. The OK handler sets a flag just before closing so that the Closed
 * handler can tell how the dialog ended.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garvavan.Evvero.EBConnect.Notification.Forms
{
    /// <summary>
    /// クライアント証明書の利用可能期限を即す旨を表示するダイアログを表します。
    /// </summary>
    internal class ClientCertExpiryDateCaution : BaseClientCertExpiryDateForm
    {
        #region 定数

        /// <summary>
        /// 警告メッセージのフォーマットです。
        /// </summary>
        private const string FORMAT_CAUTION_MESSAGE
            = "ご利用いただいている証明書{0}のサービス利用可能期限が近づいています。";

        /// <summary>
        /// 次回以降の利用期限警告表示チェックのフォーマットです。
        /// </summary>
        private const string FORMAT_NEXT_EXPIRY_DATE
            = "サービス利用可能期限の{0}日前になるまで、このメッセージを表示しない。";

        #endregion

        #region フィールド/プロパティ

        /// <summary>
        /// 利用期限警告の日数インデックスを取得または設定します。
        /// </summary>
        private int nextCautionDaysIndex;

        /// <summary>
        /// 「OK」ボタンで閉じられたかどうかを取得または設定します。
        /// </summary>
        private bool isClosedByOkButton;

        /// <summary>
        /// Created and laid out in InitializeComponent; the constructor then overwrites the
        /// designer texts of lblMessage01, lblExpiryDate and chkNextCaution.
        /// </summary>
        private System.Windows.Forms.Label lblMessage01;
        private System.Windows.Forms.Label lblMessage02;
        private System.Windows.Forms.Label lblMessage03;
        private System.Windows.Forms.CheckBox chkNextCaution;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.PictureBox picIcon;
        private System.Windows.Forms.Label lblExpiryDate;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// 利用期限警告の日数インデックスを取得します。
        /// </summary>
        public int NextCautionDaysIndex
        {
            // Holds the constructor's index until the dialog closes, when the Closed handler may
            // have lowered it by one.
            get { return nextCautionDaysIndex; }
        }

        #endregion

        #region 生成

        /// <summary>
        /// 証明書情報を指定してインスタンスを生成します。
        /// </summary>
        /// <param name="serialNo">シリアル番号</param>
        /// <param name="contentNames">コンテンツ名の配列</param>
        /// <param name="utcExpiryDate">サービス利用可能期限</param>
        /// <param name="nextCautionDaysIndex">次回以降の利用期限警告日数の算出のためのインデックス</param>
        /// <param name="nextCautionDay">次回以降の利用期限警告日数</param>
        /// <param name="cautionCheckVisibility">次回以降の利用期限警告表示チェックの表示可非表示</param>
        public ClientCertExpiryDateCaution(
            string serialNo, string[] contentNames, DateTime utcExpiryDate,
            int nextCautionDaysIndex, short nextCautionDay, bool cautionCheckVisibility)
            : base(serialNo)
        {
            // Must run before the lines below, because it creates the labels and checkbox they
            // write to.
            InitializeComponent();

            string disContentName = FormatDispContentName(contentNames);

            lblMessage01.Text = string.Format(FORMAT_CAUTION_MESSAGE, disContentName);
            lblExpiryDate.Text = FormatServiceExpiryDate(utcExpiryDate);
            this.nextCautionDaysIndex = nextCautionDaysIndex;

            if(cautionCheckVisibility)
            {
                // nextCautionDay fills the {0} slot, so a value of 7 gives a checkbox text about 7
                // days before expiry.
                chkNextCaution.Text = string.Format(FORMAT_NEXT_EXPIRY_DATE, nextCautionDay.ToString());
            }
            else
            {
                // A hidden checkbox also turns off the index update in the Closed handler, which
                // only acts while the box is visible.
                chkNextCaution.Visible = false;
            }

            // Runs for a close through OK as well as for other closes, such as the title-bar close
            // button, so the index is settled however the dialog ends.
            Closed += new EventHandler(OnClientCertExpiryDateCautionClosed);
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
            this.lblMessage02.Text = "サービス利用可能期限を過ぎると、お取引を行うことができません。\r\nご利用いただいている証明書を更新するか、別の有効な証明書の再設定を行ってください。";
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
            this.lblExpiryDate.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold);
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

        #endregion

        #region イベントハンドラ

        /// <summary>
        /// 警告アイコン描画時に発生します。
        /// </summary>
        private void OnPicIconPaint(object sender, PaintEventArgs e)
        {
            // Draws the system warning icon at the picture box's origin, at the icon's own size,
            // on each repaint.
            Icon icon = new Icon(SystemIcons.Warning, SystemIcons.Warning.Width, SystemIcons.Warning.Height);
            e.Graphics.DrawIcon(icon, 0, 0);
        }

        /// <summary>
        /// 「OK」ボタンクリック時に発生します。
        /// </summary>
        private void OnBtnOkClick(object sender, EventArgs e)
        {
            // Set before Close so that the Closed handler, which runs during Close, sees that OK
            // was used.
            isClosedByOkButton = true;
            this.Close();
        }

        /// <summary>
        /// 利用期限警告ダイアログ終了時に発生します。
        /// </summary>
        private void OnClientCertExpiryDateCautionClosed(object sender, EventArgs e)
        {
            if(chkNextCaution.Visible)
            {
                // Equivalent to "not (OK and ticked)". With index 3, OK with the box ticked leaves
                // 3, while OK unticked or any other close gives 2.
                if((isClosedByOkButton && !chkNextCaution.Checked) || !isClosedByOkButton)
                {
                    nextCautionDaysIndex--;
                }
            }
            // Clears the flag so it only describes the close that was just handled.
            isClosedByOkButton = false;
        }

        #endregion
    }
}
