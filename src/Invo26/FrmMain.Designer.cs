namespace Invo26
{
    public partial class FrmMain : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            pnlHeader = new System.Windows.Forms.Panel();
            lblHeaderTitle = new System.Windows.Forms.Label();
            statusStrip = new System.Windows.Forms.StatusStrip();
            progressBar = new System.Windows.Forms.ToolStripProgressBar();
            lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            btnErrorLog = new System.Windows.Forms.ToolStripDropDownButton();
            btnDeleteErrorLog = new System.Windows.Forms.ToolStripMenuItem();
            btnOpenErrorLogLocation = new System.Windows.Forms.ToolStripMenuItem();
            btnViewErrorLog = new System.Windows.Forms.ToolStripMenuItem();
            lnkCopyright = new System.Windows.Forms.ToolStripStatusLabel();
            tabMain = new System.Windows.Forms.TabControl();
            tabInvoices = new System.Windows.Forms.TabPage();
            tabI_grp3 = new System.Windows.Forms.GroupBox();
            chkConfig = new System.Windows.Forms.CheckBox();
            chkData = new System.Windows.Forms.CheckBox();
            lblAttentionContent = new System.Windows.Forms.Label();
            lblAttention = new System.Windows.Forms.Label();
            btnUpload = new System.Windows.Forms.Button();
            tabI_grp2 = new System.Windows.Forms.GroupBox();
            rtbResults = new System.Windows.Forms.RichTextBox();
            lblResult = new System.Windows.Forms.Label();
            lnkSaveXml = new System.Windows.Forms.LinkLabel();
            lnkSaveBang2 = new System.Windows.Forms.LinkLabel();
            tabI_grp1 = new System.Windows.Forms.GroupBox();
            lnkRefreshData = new System.Windows.Forms.LinkLabel();
            cbbDataSheet = new System.Windows.Forms.ComboBox();
            lblDataSheet = new System.Windows.Forms.Label();
            lnkSaveBang1 = new System.Windows.Forms.LinkLabel();
            txtDataFile = new System.Windows.Forms.TextBox();
            btnSelectDataFile = new System.Windows.Forms.Button();
            tabDownloadInvoice = new System.Windows.Forms.TabPage();
            pnlDownloadWrapper = new System.Windows.Forms.Panel();
            grpDownload_Results = new System.Windows.Forms.GroupBox();
            rtbDownload_Results = new System.Windows.Forms.RichTextBox();
            btnDownload_Start = new System.Windows.Forms.Button();
            grpDownload_Output = new System.Windows.Forms.GroupBox();
            radDownload_SubFolderByInvNo = new System.Windows.Forms.RadioButton();
            radDownload_SubFolderByFormat = new System.Windows.Forms.RadioButton();
            grpDownload_isMerge = new System.Windows.Forms.GroupBox();
            chkDownload_SingleFile = new System.Windows.Forms.CheckBox();
            chkDownload_MultiFiles = new System.Windows.Forms.CheckBox();
            chkDownload_SubFolder = new System.Windows.Forms.CheckBox();
            grpDownload_FileFormat = new System.Windows.Forms.GroupBox();
            chkDownload_xml = new System.Windows.Forms.CheckBox();
            chkDownload_html = new System.Windows.Forms.CheckBox();
            chkDownload_pdf = new System.Windows.Forms.CheckBox();
            btnDownload_ChooseDestination = new System.Windows.Forms.Button();
            txtDownload_Destination = new System.Windows.Forms.TextBox();
            grpDownload_InvsInfo = new System.Windows.Forms.GroupBox();
            nudDownload_ToNo = new System.Windows.Forms.NumericUpDown();
            nudDownload_FromNo = new System.Windows.Forms.NumericUpDown();
            txtDownload_InvSerial = new System.Windows.Forms.TextBox();
            txtDownload_InvPattern = new System.Windows.Forms.TextBox();
            lblDownload_ToNo = new System.Windows.Forms.Label();
            lblDownload_InvSerial = new System.Windows.Forms.Label();
            lblDownload_FromNo = new System.Windows.Forms.Label();
            lblDownload_invPattern = new System.Windows.Forms.Label();
            lblDownloadTitle = new System.Windows.Forms.Label();
            tabAccount = new System.Windows.Forms.TabPage();
            pnlAccountWrapper = new System.Windows.Forms.Panel();
            btnImportConfig = new System.Windows.Forms.Button();
            btnExportConfig = new System.Windows.Forms.Button();
            btnDeleteConfig = new System.Windows.Forms.Button();
            btnSaveConfig = new System.Windows.Forms.Button();
            cbbProfile = new System.Windows.Forms.ComboBox();
            lblProfile = new System.Windows.Forms.Label();
            tabA_grp1 = new System.Windows.Forms.GroupBox();
            chkCfgDefault = new System.Windows.Forms.CheckBox();
            lblCfgName = new System.Windows.Forms.Label();
            txtCfgName = new System.Windows.Forms.TextBox();
            grp_inp_invoiceInfo = new System.Windows.Forms.GroupBox();
            lblInvoicePattern = new System.Windows.Forms.Label();
            txtInvoicePattern = new System.Windows.Forms.TextBox();
            lblInvoiceSerial = new System.Windows.Forms.Label();
            txtInvoiceSerial = new System.Windows.Forms.TextBox();
            grp_inp_wsAccount = new System.Windows.Forms.GroupBox();
            lblWsAccountPass = new System.Windows.Forms.Label();
            txtWsAccountPass = new System.Windows.Forms.TextBox();
            lblWsAccount = new System.Windows.Forms.Label();
            txtWsAccount = new System.Windows.Forms.TextBox();
            grp_inp_account = new System.Windows.Forms.GroupBox();
            lblAccountPass = new System.Windows.Forms.Label();
            txtAccountPass = new System.Windows.Forms.TextBox();
            lblAccount = new System.Windows.Forms.Label();
            txtAccount = new System.Windows.Forms.TextBox();
            grp_inp_url = new System.Windows.Forms.GroupBox();
            txtUrl = new System.Windows.Forms.TextBox();
            txtTaxCode = new System.Windows.Forms.TextBox();
            chkUrl = new System.Windows.Forms.RadioButton();
            chkTaxCode = new System.Windows.Forms.RadioButton();
            tabAbout = new System.Windows.Forms.TabPage();
            pnlAboutContentWrapper = new System.Windows.Forms.Panel();
            txtAboutContent = new System.Windows.Forms.RichTextBox();
            pnlSidebar = new System.Windows.Forms.Panel();
            btnNavChkUpdate = new System.Windows.Forms.Button();
            btnNavPrivacy = new System.Windows.Forms.Button();
            btnNavUsage = new System.Windows.Forms.Button();
            btnNavInfo = new System.Windows.Forms.Button();
            tabSupport = new System.Windows.Forms.TabPage();
            pnlContactWrapper = new System.Windows.Forms.Panel();
            pnlGrpCaidao = new System.Windows.Forms.Panel();
            lblTitleGrpCaidao = new System.Windows.Forms.Label();
            picGrpCaidao = new System.Windows.Forms.PictureBox();
            btnGrpCaidao = new System.Windows.Forms.Button();
            lblGrpCaidao = new System.Windows.Forms.Label();
            pnlGrpTelegram = new System.Windows.Forms.Panel();
            lblTitleGrpTelegram = new System.Windows.Forms.Label();
            picGrpTelegram = new System.Windows.Forms.PictureBox();
            btnJoinGrpTelegram = new System.Windows.Forms.Button();
            lblGrpTelegram = new System.Windows.Forms.Label();
            pnlZalo = new System.Windows.Forms.Panel();
            lblTitleGrpZalo = new System.Windows.Forms.Label();
            picGrpZalo = new System.Windows.Forms.PictureBox();
            btnJoinGrpZalo = new System.Windows.Forms.Button();
            lblGrpZalo = new System.Windows.Forms.Label();
            pnlContact = new System.Windows.Forms.Panel();
            lnkTel = new System.Windows.Forms.LinkLabel();
            lnkFeedback = new System.Windows.Forms.LinkLabel();
            lnkEmail = new System.Windows.Forms.LinkLabel();
            btnContact = new System.Windows.Forms.Button();
            lnkWebsite = new System.Windows.Forms.LinkLabel();
            lblTel = new System.Windows.Forms.Label();
            lblEmail = new System.Windows.Forms.Label();
            lblWebsite = new System.Windows.Forms.Label();
            lblAuthor = new System.Windows.Forms.Label();
            picLogo = new System.Windows.Forms.PictureBox();
            openFileDialog = new System.Windows.Forms.OpenFileDialog();
            saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            pnlHeader.SuspendLayout();
            statusStrip.SuspendLayout();
            tabMain.SuspendLayout();
            tabInvoices.SuspendLayout();
            tabI_grp3.SuspendLayout();
            tabI_grp2.SuspendLayout();
            tabI_grp1.SuspendLayout();
            tabDownloadInvoice.SuspendLayout();
            pnlDownloadWrapper.SuspendLayout();
            grpDownload_Results.SuspendLayout();
            grpDownload_Output.SuspendLayout();
            grpDownload_isMerge.SuspendLayout();
            grpDownload_FileFormat.SuspendLayout();
            grpDownload_InvsInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudDownload_ToNo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nudDownload_FromNo).BeginInit();
            tabAccount.SuspendLayout();
            pnlAccountWrapper.SuspendLayout();
            tabA_grp1.SuspendLayout();
            grp_inp_invoiceInfo.SuspendLayout();
            grp_inp_wsAccount.SuspendLayout();
            grp_inp_account.SuspendLayout();
            grp_inp_url.SuspendLayout();
            tabAbout.SuspendLayout();
            pnlAboutContentWrapper.SuspendLayout();
            pnlSidebar.SuspendLayout();
            tabSupport.SuspendLayout();
            pnlContactWrapper.SuspendLayout();
            pnlGrpCaidao.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picGrpCaidao).BeginInit();
            pnlGrpTelegram.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picGrpTelegram).BeginInit();
            pnlZalo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picGrpZalo).BeginInit();
            pnlContact.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picLogo).BeginInit();
            SuspendLayout();
            // 
            // pnlHeader
            // 
            pnlHeader.BackColor = System.Drawing.Color.FromArgb(0, 119, 204);
            pnlHeader.Controls.Add(lblHeaderTitle);
            pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            pnlHeader.Location = new System.Drawing.Point(0, 0);
            pnlHeader.Name = "pnlHeader";
            pnlHeader.Size = new System.Drawing.Size(784, 50);
            pnlHeader.TabIndex = 0;
            // 
            // lblHeaderTitle
            // 
            lblHeaderTitle.Anchor = System.Windows.Forms.AnchorStyles.None;
            lblHeaderTitle.AutoSize = true;
            lblHeaderTitle.Font = new System.Drawing.Font("Segoe UI Black", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 163);
            lblHeaderTitle.ForeColor = System.Drawing.Color.White;
            lblHeaderTitle.Location = new System.Drawing.Point(204, 15);
            lblHeaderTitle.Name = "lblHeaderTitle";
            lblHeaderTitle.Size = new System.Drawing.Size(376, 21);
            lblHeaderTitle.TabIndex = 0;
            lblHeaderTitle.Text = "CÔNG CỤ TẠO HÓA ĐƠN ĐIỆN TỬ HÀNG LOẠT";
            // 
            // statusStrip
            // 
            statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { progressBar, lblStatus, btnErrorLog, lnkCopyright });
            statusStrip.Location = new System.Drawing.Point(0, 409);
            statusStrip.Name = "statusStrip";
            statusStrip.Size = new System.Drawing.Size(784, 22);
            statusStrip.SizingGrip = false;
            statusStrip.TabIndex = 1;
            // 
            // progressBar
            // 
            progressBar.Name = "progressBar";
            progressBar.Size = new System.Drawing.Size(100, 16);
            progressBar.Step = 1;
            progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            progressBar.Visible = false;
            // 
            // lblStatus
            // 
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new System.Drawing.Size(409, 17);
            lblStatus.Spring = true;
            lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnErrorLog
            // 
            btnErrorLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            btnErrorLog.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { btnDeleteErrorLog, btnOpenErrorLogLocation, btnViewErrorLog });
            btnErrorLog.ForeColor = System.Drawing.Color.SaddleBrown;
            btnErrorLog.Image = (System.Drawing.Image)resources.GetObject("btnErrorLog.Image");
            btnErrorLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            btnErrorLog.Name = "btnErrorLog";
            btnErrorLog.Size = new System.Drawing.Size(77, 20);
            btnErrorLog.Text = "Nhật ký lỗi";
            btnErrorLog.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnErrorLog.ToolTipText = "Error Log";
            // 
            // btnDeleteErrorLog
            // 
            btnDeleteErrorLog.Name = "btnDeleteErrorLog";
            btnDeleteErrorLog.Size = new System.Drawing.Size(180, 22);
            btnDeleteErrorLog.Text = "Xóa nhật ký";
            btnDeleteErrorLog.ToolTipText = "Xóa dữ liệu nhật ký lỗi";
            btnDeleteErrorLog.Click += btnDeleteErrorLog_Click;
            // 
            // btnOpenErrorLogLocation
            // 
            btnOpenErrorLogLocation.Name = "btnOpenErrorLogLocation";
            btnOpenErrorLogLocation.Size = new System.Drawing.Size(180, 22);
            btnOpenErrorLogLocation.Text = "Mở vị trí file";
            btnOpenErrorLogLocation.ToolTipText = "Mở thư mục lưu file nhật ký";
            btnOpenErrorLogLocation.Click += btnOpenErrorLogLocation_Click;
            // 
            // btnViewErrorLog
            // 
            btnViewErrorLog.Name = "btnViewErrorLog";
            btnViewErrorLog.Size = new System.Drawing.Size(180, 22);
            btnViewErrorLog.Text = "Xem nhật ký";
            btnViewErrorLog.ToolTipText = "Xem nội dung nhật ký";
            btnViewErrorLog.Click += btnViewErrorLog_Click;
            // 
            // lnkCopyright
            // 
            lnkCopyright.AutoSize = false;
            lnkCopyright.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic);
            lnkCopyright.IsLink = true;
            lnkCopyright.Name = "lnkCopyright";
            lnkCopyright.Size = new System.Drawing.Size(150, 17);
            lnkCopyright.Tag = "https://author.example";
            lnkCopyright.Text = "Powered by DevStudio";
            lnkCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            lnkCopyright.ToolTipText = "https://author.example";
            // 
            // tabMain
            // 
            tabMain.Controls.Add(tabInvoices);
            tabMain.Controls.Add(tabDownloadInvoice);
            tabMain.Controls.Add(tabAccount);
            tabMain.Controls.Add(tabAbout);
            tabMain.Controls.Add(tabSupport);
            tabMain.Dock = System.Windows.Forms.DockStyle.Fill;
            tabMain.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tabMain.ItemSize = new System.Drawing.Size(150, 30);
            tabMain.Location = new System.Drawing.Point(0, 50);
            tabMain.Multiline = true;
            tabMain.Name = "tabMain";
            tabMain.RightToLeft = System.Windows.Forms.RightToLeft.No;
            tabMain.SelectedIndex = 0;
            tabMain.ShowToolTips = true;
            tabMain.Size = new System.Drawing.Size(784, 359);
            tabMain.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            tabMain.TabIndex = 0;
            // 
            // tabInvoices
            // 
            tabInvoices.Controls.Add(tabI_grp3);
            tabInvoices.Controls.Add(tabI_grp2);
            tabInvoices.Controls.Add(tabI_grp1);
            tabInvoices.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            tabInvoices.Location = new System.Drawing.Point(4, 34);
            tabInvoices.Name = "tabInvoices";
            tabInvoices.Padding = new System.Windows.Forms.Padding(3);
            tabInvoices.Size = new System.Drawing.Size(776, 321);
            tabInvoices.TabIndex = 0;
            tabInvoices.Text = "Tạo hóa đơn";
            tabInvoices.ToolTipText = "Tạo hóa đơn";
            tabInvoices.UseVisualStyleBackColor = true;
            // 
            // tabI_grp3
            // 
            tabI_grp3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            tabI_grp3.Controls.Add(chkConfig);
            tabI_grp3.Controls.Add(chkData);
            tabI_grp3.Controls.Add(lblAttentionContent);
            tabI_grp3.Controls.Add(lblAttention);
            tabI_grp3.Controls.Add(btnUpload);
            tabI_grp3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            tabI_grp3.Location = new System.Drawing.Point(481, 105);
            tabI_grp3.Name = "tabI_grp3";
            tabI_grp3.Size = new System.Drawing.Size(280, 210);
            tabI_grp3.TabIndex = 9;
            tabI_grp3.TabStop = false;
            tabI_grp3.Text = "3. Tạo hóa đơn";
            // 
            // chkConfig
            // 
            chkConfig.AutoSize = true;
            chkConfig.ForeColor = System.Drawing.Color.Blue;
            chkConfig.Location = new System.Drawing.Point(8, 101);
            chkConfig.Name = "chkConfig";
            chkConfig.Size = new System.Drawing.Size(203, 19);
            chkConfig.TabIndex = 8;
            chkConfig.Text = "Thông tin tài khoản &web service";
            chkConfig.UseVisualStyleBackColor = true;
            chkConfig.CheckedChanged += UpdateBtnUploadEnableState;
            // 
            // chkData
            // 
            chkData.AutoSize = true;
            chkData.ForeColor = System.Drawing.Color.Blue;
            chkData.Location = new System.Drawing.Point(8, 76);
            chkData.Name = "chkData";
            chkData.Size = new System.Drawing.Size(115, 19);
            chkData.TabIndex = 7;
            chkData.Text = "&Dữ liệu hóa đơn";
            chkData.UseVisualStyleBackColor = true;
            chkData.CheckedChanged += UpdateBtnUploadEnableState;
            // 
            // lblAttentionContent
            // 
            lblAttentionContent.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblAttentionContent.ForeColor = System.Drawing.Color.Blue;
            lblAttentionContent.Location = new System.Drawing.Point(8, 40);
            lblAttentionContent.Name = "lblAttentionContent";
            lblAttentionContent.Size = new System.Drawing.Size(266, 33);
            lblAttentionContent.TabIndex = 9;
            lblAttentionContent.Text = "Hãy kiểm tra kỹ lại các thông tin sau đảm bảo chính xác để tránh sai sót trong việc tạo hóa đơn:";
            // 
            // lblAttention
            // 
            lblAttention.AutoSize = true;
            lblAttention.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblAttention.ForeColor = System.Drawing.Color.Blue;
            lblAttention.Location = new System.Drawing.Point(123, 19);
            lblAttention.Name = "lblAttention";
            lblAttention.Size = new System.Drawing.Size(47, 17);
            lblAttention.TabIndex = 8;
            lblAttention.Text = "CHÚ Ý";
            // 
            // btnUpload
            // 
            btnUpload.BackColor = System.Drawing.Color.FromArgb(0, 119, 204);
            btnUpload.Enabled = false;
            btnUpload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnUpload.Font = new System.Drawing.Font("Segoe UI Black", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 163);
            btnUpload.ForeColor = System.Drawing.Color.White;
            btnUpload.Location = new System.Drawing.Point(46, 154);
            btnUpload.Name = "btnUpload";
            btnUpload.Size = new System.Drawing.Size(186, 50);
            btnUpload.TabIndex = 9;
            btnUpload.Text = "&TẢI DỮ LIỆU LÊN";
            btnUpload.UseVisualStyleBackColor = false;
            btnUpload.Click += btnUpload_Click;
            // 
            // tabI_grp2
            // 
            tabI_grp2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tabI_grp2.Controls.Add(rtbResults);
            tabI_grp2.Controls.Add(lblResult);
            tabI_grp2.Controls.Add(lnkSaveXml);
            tabI_grp2.Controls.Add(lnkSaveBang2);
            tabI_grp2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            tabI_grp2.Location = new System.Drawing.Point(12, 105);
            tabI_grp2.Name = "tabI_grp2";
            tabI_grp2.Size = new System.Drawing.Size(452, 210);
            tabI_grp2.TabIndex = 7;
            tabI_grp2.TabStop = false;
            tabI_grp2.Text = "2. Kiểm tra dữ liệu";
            // 
            // rtbResults
            // 
            rtbResults.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            rtbResults.BackColor = System.Drawing.SystemColors.Window;
            rtbResults.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            rtbResults.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            rtbResults.Location = new System.Drawing.Point(6, 40);
            rtbResults.Name = "rtbResults";
            rtbResults.ReadOnly = true;
            rtbResults.Size = new System.Drawing.Size(440, 164);
            rtbResults.TabIndex = 6;
            rtbResults.TabStop = false;
            rtbResults.Text = "";
            // 
            // lblResult
            // 
            lblResult.AutoSize = true;
            lblResult.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            lblResult.Location = new System.Drawing.Point(6, 22);
            lblResult.Name = "lblResult";
            lblResult.Size = new System.Drawing.Size(115, 15);
            lblResult.TabIndex = 7;
            lblResult.Text = "Kết quả đọc dữ liệu";
            // 
            // lnkSaveXml
            // 
            lnkSaveXml.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lnkSaveXml.AutoSize = true;
            lnkSaveXml.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lnkSaveXml.Location = new System.Drawing.Point(175, 22);
            lnkSaveXml.Name = "lnkSaveXml";
            lnkSaveXml.Size = new System.Drawing.Size(115, 15);
            lnkSaveXml.TabIndex = 5;
            lnkSaveXml.TabStop = true;
            lnkSaveXml.Text = "Lưu file &xml hóa đơn";
            lnkSaveXml.LinkClicked += lnkSaveXml_LinkClicked;
            // 
            // lnkSaveBang2
            // 
            lnkSaveBang2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lnkSaveBang2.AutoSize = true;
            lnkSaveBang2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lnkSaveBang2.Location = new System.Drawing.Point(296, 22);
            lnkSaveBang2.Name = "lnkSaveBang2";
            lnkSaveBang2.Size = new System.Drawing.Size(150, 15);
            lnkSaveBang2.TabIndex = 6;
            lnkSaveBang2.TabStop = true;
            lnkSaveBang2.Text = "Tạo file &excel dữ liệu chuẩn";
            lnkSaveBang2.LinkClicked += lnkSaveBang2_LinkClicked;
            // 
            // tabI_grp1
            // 
            tabI_grp1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            tabI_grp1.Controls.Add(lnkRefreshData);
            tabI_grp1.Controls.Add(cbbDataSheet);
            tabI_grp1.Controls.Add(lblDataSheet);
            tabI_grp1.Controls.Add(lnkSaveBang1);
            tabI_grp1.Controls.Add(txtDataFile);
            tabI_grp1.Controls.Add(btnSelectDataFile);
            tabI_grp1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            tabI_grp1.Location = new System.Drawing.Point(12, 9);
            tabI_grp1.Name = "tabI_grp1";
            tabI_grp1.Size = new System.Drawing.Size(749, 90);
            tabI_grp1.TabIndex = 0;
            tabI_grp1.TabStop = false;
            tabI_grp1.Text = "1. Đọc dữ liệu hóa đơn";
            // 
            // lnkRefreshData
            // 
            lnkRefreshData.AutoSize = true;
            lnkRefreshData.Enabled = false;
            lnkRefreshData.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lnkRefreshData.Location = new System.Drawing.Point(491, 58);
            lnkRefreshData.Name = "lnkRefreshData";
            lnkRefreshData.Size = new System.Drawing.Size(101, 15);
            lnkRefreshData.TabIndex = 3;
            lnkRefreshData.TabStop = true;
            lnkRefreshData.Text = "Đọc lại file dữ liệu";
            lnkRefreshData.LinkClicked += lnkRefreshData_LinkClicked;
            // 
            // cbbDataSheet
            // 
            cbbDataSheet.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            cbbDataSheet.FormattingEnabled = true;
            cbbDataSheet.Location = new System.Drawing.Point(150, 55);
            cbbDataSheet.Name = "cbbDataSheet";
            cbbDataSheet.Size = new System.Drawing.Size(296, 23);
            cbbDataSheet.TabIndex = 2;
            cbbDataSheet.SelectedIndexChanged += cbbDataSheet_SelectedIndexChanged;
            // 
            // lblDataSheet
            // 
            lblDataSheet.AutoSize = true;
            lblDataSheet.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblDataSheet.Location = new System.Drawing.Point(6, 58);
            lblDataSheet.Name = "lblDataSheet";
            lblDataSheet.Size = new System.Drawing.Size(138, 15);
            lblDataSheet.TabIndex = 3;
            lblDataSheet.Text = "Chọn sheet chứa dữ liệu:";
            // 
            // lnkSaveBang1
            // 
            lnkSaveBang1.AutoSize = true;
            lnkSaveBang1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lnkSaveBang1.Location = new System.Drawing.Point(605, 58);
            lnkSaveBang1.Name = "lnkSaveBang1";
            lnkSaveBang1.Size = new System.Drawing.Size(138, 15);
            lnkSaveBang1.TabIndex = 4;
            lnkSaveBang1.TabStop = true;
            lnkSaveBang1.Text = "Tải file &mẫu nhập dữ liệu";
            lnkSaveBang1.LinkClicked += lnkSaveBang1_LinkClicked;
            // 
            // txtDataFile
            // 
            txtDataFile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            txtDataFile.BackColor = System.Drawing.SystemColors.Window;
            txtDataFile.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txtDataFile.Location = new System.Drawing.Point(150, 26);
            txtDataFile.Name = "txtDataFile";
            txtDataFile.ReadOnly = true;
            txtDataFile.ShortcutsEnabled = false;
            txtDataFile.Size = new System.Drawing.Size(593, 23);
            txtDataFile.TabIndex = 1;
            txtDataFile.TabStop = false;
            txtDataFile.WordWrap = false;
            // 
            // btnSelectDataFile
            // 
            btnSelectDataFile.AutoSize = true;
            btnSelectDataFile.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnSelectDataFile.Location = new System.Drawing.Point(6, 24);
            btnSelectDataFile.Name = "btnSelectDataFile";
            btnSelectDataFile.Size = new System.Drawing.Size(138, 27);
            btnSelectDataFile.TabIndex = 1;
            btnSelectDataFile.Text = "Chọn &file dữ liệu HĐ:";
            btnSelectDataFile.UseVisualStyleBackColor = true;
            btnSelectDataFile.Click += btnSelectDataFile_Click;
            // 
            // tabDownloadInvoice
            // 
            tabDownloadInvoice.Controls.Add(pnlDownloadWrapper);
            tabDownloadInvoice.Location = new System.Drawing.Point(4, 34);
            tabDownloadInvoice.Name = "tabDownloadInvoice";
            tabDownloadInvoice.Padding = new System.Windows.Forms.Padding(3);
            tabDownloadInvoice.Size = new System.Drawing.Size(776, 321);
            tabDownloadInvoice.TabIndex = 7;
            tabDownloadInvoice.Text = "Tải HĐ đã phát hành";
            tabDownloadInvoice.UseVisualStyleBackColor = true;
            // 
            // pnlDownloadWrapper
            // 
            pnlDownloadWrapper.Anchor = System.Windows.Forms.AnchorStyles.Top;
            pnlDownloadWrapper.Controls.Add(grpDownload_Results);
            pnlDownloadWrapper.Controls.Add(btnDownload_Start);
            pnlDownloadWrapper.Controls.Add(grpDownload_Output);
            pnlDownloadWrapper.Controls.Add(grpDownload_InvsInfo);
            pnlDownloadWrapper.Controls.Add(lblDownloadTitle);
            pnlDownloadWrapper.Location = new System.Drawing.Point(0, 0);
            pnlDownloadWrapper.Name = "pnlDownloadWrapper";
            pnlDownloadWrapper.Size = new System.Drawing.Size(776, 322);
            pnlDownloadWrapper.TabIndex = 1;
            // 
            // grpDownload_Results
            // 
            grpDownload_Results.Controls.Add(rtbDownload_Results);
            grpDownload_Results.Location = new System.Drawing.Point(15, 193);
            grpDownload_Results.Name = "grpDownload_Results";
            grpDownload_Results.Size = new System.Drawing.Size(280, 118);
            grpDownload_Results.TabIndex = 18;
            grpDownload_Results.TabStop = false;
            grpDownload_Results.Text = "Kết quả";
            // 
            // rtbDownload_Results
            // 
            rtbDownload_Results.BackColor = System.Drawing.Color.White;
            rtbDownload_Results.BorderStyle = System.Windows.Forms.BorderStyle.None;
            rtbDownload_Results.Dock = System.Windows.Forms.DockStyle.Fill;
            rtbDownload_Results.Location = new System.Drawing.Point(3, 21);
            rtbDownload_Results.Name = "rtbDownload_Results";
            rtbDownload_Results.ReadOnly = true;
            rtbDownload_Results.Size = new System.Drawing.Size(274, 94);
            rtbDownload_Results.TabIndex = 19;
            rtbDownload_Results.TabStop = false;
            rtbDownload_Results.Text = "";
            // 
            // btnDownload_Start
            // 
            btnDownload_Start.BackColor = System.Drawing.Color.FromArgb(0, 119, 204);
            btnDownload_Start.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnDownload_Start.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnDownload_Start.ForeColor = System.Drawing.Color.White;
            btnDownload_Start.Location = new System.Drawing.Point(460, 271);
            btnDownload_Start.Name = "btnDownload_Start";
            btnDownload_Start.Size = new System.Drawing.Size(150, 40);
            btnDownload_Start.TabIndex = 18;
            btnDownload_Start.Text = "Tải &về";
            btnDownload_Start.UseVisualStyleBackColor = false;
            btnDownload_Start.Click += btnDownload_Start_Click;
            // 
            // grpDownload_Output
            // 
            grpDownload_Output.Controls.Add(radDownload_SubFolderByInvNo);
            grpDownload_Output.Controls.Add(radDownload_SubFolderByFormat);
            grpDownload_Output.Controls.Add(grpDownload_isMerge);
            grpDownload_Output.Controls.Add(chkDownload_SubFolder);
            grpDownload_Output.Controls.Add(grpDownload_FileFormat);
            grpDownload_Output.Controls.Add(btnDownload_ChooseDestination);
            grpDownload_Output.Controls.Add(txtDownload_Destination);
            grpDownload_Output.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            grpDownload_Output.Location = new System.Drawing.Point(312, 38);
            grpDownload_Output.Name = "grpDownload_Output";
            grpDownload_Output.Size = new System.Drawing.Size(446, 219);
            grpDownload_Output.TabIndex = 6;
            grpDownload_Output.TabStop = false;
            grpDownload_Output.Text = "Hình thức lưu kết quả";
            // 
            // radDownload_SubFolderByInvNo
            // 
            radDownload_SubFolderByInvNo.AutoSize = true;
            radDownload_SubFolderByInvNo.Enabled = false;
            radDownload_SubFolderByInvNo.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            radDownload_SubFolderByInvNo.Location = new System.Drawing.Point(306, 151);
            radDownload_SubFolderByInvNo.Name = "radDownload_SubFolderByInvNo";
            radDownload_SubFolderByInvNo.Size = new System.Drawing.Size(123, 21);
            radDownload_SubFolderByInvNo.TabIndex = 15;
            radDownload_SubFolderByInvNo.TabStop = true;
            radDownload_SubFolderByInvNo.Text = "theo số hóa đơn";
            radDownload_SubFolderByInvNo.UseVisualStyleBackColor = true;
            // 
            // radDownload_SubFolderByFormat
            // 
            radDownload_SubFolderByFormat.AutoSize = true;
            radDownload_SubFolderByFormat.Enabled = false;
            radDownload_SubFolderByFormat.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            radDownload_SubFolderByFormat.Location = new System.Drawing.Point(166, 151);
            radDownload_SubFolderByFormat.Name = "radDownload_SubFolderByFormat";
            radDownload_SubFolderByFormat.Size = new System.Drawing.Size(115, 21);
            radDownload_SubFolderByFormat.TabIndex = 14;
            radDownload_SubFolderByFormat.TabStop = true;
            radDownload_SubFolderByFormat.Text = "theo định dạng";
            radDownload_SubFolderByFormat.UseVisualStyleBackColor = true;
            // 
            // grpDownload_isMerge
            // 
            grpDownload_isMerge.Controls.Add(chkDownload_SingleFile);
            grpDownload_isMerge.Controls.Add(chkDownload_MultiFiles);
            grpDownload_isMerge.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            grpDownload_isMerge.Location = new System.Drawing.Point(16, 87);
            grpDownload_isMerge.Name = "grpDownload_isMerge";
            grpDownload_isMerge.Size = new System.Drawing.Size(414, 58);
            grpDownload_isMerge.TabIndex = 10;
            grpDownload_isMerge.TabStop = false;
            grpDownload_isMerge.Text = "Cách thức lưu pdf";
            // 
            // chkDownload_SingleFile
            // 
            chkDownload_SingleFile.AutoSize = true;
            chkDownload_SingleFile.Checked = true;
            chkDownload_SingleFile.CheckState = System.Windows.Forms.CheckState.Checked;
            chkDownload_SingleFile.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            chkDownload_SingleFile.Location = new System.Drawing.Point(6, 24);
            chkDownload_SingleFile.Name = "chkDownload_SingleFile";
            chkDownload_SingleFile.Size = new System.Drawing.Size(174, 21);
            chkDownload_SingleFile.TabIndex = 11;
            chkDownload_SingleFile.Text = "Gộp chung vào 1 tệp pdf";
            chkDownload_SingleFile.UseVisualStyleBackColor = true;
            // 
            // chkDownload_MultiFiles
            // 
            chkDownload_MultiFiles.AutoSize = true;
            chkDownload_MultiFiles.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            chkDownload_MultiFiles.Location = new System.Drawing.Point(195, 24);
            chkDownload_MultiFiles.Name = "chkDownload_MultiFiles";
            chkDownload_MultiFiles.Size = new System.Drawing.Size(215, 21);
            chkDownload_MultiFiles.TabIndex = 12;
            chkDownload_MultiFiles.Text = "Lưu hóa đơn thành từng tệp pdf";
            chkDownload_MultiFiles.UseVisualStyleBackColor = true;
            chkDownload_MultiFiles.CheckedChanged += chkDownload_MultiFiles_CheckedChanged;
            // 
            // chkDownload_SubFolder
            // 
            chkDownload_SubFolder.AutoSize = true;
            chkDownload_SubFolder.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            chkDownload_SubFolder.Location = new System.Drawing.Point(22, 151);
            chkDownload_SubFolder.Name = "chkDownload_SubFolder";
            chkDownload_SubFolder.Size = new System.Drawing.Size(125, 21);
            chkDownload_SubFolder.TabIndex = 13;
            chkDownload_SubFolder.Text = "Tạo thư mục con";
            chkDownload_SubFolder.UseVisualStyleBackColor = true;
            chkDownload_SubFolder.CheckedChanged += chkDownload_SubFolder_CheckedChanged;
            // 
            // grpDownload_FileFormat
            // 
            grpDownload_FileFormat.Controls.Add(chkDownload_xml);
            grpDownload_FileFormat.Controls.Add(chkDownload_html);
            grpDownload_FileFormat.Controls.Add(chkDownload_pdf);
            grpDownload_FileFormat.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            grpDownload_FileFormat.Location = new System.Drawing.Point(16, 26);
            grpDownload_FileFormat.Name = "grpDownload_FileFormat";
            grpDownload_FileFormat.Size = new System.Drawing.Size(414, 53);
            grpDownload_FileFormat.TabIndex = 7;
            grpDownload_FileFormat.TabStop = false;
            grpDownload_FileFormat.Text = "Định dạng hóa đơn";
            // 
            // chkDownload_xml
            // 
            chkDownload_xml.AutoSize = true;
            chkDownload_xml.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            chkDownload_xml.Location = new System.Drawing.Point(260, 22);
            chkDownload_xml.Name = "chkDownload_xml";
            chkDownload_xml.Size = new System.Drawing.Size(148, 21);
            chkDownload_xml.TabIndex = 8;
            chkDownload_xml.Text = "Định dạng gốc (.xml)";
            chkDownload_xml.UseVisualStyleBackColor = true;
            chkDownload_xml.Visible = false;
            // 
            // chkDownload_html
            // 
            chkDownload_html.AutoSize = true;
            chkDownload_html.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            chkDownload_html.Location = new System.Drawing.Point(195, 22);
            chkDownload_html.Name = "chkDownload_html";
            chkDownload_html.Size = new System.Drawing.Size(81, 21);
            chkDownload_html.TabIndex = 9;
            chkDownload_html.Text = "Tệp .html";
            chkDownload_html.UseVisualStyleBackColor = true;
            chkDownload_html.CheckedChanged += chkDownload_html_CheckedChanged;
            // 
            // chkDownload_pdf
            // 
            chkDownload_pdf.AutoSize = true;
            chkDownload_pdf.Checked = true;
            chkDownload_pdf.CheckState = System.Windows.Forms.CheckState.Checked;
            chkDownload_pdf.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            chkDownload_pdf.Location = new System.Drawing.Point(6, 22);
            chkDownload_pdf.Name = "chkDownload_pdf";
            chkDownload_pdf.Size = new System.Drawing.Size(103, 21);
            chkDownload_pdf.TabIndex = 9;
            chkDownload_pdf.Text = "Tệp .pdf (A4)";
            chkDownload_pdf.UseVisualStyleBackColor = true;
            chkDownload_pdf.CheckedChanged += chkDownload_pdf_CheckedChanged;
            // 
            // btnDownload_ChooseDestination
            // 
            btnDownload_ChooseDestination.AutoSize = true;
            btnDownload_ChooseDestination.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btnDownload_ChooseDestination.Location = new System.Drawing.Point(16, 181);
            btnDownload_ChooseDestination.Name = "btnDownload_ChooseDestination";
            btnDownload_ChooseDestination.Size = new System.Drawing.Size(116, 27);
            btnDownload_ChooseDestination.TabIndex = 16;
            btnDownload_ChooseDestination.Text = "Chọn vị trí lưu: ";
            btnDownload_ChooseDestination.UseVisualStyleBackColor = true;
            btnDownload_ChooseDestination.Click += btnDownload_ChooseDestination_Click;
            // 
            // txtDownload_Destination
            // 
            txtDownload_Destination.BackColor = System.Drawing.Color.White;
            txtDownload_Destination.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            txtDownload_Destination.Location = new System.Drawing.Point(138, 182);
            txtDownload_Destination.Name = "txtDownload_Destination";
            txtDownload_Destination.PlaceholderText = "D:\\OutputInvoices\\";
            txtDownload_Destination.ReadOnly = true;
            txtDownload_Destination.Size = new System.Drawing.Size(292, 25);
            txtDownload_Destination.TabIndex = 17;
            txtDownload_Destination.TabStop = false;
            // 
            // grpDownload_InvsInfo
            // 
            grpDownload_InvsInfo.Controls.Add(nudDownload_ToNo);
            grpDownload_InvsInfo.Controls.Add(nudDownload_FromNo);
            grpDownload_InvsInfo.Controls.Add(txtDownload_InvSerial);
            grpDownload_InvsInfo.Controls.Add(txtDownload_InvPattern);
            grpDownload_InvsInfo.Controls.Add(lblDownload_ToNo);
            grpDownload_InvsInfo.Controls.Add(lblDownload_InvSerial);
            grpDownload_InvsInfo.Controls.Add(lblDownload_FromNo);
            grpDownload_InvsInfo.Controls.Add(lblDownload_invPattern);
            grpDownload_InvsInfo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            grpDownload_InvsInfo.Location = new System.Drawing.Point(15, 38);
            grpDownload_InvsInfo.Name = "grpDownload_InvsInfo";
            grpDownload_InvsInfo.Size = new System.Drawing.Size(280, 145);
            grpDownload_InvsInfo.TabIndex = 1;
            grpDownload_InvsInfo.TabStop = false;
            grpDownload_InvsInfo.Text = "Thông tin hóa đơn";
            // 
            // nudDownload_ToNo
            // 
            nudDownload_ToNo.BackColor = System.Drawing.Color.White;
            nudDownload_ToNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            nudDownload_ToNo.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            nudDownload_ToNo.Location = new System.Drawing.Point(144, 105);
            nudDownload_ToNo.Maximum = new decimal(new int[] { int.MaxValue, 0, 0, 0 });
            nudDownload_ToNo.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudDownload_ToNo.Name = "nudDownload_ToNo";
            nudDownload_ToNo.Size = new System.Drawing.Size(115, 25);
            nudDownload_ToNo.TabIndex = 5;
            nudDownload_ToNo.Value = new decimal(new int[] { 1, 0, 0, 0 });
            nudDownload_ToNo.ValueChanged += nudDownload_ToNo_ValueChanged;
            nudDownload_ToNo.KeyPress += NumericUpDown_KeyPress;
            nudDownload_ToNo.Validating += NumericUpDownValidating;
            // 
            // nudDownload_FromNo
            // 
            nudDownload_FromNo.BackColor = System.Drawing.Color.White;
            nudDownload_FromNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            nudDownload_FromNo.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            nudDownload_FromNo.Location = new System.Drawing.Point(17, 105);
            nudDownload_FromNo.Maximum = new decimal(new int[] { int.MaxValue, 0, 0, 0 });
            nudDownload_FromNo.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            nudDownload_FromNo.Name = "nudDownload_FromNo";
            nudDownload_FromNo.Size = new System.Drawing.Size(115, 25);
            nudDownload_FromNo.TabIndex = 4;
            nudDownload_FromNo.Value = new decimal(new int[] { 1, 0, 0, 0 });
            nudDownload_FromNo.ValueChanged += nudDownload_FromNo_ValueChanged;
            nudDownload_FromNo.KeyPress += NumericUpDown_KeyPress;
            nudDownload_FromNo.Validating += NumericUpDownValidating;
            // 
            // txtDownload_InvSerial
            // 
            txtDownload_InvSerial.BackColor = System.Drawing.Color.White;
            txtDownload_InvSerial.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            txtDownload_InvSerial.Location = new System.Drawing.Point(144, 46);
            txtDownload_InvSerial.Name = "txtDownload_InvSerial";
            txtDownload_InvSerial.PlaceholderText = "C26NHX";
            txtDownload_InvSerial.Size = new System.Drawing.Size(115, 25);
            txtDownload_InvSerial.TabIndex = 3;
            // 
            // txtDownload_InvPattern
            // 
            txtDownload_InvPattern.BackColor = System.Drawing.Color.White;
            txtDownload_InvPattern.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            txtDownload_InvPattern.Location = new System.Drawing.Point(17, 46);
            txtDownload_InvPattern.Name = "txtDownload_InvPattern";
            txtDownload_InvPattern.PlaceholderText = "2/001";
            txtDownload_InvPattern.Size = new System.Drawing.Size(115, 25);
            txtDownload_InvPattern.TabIndex = 2;
            // 
            // lblDownload_ToNo
            // 
            lblDownload_ToNo.AutoSize = true;
            lblDownload_ToNo.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            lblDownload_ToNo.Location = new System.Drawing.Point(141, 85);
            lblDownload_ToNo.Name = "lblDownload_ToNo";
            lblDownload_ToNo.Size = new System.Drawing.Size(48, 17);
            lblDownload_ToNo.TabIndex = 0;
            lblDownload_ToNo.Text = "đến số";
            // 
            // lblDownload_InvSerial
            // 
            lblDownload_InvSerial.AutoSize = true;
            lblDownload_InvSerial.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            lblDownload_InvSerial.Location = new System.Drawing.Point(141, 26);
            lblDownload_InvSerial.Name = "lblDownload_InvSerial";
            lblDownload_InvSerial.Size = new System.Drawing.Size(102, 17);
            lblDownload_InvSerial.TabIndex = 0;
            lblDownload_InvSerial.Text = "Ký hiệu hóa đơn";
            // 
            // lblDownload_FromNo
            // 
            lblDownload_FromNo.AutoSize = true;
            lblDownload_FromNo.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            lblDownload_FromNo.Location = new System.Drawing.Point(17, 85);
            lblDownload_FromNo.Name = "lblDownload_FromNo";
            lblDownload_FromNo.Size = new System.Drawing.Size(59, 17);
            lblDownload_FromNo.TabIndex = 0;
            lblDownload_FromNo.Text = "Tải từ số";
            // 
            // lblDownload_invPattern
            // 
            lblDownload_invPattern.AutoSize = true;
            lblDownload_invPattern.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            lblDownload_invPattern.Location = new System.Drawing.Point(17, 26);
            lblDownload_invPattern.Name = "lblDownload_invPattern";
            lblDownload_invPattern.Size = new System.Drawing.Size(87, 17);
            lblDownload_invPattern.TabIndex = 0;
            lblDownload_invPattern.Text = "Mẫu hóa đơn";
            // 
            // lblDownloadTitle
            // 
            lblDownloadTitle.AutoSize = true;
            lblDownloadTitle.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblDownloadTitle.ForeColor = System.Drawing.Color.Blue;
            lblDownloadTitle.Location = new System.Drawing.Point(227, 10);
            lblDownloadTitle.Name = "lblDownloadTitle";
            lblDownloadTitle.Size = new System.Drawing.Size(323, 20);
            lblDownloadTitle.TabIndex = 0;
            lblDownloadTitle.Text = "CHỨC NĂNG TẢI HÓA ĐƠN ĐÃ PHÁT HÀNH";
            // 
            // tabAccount
            // 
            tabAccount.Controls.Add(pnlAccountWrapper);
            tabAccount.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            tabAccount.Location = new System.Drawing.Point(4, 34);
            tabAccount.Name = "tabAccount";
            tabAccount.Padding = new System.Windows.Forms.Padding(3);
            tabAccount.Size = new System.Drawing.Size(776, 321);
            tabAccount.TabIndex = 1;
            tabAccount.Text = "Cấu hình";
            tabAccount.ToolTipText = "Cấu hình thông tin tài khoản dịch vụ hóa đơn điện tử";
            tabAccount.UseVisualStyleBackColor = true;
            // 
            // pnlAccountWrapper
            // 
            pnlAccountWrapper.Anchor = System.Windows.Forms.AnchorStyles.Top;
            pnlAccountWrapper.Controls.Add(btnImportConfig);
            pnlAccountWrapper.Controls.Add(btnExportConfig);
            pnlAccountWrapper.Controls.Add(btnDeleteConfig);
            pnlAccountWrapper.Controls.Add(btnSaveConfig);
            pnlAccountWrapper.Controls.Add(cbbProfile);
            pnlAccountWrapper.Controls.Add(lblProfile);
            pnlAccountWrapper.Controls.Add(tabA_grp1);
            pnlAccountWrapper.Location = new System.Drawing.Point(0, 0);
            pnlAccountWrapper.Name = "pnlAccountWrapper";
            pnlAccountWrapper.Size = new System.Drawing.Size(776, 322);
            pnlAccountWrapper.TabIndex = 1;
            // 
            // btnImportConfig
            // 
            btnImportConfig.Location = new System.Drawing.Point(3, 196);
            btnImportConfig.Name = "btnImportConfig";
            btnImportConfig.Size = new System.Drawing.Size(154, 34);
            btnImportConfig.TabIndex = 20;
            btnImportConfig.Text = "&Nhập cấu hình";
            btnImportConfig.UseVisualStyleBackColor = true;
            btnImportConfig.Click += btnImportConfig_Click;
            // 
            // btnExportConfig
            // 
            btnExportConfig.Location = new System.Drawing.Point(3, 156);
            btnExportConfig.Name = "btnExportConfig";
            btnExportConfig.Size = new System.Drawing.Size(154, 34);
            btnExportConfig.TabIndex = 19;
            btnExportConfig.Text = "Xuất &cấu hình";
            btnExportConfig.UseVisualStyleBackColor = true;
            btnExportConfig.Click += btnExportConfig_Click;
            // 
            // btnDeleteConfig
            // 
            btnDeleteConfig.Location = new System.Drawing.Point(3, 117);
            btnDeleteConfig.Name = "btnDeleteConfig";
            btnDeleteConfig.Size = new System.Drawing.Size(154, 34);
            btnDeleteConfig.TabIndex = 18;
            btnDeleteConfig.Text = "&Xóa cấu hình";
            btnDeleteConfig.UseVisualStyleBackColor = true;
            btnDeleteConfig.Click += btnDeleteConfig_Click;
            // 
            // btnSaveConfig
            // 
            btnSaveConfig.Location = new System.Drawing.Point(3, 77);
            btnSaveConfig.Name = "btnSaveConfig";
            btnSaveConfig.Size = new System.Drawing.Size(154, 34);
            btnSaveConfig.TabIndex = 17;
            btnSaveConfig.Text = "&Lưu cấu hình";
            btnSaveConfig.UseVisualStyleBackColor = true;
            btnSaveConfig.Click += btnSaveConfig_Click;
            // 
            // cbbProfile
            // 
            cbbProfile.Font = new System.Drawing.Font("Segoe UI", 9F);
            cbbProfile.FormattingEnabled = true;
            cbbProfile.Location = new System.Drawing.Point(3, 24);
            cbbProfile.Name = "cbbProfile";
            cbbProfile.Size = new System.Drawing.Size(154, 23);
            cbbProfile.TabIndex = 0;
            cbbProfile.SelectedIndexChanged += cbbProfile_SelectedIndexChanged;
            // 
            // lblProfile
            // 
            lblProfile.AutoSize = true;
            lblProfile.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblProfile.Location = new System.Drawing.Point(3, 6);
            lblProfile.Name = "lblProfile";
            lblProfile.Size = new System.Drawing.Size(84, 15);
            lblProfile.TabIndex = 1;
            lblProfile.Text = "Chọn cấu hình";
            // 
            // tabA_grp1
            // 
            tabA_grp1.Controls.Add(chkCfgDefault);
            tabA_grp1.Controls.Add(lblCfgName);
            tabA_grp1.Controls.Add(txtCfgName);
            tabA_grp1.Controls.Add(grp_inp_invoiceInfo);
            tabA_grp1.Controls.Add(grp_inp_wsAccount);
            tabA_grp1.Controls.Add(grp_inp_account);
            tabA_grp1.Controls.Add(grp_inp_url);
            tabA_grp1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            tabA_grp1.Location = new System.Drawing.Point(163, 6);
            tabA_grp1.Name = "tabA_grp1";
            tabA_grp1.Size = new System.Drawing.Size(605, 309);
            tabA_grp1.TabIndex = 1;
            tabA_grp1.TabStop = false;
            tabA_grp1.Text = "Thông tin cấu hình";
            // 
            // chkCfgDefault
            // 
            chkCfgDefault.AutoSize = true;
            chkCfgDefault.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            chkCfgDefault.Location = new System.Drawing.Point(479, 25);
            chkCfgDefault.Name = "chkCfgDefault";
            chkCfgDefault.Size = new System.Drawing.Size(120, 19);
            chkCfgDefault.TabIndex = 2;
            chkCfgDefault.Text = "Đặt làm mặc định";
            chkCfgDefault.UseVisualStyleBackColor = true;
            // 
            // lblCfgName
            // 
            lblCfgName.AutoSize = true;
            lblCfgName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            lblCfgName.Location = new System.Drawing.Point(18, 26);
            lblCfgName.Name = "lblCfgName";
            lblCfgName.Size = new System.Drawing.Size(81, 15);
            lblCfgName.TabIndex = 4;
            lblCfgName.Text = "Tên cấu hình:";
            // 
            // txtCfgName
            // 
            txtCfgName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular);
            txtCfgName.Location = new System.Drawing.Point(115, 20);
            txtCfgName.Name = "txtCfgName";
            txtCfgName.Size = new System.Drawing.Size(341, 23);
            txtCfgName.TabIndex = 1;
            txtCfgName.Leave += txtCfgName_Leave;
            // 
            // grp_inp_invoiceInfo
            // 
            grp_inp_invoiceInfo.Controls.Add(lblInvoicePattern);
            grp_inp_invoiceInfo.Controls.Add(txtInvoicePattern);
            grp_inp_invoiceInfo.Controls.Add(lblInvoiceSerial);
            grp_inp_invoiceInfo.Controls.Add(txtInvoiceSerial);
            grp_inp_invoiceInfo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            grp_inp_invoiceInfo.Location = new System.Drawing.Point(11, 246);
            grp_inp_invoiceInfo.Name = "grp_inp_invoiceInfo";
            grp_inp_invoiceInfo.Size = new System.Drawing.Size(588, 50);
            grp_inp_invoiceInfo.TabIndex = 14;
            grp_inp_invoiceInfo.TabStop = false;
            grp_inp_invoiceInfo.Text = "Thông tin hóa đơn";
            // 
            // lblInvoicePattern
            // 
            lblInvoicePattern.AutoSize = true;
            lblInvoicePattern.Location = new System.Drawing.Point(303, 24);
            lblInvoicePattern.Name = "lblInvoicePattern";
            lblInvoicePattern.Size = new System.Drawing.Size(81, 15);
            lblInvoicePattern.TabIndex = 2;
            lblInvoicePattern.Text = "Mẫu hóa đơn:";
            // 
            // txtInvoicePattern
            // 
            txtInvoicePattern.Location = new System.Drawing.Point(390, 21);
            txtInvoicePattern.Name = "txtInvoicePattern";
            txtInvoicePattern.PlaceholderText = "2/001";
            txtInvoicePattern.Size = new System.Drawing.Size(192, 23);
            txtInvoicePattern.TabIndex = 16;
            // 
            // lblInvoiceSerial
            // 
            lblInvoiceSerial.AutoSize = true;
            lblInvoiceSerial.Location = new System.Drawing.Point(7, 24);
            lblInvoiceSerial.Name = "lblInvoiceSerial";
            lblInvoiceSerial.Size = new System.Drawing.Size(95, 15);
            lblInvoiceSerial.TabIndex = 2;
            lblInvoiceSerial.Text = "Ký hiệu hóa đơn:";
            // 
            // txtInvoiceSerial
            // 
            txtInvoiceSerial.Location = new System.Drawing.Point(104, 21);
            txtInvoiceSerial.Name = "txtInvoiceSerial";
            txtInvoiceSerial.PlaceholderText = "C26NHX";
            txtInvoiceSerial.Size = new System.Drawing.Size(181, 23);
            txtInvoiceSerial.TabIndex = 15;
            // 
            // grp_inp_wsAccount
            // 
            grp_inp_wsAccount.Controls.Add(lblWsAccountPass);
            grp_inp_wsAccount.Controls.Add(txtWsAccountPass);
            grp_inp_wsAccount.Controls.Add(lblWsAccount);
            grp_inp_wsAccount.Controls.Add(txtWsAccount);
            grp_inp_wsAccount.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            grp_inp_wsAccount.Location = new System.Drawing.Point(11, 190);
            grp_inp_wsAccount.Name = "grp_inp_wsAccount";
            grp_inp_wsAccount.Size = new System.Drawing.Size(588, 50);
            grp_inp_wsAccount.TabIndex = 11;
            grp_inp_wsAccount.TabStop = false;
            grp_inp_wsAccount.Text = "Tài khoản web service";
            // 
            // lblWsAccountPass
            // 
            lblWsAccountPass.AutoSize = true;
            lblWsAccountPass.Location = new System.Drawing.Point(319, 24);
            lblWsAccountPass.Name = "lblWsAccountPass";
            lblWsAccountPass.Size = new System.Drawing.Size(60, 15);
            lblWsAccountPass.TabIndex = 2;
            lblWsAccountPass.Text = "Mật khẩu:";
            // 
            // txtWsAccountPass
            // 
            txtWsAccountPass.Location = new System.Drawing.Point(390, 21);
            txtWsAccountPass.Name = "txtWsAccountPass";
            txtWsAccountPass.PlaceholderText = "********";
            txtWsAccountPass.Size = new System.Drawing.Size(192, 23);
            txtWsAccountPass.TabIndex = 13;
            // 
            // lblWsAccount
            // 
            lblWsAccount.AutoSize = true;
            lblWsAccount.Location = new System.Drawing.Point(7, 24);
            lblWsAccount.Name = "lblWsAccount";
            lblWsAccount.Size = new System.Drawing.Size(89, 15);
            lblWsAccount.TabIndex = 2;
            lblWsAccount.Text = "Tên đăng nhập:";
            // 
            // txtWsAccount
            // 
            txtWsAccount.Location = new System.Drawing.Point(104, 21);
            txtWsAccount.Name = "txtWsAccount";
            txtWsAccount.PlaceholderText = "01234xxxxxws";
            txtWsAccount.Size = new System.Drawing.Size(181, 23);
            txtWsAccount.TabIndex = 12;
            // 
            // grp_inp_account
            // 
            grp_inp_account.Controls.Add(lblAccountPass);
            grp_inp_account.Controls.Add(txtAccountPass);
            grp_inp_account.Controls.Add(lblAccount);
            grp_inp_account.Controls.Add(txtAccount);
            grp_inp_account.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            grp_inp_account.Location = new System.Drawing.Point(11, 134);
            grp_inp_account.Name = "grp_inp_account";
            grp_inp_account.Size = new System.Drawing.Size(588, 50);
            grp_inp_account.TabIndex = 8;
            grp_inp_account.TabStop = false;
            grp_inp_account.Text = "Tài khoản đăng nhập dịch vụ hóa đơn";
            // 
            // lblAccountPass
            // 
            lblAccountPass.AutoSize = true;
            lblAccountPass.Location = new System.Drawing.Point(319, 24);
            lblAccountPass.Name = "lblAccountPass";
            lblAccountPass.Size = new System.Drawing.Size(60, 15);
            lblAccountPass.TabIndex = 2;
            lblAccountPass.Text = "Mật khẩu:";
            // 
            // txtAccountPass
            // 
            txtAccountPass.Location = new System.Drawing.Point(390, 21);
            txtAccountPass.Name = "txtAccountPass";
            txtAccountPass.PlaceholderText = "********";
            txtAccountPass.Size = new System.Drawing.Size(192, 23);
            txtAccountPass.TabIndex = 10;
            // 
            // lblAccount
            // 
            lblAccount.AutoSize = true;
            lblAccount.Location = new System.Drawing.Point(7, 24);
            lblAccount.Name = "lblAccount";
            lblAccount.Size = new System.Drawing.Size(81, 15);
            lblAccount.TabIndex = 2;
            lblAccount.Text = "Tên tài khoản:";
            // 
            // txtAccount
            // 
            txtAccount.Location = new System.Drawing.Point(104, 21);
            txtAccount.Name = "txtAccount";
            txtAccount.PlaceholderText = "01234xxxxx_admin";
            txtAccount.Size = new System.Drawing.Size(181, 23);
            txtAccount.TabIndex = 9;
            // 
            // grp_inp_url
            // 
            grp_inp_url.Controls.Add(txtUrl);
            grp_inp_url.Controls.Add(txtTaxCode);
            grp_inp_url.Controls.Add(chkUrl);
            grp_inp_url.Controls.Add(chkTaxCode);
            grp_inp_url.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            grp_inp_url.Location = new System.Drawing.Point(11, 49);
            grp_inp_url.Name = "grp_inp_url";
            grp_inp_url.Size = new System.Drawing.Size(588, 79);
            grp_inp_url.TabIndex = 3;
            grp_inp_url.TabStop = false;
            grp_inp_url.Text = "Địa chỉ dịch vụ hóa đơn";
            // 
            // txtUrl
            // 
            txtUrl.Enabled = false;
            txtUrl.Location = new System.Drawing.Point(104, 51);
            txtUrl.Name = "txtUrl";
            txtUrl.PlaceholderText = "01234xxxxx-tt78cadmin.vnpt-invoice.com.vn";
            txtUrl.Size = new System.Drawing.Size(478, 23);
            txtUrl.TabIndex = 7;
            txtUrl.Tag = "url";
            txtUrl.TextChanged += InputTaxCodeOrUrl;
            // 
            // txtTaxCode
            // 
            txtTaxCode.Enabled = false;
            txtTaxCode.Location = new System.Drawing.Point(104, 22);
            txtTaxCode.Name = "txtTaxCode";
            txtTaxCode.PlaceholderText = "01234xxxxx";
            txtTaxCode.Size = new System.Drawing.Size(478, 23);
            txtTaxCode.TabIndex = 5;
            txtTaxCode.Tag = "taxcode";
            txtTaxCode.TextChanged += InputTaxCodeOrUrl;
            // 
            // chkUrl
            // 
            chkUrl.AutoSize = true;
            chkUrl.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            chkUrl.Location = new System.Drawing.Point(7, 52);
            chkUrl.Name = "chkUrl";
            chkUrl.Size = new System.Drawing.Size(49, 19);
            chkUrl.TabIndex = 6;
            chkUrl.TabStop = true;
            chkUrl.Text = "URL:";
            chkUrl.UseVisualStyleBackColor = true;
            chkUrl.CheckedChanged += chkUrl_CheckedChanged;
            // 
            // chkTaxCode
            // 
            chkTaxCode.AutoSize = true;
            chkTaxCode.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            chkTaxCode.Location = new System.Drawing.Point(6, 23);
            chkTaxCode.Name = "chkTaxCode";
            chkTaxCode.Size = new System.Drawing.Size(87, 19);
            chkTaxCode.TabIndex = 4;
            chkTaxCode.TabStop = true;
            chkTaxCode.Text = "Mã số thuế:";
            chkTaxCode.UseVisualStyleBackColor = true;
            chkTaxCode.CheckedChanged += chkTaxCode_CheckedChanged;
            // 
            // tabAbout
            // 
            tabAbout.Controls.Add(pnlAboutContentWrapper);
            tabAbout.Controls.Add(pnlSidebar);
            tabAbout.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            tabAbout.Location = new System.Drawing.Point(4, 34);
            tabAbout.Name = "tabAbout";
            tabAbout.Size = new System.Drawing.Size(776, 321);
            tabAbout.TabIndex = 2;
            tabAbout.Text = "Giới thiệu";
            tabAbout.ToolTipText = "Thông tin giới thiệu và hướng dẫn sử dụng công cụ";
            tabAbout.UseVisualStyleBackColor = true;
            // 
            // pnlAboutContentWrapper
            // 
            pnlAboutContentWrapper.BackColor = System.Drawing.Color.White;
            pnlAboutContentWrapper.Controls.Add(txtAboutContent);
            pnlAboutContentWrapper.Dock = System.Windows.Forms.DockStyle.Fill;
            pnlAboutContentWrapper.Location = new System.Drawing.Point(150, 0);
            pnlAboutContentWrapper.Name = "pnlAboutContentWrapper";
            pnlAboutContentWrapper.Padding = new System.Windows.Forms.Padding(8);
            pnlAboutContentWrapper.Size = new System.Drawing.Size(626, 321);
            pnlAboutContentWrapper.TabIndex = 1;
            // 
            // txtAboutContent
            // 
            txtAboutContent.BackColor = System.Drawing.Color.White;
            txtAboutContent.BorderStyle = System.Windows.Forms.BorderStyle.None;
            txtAboutContent.Dock = System.Windows.Forms.DockStyle.Fill;
            txtAboutContent.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            txtAboutContent.Location = new System.Drawing.Point(8, 8);
            txtAboutContent.Name = "txtAboutContent";
            txtAboutContent.ReadOnly = true;
            txtAboutContent.Size = new System.Drawing.Size(610, 305);
            txtAboutContent.TabIndex = 0;
            txtAboutContent.Text = "";
            txtAboutContent.LinkClicked += txtAboutContent_LinkClicked;
            // 
            // pnlSidebar
            // 
            pnlSidebar.Controls.Add(btnNavChkUpdate);
            pnlSidebar.Controls.Add(btnNavPrivacy);
            pnlSidebar.Controls.Add(btnNavUsage);
            pnlSidebar.Controls.Add(btnNavInfo);
            pnlSidebar.Dock = System.Windows.Forms.DockStyle.Left;
            pnlSidebar.Location = new System.Drawing.Point(0, 0);
            pnlSidebar.Name = "pnlSidebar";
            pnlSidebar.Size = new System.Drawing.Size(150, 321);
            pnlSidebar.TabIndex = 0;
            // 
            // btnNavChkUpdate
            // 
            btnNavChkUpdate.Dock = System.Windows.Forms.DockStyle.Top;
            btnNavChkUpdate.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            btnNavChkUpdate.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Control;
            btnNavChkUpdate.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            btnNavChkUpdate.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLightLight;
            btnNavChkUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnNavChkUpdate.Location = new System.Drawing.Point(0, 147);
            btnNavChkUpdate.Margin = new System.Windows.Forms.Padding(0);
            btnNavChkUpdate.Name = "btnNavChkUpdate";
            btnNavChkUpdate.Size = new System.Drawing.Size(150, 49);
            btnNavChkUpdate.TabIndex = 3;
            btnNavChkUpdate.Tag = "update";
            btnNavChkUpdate.Text = "Kiểm tra cập nhật";
            btnNavChkUpdate.UseVisualStyleBackColor = true;
            btnNavChkUpdate.Click += btnNavChkUpdate_Click;
            // 
            // btnNavPrivacy
            // 
            btnNavPrivacy.Dock = System.Windows.Forms.DockStyle.Top;
            btnNavPrivacy.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            btnNavPrivacy.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Control;
            btnNavPrivacy.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            btnNavPrivacy.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLightLight;
            btnNavPrivacy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnNavPrivacy.Location = new System.Drawing.Point(0, 98);
            btnNavPrivacy.Margin = new System.Windows.Forms.Padding(0);
            btnNavPrivacy.Name = "btnNavPrivacy";
            btnNavPrivacy.Size = new System.Drawing.Size(150, 49);
            btnNavPrivacy.TabIndex = 2;
            btnNavPrivacy.Tag = "privacy";
            btnNavPrivacy.Text = "Chính sách thu thập, xử lý dữ liệu";
            btnNavPrivacy.UseVisualStyleBackColor = true;
            btnNavPrivacy.Click += LoadDocumentationContent;
            // 
            // btnNavUsage
            // 
            btnNavUsage.Dock = System.Windows.Forms.DockStyle.Top;
            btnNavUsage.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            btnNavUsage.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Control;
            btnNavUsage.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            btnNavUsage.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLightLight;
            btnNavUsage.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnNavUsage.Location = new System.Drawing.Point(0, 49);
            btnNavUsage.Margin = new System.Windows.Forms.Padding(0);
            btnNavUsage.Name = "btnNavUsage";
            btnNavUsage.Size = new System.Drawing.Size(150, 49);
            btnNavUsage.TabIndex = 1;
            btnNavUsage.Tag = "usage";
            btnNavUsage.Text = "Hướng dẫn sử dụng";
            btnNavUsage.UseVisualStyleBackColor = true;
            btnNavUsage.Click += LoadDocumentationContent;
            // 
            // btnNavInfo
            // 
            btnNavInfo.Dock = System.Windows.Forms.DockStyle.Top;
            btnNavInfo.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            btnNavInfo.FlatAppearance.CheckedBackColor = System.Drawing.SystemColors.Control;
            btnNavInfo.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ControlLight;
            btnNavInfo.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLightLight;
            btnNavInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnNavInfo.Location = new System.Drawing.Point(0, 0);
            btnNavInfo.Margin = new System.Windows.Forms.Padding(0);
            btnNavInfo.Name = "btnNavInfo";
            btnNavInfo.Size = new System.Drawing.Size(150, 49);
            btnNavInfo.TabIndex = 0;
            btnNavInfo.Tag = "info";
            btnNavInfo.Text = "Thông tin sản phẩm";
            btnNavInfo.UseVisualStyleBackColor = true;
            btnNavInfo.Click += LoadDocumentationContent;
            // 
            // tabSupport
            // 
            tabSupport.Controls.Add(pnlContactWrapper);
            tabSupport.Location = new System.Drawing.Point(4, 34);
            tabSupport.Name = "tabSupport";
            tabSupport.Padding = new System.Windows.Forms.Padding(3);
            tabSupport.Size = new System.Drawing.Size(776, 321);
            tabSupport.TabIndex = 6;
            tabSupport.Text = "Hỗ trợ";
            tabSupport.UseVisualStyleBackColor = true;
            // 
            // pnlContactWrapper
            // 
            pnlContactWrapper.Anchor = System.Windows.Forms.AnchorStyles.None;
            pnlContactWrapper.BackColor = System.Drawing.Color.White;
            pnlContactWrapper.Controls.Add(pnlGrpCaidao);
            pnlContactWrapper.Controls.Add(pnlGrpTelegram);
            pnlContactWrapper.Controls.Add(pnlZalo);
            pnlContactWrapper.Controls.Add(pnlContact);
            pnlContactWrapper.Location = new System.Drawing.Point(13, 1);
            pnlContactWrapper.Name = "pnlContactWrapper";
            pnlContactWrapper.Size = new System.Drawing.Size(750, 320);
            pnlContactWrapper.TabIndex = 0;
            // 
            // pnlGrpCaidao
            // 
            pnlGrpCaidao.Anchor = System.Windows.Forms.AnchorStyles.None;
            pnlGrpCaidao.BackColor = System.Drawing.Color.WhiteSmoke;
            pnlGrpCaidao.Controls.Add(lblTitleGrpCaidao);
            pnlGrpCaidao.Controls.Add(picGrpCaidao);
            pnlGrpCaidao.Controls.Add(btnGrpCaidao);
            pnlGrpCaidao.Controls.Add(lblGrpCaidao);
            pnlGrpCaidao.Location = new System.Drawing.Point(334, 214);
            pnlGrpCaidao.Name = "pnlGrpCaidao";
            pnlGrpCaidao.Size = new System.Drawing.Size(400, 96);
            pnlGrpCaidao.TabIndex = 7;
            // 
            // lblTitleGrpCaidao
            // 
            lblTitleGrpCaidao.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblTitleGrpCaidao.AutoSize = true;
            lblTitleGrpCaidao.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblTitleGrpCaidao.Location = new System.Drawing.Point(100, 16);
            lblTitleGrpCaidao.Name = "lblTitleGrpCaidao";
            lblTitleGrpCaidao.Size = new System.Drawing.Size(156, 20);
            lblTitleGrpCaidao.TabIndex = 4;
            lblTitleGrpCaidao.Text = "Tải phần mềm hỗ trợ";
            // 
            // picGrpCaidao
            // 
            picGrpCaidao.Image = Properties.Resources.qr_caidao;
            picGrpCaidao.Location = new System.Drawing.Point(12, 12);
            picGrpCaidao.Name = "picGrpCaidao";
            picGrpCaidao.Size = new System.Drawing.Size(72, 72);
            picGrpCaidao.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            picGrpCaidao.TabIndex = 3;
            picGrpCaidao.TabStop = false;
            picGrpCaidao.Tag = "https://tools.example";
            picGrpCaidao.Click += ViewQR;
            // 
            // btnGrpCaidao
            // 
            btnGrpCaidao.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            btnGrpCaidao.AutoSize = true;
            btnGrpCaidao.BackColor = System.Drawing.Color.FromArgb(0, 119, 204);
            btnGrpCaidao.Cursor = System.Windows.Forms.Cursors.Hand;
            btnGrpCaidao.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnGrpCaidao.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnGrpCaidao.ForeColor = System.Drawing.Color.White;
            btnGrpCaidao.Location = new System.Drawing.Point(298, 54);
            btnGrpCaidao.Name = "btnGrpCaidao";
            btnGrpCaidao.Size = new System.Drawing.Size(90, 30);
            btnGrpCaidao.TabIndex = 7;
            btnGrpCaidao.Tag = "https://tools.example";
            btnGrpCaidao.Text = "Truy cập";
            btnGrpCaidao.UseVisualStyleBackColor = false;
            btnGrpCaidao.Click += OpenLink;
            // 
            // lblGrpCaidao
            // 
            lblGrpCaidao.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblGrpCaidao.AutoSize = true;
            lblGrpCaidao.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic);
            lblGrpCaidao.ForeColor = System.Drawing.Color.Blue;
            lblGrpCaidao.Location = new System.Drawing.Point(100, 54);
            lblGrpCaidao.Name = "lblGrpCaidao";
            lblGrpCaidao.Size = new System.Drawing.Size(94, 15);
            lblGrpCaidao.TabIndex = 1;
            lblGrpCaidao.Text = "tools.example";
            // 
            // pnlGrpTelegram
            // 
            pnlGrpTelegram.Anchor = System.Windows.Forms.AnchorStyles.None;
            pnlGrpTelegram.BackColor = System.Drawing.Color.WhiteSmoke;
            pnlGrpTelegram.Controls.Add(lblTitleGrpTelegram);
            pnlGrpTelegram.Controls.Add(picGrpTelegram);
            pnlGrpTelegram.Controls.Add(btnJoinGrpTelegram);
            pnlGrpTelegram.Controls.Add(lblGrpTelegram);
            pnlGrpTelegram.Location = new System.Drawing.Point(334, 112);
            pnlGrpTelegram.Name = "pnlGrpTelegram";
            pnlGrpTelegram.Size = new System.Drawing.Size(400, 96);
            pnlGrpTelegram.TabIndex = 6;
            // 
            // lblTitleGrpTelegram
            // 
            lblTitleGrpTelegram.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblTitleGrpTelegram.AutoSize = true;
            lblTitleGrpTelegram.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblTitleGrpTelegram.Location = new System.Drawing.Point(100, 16);
            lblTitleGrpTelegram.Name = "lblTitleGrpTelegram";
            lblTitleGrpTelegram.Size = new System.Drawing.Size(158, 20);
            lblTitleGrpTelegram.TabIndex = 4;
            lblTitleGrpTelegram.Text = "Liên hệ qua Telegram";
            // 
            // picGrpTelegram
            // 
            picGrpTelegram.Image = Properties.Resources.qr_telegram;
            picGrpTelegram.Location = new System.Drawing.Point(12, 12);
            picGrpTelegram.Name = "picGrpTelegram";
            picGrpTelegram.Size = new System.Drawing.Size(72, 72);
            picGrpTelegram.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            picGrpTelegram.TabIndex = 3;
            picGrpTelegram.TabStop = false;
            picGrpTelegram.Tag = "https://t.me/example_support";
            picGrpTelegram.Click += ViewQR;
            // 
            // btnJoinGrpTelegram
            // 
            btnJoinGrpTelegram.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            btnJoinGrpTelegram.AutoSize = true;
            btnJoinGrpTelegram.BackColor = System.Drawing.Color.FromArgb(0, 119, 204);
            btnJoinGrpTelegram.Cursor = System.Windows.Forms.Cursors.Hand;
            btnJoinGrpTelegram.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnJoinGrpTelegram.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnJoinGrpTelegram.ForeColor = System.Drawing.Color.White;
            btnJoinGrpTelegram.Location = new System.Drawing.Point(298, 54);
            btnJoinGrpTelegram.Name = "btnJoinGrpTelegram";
            btnJoinGrpTelegram.Size = new System.Drawing.Size(90, 30);
            btnJoinGrpTelegram.TabIndex = 6;
            btnJoinGrpTelegram.Tag = "https://t.me/example_support";
            btnJoinGrpTelegram.Text = "Liên hệ";
            btnJoinGrpTelegram.UseVisualStyleBackColor = false;
            btnJoinGrpTelegram.Click += OpenLink;
            // 
            // lblGrpTelegram
            // 
            lblGrpTelegram.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblGrpTelegram.AutoSize = true;
            lblGrpTelegram.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic);
            lblGrpTelegram.ForeColor = System.Drawing.Color.Blue;
            lblGrpTelegram.Location = new System.Drawing.Point(100, 54);
            lblGrpTelegram.Name = "lblGrpTelegram";
            lblGrpTelegram.Size = new System.Drawing.Size(78, 15);
            lblGrpTelegram.TabIndex = 1;
            lblGrpTelegram.Text = "t.me/example_support";
            // 
            // pnlZalo
            // 
            pnlZalo.Anchor = System.Windows.Forms.AnchorStyles.None;
            pnlZalo.BackColor = System.Drawing.Color.WhiteSmoke;
            pnlZalo.Controls.Add(lblTitleGrpZalo);
            pnlZalo.Controls.Add(picGrpZalo);
            pnlZalo.Controls.Add(btnJoinGrpZalo);
            pnlZalo.Controls.Add(lblGrpZalo);
            pnlZalo.Location = new System.Drawing.Point(334, 10);
            pnlZalo.Name = "pnlZalo";
            pnlZalo.Size = new System.Drawing.Size(400, 96);
            pnlZalo.TabIndex = 5;
            // 
            // lblTitleGrpZalo
            // 
            lblTitleGrpZalo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblTitleGrpZalo.AutoSize = true;
            lblTitleGrpZalo.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblTitleGrpZalo.Location = new System.Drawing.Point(100, 16);
            lblTitleGrpZalo.Name = "lblTitleGrpZalo";
            lblTitleGrpZalo.Size = new System.Drawing.Size(127, 20);
            lblTitleGrpZalo.TabIndex = 4;
            lblTitleGrpZalo.Text = "Liên hệ qua Zalo:";
            // 
            // picGrpZalo
            // 
            picGrpZalo.Image = Properties.Resources.qr_tel;
            picGrpZalo.Location = new System.Drawing.Point(12, 12);
            picGrpZalo.Name = "picGrpZalo";
            picGrpZalo.Size = new System.Drawing.Size(72, 72);
            picGrpZalo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            picGrpZalo.TabIndex = 3;
            picGrpZalo.TabStop = false;
            picGrpZalo.Tag = "tel:0900000000";
            picGrpZalo.Click += ViewQR;
            // 
            // btnJoinGrpZalo
            // 
            btnJoinGrpZalo.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            btnJoinGrpZalo.AutoSize = true;
            btnJoinGrpZalo.BackColor = System.Drawing.Color.FromArgb(0, 119, 204);
            btnJoinGrpZalo.Cursor = System.Windows.Forms.Cursors.Hand;
            btnJoinGrpZalo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnJoinGrpZalo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnJoinGrpZalo.ForeColor = System.Drawing.Color.White;
            btnJoinGrpZalo.Location = new System.Drawing.Point(298, 54);
            btnJoinGrpZalo.Name = "btnJoinGrpZalo";
            btnJoinGrpZalo.Size = new System.Drawing.Size(90, 30);
            btnJoinGrpZalo.TabIndex = 5;
            btnJoinGrpZalo.Tag = "https://zalo.me/0900000000";
            btnJoinGrpZalo.Text = "Liên hệ";
            btnJoinGrpZalo.UseVisualStyleBackColor = false;
            btnJoinGrpZalo.Click += OpenLink;
            // 
            // lblGrpZalo
            // 
            lblGrpZalo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            lblGrpZalo.AutoSize = true;
            lblGrpZalo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic);
            lblGrpZalo.ForeColor = System.Drawing.Color.Blue;
            lblGrpZalo.Location = new System.Drawing.Point(100, 54);
            lblGrpZalo.Name = "lblGrpZalo";
            lblGrpZalo.Size = new System.Drawing.Size(112, 15);
            lblGrpZalo.TabIndex = 1;
            lblGrpZalo.Text = "zalo.me/0900000000";
            // 
            // pnlContact
            // 
            pnlContact.BackColor = System.Drawing.Color.WhiteSmoke;
            pnlContact.Controls.Add(lnkTel);
            pnlContact.Controls.Add(lnkFeedback);
            pnlContact.Controls.Add(lnkEmail);
            pnlContact.Controls.Add(btnContact);
            pnlContact.Controls.Add(lnkWebsite);
            pnlContact.Controls.Add(lblTel);
            pnlContact.Controls.Add(lblEmail);
            pnlContact.Controls.Add(lblWebsite);
            pnlContact.Controls.Add(lblAuthor);
            pnlContact.Controls.Add(picLogo);
            pnlContact.Location = new System.Drawing.Point(10, 10);
            pnlContact.Name = "pnlContact";
            pnlContact.Size = new System.Drawing.Size(300, 300);
            pnlContact.TabIndex = 1;
            // 
            // lnkTel
            // 
            lnkTel.AutoSize = true;
            lnkTel.Cursor = System.Windows.Forms.Cursors.Hand;
            lnkTel.Location = new System.Drawing.Point(123, 214);
            lnkTel.Name = "lnkTel";
            lnkTel.Size = new System.Drawing.Size(86, 17);
            lnkTel.TabIndex = 4;
            lnkTel.TabStop = true;
            lnkTel.Tag = "tel:0900000000";
            lnkTel.Text = "0900 000 000";
            lnkTel.Click += OpenLink;
            // 
            // lnkFeedback
            // 
            lnkFeedback.AutoSize = true;
            lnkFeedback.Cursor = System.Windows.Forms.Cursors.Hand;
            lnkFeedback.Location = new System.Drawing.Point(158, 265);
            lnkFeedback.Name = "lnkFeedback";
            lnkFeedback.Size = new System.Drawing.Size(98, 17);
            lnkFeedback.TabIndex = 3;
            lnkFeedback.TabStop = true;
            lnkFeedback.Tag = "https://invo26.example/feedback";
            lnkFeedback.Text = "Gửi phản hồi →";
            lnkFeedback.Click += OpenLink;
            // 
            // lnkEmail
            // 
            lnkEmail.AutoSize = true;
            lnkEmail.Cursor = System.Windows.Forms.Cursors.Hand;
            lnkEmail.Location = new System.Drawing.Point(123, 191);
            lnkEmail.Name = "lnkEmail";
            lnkEmail.Size = new System.Drawing.Size(133, 17);
            lnkEmail.TabIndex = 3;
            lnkEmail.TabStop = true;
            lnkEmail.Tag = "mailto:contact@author.example";
            lnkEmail.Text = "contact@author.example";
            lnkEmail.Click += OpenLink;
            // 
            // btnContact
            // 
            btnContact.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            btnContact.AutoSize = true;
            btnContact.BackColor = System.Drawing.Color.FromArgb(0, 119, 204);
            btnContact.Cursor = System.Windows.Forms.Cursors.Hand;
            btnContact.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            btnContact.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            btnContact.ForeColor = System.Drawing.Color.White;
            btnContact.Location = new System.Drawing.Point(38, 258);
            btnContact.Name = "btnContact";
            btnContact.Size = new System.Drawing.Size(98, 30);
            btnContact.TabIndex = 7;
            btnContact.Tag = "https://author.example/contact";
            btnContact.Text = "Liên hệ";
            btnContact.UseVisualStyleBackColor = false;
            btnContact.Click += OpenLink;
            // 
            // lnkWebsite
            // 
            lnkWebsite.AutoSize = true;
            lnkWebsite.Cursor = System.Windows.Forms.Cursors.Hand;
            lnkWebsite.Location = new System.Drawing.Point(123, 169);
            lnkWebsite.Name = "lnkWebsite";
            lnkWebsite.Size = new System.Drawing.Size(121, 17);
            lnkWebsite.TabIndex = 2;
            lnkWebsite.TabStop = true;
            lnkWebsite.Tag = "https://author.example";
            lnkWebsite.Text = "https://author.example";
            lnkWebsite.Click += OpenLink;
            // 
            // lblTel
            // 
            lblTel.AutoSize = true;
            lblTel.Location = new System.Drawing.Point(38, 214);
            lblTel.Name = "lblTel";
            lblTel.Size = new System.Drawing.Size(74, 17);
            lblTel.TabIndex = 2;
            lblTel.Text = "📞 Hotline:";
            // 
            // lblEmail
            // 
            lblEmail.AutoSize = true;
            lblEmail.Location = new System.Drawing.Point(38, 191);
            lblEmail.Name = "lblEmail";
            lblEmail.Size = new System.Drawing.Size(64, 17);
            lblEmail.TabIndex = 2;
            lblEmail.Text = "📧 Email:";
            // 
            // lblWebsite
            // 
            lblWebsite.AutoSize = true;
            lblWebsite.Location = new System.Drawing.Point(38, 169);
            lblWebsite.Name = "lblWebsite";
            lblWebsite.Size = new System.Drawing.Size(79, 17);
            lblWebsite.TabIndex = 2;
            lblWebsite.Text = "🌐 Website:";
            // 
            // lblAuthor
            // 
            lblAuthor.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblAuthor.Location = new System.Drawing.Point(100, 118);
            lblAuthor.Name = "lblAuthor";
            lblAuthor.Size = new System.Drawing.Size(100, 25);
            lblAuthor.TabIndex = 1;
            lblAuthor.Text = "DevStudio";
            lblAuthor.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // picLogo
            // 
            picLogo.Image = Properties.Resources.logo;
            picLogo.Location = new System.Drawing.Point(100, 12);
            picLogo.Name = "picLogo";
            picLogo.Size = new System.Drawing.Size(100, 100);
            picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            picLogo.TabIndex = 0;
            picLogo.TabStop = false;
            picLogo.WaitOnLoad = true;
            // 
            // openFileDialog
            // 
            openFileDialog.DefaultExt = "xlsx";
            openFileDialog.Filter = "Excel workbook|*.xlsx;*.xls";
            openFileDialog.ShowHiddenFiles = true;
            openFileDialog.Title = "Chọn file dữ liệu";
            // 
            // saveFileDialog
            // 
            saveFileDialog.Title = "Lưu file";
            // 
            // folderBrowserDialog
            // 
            folderBrowserDialog.Description = "Chọn vị trí lưu hóa đơn tải về";
            folderBrowserDialog.UseDescriptionForTitle = true;
            // 
            // FrmMain
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(784, 431);
            Controls.Add(tabMain);
            Controls.Add(statusStrip);
            Controls.Add(pnlHeader);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MinimumSize = new System.Drawing.Size(800, 470);
            Name = "FrmMain";
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Invo26 - v1.0.0";
            Shown += FrmMain_Shown;
            pnlHeader.ResumeLayout(false);
            pnlHeader.PerformLayout();
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            tabMain.ResumeLayout(false);
            tabInvoices.ResumeLayout(false);
            tabI_grp3.ResumeLayout(false);
            tabI_grp3.PerformLayout();
            tabI_grp2.ResumeLayout(false);
            tabI_grp2.PerformLayout();
            tabI_grp1.ResumeLayout(false);
            tabI_grp1.PerformLayout();
            tabDownloadInvoice.ResumeLayout(false);
            pnlDownloadWrapper.ResumeLayout(false);
            pnlDownloadWrapper.PerformLayout();
            grpDownload_Results.ResumeLayout(false);
            grpDownload_Output.ResumeLayout(false);
            grpDownload_Output.PerformLayout();
            grpDownload_isMerge.ResumeLayout(false);
            grpDownload_isMerge.PerformLayout();
            grpDownload_FileFormat.ResumeLayout(false);
            grpDownload_FileFormat.PerformLayout();
            grpDownload_InvsInfo.ResumeLayout(false);
            grpDownload_InvsInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)nudDownload_ToNo).EndInit();
            ((System.ComponentModel.ISupportInitialize)nudDownload_FromNo).EndInit();
            tabAccount.ResumeLayout(false);
            pnlAccountWrapper.ResumeLayout(false);
            pnlAccountWrapper.PerformLayout();
            tabA_grp1.ResumeLayout(false);
            tabA_grp1.PerformLayout();
            grp_inp_invoiceInfo.ResumeLayout(false);
            grp_inp_invoiceInfo.PerformLayout();
            grp_inp_wsAccount.ResumeLayout(false);
            grp_inp_wsAccount.PerformLayout();
            grp_inp_account.ResumeLayout(false);
            grp_inp_account.PerformLayout();
            grp_inp_url.ResumeLayout(false);
            grp_inp_url.PerformLayout();
            tabAbout.ResumeLayout(false);
            pnlAboutContentWrapper.ResumeLayout(false);
            pnlSidebar.ResumeLayout(false);
            tabSupport.ResumeLayout(false);
            pnlContactWrapper.ResumeLayout(false);
            pnlGrpCaidao.ResumeLayout(false);
            pnlGrpCaidao.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)picGrpCaidao).EndInit();
            pnlGrpTelegram.ResumeLayout(false);
            pnlGrpTelegram.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)picGrpTelegram).EndInit();
            pnlZalo.ResumeLayout(false);
            pnlZalo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)picGrpZalo).EndInit();
            pnlContact.ResumeLayout(false);
            pnlContact.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)picLogo).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }


        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblHeaderTitle;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.ToolStripDropDownButton btnErrorLog;
        private System.Windows.Forms.ToolStripMenuItem btnDeleteErrorLog;
        private System.Windows.Forms.ToolStripMenuItem btnOpenErrorLogLocation;
        private System.Windows.Forms.ToolStripMenuItem btnViewErrorLog;
        private System.Windows.Forms.ToolStripStatusLabel lnkCopyright;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tabInvoices;
        private System.Windows.Forms.GroupBox tabI_grp3;
        private System.Windows.Forms.CheckBox chkConfig;
        private System.Windows.Forms.CheckBox chkData;
        private System.Windows.Forms.Label lblAttentionContent;
        private System.Windows.Forms.Label lblAttention;
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.GroupBox tabI_grp2;
        private System.Windows.Forms.RichTextBox rtbResults;
        private System.Windows.Forms.Label lblResult;
        private System.Windows.Forms.LinkLabel lnkSaveXml;
        private System.Windows.Forms.LinkLabel lnkSaveBang2;
        private System.Windows.Forms.GroupBox tabI_grp1;
        private System.Windows.Forms.LinkLabel lnkRefreshData;
        private System.Windows.Forms.ComboBox cbbDataSheet;
        private System.Windows.Forms.Label lblDataSheet;
        private System.Windows.Forms.LinkLabel lnkSaveBang1;
        private System.Windows.Forms.TextBox txtDataFile;
        private System.Windows.Forms.Button btnSelectDataFile;
        private System.Windows.Forms.TabPage tabDownloadInvoice;
        private System.Windows.Forms.Panel pnlDownloadWrapper;
        private System.Windows.Forms.GroupBox grpDownload_Results;
        private System.Windows.Forms.RichTextBox rtbDownload_Results;
        private System.Windows.Forms.Button btnDownload_Start;
        private System.Windows.Forms.GroupBox grpDownload_Output;
        private System.Windows.Forms.RadioButton radDownload_SubFolderByInvNo;
        private System.Windows.Forms.RadioButton radDownload_SubFolderByFormat;
        private System.Windows.Forms.GroupBox grpDownload_isMerge;
        private System.Windows.Forms.CheckBox chkDownload_SingleFile;
        private System.Windows.Forms.CheckBox chkDownload_MultiFiles;
        private System.Windows.Forms.CheckBox chkDownload_SubFolder;
        private System.Windows.Forms.GroupBox grpDownload_FileFormat;
        private System.Windows.Forms.CheckBox chkDownload_xml;
        private System.Windows.Forms.CheckBox chkDownload_html;
        private System.Windows.Forms.CheckBox chkDownload_pdf;
        private System.Windows.Forms.Button btnDownload_ChooseDestination;
        private System.Windows.Forms.TextBox txtDownload_Destination;
        private System.Windows.Forms.GroupBox grpDownload_InvsInfo;
        private System.Windows.Forms.NumericUpDown nudDownload_ToNo;
        private System.Windows.Forms.NumericUpDown nudDownload_FromNo;
        private System.Windows.Forms.TextBox txtDownload_InvSerial;
        private System.Windows.Forms.TextBox txtDownload_InvPattern;
        private System.Windows.Forms.Label lblDownload_ToNo;
        private System.Windows.Forms.Label lblDownload_InvSerial;
        private System.Windows.Forms.Label lblDownload_FromNo;
        private System.Windows.Forms.Label lblDownload_invPattern;
        private System.Windows.Forms.Label lblDownloadTitle;
        private System.Windows.Forms.TabPage tabAccount;
        private System.Windows.Forms.Panel pnlAccountWrapper;
        private System.Windows.Forms.Button btnImportConfig;
        private System.Windows.Forms.Button btnExportConfig;
        private System.Windows.Forms.Button btnDeleteConfig;
        private System.Windows.Forms.Button btnSaveConfig;
        private System.Windows.Forms.ComboBox cbbProfile;
        private System.Windows.Forms.Label lblProfile;
        private System.Windows.Forms.GroupBox tabA_grp1;
        private System.Windows.Forms.CheckBox chkCfgDefault;
        private System.Windows.Forms.Label lblCfgName;
        private System.Windows.Forms.TextBox txtCfgName;
        private System.Windows.Forms.GroupBox grp_inp_invoiceInfo;
        private System.Windows.Forms.Label lblInvoicePattern;
        private System.Windows.Forms.TextBox txtInvoicePattern;
        private System.Windows.Forms.Label lblInvoiceSerial;
        private System.Windows.Forms.TextBox txtInvoiceSerial;
        private System.Windows.Forms.GroupBox grp_inp_wsAccount;
        private System.Windows.Forms.Label lblWsAccountPass;
        private System.Windows.Forms.TextBox txtWsAccountPass;
        private System.Windows.Forms.Label lblWsAccount;
        private System.Windows.Forms.TextBox txtWsAccount;
        private System.Windows.Forms.GroupBox grp_inp_account;
        private System.Windows.Forms.Label lblAccountPass;
        private System.Windows.Forms.TextBox txtAccountPass;
        private System.Windows.Forms.Label lblAccount;
        private System.Windows.Forms.TextBox txtAccount;
        private System.Windows.Forms.GroupBox grp_inp_url;
        private System.Windows.Forms.TextBox txtUrl;
        private System.Windows.Forms.TextBox txtTaxCode;
        private System.Windows.Forms.RadioButton chkUrl;
        private System.Windows.Forms.RadioButton chkTaxCode;
        private System.Windows.Forms.TabPage tabAbout;
        private System.Windows.Forms.Panel pnlAboutContentWrapper;
        private System.Windows.Forms.RichTextBox txtAboutContent;
        private System.Windows.Forms.Panel pnlSidebar;
        private System.Windows.Forms.Button btnNavChkUpdate;
        private System.Windows.Forms.Button btnNavPrivacy;
        private System.Windows.Forms.Button btnNavUsage;
        private System.Windows.Forms.Button btnNavInfo;
        private System.Windows.Forms.TabPage tabSupport;
        private System.Windows.Forms.Panel pnlContactWrapper;
        private System.Windows.Forms.Panel pnlGrpCaidao;
        private System.Windows.Forms.Label lblTitleGrpCaidao;
        private System.Windows.Forms.PictureBox picGrpCaidao;
        private System.Windows.Forms.Button btnGrpCaidao;
        private System.Windows.Forms.Label lblGrpCaidao;
        private System.Windows.Forms.Panel pnlGrpTelegram;
        private System.Windows.Forms.Label lblTitleGrpTelegram;
        private System.Windows.Forms.PictureBox picGrpTelegram;
        private System.Windows.Forms.Button btnJoinGrpTelegram;
        private System.Windows.Forms.Label lblGrpTelegram;
        private System.Windows.Forms.Panel pnlZalo;
        private System.Windows.Forms.Label lblTitleGrpZalo;
        private System.Windows.Forms.PictureBox picGrpZalo;
        private System.Windows.Forms.Button btnJoinGrpZalo;
        private System.Windows.Forms.Label lblGrpZalo;
        private System.Windows.Forms.Panel pnlContact;
        private System.Windows.Forms.LinkLabel lnkTel;
        private System.Windows.Forms.LinkLabel lnkFeedback;
        private System.Windows.Forms.LinkLabel lnkEmail;
        private System.Windows.Forms.Button btnContact;
        private System.Windows.Forms.LinkLabel lnkWebsite;
        private System.Windows.Forms.Label lblTel;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label lblWebsite;
        private System.Windows.Forms.Label lblAuthor;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    }
}
