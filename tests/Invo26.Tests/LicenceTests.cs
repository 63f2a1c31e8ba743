/*
 * Checks the licence flow: the program run as a separate process with no licence held, the
 * register and payment windows, and the signed local licence file. RunProgram starts the program
 * under mono with a fresh config folder, has a helper script close the window with the given
 * title, and returns the log written into that folder. RegisterWindow configures the licence
 * processor through its private static methods, using the server settings from the environment. It
 * then builds the register window from the plans the processor fetches.
 */
using System.Diagnostics;
using Invo26;
using Zalnenor;
using Zalnenor.BeldeLix;

namespace Invo26.Tests;

public class LicenceTests
{
    /// <summary>
    /// Runs the program as a user starts it, closes the window titled closeTitle when it shows, and
    /// gives the program's log once it has ended.
    /// </summary>
    static string RunProgram(string licmgrHost, string closeTitle)
    {
        // A fresh folder per run, set as XDG_CONFIG_HOME, means the program finds no licence from
        // earlier runs and writes its log where this test reads it.
        string data = Path.Combine(Path.GetTempPath(), "invo26-" + Guid.NewGuid().ToString("N"));
        var psi = new ProcessStartInfo("mono", $"\"{typeof(Program).Assembly.Location}\"") { UseShellExecute = false };
        psi.EnvironmentVariables["XDG_CONFIG_HOME"] = data;
        psi.EnvironmentVariables["INVO26_LICMGR_URL"] = Stubs.LicmgrUrl;
        psi.EnvironmentVariables["INVO26_LICMGR_HOST"] = licmgrHost;
        using var program = Process.Start(psi)!;
        // The helper script gets the title and a limit of 60 seconds, and the test requires it to
        // exit with 0.
        using var closer = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"\"{Path.Combine(Stubs.Root, "tests", "Invo26.Tests", "xclose.py")}\" \"{closeTitle}\" 60") { UseShellExecute = false })!;
        closer.WaitForExit();
        // Waits up to 60 seconds for the program to end on its own; otherwise the program is
        // killed and the test fails.
        bool ended = program.WaitForExit(60000);
        if (!ended) program.Kill();
        Assert.True(ended);
        Assert.Equal(0, closer.ExitCode);
        return File.ReadAllText(Path.Combine(data, "Invo26", "Invo26_error.log"));
    }

    [Fact]
    public void ClosingTheRegisterWindowEndsTheProgram()
    {
        string log = RunProgram("localhost", "Đăng ký");
        // The start line, the end reason and the absence of a crash line show the program ended
        // without crashing.
        Assert.Contains("] Start\n", log);
        Assert.Contains("End. (not registered)", log);
        Assert.DoesNotContain("Crashed", log);
    }

    [Fact]
    public void UnreachableServerWithNoLicenceFileEndsTheProgram()
    {
        // The reserved .invalid domain never resolves, so the server cannot be reached, and with
        // no licence file the program ends once the error box is closed.
        string log = RunProgram("licmgr.invalid", "Lỗi");
        Assert.Contains("End. (localLicenseFile not found and not connected to server)", log);
    }

    /// <summary>
    /// The register window as Start builds it from the stand-in's plans.
    /// </summary>
    static LicFrmRegister RegisterWindow()
    {
        // Set in this process as well, since the processor here runs inside the test process
        // rather than a child.
        Environment.SetEnvironmentVariable("INVO26_LICMGR_URL", Stubs.LicmgrUrl);
        Environment.SetEnvironmentVariable("INVO26_LICMGR_HOST", "localhost");
        // Private static members are reached by reflection, and Config is called before GetPlans.
        Reflect.CallStatic(typeof(LicenseProcessor_v2), "Config", Program.ProdCode, false, Program.AppDataDir, (Action<string>)(_ => { }), 30);
        var plans = (List<ProdPlan>)Reflect.CallStatic(typeof(LicenseProcessor_v2), "GetPlans", Program.ProdCode)!;
        var frm = new LicFrmRegister(plans);
        frm.Show();
        return frm;
    }

    [Fact]
    public void RegisterWindowOffersThePlansAndShowsEachRefusal()
    {
        using var frm = RegisterWindow();
        Assert.Equal(["Gói 1 tháng", "Gói 1 năm", "Gói vĩnh viễn"], frm.Get<ComboBox>("cbbLstPlans").Items.Cast<ProdPlan>().Select(p => p.PlanName));
        // The one-year plan is preselected.
        Assert.Equal("Gói 1 năm", frm.Get<ComboBox>("cbbLstPlans").Text);

        frm.Get<TextBox>("txtCusName").Text = "Nguyễn Văn An";
        frm.Get<TextBox>("txtEmail").Text = "an@example.com";
        frm.Get<TextBox>("txtPhoneNum").Text = "0987 654 321";
        frm.Get<DateTimePicker>("dtDoB").Value = new DateTime(1990, 5, 17);
        // Valid fields pass the local checks, so the refusal comes from the licence server.
        var seen = Modal.Answer(() => frm.Fire("btnRegister_Click"));
        Assert.Equal("Lỗi: Máy chủ giấy phép không nhận đăng ký mới.", seen.Last());
        // Spaces are stripped from the phone number.
        Assert.Equal("0987654321", frm.Get<TextBox>("txtPhoneNum").Text);

        frm.Get<TextBox>("txtCusCode").Text = "KH0001";
        frm.Get<ComboBox>("cbbProdPlan2").SelectedIndex = 0;
        // Customer code KH0001 and OTP 123456 are both refused, and nothing becomes usable.
        Assert.Equal(["Lỗi: Mã khách hàng hoặc mã kích hoạt không đúng."], Modal.Answer(() => frm.Fire("btnGetOTP_Click")));
        frm.Get<TextBox>("txtOTP").Text = "123456";
        Assert.Equal(["Lỗi: Mã khách hàng hoặc mã kích hoạt không đúng."], Modal.Answer(() => frm.Fire("btnActivate_Click")));
        Assert.False(frm.CanUse);
        // No file of that name appears in the data folder after the refusals.
        Assert.False(File.Exists(Path.Combine(Program.AppDataDir, "$WinREAgent")));
    }

    [Theory]
    [InlineData(" ", "an@example.com", "0987654321", "Họ tên không được để trống", "txtCusName")]
    [InlineData("An", "an@example", "0987654321", "Địa chỉ email không đúng định dạng", "txtEmail")]
    [InlineData("An", "an@example.com", "12345", "Số điện thoại không đúng định dạng", "txtPhoneNum")]
    public void RegisterWindowChecksItsFields(string name, string email, string phone, string message, string focused)
    {
        using var frm = RegisterWindow();
        frm.Get<TextBox>("txtCusName").Text = name;
        frm.Get<TextBox>("txtEmail").Text = email;
        frm.Get<TextBox>("txtPhoneNum").Text = phone;
        // Each bad field gives one error box and takes the focus: a blank name, an email with no
        // dot in its domain, a five-digit phone number.
        Assert.Equal(["Lỗi: " + message], Modal.Answer(() => frm.Fire("btnRegister_Click")));
        Assert.Same(frm.Get<TextBox>(focused), frm.ActiveControl);
    }

    [Fact]
    public void PaymentWindowShowsAndSavesThePayment()
    {
        var info = new PaymentInfo { PlanName = "Gói 1 năm", QR = "00020101021238570010A000000727", BankName = "[ACB] Ngân hàng TMCP Á Châu", AccName = "CONG TY A", AccNo = "123456789", Amount = 10000, Description = "DH0001" };
        LicFrmPayment? frm = null;
        // Built and shown inside Answer so that any box raised while the window opens is closed.
        Modal.Answer(() => { frm = new LicFrmPayment(info); frm.Show(); });
        using (frm)
        {
            Assert.NotNull(frm!.Get<PictureBox>("picQR").Image);
            Assert.Equal(["[ACB] Ngân hàng TMCP Á Châu", "CONG TY A", "123456789", "10.000 ₫", "DH0001"],
                new[] { "lblBankName", "lblAccName", "lblAccNo", "lblAmount", "lblDescription" }.Select(l => frm.Get<Label>(l).Text));

            frm.Fire("btnCopyAmount_Click");
            // The copied amount is the raw number, not the formatted label text.
            Assert.Equal("10000", Clipboard.GetText());

            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            string qr = Path.Combine(dir, "qr.png"), txt = Path.Combine(dir, "info.txt");
            // Each save dialog is answered with its path.
            Modal.Answer(() => frm.Fire("btnSaveQR_Click"), _ => qr);
            Modal.Answer(() => frm.Fire("btnSaveInfo_Click"), _ => txt);
            // The saved PNG keeps the size of the QR image shown.
            using (var png = Image.FromFile(qr)) Assert.Equal(frm.Get<PictureBox>("picQR").Image.Size, png.Size);
            Assert.Equal("Thông tin thanh toán cho đơn hàng DH0001 (Gói 1 năm):\nSố tiền: 10.000 ₫\nNội dung chuyển khoản: DH0001\n" +
                "Ngân hàng: [ACB] Ngân hàng TMCP Á Châu\nChủ tài khoản: CONG TY A\nSố tài khoản: 123456789\n", File.ReadAllText(txt));
            // Closing runs inside Answer in case it raises a prompt.
            Modal.Answer(() => frm.Close());
        }
    }

    [Fact]
    public void LocalLicenceFileIsSignedAndCanUseFollowsStatusAndTrialDays()
    {
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        var written = new LocalLicenseInfo("") { DeviceCodeStr = "BOARD-1" };
        // The file is written as pending, created ten days ago, with plan 2, for device BOARD-1.
        Assert.True(written.WriteLicenseFile(LicenseStatus.pending, new NDate(DateTime.Today.AddDays(-10)), written.DeviceCode!, 2, filePath: file));

        var read = new LocalLicenseInfo(file) { DeviceCodeStr = "BOARD-1" };
        Assert.True(read.ReadLicenseFile());
        // Ten days have passed since creation.
        Assert.Equal((LicenseStatus.pending, 2, 10), (read.LicStt, read.ProdPlan, NDate.Today - read.CreatedAt));
        Assert.True(read.CanUse(30));
        // CanUse(30) allows and CanUse(9) refuses, because ten days are within 30 but past 9.
        Assert.False(read.CanUse(9));

        // Attributes are reset so the file can be rewritten.
        File.SetAttributes(file, FileAttributes.Normal);
        var bytes = File.ReadAllBytes(file);
        // Flipping one bit of byte 5 makes the read fail, so the content is checked against its
        // signature.
        bytes[5] ^= 1;
        File.WriteAllBytes(file, bytes);
        Assert.False(new LocalLicenseInfo(file) { DeviceCodeStr = "BOARD-1" }.ReadLicenseFile());

        // Activated status is usable with no days given; banned status is not.
        Assert.True(new LocalLicenseInfo("") { LicStt = LicenseStatus.activated }.CanUse());
        Assert.False(new LocalLicenseInfo("") { LicStt = LicenseStatus.banned }.CanUse());
    }
}
