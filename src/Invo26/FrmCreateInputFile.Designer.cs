using System.ComponentModel;

namespace Invo26
{
    partial class FrmCreateInputFile
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            splitContainer = new SplitContainer();
            btnRemoveReceivable = new Button();
            btnAddReceivable = new Button();
            btnMoveDown = new Button();
            btnMoveUp = new Button();
            lblHeaderReceivable = new Label();
            lstReceivables = new ListBox();
            tlProperties = new TableLayoutPanel();
            cbbProp = new ComboBox();
            lblProp = new Label();
            lblVAT = new Label();
            lblUnit = new Label();
            txtUnit = new TextBox();
            lblName = new Label();
            txtName = new TextBox();
            cbbVAT = new ComboBox();
            lblPropertyDescription = new Label();
            lblPropertyName = new Label();
            lblHeaderProperty = new Label();
            btnCreate = new Button();
            btnClose = new Button();
            btnSaveEmpty = new Button();
            lblStatus = new Label();
            saveFileDialog = new SaveFileDialog();
            lblVersion = new Label();
            cbbVersion = new ComboBox();
            ((System.ComponentModel.ISupportInitialize)splitContainer).BeginInit();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            tlProperties.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer
            // 
            splitContainer.Font = new Font("Segoe UI", 10F);
            splitContainer.Location = new Point(12, 12);
            splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            splitContainer.Panel1.Controls.Add(btnRemoveReceivable);
            splitContainer.Panel1.Controls.Add(btnAddReceivable);
            splitContainer.Panel1.Controls.Add(btnMoveDown);
            splitContainer.Panel1.Controls.Add(btnMoveUp);
            splitContainer.Panel1.Controls.Add(lblHeaderReceivable);
            splitContainer.Panel1.Controls.Add(lstReceivables);
            splitContainer.Panel1MinSize = 200;
            // 
            // splitContainer.Panel2
            // 
            splitContainer.Panel2.Controls.Add(tlProperties);
            splitContainer.Panel2.Controls.Add(lblPropertyDescription);
            splitContainer.Panel2.Controls.Add(lblPropertyName);
            splitContainer.Panel2.Controls.Add(lblHeaderProperty);
            splitContainer.Panel2MinSize = 200;
            splitContainer.Size = new Size(560, 280);
            splitContainer.SplitterDistance = 200;
            splitContainer.TabIndex = 0;
            // 
            // btnRemoveReceivable
            // 
            btnRemoveReceivable.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnRemoveReceivable.Enabled = false;
            btnRemoveReceivable.Font = new Font("Segoe UI", 9F);
            btnRemoveReceivable.Location = new Point(123, 244);
            btnRemoveReceivable.Name = "btnRemoveReceivable";
            btnRemoveReceivable.Size = new Size(75, 30);
            btnRemoveReceivable.TabIndex = 4;
            btnRemoveReceivable.Text = "&Xóa";
            btnRemoveReceivable.UseVisualStyleBackColor = true;
            btnRemoveReceivable.Click += btnRemoveReceivable_Click;
            // 
            // btnAddReceivable
            // 
            btnAddReceivable.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnAddReceivable.Font = new Font("Segoe UI", 9F);
            btnAddReceivable.Location = new Point(42, 244);
            btnAddReceivable.Name = "btnAddReceivable";
            btnAddReceivable.Size = new Size(75, 30);
            btnAddReceivable.TabIndex = 0;
            btnAddReceivable.Text = "&Thêm";
            btnAddReceivable.UseVisualStyleBackColor = true;
            btnAddReceivable.Click += btnAddReceivable_Click;
            // 
            // btnMoveDown
            // 
            btnMoveDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnMoveDown.AutoSize = true;
            btnMoveDown.Enabled = false;
            btnMoveDown.Location = new Point(168, 3);
            btnMoveDown.Name = "btnMoveDown";
            btnMoveDown.Size = new Size(29, 29);
            btnMoveDown.TabIndex = 3;
            btnMoveDown.Text = "↓";
            btnMoveDown.UseVisualStyleBackColor = true;
            btnMoveDown.Click += btnMoveDown_Click;
            // 
            // btnMoveUp
            // 
            btnMoveUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnMoveUp.AutoSize = true;
            btnMoveUp.Enabled = false;
            btnMoveUp.Location = new Point(138, 3);
            btnMoveUp.Name = "btnMoveUp";
            btnMoveUp.Size = new Size(29, 29);
            btnMoveUp.TabIndex = 2;
            btnMoveUp.Text = "↑";
            btnMoveUp.UseVisualStyleBackColor = true;
            btnMoveUp.Click += btnMoveUp_Click;
            // 
            // lblHeaderReceivable
            // 
            lblHeaderReceivable.AutoSize = true;
            lblHeaderReceivable.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblHeaderReceivable.Location = new Point(3, 9);
            lblHeaderReceivable.Name = "lblHeaderReceivable";
            lblHeaderReceivable.Size = new Size(122, 15);
            lblHeaderReceivable.TabIndex = 1;
            lblHeaderReceivable.Text = "Danh sách khoản thu";
            // 
            // lstReceivables
            // 
            lstReceivables.AllowDrop = true;
            lstReceivables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstReceivables.FormattingEnabled = true;
            lstReceivables.Location = new Point(3, 37);
            lstReceivables.Name = "lstReceivables";
            lstReceivables.Size = new Size(195, 191);
            lstReceivables.TabIndex = 1;
            lstReceivables.SelectedIndexChanged += lstReceivables_SelectedIndexChanged;
            // 
            // tlProperties
            // 
            tlProperties.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            tlProperties.BackColor = Color.White;
            tlProperties.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            tlProperties.ColumnCount = 2;
            tlProperties.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            tlProperties.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70F));
            tlProperties.Controls.Add(cbbProp, 1, 3);
            tlProperties.Controls.Add(lblProp, 0, 3);
            tlProperties.Controls.Add(lblVAT, 0, 2);
            tlProperties.Controls.Add(lblUnit, 0, 1);
            tlProperties.Controls.Add(txtUnit, 1, 1);
            tlProperties.Controls.Add(lblName, 0, 0);
            tlProperties.Controls.Add(txtName, 1, 0);
            tlProperties.Controls.Add(cbbVAT, 1, 2);
            tlProperties.Location = new Point(3, 37);
            tlProperties.Name = "tlProperties";
            tlProperties.RowCount = 4;
            tlProperties.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tlProperties.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tlProperties.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tlProperties.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            tlProperties.Size = new Size(350, 191);
            tlProperties.TabIndex = 0;
            // 
            // cbbProp
            // 
            cbbProp.Dock = DockStyle.Fill;
            cbbProp.Enabled = false;
            cbbProp.FlatStyle = FlatStyle.Flat;
            cbbProp.FormattingEnabled = true;
            cbbProp.Items.AddRange(new object[] { "0: Hàng hóa", "1: Khuyến mại", "2: Chiết khấu thương mại", "4: Diễn giải/ghi chú" });
            cbbProp.Location = new Point(109, 145);
            cbbProp.Name = "cbbProp";
            cbbProp.Size = new Size(237, 25);
            cbbProp.TabIndex = 8;
            cbbProp.Tag = "Tính chất hàng hóa|Chọn tính chất hàng hóa tương ứng";
            cbbProp.Enter += UpdateTooltip;
            cbbProp.Leave += cbbProp_Leave;
            // 
            // lblProp
            // 
            lblProp.AutoSize = true;
            lblProp.Dock = DockStyle.Fill;
            lblProp.Location = new Point(4, 142);
            lblProp.Name = "lblProp";
            lblProp.Size = new Size(98, 48);
            lblProp.TabIndex = 6;
            lblProp.Text = "Tính chất hàng hóa";
            // 
            // lblVAT
            // 
            lblVAT.AutoSize = true;
            lblVAT.Dock = DockStyle.Fill;
            lblVAT.Location = new Point(4, 95);
            lblVAT.Name = "lblVAT";
            lblVAT.Size = new Size(98, 46);
            lblVAT.TabIndex = 4;
            lblVAT.Text = "Thuế suất";
            // 
            // lblUnit
            // 
            lblUnit.AutoSize = true;
            lblUnit.Dock = DockStyle.Fill;
            lblUnit.Location = new Point(4, 48);
            lblUnit.Name = "lblUnit";
            lblUnit.Size = new Size(98, 46);
            lblUnit.TabIndex = 2;
            lblUnit.Text = "Đơn vị tính";
            // 
            // txtUnit
            // 
            txtUnit.BorderStyle = BorderStyle.None;
            txtUnit.Dock = DockStyle.Fill;
            txtUnit.Enabled = false;
            txtUnit.Location = new Point(109, 51);
            txtUnit.Name = "txtUnit";
            txtUnit.Size = new Size(237, 18);
            txtUnit.TabIndex = 6;
            txtUnit.Tag = "Đơn vị tính|Nhập đơn vị tính của khoản thu";
            txtUnit.Enter += UpdateTooltip;
            txtUnit.Leave += txtUnit_Leave;
            // 
            // lblName
            // 
            lblName.AutoSize = true;
            lblName.Dock = DockStyle.Fill;
            lblName.Location = new Point(4, 1);
            lblName.Name = "lblName";
            lblName.Size = new Size(98, 46);
            lblName.TabIndex = 0;
            lblName.Text = "Tên";
            // 
            // txtName
            // 
            txtName.BorderStyle = BorderStyle.None;
            txtName.Dock = DockStyle.Fill;
            txtName.Enabled = false;
            txtName.Location = new Point(109, 4);
            txtName.Name = "txtName";
            txtName.Size = new Size(237, 18);
            txtName.TabIndex = 5;
            txtName.Tag = "Tên|Nhập tên của khoản thu";
            txtName.Enter += UpdateTooltip;
            txtName.Leave += txtName_Leave;
            // 
            // cbbVAT
            // 
            cbbVAT.Dock = DockStyle.Fill;
            cbbVAT.Enabled = false;
            cbbVAT.FlatStyle = FlatStyle.Flat;
            cbbVAT.FormattingEnabled = true;
            cbbVAT.Items.AddRange(new object[] { "-3: Thuế suất khác không xác định rõ", "-2: Không kê khai, không nộp thuế", "-1: Không nộp thuế", "0: Thuế suất 0%", "5: Thuế suất 5%", "8: Thuế suất 8%", "10: Thuế suất 10% " });
            cbbVAT.Location = new Point(109, 98);
            cbbVAT.Name = "cbbVAT";
            cbbVAT.Size = new Size(237, 25);
            cbbVAT.TabIndex = 7;
            cbbVAT.Tag = "Thuế suất|Chọn thuế suất tương ứng";
            cbbVAT.Enter += UpdateTooltip;
            cbbVAT.Leave += cbbVAT_Leave;
            // 
            // lblPropertyDescription
            // 
            lblPropertyDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblPropertyDescription.AutoEllipsis = true;
            lblPropertyDescription.Location = new Point(3, 250);
            lblPropertyDescription.Name = "lblPropertyDescription";
            lblPropertyDescription.Size = new Size(350, 30);
            lblPropertyDescription.TabIndex = 3;
            lblPropertyDescription.Text = "Chọn một khoản thu để sửa nội dung thuộc tính";
            // 
            // lblPropertyName
            // 
            lblPropertyName.AutoSize = true;
            lblPropertyName.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point);
            lblPropertyName.Location = new Point(3, 231);
            lblPropertyName.Name = "lblPropertyName";
            lblPropertyName.Size = new Size(0, 17);
            lblPropertyName.TabIndex = 3;
            // 
            // lblHeaderProperty
            // 
            lblHeaderProperty.AutoEllipsis = true;
            lblHeaderProperty.AutoSize = true;
            lblHeaderProperty.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblHeaderProperty.Location = new Point(3, 9);
            lblHeaderProperty.Name = "lblHeaderProperty";
            lblHeaderProperty.Size = new Size(66, 15);
            lblHeaderProperty.TabIndex = 1;
            lblHeaderProperty.Tag = "Thuộc tính của ";
            lblHeaderProperty.Text = "Thuộc tính";
            // 
            // btnCreate
            // 
            btnCreate.BackColor = Color.FromArgb(0, 119, 204);
            btnCreate.FlatStyle = FlatStyle.Flat;
            btnCreate.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            btnCreate.ForeColor = Color.White;
            btnCreate.Location = new Point(363, 298);
            btnCreate.Name = "btnCreate";
            btnCreate.Size = new Size(100, 40);
            btnCreate.TabIndex = 10;
            btnCreate.Text = "Tạo file &mẫu";
            btnCreate.UseVisualStyleBackColor = false;
            btnCreate.Click += btnCreate_Click;
            // 
            // btnClose
            // 
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new Point(469, 298);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(100, 40);
            btnClose.TabIndex = 11;
            btnClose.Text = "Đón&g";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += btnClose_Click;
            // 
            // btnSaveEmpty
            // 
            btnSaveEmpty.Location = new Point(257, 298);
            btnSaveEmpty.Name = "btnSaveEmpty";
            btnSaveEmpty.Size = new Size(100, 40);
            btnSaveEmpty.TabIndex = 9;
            btnSaveEmpty.Text = "Tải mẫu trố&ng";
            btnSaveEmpty.UseVisualStyleBackColor = true;
            btnSaveEmpty.Click += btnSaveEmpty_Click;
            // 
            // lblStatus
            // 
            lblStatus.Dock = DockStyle.Bottom;
            lblStatus.Location = new Point(0, 346);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(584, 15);
            lblStatus.TabIndex = 3;
            // 
            // saveFileDialog
            // 
            saveFileDialog.DefaultExt = "xlsx";
            saveFileDialog.FileName = "Invo26_input";
            saveFileDialog.Filter = "Excel Workbook|*.xlsx";
            saveFileDialog.Title = "Chọn nơi lưu file mẫu nhập dữ liệu";
            // 
            // lblVersion
            // 
            lblVersion.AutoSize = true;
            lblVersion.Location = new Point(12, 311);
            lblVersion.Name = "lblVersion";
            lblVersion.Size = new Size(63, 15);
            lblVersion.TabIndex = 12;
            lblVersion.Text = "Phiên bản:";
            // 
            // cbbVersion
            // 
            cbbVersion.FormattingEnabled = true;
            cbbVersion.Location = new Point(81, 308);
            cbbVersion.Name = "cbbVersion";
            cbbVersion.Size = new Size(170, 23);
            cbbVersion.TabIndex = 13;
            // 
            // FrmCreateInputFile
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(584, 361);
            Controls.Add(cbbVersion);
            Controls.Add(lblVersion);
            Controls.Add(lblStatus);
            Controls.Add(btnClose);
            Controls.Add(btnSaveEmpty);
            Controls.Add(btnCreate);
            Controls.Add(splitContainer);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            Name = "FrmCreateInputFile";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Tạo file nhập dữ liệu";
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel1.PerformLayout();
            splitContainer.Panel2.ResumeLayout(false);
            splitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer).EndInit();
            splitContainer.ResumeLayout(false);
            tlProperties.ResumeLayout(false);
            tlProperties.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private SplitContainer splitContainer;
        private Button btnCreate;
        private Button btnClose;
        private Button btnMoveUp;
        private Label lblHeaderReceivable;
        private ListBox lstReceivables;
        private Label lblHeaderProperty;
        private Button btnRemoveReceivable;
        private Button btnAddReceivable;
        private Button btnMoveDown;
        private Label lblPropertyDescription;
        private Label lblPropertyName;
        private TableLayoutPanel tlProperties;
        private Label lblName;
        private Label lblProp;
        private Label lblVAT;
        private Label lblUnit;
        private TextBox txtUnit;
        private TextBox txtName;
        private ComboBox cbbProp;
        private ComboBox cbbVAT;
        private Button btnSaveEmpty;
        private Label lblStatus;
        private SaveFileDialog saveFileDialog;
        private Label lblVersion;
        private ComboBox cbbVersion;
    }
}
