using System.Text.Json;
using Invo26;

namespace Invo26.Tests;

public class AccountTests
{
    /// <summary>
    /// Every field is filled, so the profile saves with no validation message. Callers vary only
    /// the name and the default flag.
    /// </summary>
    internal static AccConfig Profile(string name, bool isDefault = false) => new()
    {
        Name = name, IsDefaultProfile = isDefault, TaxCode = "0101234567", Url = Stubs.InvoiceServiceUrl,
        AccUsername = "0101234567-admin", AccPassword = "Admin@123", WsUsername = "0101234567-ws", WsPassword = "Ws@123",
        InvSerial = "C26TAA", InvPattern = "1/001",
    };

    /// <summary>
    /// The main window shown as at start, with no profile saved before.
    /// </summary>
    static FrmMain ShownWithNoProfiles()
    {
        // Removing the config file and the in-memory profiles makes start-up report that the
        // config could not be read. The next lines assert that message.
        Directory.CreateDirectory(Program.AppDataDir);
        File.Delete(Config_Working.CfgFilePath);
        Config_Working.Profiles = [];
        // -1 means no profile is selected.
        Config_Working.SelectedProfileIndex = -1;
        var frm = new FrmMain();
        Assert.Contains("Lỗi: Không đọc được thông tin cấu hình tài khoản", Modal.Answer(frm.Show));
        return frm;
    }

    static void Type(FrmMain frm, AccConfig p)
    {
        frm.Get<TextBox>("txtCfgName").Text = p.Name;
        frm.Get<CheckBox>("chkCfgDefault").Checked = p.IsDefaultProfile;
        // The URL box, once chosen, fills the tax code from the URL.
        frm.Get<RadioButton>("chkUrl").Checked = true;
        // Typed after the URL radio is chosen, so the tax code is derived from this URL.
        frm.Get<TextBox>("txtUrl").Text = p.Url;
        frm.Get<TextBox>("txtAccount").Text = p.AccUsername;
        frm.Get<TextBox>("txtAccountPass").Text = p.AccPassword;
        frm.Get<TextBox>("txtWsAccount").Text = p.WsUsername;
        frm.Get<TextBox>("txtWsAccountPass").Text = p.WsPassword;
        frm.Get<TextBox>("txtInvoiceSerial").Text = p.InvSerial;
        frm.Get<TextBox>("txtInvoicePattern").Text = p.InvPattern;
    }

    [Fact]
    public void SavedProfilesAreStoredListedAndTheDefaultIsChosenAtStart()
    {
        using (var frm = ShownWithNoProfiles())
        {
            Type(frm, Profile("Công ty A"));
            // No dialog at all means the save went through silently.
            Assert.Empty(Modal.Answer(() => frm.Fire("btnSaveConfig_Click")));
            Type(frm, Profile("Công ty B", isDefault: true));
            Assert.Empty(Modal.Answer(() => frm.Fire("btnSaveConfig_Click")));
            // Saving a default profile selects it in the list.
            Assert.Equal("Công ty B", frm.Get<ComboBox>("cbbProfile").Text);
        }
        // Read after the window is disposed, because the file is written on each save. Profiles
        // keep their saving order, and the password is stored as typed.
        var stored = JsonSerializer.Deserialize<List<AccConfig>>(File.ReadAllText(Config_Working.CfgFilePath))!;
        Assert.Equal([("Công ty A", false), ("Công ty B", true)], stored.Select(p => (p.Name, p.IsDefaultProfile)));
        Assert.Equal("Ws@123", stored[1].WsPassword);

        // The selection is cleared so the new window picks the default profile itself at start.
        Config_Working.SelectedProfileIndex = -1;
        using var again = new FrmMain();
        Modal.Answer(again.Show);
        Assert.Equal(["Công ty A", "Công ty B"], again.Get<ComboBox>("cbbProfile").Items.Cast<AccConfig>().Select(p => p.Name));
        // The chosen profile's serial and pattern also fill the Download tab.
        Assert.Equal(("Công ty B", "C26TAA", "1/001"), (again.Get<TextBox>("txtCfgName").Text, again.Get<TextBox>("txtDownload_InvSerial").Text, again.Get<TextBox>("txtDownload_InvPattern").Text));
    }

    [Fact]
    public void EachEmptyFieldHasItsMessageAndFocus()
    {
        using var frm = ShownWithNoProfiles();
        (string box, string message)[] fields =
        [
            ("txtCfgName", "Không được để trống tên cấu hình"),
            ("txtTaxCode", "Không được để trống URL hoặc Mã số thuế"),
            ("txtAccount", "Không được để trống tên tài khoản đăng nhập dịch vụ hóa đơn"),
            ("txtAccountPass", "Không được để trống mật khẩu tài khoản đăng nhập dịch vụ hóa đơn"),
            ("txtWsAccount", "Không được để trống tên đăng nhập web service"),
            ("txtWsAccountPass", "Không được để trống mật khẩu đăng nhập web service"),
            ("txtInvoiceSerial", "Không được để trống ký hiệu hóa đơn"),
            ("txtInvoicePattern", "Không được để trống mẫu hóa đơn"),
        ];
        // A full profile is retyped each round, so only one box is empty at a time. Each empty box
        // gives its own message and takes the focus.
        foreach (var (box, message) in fields)
        {
            Type(frm, Profile("Công ty A"));
            // The tax code box is checked only in tax-code mode. In URL mode the tax code is
            // derived.
            if (box == "txtTaxCode") frm.Get<RadioButton>("chkTaxCode").Checked = true;
            frm.Get<TextBox>(box).Text = "";
            Assert.Equal(["Lỗi: " + message], Modal.Answer(() => frm.Fire("btnSaveConfig_Click")));
            Assert.Same(frm.Get<TextBox>(box), frm.ActiveControl);
        }
        // A refused save never writes the config file.
        Assert.False(File.Exists(Config_Working.CfgFilePath));
    }

    [Fact]
    public void ExistingNameAsksBeforeOverwriting()
    {
        using var frm = ShownWithNoProfiles();
        Type(frm, Profile("Công ty A"));
        Modal.Answer(() => frm.Fire("btnSaveConfig_Click"));
        var name = frm.Get<TextBox>("txtCfgName");
        // Names are compared ignoring case, so "công ty a" matches "Công ty A". After answering
        // No, the whole name is selected for retyping.
        name.Text = "công ty a";
        Assert.Equal(["Xác nhận: Tên cấu hình đã tồn tại. Nhấn \"Yes\" để ghi đè thông tin cấu hình?"], Modal.Answer(() => frm.Fire("txtCfgName_Leave"), _ => DialogResult.No));
        Assert.Equal(name.Text.Length, name.SelectionLength);
    }

    [Fact]
    public void TaxCodeAndUrlDeriveEachOther()
    {
        using var frm = new FrmMain();
        var taxCode = frm.Get<TextBox>("txtTaxCode");
        var url = frm.Get<TextBox>("txtUrl");
        // Whichever box is enabled is the source. The other box is derived from it, in both
        // directions.
        url.Enabled = true; taxCode.Enabled = false;
        url.Text = "https://0309999999-tt78cadmin.vnpt-invoice.com.vn/publishservice.asmx";
        Assert.Equal("0309999999", taxCode.Text);
        url.Enabled = false; taxCode.Enabled = true;
        taxCode.Text = "0101234567";
        Assert.Equal("https://0101234567-tt78cadmin.vnpt-invoice.com.vn/publishservice.asmx", url.Text);
        // An empty tax code empties the URL.
        taxCode.Text = "";
        Assert.Equal("", url.Text);
    }

    [Fact]
    public void ProfilesAreDeletedExportedAndImported()
    {
        using var frm = ShownWithNoProfiles();
        foreach (var name in new[] { "A", "B" })
        {
            Type(frm, Profile(name));
            Modal.Answer(() => frm.Fire("btnSaveConfig_Click"));
        }
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        string one = Path.Combine(dir, "one.config"), all = Path.Combine(dir, "all.config");
        // Export asks first. No exports only the selected profile, which is B, the last one saved.
        // Yes exports every profile. Confirm prompts get a DialogResult, and file dialogs get a
        // path.
        Modal.Answer(() => frm.Fire("btnExportConfig_Click"), s => s.StartsWith("Xác nhận") ? DialogResult.No : one);
        Modal.Answer(() => frm.Fire("btnExportConfig_Click"), s => s.StartsWith("Xác nhận") ? DialogResult.Yes : all);
        Assert.Equal("B", JsonSerializer.Deserialize<AccConfig>(File.ReadAllText(one))!.Name);
        Assert.Equal(["A", "B"], JsonSerializer.Deserialize<List<AccConfig>>(File.ReadAllText(all))!.Select(p => p.Name));

        // Deleting removes the selected profile, B.
        Modal.Answer(() => frm.Fire("btnDeleteConfig_Click"));
        Assert.Equal(["A"], Config_Working.Profiles.Select(p => p.Name));

        // A name that exists is kept under a new name when the user does not overwrite.
        Assert.Contains("Xác nhận: Tên cấu hình A đã tồn tại. Bạn có muốn ghi đè không?\nChọn \"Yes\" để ghi đè, \"No\" để ghi với tên mới",
            Modal.Answer(() => frm.Fire("btnImportConfig_Click"), s => s.StartsWith("Xác nhận") ? DialogResult.No : all));
        // With No, the existing A is kept and the imported A is saved as "A_1". B was no longer
        // present, so it is added without asking.
        Assert.Equal(["A", "A_1", "B"], Config_Working.Profiles.Select(p => p.Name));
        // With Yes, the imported B overwrites the existing one, so no duplicate appears.
        Modal.Answer(() => frm.Fire("btnImportConfig_Click"), s => s.StartsWith("Xác nhận") ? DialogResult.Yes : one);
        Assert.Equal(["A", "A_1", "B"], frm.Get<ComboBox>("cbbProfile").Items.Cast<AccConfig>().Select(p => p.Name));
    }

    /// <summary>
    /// The "OK:" prefix is stripped and the reply is trimmed, and "ok" matches in any case. A known
    /// ERR code maps to its message, and anything after a second colon is dropped from the code. An
    /// unknown code returns the raw reply as the message with an empty code.
    /// </summary>
    [Theory]
    [InlineData("OK:1/001;C26TAA-k1_7", true, "1/001;C26TAA-k1_7", "")]
    [InlineData(" ok ", true, "ok", "")]
    [InlineData("ERR:1", false, "Tài khoản đăng nhập sai hoặc không có quyền thêm mới hóa đơn.", "ERR:1")]
    [InlineData("ERR:13", false, "Danh sách hóa đơn tồn tại hóa đơn trùng Fkey.", "ERR:13")]
    [InlineData("ERR:1501:x", false, "Ngày lập hóa đơn không được lớn hơn ngày hiện tại", "ERR:1501")]
    [InlineData("ERR:99", false, "ERR:99", "")]
    public void ServiceRepliesAreParsed(string reply, bool success, string message, string code)
    {
        var r = WebService_Working.ParseResponse(reply);
        Assert.Equal((success, message, code), (r.IsSuccess, r.Message, r.ErrorCode));
    }

    /// <summary>
    /// Uploads the XML of two invoices read in the Invoices tab with the profile given, and gives the
    /// tab's results.
    /// </summary>
    internal static (string results, List<string> seen) Upload(AccConfig profile, FrmMain frm)
    {
        Config_Working.Profiles = [profile];
        Config_Working.SelectedProfileIndex = 0;
        var rtb = frm.Get<RichTextBox>("rtbResults");
        rtb.Clear();
        var seen = Modal.Answer(() =>
        {
            frm.Call("btnUpload_Click", frm, EventArgs.Empty);
            // Waits until the tab is usable again and the last line is no longer an in-progress
            // line, so the final outcome is already written.
            Modal.Until(() => frm.Get<TabPage>("tabInvoices").Enabled && rtb.Text.Length > 0 && !rtb.Text.EndsWith("Đã gửi dữ liệu\n") && !rtb.Text.EndsWith("Đang gửi dữ liệu\n") && !rtb.Text.EndsWith("Đang kết nối máy chủ.\n"));
        });
        return (rtb.Text, seen);
    }

    [Fact]
    public void UploadIsAcceptedOrRefusedByTheService()
    {
        using var frm = InvoicesTests.OpenInMainWindow(InvoicesTests.InputFile(Invo26.ExcelProcessor.ExcelInputTemplates.Input_v3, InvoicesTests.TwoBuyers(false)));
        var (results, _) = Upload(Profile("A"), frm);
        Assert.Contains("Đã tạo thành công 2 hóa đơn!", results);

        var wrong = Profile("A");
        wrong.WsPassword = "sai";
        var (refused, seen) = Upload(wrong, frm);
        Assert.Contains("Tải lên không thành công. Lỗi: Tài khoản đăng nhập sai hoặc không có quyền thêm mới hóa đơn.", refused);
        Assert.Equal(["Lỗi: Tải lên không thành công"], seen);

        // Uploading the same invoices again is refused as duplicate Fkeys, which proves the first
        // upload created them.
        var (again, _) = Upload(Profile("A"), frm);
        Assert.Contains("Lỗi: Danh sách hóa đơn tồn tại hóa đơn trùng Fkey.", again);

        // A file read with errors after it leaves none of the earlier file's XML to upload.
        string bad = InvoicesTests.InputFile(Invo26.ExcelProcessor.ExcelInputTemplates.Input_v3, ["An", null!, 1, 1000, null!, null!]);
        var (sheets, tab) = (frm.Get<ComboBox>("cbbDataSheet"), frm.Get<TabPage>("tabInvoices"));
        Modal.Answer(() =>
        {
            frm.Fire("btnSelectDataFile_Click");
            Modal.Until(() => sheets.Items.Count > 0 && tab.Enabled);
            sheets.SelectedIndex = 0;
            Modal.Until(() => tab.Enabled);
        }, s => s.StartsWith("Lỗi") ? DialogResult.OK : bad);
        Assert.Equal(["Lỗi: Không có dữ liệu XML hóa đơn"], Modal.Answer(() => frm.Fire("btnUpload_Click")));
    }
}
