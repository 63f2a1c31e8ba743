/*
 * A Windows Forms dialog that lets a user either register for a product plan with name, email,
 * phone and birth date, or activate one with a customer code, a plan and a one-time code obtained
 * through GetOTP. The constructor fills the register tab's plan list with a price-filtered subset
 * and copies every plan, unfiltered, into the activate tab's list. Each button handler validates
 * its inputs first. On failure it shows a message box and focuses the offending control. Otherwise
 * it calls LicenseProcessor_v2, and Register or Activate store their result in CanUse.
 * ShowRegisterDialog shows the form modally and returns CanUse once it closes.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;

#pragma warning disable WFO5001

namespace Zalnenor.BeldeLix;

internal class LicFrmRegister : Form
{
    IContainer components;
    Label lblHeader;
    Panel pnlMain;
    Panel pnlUsage;
    Label lblUsageContent;
    Label lblUsageTitle;
    Panel pnlSupport;
    LinkLabel lnkSupportWebsite;
    LinkLabel lnkSupportTel;
    LinkLabel lnkSupportEmail;
    Label lblSupportTitle;
    TabControl tabControl;
    TabPage tabRegister;
    TabPage tabActivate;
    DateTimePicker dtDoB;
    Label lblDoB;
    Label lblCusName;
    TextBox txtCusName;
    Label lblPhoneNum;
    Label lblEmail;
    TextBox txtPhoneNum;
    TextBox txtEmail;
    Button btnRegister;
    Button btnGetOTP;
    Label lblOTP;
    Label lblCusCode;
    TextBox txtOTP;
    TextBox txtCusCode;
    Button btnActivate;
    Label lblTipOTP;
    LinkLabel lnkActivate;
    LinkLabel lnkRegister;
    Label lblPrivacy;
    ComboBox cbbLstPlans;
    Label lblPlans;
    ProgressBar progressBar;
    ComboBox cbbProdPlan2;
    Label lblProdPlan2;
    System.Windows.Forms.Timer timer;
    LinkLabel lnkPlansDetails;

    public LicFrmRegister(List<ProdPlan> lstPlans)
    {
        InitializeComponent();

        // Only use the plans that has amount within 1k and 999.999.999

        cbbLstPlans.Items.Clear();

        foreach (var plan in lstPlans)
        {
            // The lower bound is inclusive and the upper bound exclusive, so a plan costing 1000
            // is listed and one costing 999999999 is not.
            if (plan.PlanAmount >= 1000 && plan.PlanAmount < 999999999)
            {
                cbbLstPlans.Items.Add(plan);
            }
        }

        // With no plan passing the filter, the user is told, CanUse is set to false and the form
        // is closed.
        if (cbbLstPlans.Items.Count < 1)
        {
            ShowErrMsg("Không có gói đăng ký nào khả dụng.");

            CanUse = false;
            Close();
            return;
        }

        // Picks the second plan when two or more are listed, otherwise the only one. Setting
        // SelectedIndex raises SelectedIndexChanged, which is already wired, so lblAmount gets
        // filled here.
        cbbLstPlans.SelectedIndex = (cbbLstPlans.Items.Count > 1) ? 1 : 0;

        // Copy records
        cbbProdPlan2.Items.Clear();
        // The activate list takes every plan, including those filtered out of the register list
        // above.
        cbbProdPlan2.Items.AddRange(lstPlans.ToArray());
    }

    public bool CanUse { get; private set; }

    public bool ShowRegisterDialog()
    {
        ShowDialog();

        return CanUse;
    }

    /// <summary>
    /// Accepts only absolute URIs whose scheme is http or https, or text starting with mailto: or
    /// tel:. It hands the URI to the shell and returns false on any exception instead of throwing.
    /// </summary>
    bool OpenLink(string url)
    {
        if (string.IsNullOrWhiteSpace(url))
        {
            return false;
        }

        if (!Uri.TryCreate(url, UriKind.Absolute, out Uri? uri))
        {
            return false;
        }

        bool isWeb = uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        bool isMail = url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase);
        bool isTel = url.StartsWith("tel:", StringComparison.OrdinalIgnoreCase);

        if (!isWeb && !isMail && !isTel)
        {
            return false;
        }

        try
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = uri.AbsoluteUri,
                UseShellExecute = true
            });

            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// The visibility and enabled changes happen before the first await, so they apply at once.
    /// Callers do not await this method, so they never wait for the 100 ms delay.
    /// </summary>
    async void RunProgressBarEffect(bool value)
    {
        progressBar.Visible = value;
        tabControl.Enabled = !value;

        await Task.Delay(100);
    }

    void timer_Tick(object? sender, EventArgs e)
    {
        if (InvokeRequired)
        {
            Invoke(new MethodInvoker(() => progressBar.Value = (progressBar.Value + 10) % 100));
        }

        // Steps the bar by 10 and wraps at 100, so 90 becomes 0.
        progressBar.Value = (progressBar.Value + 10) % 100;
    }

    DialogResult ShowErrMsg(string msg)
    {
        return MessageBox.Show(msg, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }

    void LicFrmRegister_Load(object sender, EventArgs e)
    {

    }

    void ContactLinkClicked(object? sender, EventArgs e)
    {
        // Each contact link keeps its target in Tag. A missing or blank Tag does nothing, and
        // OpenLink's result is ignored.
        var link = (sender as LinkLabel)?.Tag?.ToString() ?? "";

        if (!string.IsNullOrWhiteSpace(link))
        {
            OpenLink(link);
        }

    }

    void lnkActivate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        tabControl.SelectedTab = tabActivate;
    }

    void lnkRegister_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        tabControl.SelectedTab = tabRegister;
    }

    void btnRegister_Click(object sender, EventArgs e)
    {
        if (!ValidateRegInput())
        {
            return;
        }

        RunProgressBarEffect(true);

        // By this point validation has reduced the phone text to digits and guaranteed a selected
        // plan, so the cast and null-forgiving operator rely on ValidateRegInput passing.
        CanUse = LicenseProcessor_v2.Register(
            txtCusName.Text.Trim(),
            txtEmail.Text.Trim(),
            txtPhoneNum.Text.Trim(),
            dtDoB.Value,
            (cbbLstPlans.SelectedItem as ProdPlan)!.PlanID);
        
        RunProgressBarEffect(false);
    }

    static bool IsValidName(string name)
    {
        // Cho phép: chữ cái, khoảng trắng, dấu gạch ngang -, dấu nháy ' (O'Brien)

        // Duyệt qua từng ký tự – không dùng Regex, nhanh hơn Regex.IsMatch
        foreach (char c in name)
        {
            // char.IsLetter accepts any Unicode letter, so Vietnamese diacritics pass.
            // "O'Brien-Lê" is valid, while "Anh2" fails on the digit.
            if (!char.IsLetter(c) && c != ' ' && c != '-' && c != '\'')
                return false;
        }
        return true;
    }

    /// <summary>
    /// Checks run in a fixed order and stop at the first failure, so only one error is shown per
    /// click.
    /// </summary>
    bool ValidateRegInput()
    {
        if (string.IsNullOrWhiteSpace(txtCusName.Text))
        {
            _ = ShowErrMsg("Họ tên không được để trống");

            txtCusName.Focus();
            return false;
        }
        else if (!IsValidName(txtCusName.Text))
        {
            _ = ShowErrMsg("Họ tên không hợp lệ");
            
            txtCusName.Focus();
            return false;
        }
        else if (string.IsNullOrWhiteSpace(txtEmail.Text))
        {
            _ = ShowErrMsg("Email không được để trống");

            txtEmail.Focus();
            return false;
        }
        else if (!Regex.IsMatch(txtEmail.Text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$", RegexOptions.IgnoreCase))
        {
            _ = ShowErrMsg("Địa chỉ email không đúng định dạng");
            
            txtEmail.Focus();
            return false;
        }
        else if (string.IsNullOrWhiteSpace(txtPhoneNum.Text.Trim()))
        {
            _ = ShowErrMsg("Số điện thoại không được để trống");

            txtPhoneNum.Focus();
            return false;
        }

        // Cleanup phone number
        txtPhoneNum.Text = GetDigits(txtPhoneNum.Text);
        // The cleaned digits are written back into the textbox, so the user sees them. For
        // example, "090-000-0000" becomes "0900000000", which is 10 long and starts with 0, so it
        // passes. Lengths outside 10 to 13 are rejected.
        var phoneNumLen = txtPhoneNum.Text.Length;

        // Validate if phone number is actually a phone number
        if (phoneNumLen < 10 || phoneNumLen > 13 || 
            (!txtPhoneNum.Text.StartsWith('0') && !txtPhoneNum.Text.StartsWith("+84") && !txtPhoneNum.Text.StartsWith("84")))
        {
            _ = ShowErrMsg("Số điện thoại không đúng định dạng");
            
            txtPhoneNum.Focus();
            return false;
        }

        // At least you need to choose a plan
        if (cbbLstPlans.SelectedIndex == -1)
        {
            _ = ShowErrMsg("Chưa chọn gói đăng ký");

            cbbLstPlans.Focus();
            return false;
        }

        return true;
    }

    /// <summary>
    /// Keeps only the ASCII characters 0 to 9 and drops everything else, including a leading plus
    /// sign.
    /// </summary>
    string GetDigits(string text)
    {
        var sb = new StringBuilder();
        foreach (char c in text)
            if (c >= '0' && c <= '9') sb.Append(c);
        return sb.ToString();
    }

    /// <summary>
    /// Needs the customer code and plan to be valid and the activation code to be non-empty. The
    /// dialog closes only when Activate succeeds, otherwise it stays open for another try.
    /// </summary>
    void btnActivate_Click(object sender, EventArgs e)
    {
        if (!validateGetOTPInput())
        {
            return;
        }

        if (string.IsNullOrWhiteSpace(txtOTP.Text))
        {
            _ = ShowErrMsg("Mã kích hoạt không được để trống");

            txtOTP.Focus();
            return;
        }

        RunProgressBarEffect(true);

        CanUse = LicenseProcessor_v2.Activate(txtCusCode.Text,
            (cbbProdPlan2.SelectedItem as ProdPlan)!.PlanID,
            txtOTP.Text);

        RunProgressBarEffect(false);

        // Close the activation dialog
        if (CanUse)
        {
            Close();
        }      
    }

    void btnGetOTP_Click(object sender, EventArgs e)
    {
        if (!validateGetOTPInput())
        {
            return;
        }

        RunProgressBarEffect(true);

        // On success, focus moves to the activation code box so the user can type the code they
        // received.
        if (LicenseProcessor_v2.GetOTP(txtCusCode.Text, (cbbProdPlan2.SelectedItem as ProdPlan)!.PlanID))
        {
            txtOTP.Focus();
        }

        RunProgressBarEffect(false);
    }

    /// <summary>
    /// Shared by the Get OTP and Activate buttons, since both need a customer code and a selected
    /// plan.
    /// </summary>
    bool validateGetOTPInput()
    {
        if (string.IsNullOrWhiteSpace(txtCusCode.Text))
        {
            _ = ShowErrMsg("Mã khách hàng không được để trống");

            txtCusCode.Focus();
            return false;
        }

        // At least you need to choose a plan
        if (cbbProdPlan2.SelectedIndex == -1)
        {
            _ = ShowErrMsg("Chưa chọn gói đăng ký");

            cbbProdPlan2.Focus();
            return false;
        }

        return true;
    }

    void cbbLstPlans_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (cbbLstPlans.SelectedIndex < 0)
        {
            lblAmount.Text = string.Empty;
            return;
        }

        // The label text is the prefix stored in lblAmount.Tag followed by the plan's formatted
        // amount. It is cleared when nothing is selected.
        lblAmount.Text = lblAmount.Tag?.ToString() +
            (cbbLstPlans.SelectedItem as ProdPlan)?.PlanAmountFormatted;
        
    }

    Label lblAmount;

    void LicFrmRegister_Shown(object sender, EventArgs e)
    {
        var itemSize = tabControl.ItemSize;

        // Splits the header between the two tabs. With a width of 560, each tab becomes 278 wide,
        // and the 2 subtracted leaves room for borders.
        itemSize.Width = tabControl.Width / 2 - 2;
        tabControl.ItemSize = itemSize;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and lays out all controls and wires their events. The Tag of each contact link holds
    /// the target that ContactLinkClicked opens, and lblAmount.Tag holds the price prefix.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(LicFrmRegister));
        lblHeader = new Label();
        pnlMain = new Panel();
        progressBar = new ProgressBar();
        lblPrivacy = new Label();
        tabControl = new TabControl();
        tabRegister = new TabPage();
        lblAmount = new Label();
        cbbLstPlans = new ComboBox();
        txtPhoneNum = new TextBox();
        lnkPlansDetails = new LinkLabel();
        lnkActivate = new LinkLabel();
        btnRegister = new Button();
        dtDoB = new DateTimePicker();
        lblDoB = new Label();
        lblPlans = new Label();
        lblPhoneNum = new Label();
        lblEmail = new Label();
        lblCusName = new Label();
        txtEmail = new TextBox();
        txtCusName = new TextBox();
        tabActivate = new TabPage();
        cbbProdPlan2 = new ComboBox();
        lblProdPlan2 = new Label();
        lnkRegister = new LinkLabel();
        lblTipOTP = new Label();
        btnActivate = new Button();
        btnGetOTP = new Button();
        lblOTP = new Label();
        lblCusCode = new Label();
        txtOTP = new TextBox();
        txtCusCode = new TextBox();
        pnlUsage = new Panel();
        lblUsageContent = new Label();
        lblUsageTitle = new Label();
        pnlSupport = new Panel();
        lnkSupportWebsite = new LinkLabel();
        lnkSupportTel = new LinkLabel();
        lnkSupportEmail = new LinkLabel();
        lblSupportTitle = new Label();
        timer = new System.Windows.Forms.Timer(components);
        pnlMain.SuspendLayout();
        tabControl.SuspendLayout();
        tabRegister.SuspendLayout();
        tabActivate.SuspendLayout();
        pnlUsage.SuspendLayout();
        pnlSupport.SuspendLayout();
        SuspendLayout();
        // 
        // lblHeader
        // 
        lblHeader.BackColor = Color.WhiteSmoke;
        lblHeader.Dock = DockStyle.Top;
        lblHeader.Font = new System.Drawing.Font("Segoe UI", 18F, FontStyle.Bold, GraphicsUnit.Point, 163);
        lblHeader.Location = new Point(0, 0);
        lblHeader.Margin = new Padding(2, 0, 2, 0);
        lblHeader.Name = "lblHeader";
        lblHeader.Padding = new Padding(10, 0, 0, 0);
        lblHeader.Size = new Size(849, 58);
        lblHeader.TabIndex = 1;
        lblHeader.Text = "Kích hoạt sản phẩm";
        lblHeader.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // pnlMain
        // 
        pnlMain.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        pnlMain.BackColor = Color.WhiteSmoke;
        pnlMain.Controls.Add(progressBar);
        pnlMain.Controls.Add(lblPrivacy);
        pnlMain.Controls.Add(tabControl);
        pnlMain.Location = new Point(0, 59);
        pnlMain.Margin = new Padding(0);
        pnlMain.Name = "pnlMain";
        pnlMain.Padding = new Padding(10, 0, 10, 0);
        pnlMain.Size = new Size(609, 480);
        pnlMain.TabIndex = 2;
        pnlMain.TabStop = true;
        // 
        // progressBar
        // 
        progressBar.Anchor = AnchorStyles.None;
        progressBar.Location = new Point(72, 384);
        progressBar.Margin = new Padding(2);
        progressBar.MarqueeAnimationSpeed = 20;
        progressBar.Name = "progressBar";
        progressBar.Size = new Size(457, 2);
        progressBar.Style = ProgressBarStyle.Marquee;
        progressBar.TabIndex = 8;
        progressBar.Visible = false;
        // 
        // lblPrivacy
        // 
        lblPrivacy.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        lblPrivacy.Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Italic, GraphicsUnit.Point, 163);
        lblPrivacy.ForeColor = Color.Black;
        lblPrivacy.Location = new Point(13, 403);
        lblPrivacy.Margin = new Padding(2, 0, 2, 0);
        lblPrivacy.Name = "lblPrivacy";
        lblPrivacy.Size = new Size(584, 34);
        lblPrivacy.TabIndex = 7;
        lblPrivacy.Text = "Bằng việc đăng ký tài khoản, bạn đồng ý với chính sách thu thập và xử lý dữ liệu của chúng tôi.\r\nXem tại: https://support.example/privacy\r\n";
        lblPrivacy.TextAlign = ContentAlignment.BottomCenter;
        // 
        // tabControl
        // 
        tabControl.Anchor = AnchorStyles.None;
        tabControl.Controls.Add(tabRegister);
        tabControl.Controls.Add(tabActivate);
        tabControl.Font = new System.Drawing.Font("Segoe UI", 10F, FontStyle.Bold, GraphicsUnit.Point, 163);
        tabControl.ItemSize = new Size(278, 50);
        tabControl.Location = new Point(25, 38);
        tabControl.Margin = new Padding(2);
        tabControl.Name = "tabControl";
        tabControl.SelectedIndex = 0;
        tabControl.Size = new Size(560, 344);
        tabControl.SizeMode = TabSizeMode.Fixed;
        tabControl.TabIndex = 0;
        // 
        // tabRegister
        // 
        tabRegister.BackColor = Color.White;
        tabRegister.Controls.Add(lblAmount);
        tabRegister.Controls.Add(cbbLstPlans);
        tabRegister.Controls.Add(txtPhoneNum);
        tabRegister.Controls.Add(lnkPlansDetails);
        tabRegister.Controls.Add(lnkActivate);
        tabRegister.Controls.Add(btnRegister);
        tabRegister.Controls.Add(dtDoB);
        tabRegister.Controls.Add(lblDoB);
        tabRegister.Controls.Add(lblPlans);
        tabRegister.Controls.Add(lblPhoneNum);
        tabRegister.Controls.Add(lblEmail);
        tabRegister.Controls.Add(lblCusName);
        tabRegister.Controls.Add(txtEmail);
        tabRegister.Controls.Add(txtCusName);
        tabRegister.Location = new Point(4, 54);
        tabRegister.Margin = new Padding(2);
        tabRegister.Name = "tabRegister";
        tabRegister.Padding = new Padding(2);
        tabRegister.Size = new Size(552, 286);
        tabRegister.TabIndex = 0;
        tabRegister.Text = "Đăng ký mới";
        // 
        // lblAmount
        // 
        lblAmount.Font = new System.Drawing.Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 163);
        lblAmount.Location = new Point(22, 185);
        lblAmount.Name = "lblAmount";
        lblAmount.Size = new Size(505, 30);
        lblAmount.TabIndex = 8;
        lblAmount.Tag = "Giá gói: ";
        lblAmount.TextAlign = ContentAlignment.MiddleRight;
        // 
        // cbbLstPlans
        // 
        cbbLstPlans.Font = new System.Drawing.Font("Segoe UI", 10F);
        cbbLstPlans.FormattingEnabled = true;
        cbbLstPlans.Location = new Point(22, 158);
        cbbLstPlans.Margin = new Padding(2);
        cbbLstPlans.Name = "cbbLstPlans";
        cbbLstPlans.Size = new Size(505, 25);
        cbbLstPlans.TabIndex = 4;
        cbbLstPlans.SelectedIndexChanged += cbbLstPlans_SelectedIndexChanged;
        // 
        // txtPhoneNum
        // 
        txtPhoneNum.Font = new System.Drawing.Font("Segoe UI", 10F);
        txtPhoneNum.Location = new Point(322, 98);
        txtPhoneNum.Margin = new Padding(2);
        txtPhoneNum.Name = "txtPhoneNum";
        txtPhoneNum.PlaceholderText = "0987654321";
        txtPhoneNum.Size = new Size(205, 25);
        txtPhoneNum.TabIndex = 3;
        // 
        // lnkPlansDetails
        // 
        lnkPlansDetails.AutoSize = true;
        lnkPlansDetails.Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 163);
        lnkPlansDetails.Location = new Point(424, 139);
        lnkPlansDetails.Margin = new Padding(2, 0, 2, 0);
        lnkPlansDetails.Name = "lnkPlansDetails";
        lnkPlansDetails.Size = new Size(108, 15);
        lnkPlansDetails.TabIndex = 7;
        lnkPlansDetails.TabStop = true;
        lnkPlansDetails.Tag = "https://support.example/#price";
        lnkPlansDetails.Text = "Xem danh sách gói";
        lnkPlansDetails.Click += ContactLinkClicked;
        // 
        // lnkActivate
        // 
        lnkActivate.AutoSize = true;
        lnkActivate.Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 163);
        lnkActivate.Location = new Point(185, 257);
        lnkActivate.Margin = new Padding(2, 0, 2, 0);
        lnkActivate.Name = "lnkActivate";
        lnkActivate.Size = new Size(188, 15);
        lnkActivate.TabIndex = 6;
        lnkActivate.TabStop = true;
        lnkActivate.Text = "Bạn đã đăng ký? Kích hoạt ngay →";
        lnkActivate.LinkClicked += lnkActivate_LinkClicked;
        // 
        // btnRegister
        // 
        btnRegister.BackColor = Color.FromArgb(0, 119, 204);
        btnRegister.FlatAppearance.BorderColor = Color.FromArgb(0, 119, 204);
        btnRegister.FlatAppearance.BorderSize = 0;
        btnRegister.FlatStyle = FlatStyle.Flat;
        btnRegister.Font = new System.Drawing.Font("Segoe UI", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 163);
        btnRegister.ForeColor = Color.White;
        btnRegister.Location = new Point(207, 217);
        btnRegister.Margin = new Padding(2);
        btnRegister.Name = "btnRegister";
        btnRegister.Size = new Size(144, 38);
        btnRegister.TabIndex = 5;
        btnRegister.Text = "Đăng ký";
        btnRegister.UseVisualStyleBackColor = false;
        btnRegister.Click += btnRegister_Click;
        // 
        // dtDoB
        // 
        dtDoB.CustomFormat = " yyyy-MM-dd";
        dtDoB.Font = new System.Drawing.Font("Segoe UI", 10F);
        dtDoB.Location = new Point(322, 38);
        dtDoB.Margin = new Padding(2);
        dtDoB.Name = "dtDoB";
        dtDoB.Size = new Size(205, 25);
        dtDoB.TabIndex = 1;
        dtDoB.Value = new DateTime(1990, 3, 20, 0, 0, 0, 0);
        // 
        // lblDoB
        // 
        lblDoB.AutoSize = true;
        lblDoB.Font = new System.Drawing.Font("Segoe UI", 10F);
        lblDoB.Location = new Point(322, 17);
        lblDoB.Margin = new Padding(2, 0, 2, 0);
        lblDoB.Name = "lblDoB";
        lblDoB.Size = new Size(73, 19);
        lblDoB.TabIndex = 1;
        lblDoB.Text = "Ngày sinh:";
        // 
        // lblPlans
        // 
        lblPlans.AutoSize = true;
        lblPlans.Font = new System.Drawing.Font("Segoe UI", 10F);
        lblPlans.Location = new Point(22, 136);
        lblPlans.Margin = new Padding(2, 0, 2, 0);
        lblPlans.Name = "lblPlans";
        lblPlans.Size = new Size(86, 19);
        lblPlans.TabIndex = 1;
        lblPlans.Text = "Gói đăng ký:";
        // 
        // lblPhoneNum
        // 
        lblPhoneNum.AutoSize = true;
        lblPhoneNum.Font = new System.Drawing.Font("Segoe UI", 10F);
        lblPhoneNum.Location = new Point(322, 76);
        lblPhoneNum.Margin = new Padding(2, 0, 2, 0);
        lblPhoneNum.Name = "lblPhoneNum";
        lblPhoneNum.Size = new Size(92, 19);
        lblPhoneNum.TabIndex = 1;
        lblPhoneNum.Text = "Số điện thoại:";
        // 
        // lblEmail
        // 
        lblEmail.AutoSize = true;
        lblEmail.Font = new System.Drawing.Font("Segoe UI", 10F);
        lblEmail.Location = new Point(22, 76);
        lblEmail.Margin = new Padding(2, 0, 2, 0);
        lblEmail.Name = "lblEmail";
        lblEmail.Size = new Size(44, 19);
        lblEmail.TabIndex = 1;
        lblEmail.Text = "Email:";
        // 
        // lblCusName
        // 
        lblCusName.AutoSize = true;
        lblCusName.Font = new System.Drawing.Font("Segoe UI", 10F);
        lblCusName.Location = new Point(22, 17);
        lblCusName.Margin = new Padding(2, 0, 2, 0);
        lblCusName.Name = "lblCusName";
        lblCusName.Size = new Size(54, 19);
        lblCusName.TabIndex = 1;
        lblCusName.Text = "Họ tên:";
        // 
        // txtEmail
        // 
        txtEmail.Font = new System.Drawing.Font("Segoe UI", 10F);
        txtEmail.Location = new Point(22, 98);
        txtEmail.Margin = new Padding(2);
        txtEmail.Name = "txtEmail";
        txtEmail.PlaceholderText = "someone@example.com";
        txtEmail.Size = new Size(268, 25);
        txtEmail.TabIndex = 2;
        // 
        // txtCusName
        // 
        txtCusName.Font = new System.Drawing.Font("Segoe UI", 10F);
        txtCusName.Location = new Point(22, 38);
        txtCusName.Margin = new Padding(2);
        txtCusName.Name = "txtCusName";
        txtCusName.PlaceholderText = "Họ và tên";
        txtCusName.Size = new Size(268, 25);
        txtCusName.TabIndex = 0;
        // 
        // tabActivate
        // 
        tabActivate.BackColor = Color.White;
        tabActivate.Controls.Add(cbbProdPlan2);
        tabActivate.Controls.Add(lblProdPlan2);
        tabActivate.Controls.Add(lnkRegister);
        tabActivate.Controls.Add(lblTipOTP);
        tabActivate.Controls.Add(btnActivate);
        tabActivate.Controls.Add(btnGetOTP);
        tabActivate.Controls.Add(lblOTP);
        tabActivate.Controls.Add(lblCusCode);
        tabActivate.Controls.Add(txtOTP);
        tabActivate.Controls.Add(txtCusCode);
        tabActivate.Font = new System.Drawing.Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 163);
        tabActivate.Location = new Point(4, 54);
        tabActivate.Margin = new Padding(2);
        tabActivate.Name = "tabActivate";
        tabActivate.Padding = new Padding(2);
        tabActivate.Size = new Size(552, 286);
        tabActivate.TabIndex = 1;
        tabActivate.Text = "Kích hoạt bằng mã khách hàng";
        // 
        // cbbProdPlan2
        // 
        cbbProdPlan2.FormattingEnabled = true;
        cbbProdPlan2.Location = new Point(130, 28);
        cbbProdPlan2.Margin = new Padding(2);
        cbbProdPlan2.Name = "cbbProdPlan2";
        cbbProdPlan2.Size = new Size(397, 25);
        cbbProdPlan2.TabIndex = 7;
        // 
        // lblProdPlan2
        // 
        lblProdPlan2.AutoSize = true;
        lblProdPlan2.Location = new Point(21, 30);
        lblProdPlan2.Margin = new Padding(2, 0, 2, 0);
        lblProdPlan2.Name = "lblProdPlan2";
        lblProdPlan2.Size = new Size(81, 17);
        lblProdPlan2.TabIndex = 12;
        lblProdPlan2.Text = "Gói đăng ký:";
        // 
        // lnkRegister
        // 
        lnkRegister.AutoSize = true;
        lnkRegister.Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 163);
        lnkRegister.Location = new Point(181, 258);
        lnkRegister.Margin = new Padding(2, 0, 2, 0);
        lnkRegister.Name = "lnkRegister";
        lnkRegister.Size = new Size(196, 15);
        lnkRegister.TabIndex = 12;
        lnkRegister.TabStop = true;
        lnkRegister.Text = "← Chưa có tài khoản? Đăng ký ngay";
        lnkRegister.LinkClicked += lnkRegister_LinkClicked;
        // 
        // lblTipOTP
        // 
        lblTipOTP.AutoSize = true;
        lblTipOTP.Font = new System.Drawing.Font("Segoe UI", 9F, FontStyle.Italic, GraphicsUnit.Point, 163);
        lblTipOTP.ForeColor = Color.RoyalBlue;
        lblTipOTP.Location = new Point(21, 97);
        lblTipOTP.Margin = new Padding(2, 0, 2, 0);
        lblTipOTP.Name = "lblTipOTP";
        lblTipOTP.Size = new Size(373, 15);
        lblTipOTP.TabIndex = 6;
        lblTipOTP.Text = "Mã kích hoạt sẽ được gửi về email đăng ký và có hiệu lực trong 5 phút";
        // 
        // btnActivate
        // 
        btnActivate.BackColor = Color.FromArgb(0, 119, 204);
        btnActivate.FlatAppearance.BorderColor = Color.FromArgb(0, 119, 204);
        btnActivate.FlatAppearance.BorderSize = 0;
        btnActivate.FlatStyle = FlatStyle.Flat;
        btnActivate.Font = new System.Drawing.Font("Segoe UI", 11.25F, FontStyle.Bold, GraphicsUnit.Point, 163);
        btnActivate.ForeColor = Color.White;
        btnActivate.Location = new Point(207, 217);
        btnActivate.Margin = new Padding(2);
        btnActivate.Name = "btnActivate";
        btnActivate.Size = new Size(144, 38);
        btnActivate.TabIndex = 11;
        btnActivate.Text = "Kích hoạt";
        btnActivate.UseVisualStyleBackColor = false;
        btnActivate.Click += btnActivate_Click;
        // 
        // btnGetOTP
        // 
        btnGetOTP.BackColor = Color.White;
        btnGetOTP.FlatAppearance.BorderColor = Color.FromArgb(0, 119, 204);
        btnGetOTP.FlatAppearance.BorderSize = 0;
        btnGetOTP.FlatAppearance.MouseOverBackColor = Color.WhiteSmoke;
        btnGetOTP.FlatStyle = FlatStyle.Flat;
        btnGetOTP.Font = new System.Drawing.Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 163);
        btnGetOTP.ForeColor = Color.Blue;
        btnGetOTP.Location = new Point(412, 89);
        btnGetOTP.Margin = new Padding(2);
        btnGetOTP.Name = "btnGetOTP";
        btnGetOTP.Size = new Size(115, 29);
        btnGetOTP.TabIndex = 9;
        btnGetOTP.Text = "Lấy mã kích hoạt";
        btnGetOTP.UseVisualStyleBackColor = false;
        btnGetOTP.Click += btnGetOTP_Click;
        // 
        // lblOTP
        // 
        lblOTP.AutoSize = true;
        lblOTP.Location = new Point(21, 153);
        lblOTP.Margin = new Padding(2, 0, 2, 0);
        lblOTP.Name = "lblOTP";
        lblOTP.Size = new Size(86, 17);
        lblOTP.TabIndex = 3;
        lblOTP.Text = "Mã kích hoạt:";
        // 
        // lblCusCode
        // 
        lblCusCode.AutoSize = true;
        lblCusCode.Location = new Point(21, 63);
        lblCusCode.Margin = new Padding(2, 0, 2, 0);
        lblCusCode.Name = "lblCusCode";
        lblCusCode.Size = new Size(100, 17);
        lblCusCode.TabIndex = 3;
        lblCusCode.Text = "Mã khách hàng:";
        // 
        // txtOTP
        // 
        txtOTP.Location = new Point(130, 150);
        txtOTP.Margin = new Padding(2);
        txtOTP.Name = "txtOTP";
        txtOTP.PlaceholderText = "_ _ _ _ _ _ _ _ _ _";
        txtOTP.Size = new Size(397, 25);
        txtOTP.TabIndex = 10;
        txtOTP.TextAlign = HorizontalAlignment.Center;
        // 
        // txtCusCode
        // 
        txtCusCode.Location = new Point(130, 60);
        txtCusCode.Margin = new Padding(2);
        txtCusCode.Name = "txtCusCode";
        txtCusCode.PlaceholderText = "_ _ _ _ _ _ _ _ _ _";
        txtCusCode.Size = new Size(397, 25);
        txtCusCode.TabIndex = 8;
        txtCusCode.TextAlign = HorizontalAlignment.Center;
        // 
        // pnlUsage
        // 
        pnlUsage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
        pnlUsage.BackColor = Color.WhiteSmoke;
        pnlUsage.Controls.Add(lblUsageContent);
        pnlUsage.Controls.Add(lblUsageTitle);
        pnlUsage.Location = new Point(610, 59);
        pnlUsage.Margin = new Padding(0);
        pnlUsage.Name = "pnlUsage";
        pnlUsage.Size = new Size(238, 382);
        pnlUsage.TabIndex = 101;
        // 
        // lblUsageContent
        // 
        lblUsageContent.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        lblUsageContent.AutoEllipsis = true;
        lblUsageContent.ForeColor = Color.Blue;
        lblUsageContent.Location = new Point(10, 34);
        lblUsageContent.Margin = new Padding(2, 0, 2, 0);
        lblUsageContent.Name = "lblUsageContent";
        lblUsageContent.Size = new Size(219, 340);
        lblUsageContent.TabIndex = 1;
        lblUsageContent.Text = resources.GetString("lblUsageContent.Text");
        // 
        // lblUsageTitle
        // 
        lblUsageTitle.AutoSize = true;
        lblUsageTitle.Font = new System.Drawing.Font("Segoe UI", 9.75F, FontStyle.Bold);
        lblUsageTitle.Location = new Point(10, 10);
        lblUsageTitle.Margin = new Padding(2, 0, 2, 0);
        lblUsageTitle.Name = "lblUsageTitle";
        lblUsageTitle.Size = new Size(121, 17);
        lblUsageTitle.TabIndex = 0;
        lblUsageTitle.Text = "Hướng dẫn nhanh";
        // 
        // pnlSupport
        // 
        pnlSupport.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
        pnlSupport.BackColor = Color.WhiteSmoke;
        pnlSupport.Controls.Add(lnkSupportWebsite);
        pnlSupport.Controls.Add(lnkSupportTel);
        pnlSupport.Controls.Add(lnkSupportEmail);
        pnlSupport.Controls.Add(lblSupportTitle);
        pnlSupport.Location = new Point(610, 443);
        pnlSupport.Margin = new Padding(0);
        pnlSupport.Name = "pnlSupport";
        pnlSupport.Size = new Size(238, 96);
        pnlSupport.TabIndex = 100;
        pnlSupport.TabStop = true;
        // 
        // lnkSupportWebsite
        // 
        lnkSupportWebsite.AutoSize = true;
        lnkSupportWebsite.Location = new Point(26, 73);
        lnkSupportWebsite.Margin = new Padding(2, 0, 2, 0);
        lnkSupportWebsite.Name = "lnkSupportWebsite";
        lnkSupportWebsite.Size = new Size(121, 15);
        lnkSupportWebsite.TabIndex = 103;
        lnkSupportWebsite.TabStop = true;
        lnkSupportWebsite.Tag = "https://support.example";
        lnkSupportWebsite.Text = "Created by Example Soft";
        lnkSupportWebsite.Click += ContactLinkClicked;
        // 
        // lnkSupportTel
        // 
        lnkSupportTel.AutoSize = true;
        lnkSupportTel.Location = new Point(26, 54);
        lnkSupportTel.Margin = new Padding(2, 0, 2, 0);
        lnkSupportTel.Name = "lnkSupportTel";
        lnkSupportTel.Size = new Size(118, 15);
        lnkSupportTel.TabIndex = 102;
        lnkSupportTel.TabStop = true;
        lnkSupportTel.Tag = "https://zalo.me/0900000000";
        lnkSupportTel.Text = "Hotline: 0900 000 000";
        lnkSupportTel.Click += ContactLinkClicked;
        // 
        // lnkSupportEmail
        // 
        lnkSupportEmail.AutoSize = true;
        lnkSupportEmail.Location = new Point(26, 34);
        lnkSupportEmail.Margin = new Padding(2, 0, 2, 0);
        lnkSupportEmail.Name = "lnkSupportEmail";
        lnkSupportEmail.Size = new Size(161, 15);
        lnkSupportEmail.TabIndex = 101;
        lnkSupportEmail.TabStop = true;
        lnkSupportEmail.Tag = "mailto:contact@support.example";
        lnkSupportEmail.Text = "Email: contact@support.example";
        lnkSupportEmail.Click += ContactLinkClicked;
        // 
        // lblSupportTitle
        // 
        lblSupportTitle.AutoSize = true;
        lblSupportTitle.Font = new System.Drawing.Font("Segoe UI", 9.75F, FontStyle.Bold);
        lblSupportTitle.Location = new Point(10, 10);
        lblSupportTitle.Margin = new Padding(2, 0, 2, 0);
        lblSupportTitle.Name = "lblSupportTitle";
        lblSupportTitle.Size = new Size(111, 17);
        lblSupportTitle.TabIndex = 0;
        lblSupportTitle.Text = "Thông tin hỗ trợ";
        // 
        // timer
        // 
        timer.Tick += timer_Tick;
        // 
        // LicFrmRegister
        // 
        AutoScaleDimensions = new SizeF(96F, 96F);
        AutoScaleMode = AutoScaleMode.Dpi;
        BackColor = Color.White;
        ClientSize = new Size(849, 539);
        Controls.Add(pnlSupport);
        Controls.Add(pnlMain);
        Controls.Add(pnlUsage);
        Controls.Add(lblHeader);
        Icon = (Icon)resources.GetObject("$this.Icon");
        Margin = new Padding(2);
        MinimumSize = new Size(863, 573);
        Name = "LicFrmRegister";
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Đăng ký";
        Load += LicFrmRegister_Load;
        Shown += LicFrmRegister_Shown;
        pnlMain.ResumeLayout(false);
        tabControl.ResumeLayout(false);
        tabRegister.ResumeLayout(false);
        tabRegister.PerformLayout();
        tabActivate.ResumeLayout(false);
        tabActivate.PerformLayout();
        pnlUsage.ResumeLayout(false);
        pnlUsage.PerformLayout();
        pnlSupport.ResumeLayout(false);
        pnlSupport.PerformLayout();
        ResumeLayout(false);
    }
}
