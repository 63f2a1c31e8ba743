/*
 * Shows bank-transfer details taken from a PaymentInfo and renders the QR string as an image. The
 * user can copy single fields, save the QR as a PNG, save the details as a text file, or open the
 * link stored in the checksum label's Tag. Each property setter writes both its backing field and
 * the control that displays it, so the controls must exist before any setter runs. An
 * informational message box appears when the form loads and again whenever it closes.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Globalization;
using QRCoder;

namespace Zalnenor.BeldeLix;

internal partial class LicFrmPayment : Form
{
    private string? _qr;
    private string _bankName = "";
    private string _accName = "";
    private string _accNo = "";
    private int _amount;
    private string _description = "";

    public LicFrmPayment(PaymentInfo paymentInfo)
    {
        // This must come first, because every setter below writes into a control created here and
        // would hit a null control otherwise.
        InitializeComponent();

        PlanName = paymentInfo.PlanName;
        QR = paymentInfo.QR;
        BankName = paymentInfo.BankName;
        AccName = paymentInfo.AccName;
        AccNo = paymentInfo.AccNo;
        Amount = paymentInfo.Amount;
        Description = paymentInfo.Description;
    }

    // ── Public proxied properties ────────────────────────────────────────────

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string PlanName { get; set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string? QR
    {
        get => _qr;
        set
        {
            // The image is generated before _qr is stored, so if generation throws, _qr keeps its
            // previous value.
            picQR.Image = GenQRCodeImage(value);
            _qr = value;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string BankName
    {
        get => _bankName;
        set { lblBankName.Text = value; _bankName = value; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string AccName
    {
        get => _accName;
        set { lblAccName.Text = value; _accName = value; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string AccNo
    {
        get => _accNo;
        set { lblAccNo.Text = value; _accNo = value; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int Amount
    {
        get => _amount;
        // The label shows the formatted amount while the field keeps the raw integer; under vi-VN,
        // 200000 is displayed as "200.000 ₫".
        set { lblAmount.Text = CurrencyFormat(value); _amount = value; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string Description
    {
        get => _description;
        set { lblDescription.Text = value; _description = value; }
    }

    // ── Event handlers ───────────────────────────────────────────────────────

    private void btnCopyAccNo_Click(object sender, EventArgs e)
        => Clipboard.SetText(AccNo);

    /// <summary>
    /// This copies the plain integer in the current culture with no grouping, so 200000 becomes
    /// "200000" rather than the text on the label.
    /// </summary>
    private void btnCopyAmount_Click(object sender, EventArgs e)
        => Clipboard.SetText(Amount.ToString());

    private void btnCopyDescription_Click(object sender, EventArgs e)
        => Clipboard.SetText(Description);

    private void btnSaveQR_Click(object sender, EventArgs e)
    {
        // The Save dialog is never opened when there is no image to write.
        if (picQR.Image is null)
        {
            MessageBox.Show("Có lỗi khi tạo mã QR, vui lòng thử lại.", "Lỗi",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        // The default file name embeds the order values; for example, Description "ABC", Amount
        // 200000 and AccName "X" give "QR_ABC_200000_X.png".
        using var dialog = new SaveFileDialog
        {
            Filter   = "PNG image|*.png",
            FileName = $"QR_{Description}_{Amount}_{AccName}.png",
            Title    = $"Lưu mã QR thanh toán cho đơn hàng {Description}",
        };

        // Cancelling the dialog leaves the disk untouched and shows no message.
        if (dialog.ShowDialog() != DialogResult.OK) return;

        try
        {
            // The file keeps the pixel size GetGraphic produced, not the 256×256 display box.
            picQR.Image?.Save(dialog.FileName, ImageFormat.Png);
        }
        catch
        {
            MessageBox.Show("Có lỗi khi lưu mã QR, vui lòng thử lại.", "Lỗi",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void btnSaveInfo_Click(object sender, EventArgs e)
    {
        using var dialog = new SaveFileDialog
        {
            Filter   = "Text file|*.txt",
            FileName = $"PaymentInfo_{Description}_{Amount}_{AccName}.txt",
            Title    = $"Lưu thông tin thanh toán cho đơn hàng {Description}",
        };

        if (dialog.ShowDialog() != DialogResult.OK) return;

        // The plan name appears in parentheses only when it is non-blank; otherwise the header
        // keeps a trailing space before the colon.
        string planName  = string.IsNullOrWhiteSpace(PlanName) ? "" : $"({PlanName})";
        // Each line ends with "\n" rather than Environment.NewLine.
        string content   = $"Thông tin thanh toán cho đơn hàng {Description} {planName}:\n"
                         + $"Số tiền: {CurrencyFormat(Amount)}\n"
                         + $"Nội dung chuyển khoản: {Description}\n"
                         + $"Ngân hàng: {BankName}\n"
                         + $"Chủ tài khoản: {AccName}\n"
                         + $"Số tài khoản: {AccNo}\n";

        try
        {
            // File.WriteAllText writes UTF-8 by default, which preserves the Vietnamese
            // characters.
            File.WriteAllText(dialog.FileName, content);
        }
        catch
        {
            MessageBox.Show("Có lỗi khi lưu thông tin thanh toán, vui lòng thử lại.", "Lỗi",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    private void buttonClose_Click(object sender, EventArgs e) => Close();

    /// <summary>
    /// With "N0" under vi-VN, digits are grouped with '.' and no decimals are shown, and the unit
    /// is appended with its leading space; 1500000 becomes "1.500.000 ₫".
    /// </summary>
    private static string CurrencyFormat(int d, string unit = " ₫")
        => d.ToString("N0", new CultureInfo("vi-VN")) + unit;

    /// <summary>
    /// ECC level Q lets a scan recover from roughly a quarter of the modules being damaged. Each
    /// module is drawn 20 pixels wide in blue on white, and a quiet-zone border is included.
    /// </summary>
    private static Image GenQRCodeImage(string input)
    {
        using var gen  = new QRCodeGenerator();
        using var data = gen.CreateQrCode(input, QRCodeGenerator.ECCLevel.Q);
        using var code = new QRCode(data);
        return code.GetGraphic(20, Color.Blue, Color.White, drawQuietZones: true);
    }

    /// <summary>
    /// This fires on every close path, including the Close button and the title-bar box, and never
    /// cancels the close.
    /// </summary>
    private void LicFrmPayment_FormClosing(object sender, FormClosingEventArgs e)
        => MessageBox.Show(
            "Nếu bạn đã thanh toán, vui lòng khởi động lại phần mềm để tiếp tục sử dụng",
            "Zalnenor", MessageBoxButtons.OK, MessageBoxIcon.Information);

    private void LicFrmPayment_Load(object sender, EventArgs e)
        => MessageBox.Show(
            "Cảm ơn bạn đã sử dụng sản phẩm.\n" +
            "Lưu ý: Chỉ thanh toán khi sử dụng phần mềm tải từ nguồn chính thức và không bị chỉnh sửa.\n" +
            "\n" +
            "Mọi thắc mắc vui lòng liên hệ với nhà phát triển qua:\n" +
            "\tEmail: contact@zalnenor.example;\n" +
            "\tHotline: 0900.000.000.\n" +
            "\n" +
            "Trân trọng,\n" +
            "Zalnenor",
            "Chuyển đến trang thanh toán", MessageBoxButtons.OK, MessageBoxIcon.Warning);

    /// <summary>
    /// The URL is read from the clicked control's Tag, which the designer sets; a missing or
    /// non-string Tag becomes null and is rejected.
    /// </summary>
    private void lnkChecksum_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        => OpenLink((sender as Control)?.Tag as string);

    /// <summary>
    /// Returns true only when a process was started for a well-formed absolute URI in an allowed
    /// scheme.
    /// </summary>
    private bool OpenLink(string? url)
    {
        if (string.IsNullOrWhiteSpace(url)) return false;
        if (!Uri.TryCreate(url, UriKind.Absolute, out Uri? uri)) return false;

        // http and https are matched on the parsed Scheme, while mailto and tel are matched by a
        // case-insensitive prefix on the raw string.
        bool isAllowed = uri.Scheme == Uri.UriSchemeHttp
                      || uri.Scheme == Uri.UriSchemeHttps
                      || url.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase)
                      || url.StartsWith("tel:",    StringComparison.OrdinalIgnoreCase);
        if (!isAllowed) return false;

        try
        {
            // UseShellExecute hands the URI to the system's default handler; any failure is
            // swallowed and reported only through the false return.
            Process.Start(new ProcessStartInfo { FileName = uri.AbsoluteUri, UseShellExecute = true });
            return true;
        }
        catch { return false; }
    }

    // ── Disposal ─────────────────────────────────────────────────────────────

    protected override void Dispose(bool disposing)
    {
        // The components container is disposed only on explicit disposal, not when called from a
        // finalizer.
        if (disposing) components?.Dispose();
        base.Dispose(disposing);
    }
}
