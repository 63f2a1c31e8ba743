namespace Zalnenor.BeldeLix;

partial class LicFrmPayment
{
    private System.ComponentModel.IContainer? components = null;
    private System.Windows.Forms.PictureBox? picQR;
    private System.Windows.Forms.Label? lblTip;
    private System.Windows.Forms.Label? lblAccName;
    private System.Windows.Forms.Label? lblBankName;
    private System.Windows.Forms.Button? buttonClose;
    private System.Windows.Forms.Button? btnSaveInfo;
    private System.Windows.Forms.Button? btnSaveQR;
    private System.Windows.Forms.Label? lblNote;
    private System.Windows.Forms.LinkLabel? lnkChecksum;
    private System.Windows.Forms.GroupBox? grpBankName;
    private System.Windows.Forms.GroupBox? grpAccName;
    private System.Windows.Forms.GroupBox? grpAccNo;
    private System.Windows.Forms.Button? btnCopyAccNo;
    private System.Windows.Forms.Label? lblAccNo;
    private System.Windows.Forms.GroupBox? grpAmount;
    private System.Windows.Forms.Button? btnCopyAmount;
    private System.Windows.Forms.Label? lblAmount;
    private System.Windows.Forms.GroupBox? grpDescription;
    private System.Windows.Forms.Button? btnCopyDescription;
    private System.Windows.Forms.Label? lblDescription;

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new(typeof(LicFrmPayment));

        this.picQR               = new System.Windows.Forms.PictureBox();
        this.lblTip              = new System.Windows.Forms.Label();
        this.lblAccName          = new System.Windows.Forms.Label();
        this.lblBankName         = new System.Windows.Forms.Label();
        this.buttonClose         = new System.Windows.Forms.Button();
        this.btnSaveInfo         = new System.Windows.Forms.Button();
        this.btnSaveQR           = new System.Windows.Forms.Button();
        this.lblNote             = new System.Windows.Forms.Label();
        this.lnkChecksum         = new System.Windows.Forms.LinkLabel();
        this.grpBankName         = new System.Windows.Forms.GroupBox();
        this.grpAccName          = new System.Windows.Forms.GroupBox();
        this.grpAccNo            = new System.Windows.Forms.GroupBox();
        this.btnCopyAccNo        = new System.Windows.Forms.Button();
        this.lblAccNo            = new System.Windows.Forms.Label();
        this.grpAmount           = new System.Windows.Forms.GroupBox();
        this.btnCopyAmount       = new System.Windows.Forms.Button();
        this.lblAmount           = new System.Windows.Forms.Label();
        this.grpDescription      = new System.Windows.Forms.GroupBox();
        this.btnCopyDescription  = new System.Windows.Forms.Button();
        this.lblDescription      = new System.Windows.Forms.Label();

        ((System.ComponentModel.ISupportInitialize)this.picQR).BeginInit();
        this.grpBankName.SuspendLayout();
        this.grpAccName.SuspendLayout();
        this.grpAccNo.SuspendLayout();
        this.grpAmount.SuspendLayout();
        this.grpDescription.SuspendLayout();
        this.SuspendLayout();

        // picQR
        this.picQR.Location = new System.Drawing.Point(27, 62);
        this.picQR.Name = "picQR";
        this.picQR.Size = new System.Drawing.Size(256, 256);
        this.picQR.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
        this.picQR.TabIndex = 0;
        this.picQR.TabStop = false;

        // lblTip
        this.lblTip.AutoSize = true;
        this.lblTip.Font = new System.Drawing.Font("Segoe UI", 9.75F);
        this.lblTip.ForeColor = System.Drawing.Color.Blue;
        this.lblTip.Location = new System.Drawing.Point(11, 21);
        this.lblTip.Name = "lblTip";
        this.lblTip.Size = new System.Drawing.Size(602, 17);
        this.lblTip.TabIndex = 1;
        this.lblTip.Text = "Mở ứng dụng ngân hàng bất kỳ để quét mã QR hoặc chuyển khoản chính xác theo nội dung bên dưới";

        // lblAccName
        this.lblAccName.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
        this.lblAccName.ForeColor = System.Drawing.Color.Black;
        this.lblAccName.Location = new System.Drawing.Point(3, 15);
        this.lblAccName.Name = "lblAccName";
        this.lblAccName.Size = new System.Drawing.Size(288, 18);
        this.lblAccName.TabIndex = 2;
        this.lblAccName.Text = "LE VAN MINH";
        this.lblAccName.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        // lblBankName
        this.lblBankName.AutoEllipsis = true;
        this.lblBankName.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lblBankName.Font = new System.Drawing.Font("Segoe UI", 9.75F);
        this.lblBankName.ForeColor = System.Drawing.Color.Black;
        this.lblBankName.Location = new System.Drawing.Point(3, 19);
        this.lblBankName.Name = "lblBankName";
        this.lblBankName.Size = new System.Drawing.Size(288, 42);
        this.lblBankName.TabIndex = 2;
        this.lblBankName.Text = "[Vietcombank] Ngân hàng Thương mại Cổ phần Ngoại thương Việt Nam";
        this.lblBankName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

        // buttonClose
        this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.buttonClose.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
        this.buttonClose.Location = new System.Drawing.Point(386, 339);
        this.buttonClose.Name = "buttonClose";
        this.buttonClose.Size = new System.Drawing.Size(120, 40);
        this.buttonClose.TabIndex = 6;
        this.buttonClose.Text = "Đóng";
        this.buttonClose.UseVisualStyleBackColor = true;
        this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);

        // btnSaveInfo
        this.btnSaveInfo.BackColor = System.Drawing.Color.FromArgb(0, 119, 204);
        this.btnSaveInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnSaveInfo.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
        this.btnSaveInfo.ForeColor = System.Drawing.Color.White;
        this.btnSaveInfo.Location = new System.Drawing.Point(250, 339);
        this.btnSaveInfo.Name = "btnSaveInfo";
        this.btnSaveInfo.Size = new System.Drawing.Size(120, 40);
        this.btnSaveInfo.TabIndex = 5;
        this.btnSaveInfo.Text = "Lưu thông tin";
        this.btnSaveInfo.UseVisualStyleBackColor = false;
        this.btnSaveInfo.Click += new System.EventHandler(this.btnSaveInfo_Click);

        // btnSaveQR
        this.btnSaveQR.BackColor = System.Drawing.Color.FromArgb(0, 119, 204);
        this.btnSaveQR.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btnSaveQR.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
        this.btnSaveQR.ForeColor = System.Drawing.Color.White;
        this.btnSaveQR.Location = new System.Drawing.Point(113, 339);
        this.btnSaveQR.Name = "btnSaveQR";
        this.btnSaveQR.Size = new System.Drawing.Size(120, 40);
        this.btnSaveQR.TabIndex = 4;
        this.btnSaveQR.Text = "Lưu mã QR";
        this.btnSaveQR.UseVisualStyleBackColor = false;
        this.btnSaveQR.Click += new System.EventHandler(this.btnSaveQR_Click);

        // lblNote
        this.lblNote.AutoSize = true;
        this.lblNote.Location = new System.Drawing.Point(21, 401);
        this.lblNote.Name = "lblNote";
        this.lblNote.Size = new System.Drawing.Size(578, 15);
        this.lblNote.TabIndex = 2;
        this.lblNote.Text = "Lưu ý: Chỉ thanh toán theo thông tin hiển thị trên phần mềm tải từ nguồn chính thức và không bị chỉnh sửa.";

        // lnkChecksum
        this.lnkChecksum.AutoSize = true;
        this.lnkChecksum.Location = new System.Drawing.Point(325, 419);
        this.lnkChecksum.Name = "lnkChecksum";
        this.lnkChecksum.Size = new System.Drawing.Size(274, 15);
        this.lnkChecksum.TabIndex = 5;
        this.lnkChecksum.TabStop = true;
        this.lnkChecksum.Tag = "https://invo26.zalnenor.example/download";
        this.lnkChecksum.Text = "Kiểm tra tính nguyên vẹn của phần mềm tại đây →";
        this.lnkChecksum.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkChecksum_LinkClicked);

        // grpBankName
        this.grpBankName.Controls.Add(this.lblBankName);
        this.grpBankName.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
        this.grpBankName.Location = new System.Drawing.Point(305, 55);
        this.grpBankName.Name = "grpBankName";
        this.grpBankName.Size = new System.Drawing.Size(294, 64);
        this.grpBankName.TabIndex = 6;
        this.grpBankName.TabStop = false;
        this.grpBankName.Text = "Ngân hàng thụ hưởng";

        // grpAccName
        this.grpAccName.Controls.Add(this.lblAccName);
        this.grpAccName.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
        this.grpAccName.Location = new System.Drawing.Point(304, 129);
        this.grpAccName.Name = "grpAccName";
        this.grpAccName.Size = new System.Drawing.Size(294, 40);
        this.grpAccName.TabIndex = 7;
        this.grpAccName.TabStop = false;
        this.grpAccName.Text = "Chủ tài khoản";

        // grpAccNo
        this.grpAccNo.Controls.Add(this.btnCopyAccNo);
        this.grpAccNo.Controls.Add(this.lblAccNo);
        this.grpAccNo.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
        this.grpAccNo.Location = new System.Drawing.Point(302, 178);
        this.grpAccNo.Name = "grpAccNo";
        this.grpAccNo.Size = new System.Drawing.Size(294, 40);
        this.grpAccNo.TabIndex = 7;
        this.grpAccNo.TabStop = false;
        this.grpAccNo.Text = "Số tài khoản";

        this.btnCopyAccNo.Location = new System.Drawing.Point(218, 11);
        this.btnCopyAccNo.Name = "btnCopyAccNo";
        this.btnCopyAccNo.Size = new System.Drawing.Size(75, 25);
        this.btnCopyAccNo.TabIndex = 1;
        this.btnCopyAccNo.Text = "Sao chép";
        this.btnCopyAccNo.UseVisualStyleBackColor = true;
        this.btnCopyAccNo.Click += new System.EventHandler(this.btnCopyAccNo_Click);

        this.lblAccNo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
        this.lblAccNo.ForeColor = System.Drawing.Color.Black;
        this.lblAccNo.Location = new System.Drawing.Point(60, 15);
        this.lblAccNo.Name = "lblAccNo";
        this.lblAccNo.Size = new System.Drawing.Size(160, 18);
        this.lblAccNo.TabIndex = 2;
        this.lblAccNo.Text = "123456789";
        this.lblAccNo.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        // grpAmount
        this.grpAmount.Controls.Add(this.btnCopyAmount);
        this.grpAmount.Controls.Add(this.lblAmount);
        this.grpAmount.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
        this.grpAmount.Location = new System.Drawing.Point(302, 228);
        this.grpAmount.Name = "grpAmount";
        this.grpAmount.Size = new System.Drawing.Size(294, 40);
        this.grpAmount.TabIndex = 7;
        this.grpAmount.TabStop = false;
        this.grpAmount.Text = "Số tiền";

        this.btnCopyAmount.Location = new System.Drawing.Point(218, 11);
        this.btnCopyAmount.Name = "btnCopyAmount";
        this.btnCopyAmount.Size = new System.Drawing.Size(75, 25);
        this.btnCopyAmount.TabIndex = 2;
        this.btnCopyAmount.Text = "Sao chép";
        this.btnCopyAmount.UseVisualStyleBackColor = true;
        this.btnCopyAmount.Click += new System.EventHandler(this.btnCopyAmount_Click);

        this.lblAmount.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
        this.lblAmount.ForeColor = System.Drawing.Color.Black;
        this.lblAmount.Location = new System.Drawing.Point(60, 15);
        this.lblAmount.Name = "lblAmount";
        this.lblAmount.Size = new System.Drawing.Size(160, 18);
        this.lblAmount.TabIndex = 2;
        this.lblAmount.Text = "200.000 đ";
        this.lblAmount.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        // grpDescription
        this.grpDescription.Controls.Add(this.btnCopyDescription);
        this.grpDescription.Controls.Add(this.lblDescription);
        this.grpDescription.ForeColor = System.Drawing.Color.FromArgb(85, 85, 85);
        this.grpDescription.Location = new System.Drawing.Point(302, 277);
        this.grpDescription.Name = "grpDescription";
        this.grpDescription.Size = new System.Drawing.Size(294, 40);
        this.grpDescription.TabIndex = 7;
        this.grpDescription.TabStop = false;
        this.grpDescription.Text = "Nội dung chuyển khoản";

        this.btnCopyDescription.Location = new System.Drawing.Point(218, 11);
        this.btnCopyDescription.Name = "btnCopyDescription";
        this.btnCopyDescription.Size = new System.Drawing.Size(75, 25);
        this.btnCopyDescription.TabIndex = 3;
        this.btnCopyDescription.Text = "Sao chép";
        this.btnCopyDescription.UseVisualStyleBackColor = true;
        this.btnCopyDescription.Click += new System.EventHandler(this.btnCopyDescription_Click);

        this.lblDescription.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold);
        this.lblDescription.ForeColor = System.Drawing.Color.Black;
        this.lblDescription.Location = new System.Drawing.Point(60, 15);
        this.lblDescription.Name = "lblDescription";
        this.lblDescription.Size = new System.Drawing.Size(160, 18);
        this.lblDescription.TabIndex = 2;
        this.lblDescription.Text = "HGFDNV83";
        this.lblDescription.TextAlign = System.Drawing.ContentAlignment.TopCenter;

        // LicFrmPayment
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(624, 441);
        this.Controls.Add(this.lblNote);
        this.Controls.Add(this.grpDescription);
        this.Controls.Add(this.grpAmount);
        this.Controls.Add(this.grpAccNo);
        this.Controls.Add(this.grpAccName);
        this.Controls.Add(this.grpBankName);
        this.Controls.Add(this.buttonClose);
        this.Controls.Add(this.btnSaveQR);
        this.Controls.Add(this.btnSaveInfo);
        this.Controls.Add(this.lblTip);
        this.Controls.Add(this.picQR);
        this.Controls.Add(this.lnkChecksum);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.MaximumSize = new System.Drawing.Size(640, 480);
        this.MinimumSize = new System.Drawing.Size(640, 480);
        this.Name = "LicFrmPayment";
        this.ShowIcon = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = " Thanh toán";
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LicFrmPayment_FormClosing);
        this.Load += new System.EventHandler(this.LicFrmPayment_Load);

        ((System.ComponentModel.ISupportInitialize)this.picQR).EndInit();
        this.grpBankName.ResumeLayout(false);
        this.grpAccName.ResumeLayout(false);
        this.grpAccNo.ResumeLayout(false);
        this.grpAmount.ResumeLayout(false);
        this.grpDescription.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
