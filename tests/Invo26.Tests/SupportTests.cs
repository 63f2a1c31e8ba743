using System.Reflection;
using Invo26;

namespace Invo26.Tests;

public class SupportTests
{
    /// <summary>
    /// This is a minimal page with the three ids the parser reads, and its blank list item must not
    /// appear in the details.
    /// </summary>
    const string Page = "<p><span id=\"last-version\">v1.6.0117 Beta</span></p><span id=\"last-release\">01/02/2027</span>" +
        "<ul id=\"last-release-detail\"><li>Sửa lỗi A</li><li> </li><li>Thêm B</li></ul>";

    [Fact]
    public void VersionInfoIsParsedFromThePageAndCompared()
    {
        var v = new VersionInfo();
        Assert.True(v.ParseFromHtml(Page));
        // Each non-blank list item becomes one line that starts with a dash and ends with a
        // semicolon.
        Assert.Equal(("v1.6.0117 Beta", "1.6.0117", "01/02/2027", "- Sửa lỗi A;\n- Thêm B;"), (v.VersionName, v.VersionCode, v.ReleaseDate, v.ReleaseDetails!.Replace(Environment.NewLine, "\n")));
        // A page with only the version span is rejected.
        Assert.False(new VersionInfo().ParseFromHtml("<span id=\"last-version\">v2</span>"));

        // Parts compare as numbers. 0117 equals 117, so 1.6.0117 is not newer than 1.6.117. A
        // missing part counts as zero, so 1.6 equals 1.6.0 while 1.6.1 beats 1.6.
        Assert.True(v.IsNewerThan("1.5.9999"));
        Assert.False(v.IsNewerThan("1.6.117"));
        Assert.False(v.IsNewerThan("1.7"));
        Assert.True(new VersionInfo("v1.6.1", "", "").IsNewerThan("1.6"));
        Assert.False(new VersionInfo("v1.6", "", "").IsNewerThan("1.6.0"));
    }

    /// <summary>
    /// Runs the action with the update check pointed at url, as the setting does.
    /// </summary>
    static void WithUpdatePage(string url, Action action)
    {
        // The earlier value is put back in finally, even when the action throws. A null earlier
        // value removes the variable again.
        string? before = Environment.GetEnvironmentVariable("INVO26_UPDATE_URL");
        Environment.SetEnvironmentVariable("INVO26_UPDATE_URL", url);
        try { action(); }
        finally { Environment.SetEnvironmentVariable("INVO26_UPDATE_URL", before); }
    }

    static string PageWith(string version)
    {
        string data = Path.GetTempFileName();
        File.WriteAllText(data, $"{{\"version\": \"{version}\", \"date\": \"15/12/2026\", \"details\": [\"Sửa lỗi\"]}}");
        return $"http://localhost:{Stubs.Start("download-page", data, version)}/download/";
    }

    static string CheckForUpdate()
    {
        using var frm = new FrmMain();
        var about = frm.Get<RichTextBox>("txtAboutContent");
        Modal.Answer(() =>
        {
            frm.Call("btnNavChkUpdate_Click", frm.Get<Button>("btnNavChkUpdate"), EventArgs.Empty);
            // This waits for the text that ends either a completed check or a failed connection.
            Modal.Until(() => about.Text.Contains("Truy cập") || about.Text.Contains("Không kết nối"));
        });
        return about.Text;
    }

    [Fact]
    public void UpdateCheckTellsOfANewerReleaseTheNewestOrNoServer()
    {
        WithUpdatePage(PageWith("v1.1.0"), () =>
        {
            string text = CheckForUpdate();
            Assert.Contains("Cập nhật", text);
            Assert.Contains("Phiên bản hiện tại: " + Program.ShortFileVersion, text);
            Assert.Contains("Tìm thấy phiên bản mới: v1.1.0\nNgày phát hành: 15/12/2026\nNội dung cập nhật:\n- Sửa lỗi;", text);

            // The silent check at start announces it too.
            using var frm = new FrmMain();
            bool announced = false;
            // Showing the form starts the silent check. The dialog callback flags the notice by
            // its prefix and answers OK so the wait can end.
            var seen = Modal.Answer(() => { frm.Show(); Modal.Until(() => announced); }, s => { announced |= s.StartsWith("Thông báo"); return DialogResult.OK; });
            Assert.Contains("Thông báo: Đã có phiên bản mới, vui lòng truy cập https://invo26.example/download/ để tải về.", seen);
        });
        WithUpdatePage(PageWith("v1.0.0"), () => Assert.Contains("Bạn đang sử dụng phiên bản mới nhất.", CheckForUpdate()));
        // A port from FreePort has no listener once its probe stops, so the connection fails.
        WithUpdatePage($"http://localhost:{Stubs.FreePort()}/download/", () => Assert.Contains("Không kết nối được đến máy chủ.", CheckForUpdate()));
    }

    [Fact]
    public void EachNavigationButtonShowsItsPage()
    {
        using var frm = new FrmMain();
        var about = frm.Get<RichTextBox>("txtAboutContent");
        foreach (var (button, title) in new[] { ("btnNavInfo", "Giới thiệu"), ("btnNavUsage", "Hướng dẫn sử dụng"), ("btnNavPrivacy", "Chính sách bảo mật") })
        {
            // One handler serves all three buttons and picks the page from its sender.
            frm.Call("LoadDocumentationContent", frm.Get<Button>(button), EventArgs.Empty);
            Assert.StartsWith(title, about.Text);
        }
    }

    [Fact]
    public void QrPictureOpensTheViewerWithItsLink()
    {
        using var frm = new FrmMain();
        var pic = frm.Get<PictureBox>("picGrpTelegram");
        (Image?, string)? shown = null;
        Modal.Answer(() => frm.Call("ViewQR", pic, EventArgs.Empty), _ =>
        {
            var viewer = Application.OpenForms.OfType<FrmQrViewer>().Single();
            shown = (viewer.QR, viewer.Link);
            return DialogResult.OK;
        });
        // The viewer must receive the picture's own image and the link tied to it.
        Assert.Equal((pic.Image, "https://t.me/example_support"), shown);
    }

    [Fact]
    public void ErrorLogIsCleared()
    {
        // The data folder must exist before logging can write the file.
        Directory.CreateDirectory(Program.AppDataDir);
        Notif.LogError("Lỗi thử");
        Assert.Contains("] Lỗi thử\n", File.ReadAllText(Notif.Logger.ErrLogFilePath));
        using var frm = new FrmMain();
        frm.Call("btnDeleteErrorLog_Click", frm, EventArgs.Empty);
        Assert.Equal("", File.ReadAllText(Notif.Logger.ErrLogFilePath));
    }

    [Fact]
    public void CrashReportIsWrittenToTheDesktopOrShown()
    {
        // Mono takes the desktop folder from the XDG user-dirs file.
        string desktop = Path.Combine(Path.GetTempPath(), "desk-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(desktop);
        // The test needs XDG_CONFIG_HOME to be set, and the file written here is deleted in
        // finally.
        string userDirs = Path.Combine(Environment.GetEnvironmentVariable("XDG_CONFIG_HOME")!, "user-dirs.dirs");
        File.WriteAllText(userDirs, $"XDG_DESKTOP_DIR=\"{desktop}\"\n");
        var crash = new InvalidOperationException("hỏng");
        try
        {
            // CrashLog is private and static, so it is invoked by name on the type.
            var shown = Modal.Answer(() => Reflect.CallStatic(typeof(Program), "CrashLog", crash, ""));
            // This confirms the override took effect before checking where the report landed.
            Assert.Equal(desktop, Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            string report = Directory.GetFiles(desktop).Single();
            Assert.StartsWith(Path.Combine(desktop, "Invo26_crashed_"), report);
            Assert.Contains("InvalidOperationException: hỏng", File.ReadAllText(report));
            Assert.Equal($"Lỗi: Đã xảy ra lỗi. Vui lòng gửi file \"{report}\" đến địa chỉ contact@support.example để được hỗ trợ.", shown.Single());

            // With no desktop folder the report cannot be written, so its text is shown.
            File.WriteAllText(userDirs, $"XDG_DESKTOP_DIR=\"{desktop}/none\"\n");
            shown = Modal.Answer(() => Reflect.CallStatic(typeof(Program), "CrashLog", crash, ""));
            // The second of the two dialogs holds the report text itself.
            Assert.Equal(2, shown.Count);
            Assert.StartsWith("Nội dung lỗi:: Crashed!", shown[1]);
            Assert.Contains("InvalidOperationException: hỏng", shown[1]);
        }
        finally { File.Delete(userDirs); }
    }
}
