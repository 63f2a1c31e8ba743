/*
 * Drives the Download tab of the main window against a web service that issues three invoices once
 * per test run, then checks what the tab reports and which files land on disk. Each test builds a
 * fresh window through DownloadTab, sets the format boxes through Formats, and starts the download
 * through Download. Download waits until the tab can be used again, then collects the result text
 * and the list of files relative to the destination. File names join the pattern without its
 * slash, the serial and the number, so 2/001, C26TBB and 2 give 2001C26TBB2.
 */
using Invo26;

namespace Invo26.Tests;

public class DownloadTests
{
    /// <summary>
    /// The stand-in's second web-service user, whose password holds characters that XML escapes.
    /// </summary>
    static AccConfig Profile()
    {
        var profile = AccountTests.Profile("Tải");
        (profile.InvSerial, profile.InvPattern, profile.WsUsername, profile.WsPassword) = ("C26TBB", "2/001", "0101234567-ws2", "Ws&<123");
        return profile;
    }

    /// <summary>
    /// Three invoices issued once per run by the stand-in under 2/001 C26TBB, numbered 1 to 3.
    /// </summary>
    static readonly Lazy<bool> Issued = new(() =>
    {
        // Buyer i gets one product at quantity 1 and price 1000 × (i + 1), so the three invoices
        // total 1000, 2000 and 3000 before the rate of 8.
        var invoices = new[] { "An", "Bình", "Chi" }.Select((buyer, i) =>
        {
            var inv = new InvoiceModel { Buyer = buyer, CusAddress = "Huế", Products = [new ProductModel("Học phí", 1000 * (i + 1), "Tháng", 1, 8)] };
            // Totals are filled before the invoices are turned into XML.
            inv.CalculateTotals();
            return inv;
        }).ToList();
        var progress = new Progress<(int, string, string)>();
        // Runs on the thread pool and is waited with Result, so the async calls do not try to
        // resume on a calling UI thread that is blocked; DownloadTab asserts the returned flag.
        return Task.Run(async () => await WebService_Working.SendSoapRequest(Profile(), (await XmlProcessor.CreateXmlInvoicesData(invoices, progress))!.XmlString, progress)).Result;
    });

    static FrmMain DownloadTab(string pattern = "2/001", string serial = "C26TBB")
    {
        // Touching Value issues the invoices on first use only; later tests reuse them.
        Assert.True(Issued.Value);
        var frm = new FrmMain();
        // Shown through Modal.Answer so any message box that opens while the window loads is
        // closed instead of blocking.
        Modal.Answer(frm.Show);
        // The profile list is replaced after the window is shown, and index 0 selects the profile
        // that issued the invoices.
        Config_Working.Profiles = [Profile()];
        Config_Working.SelectedProfileIndex = 0;
        frm.Get<TextBox>("txtDownload_InvPattern").Text = pattern;
        frm.Get<TextBox>("txtDownload_InvSerial").Text = serial;
        return frm;
    }

    static void Formats(FrmMain frm, bool pdf, bool html, bool xml)
    {
        frm.Get<CheckBox>("chkDownload_html").Checked = html;
        frm.Get<CheckBox>("chkDownload_xml").Checked = xml;
        // The box is set to the opposite value first because WinForms raises CheckedChanged only
        // when the value changes, so the PDF box's handler runs even when the box already held
        // pdf.
        frm.Get<CheckBox>("chkDownload_pdf").Checked = !pdf;
        frm.Get<CheckBox>("chkDownload_pdf").Checked = pdf;
    }

    /// <summary>
    /// Starts the download as the tab's button does, and gives what the tab reported and the files
    /// that landed, relative to the destination.
    /// </summary>
    static (string results, string[] files) Download(FrmMain frm, int from, int to, string? dest = null)
    {
        // A fresh folder under the temp path is used unless the caller passes one to read files
        // from afterwards.
        dest ??= Path.Combine(Path.GetTempPath(), "dl-" + Guid.NewGuid().ToString("N"));
        frm.Get<TextBox>("txtDownload_Destination").Text = dest;
        // The end is set before the start, since a start above the current end pushes the end up
        // to it.
        frm.Get<NumericUpDown>("nudDownload_ToNo").Value = to;
        frm.Get<NumericUpDown>("nudDownload_FromNo").Value = from;
        var rtb = frm.Get<RichTextBox>("rtbDownload_Results");
        rtb.Clear();
        Modal.Answer(() =>
        {
            // Fire and Until both run inside Answer, so dialogs raised at any point in the
            // download are closed; the wait takes the tab becoming enabled again as the end of the
            // run, allowing up to 180 seconds.
            frm.Fire("btnDownload_Start_Click");
            Modal.Until(() => frm.Get<TabPage>("tabDownloadInvoice").Enabled, 180);
        });
        var files = Directory.Exists(dest)
            ? Directory.GetFiles(dest, "*", SearchOption.AllDirectories).Select(f => f.Substring(dest.Length + 1)).OrderBy(f => f, StringComparer.Ordinal).ToArray()
            : [];
        return (rtb.Text, files);
    }

    [Fact]
    public void MergedPdfAndHtmlInFoldersByFormat()
    {
        using var frm = DownloadTab();
        Formats(frm, pdf: true, html: true, xml: false);
        frm.Get<CheckBox>("chkDownload_SubFolder").Checked = true;
        // Turning on sub-folders leaves sorting by format as the default choice.
        Assert.True(frm.Get<RadioButton>("radDownload_SubFolderByFormat").Checked);
        string dest = Path.Combine(Path.GetTempPath(), "dl-" + Guid.NewGuid().ToString("N"));
        var (results, files) = Download(frm, 1, 3, dest);
        Assert.Contains("Đã tải thành công 3/3 hóa đơn.", results);
        // With the single-file option the PDFs are merged into DanhSachHoaDon.pdf, while HTML
        // stays one file per invoice.
        Assert.Equal(["html/2001C26TBB1.html", "html/2001C26TBB2.html", "html/2001C26TBB3.html", "pdf/DanhSachHoaDon.pdf"], files);
        Assert.Contains("Người mua: Bình", File.ReadAllText(Path.Combine(dest, "html", "2001C26TBB2.html")));
        using var merged = PdfSharpCore.Pdf.IO.PdfReader.Open(Path.Combine(dest, "pdf", "DanhSachHoaDon.pdf"), PdfSharpCore.Pdf.IO.PdfDocumentOpenMode.Import);
        // The merged file has three pages for the three one-product invoices.
        Assert.Equal(3, merged.PageCount);
    }

    [Fact]
    public void AboutTabOpensAfterAPdfDownload()
    {
        using var frm = DownloadTab();
        var tabs = frm.Get<TabControl>("tabMain");
        tabs.SelectedTab = frm.Get<TabPage>("tabDownloadInvoice");
        Formats(frm, pdf: true, html: false, xml: false);
        Assert.Contains("Đã tải thành công 3/3 hóa đơn.", Download(frm, 1, 3).results);
        tabs.SelectedTab = frm.Get<TabPage>("tabAbout");
        // Lets the tab change be processed before the About content is read.
        Application.DoEvents();
        Assert.True(frm.Visible);
        Assert.StartsWith("Giới thiệu", frm.Get<RichTextBox>("txtAboutContent").Text);
    }

    [Fact]
    public void SeparatePdfsHtmlAndXmlInAFolderPerInvoice()
    {
        using var frm = DownloadTab();
        Formats(frm, pdf: true, html: true, xml: true);
        frm.Get<CheckBox>("chkDownload_MultiFiles").Checked = true;
        // Unchecking the single file gives one PDF per invoice; with sub-folders on, the default
        // here is a folder per invoice number.
        frm.Get<CheckBox>("chkDownload_SingleFile").Checked = false;
        frm.Get<CheckBox>("chkDownload_SubFolder").Checked = true;
        Assert.True(frm.Get<RadioButton>("radDownload_SubFolderByInvNo").Checked);
        // Only numbers 2 and 3 are requested, hence 2/2 in the report.
        var (results, files) = Download(frm, 2, 3);
        Assert.Contains("Đã tải thành công 2/2 hóa đơn.", results);
        Assert.Equal(["2001C26TBB2/2001C26TBB2.html", "2001C26TBB2/2001C26TBB2.pdf", "2001C26TBB2/2001C26TBB2.xml",
            "2001C26TBB3/2001C26TBB3.html", "2001C26TBB3/2001C26TBB3.pdf", "2001C26TBB3/2001C26TBB3.xml"], files);
    }

    [Fact]
    public void XmlAloneLandsInTheDestination()
    {
        using var frm = DownloadTab();
        Formats(frm, pdf: false, html: false, xml: true);
        var (_, files) = Download(frm, 3, 3);
        // Without sub-folders the file sits directly in the destination.
        Assert.Equal(["2001C26TBB3.xml"], files);
    }

    [Fact]
    public void RangeWithNoIssuedInvoiceEndsWithItsMessage()
    {
        using var frm = DownloadTab();
        Formats(frm, pdf: false, html: true, xml: false);
        // Numbers 50 to 60 were never issued.
        var (results, files) = Download(frm, 50, 60);
        Assert.Contains("Không tìm thấy hóa đơn thỏa mãn", results);
        // Entries beginning with .ntmp are left out of the check; no other file may be written.
        Assert.Empty(files.Where(f => !f.StartsWith(".ntmp")));
    }

    [Fact]
    public void TabChecksItsFieldsBeforeDownloading()
    {
        using var frm = DownloadTab("", "C26TBB");
        // Calls the private check directly, expects it to refuse, and joins every dialog it raised
        // as title: text. Each dialog is answered Cancel, which also declines confirmations.
        string Check() => string.Join("|", Modal.Answer(() => Assert.False((bool)frm.Call("ValidateDownloaderInput")!), _ => DialogResult.Cancel));
        Assert.Equal("Lỗi: Không được để trống mẫu hóa đơn", Check());
        frm.Get<TextBox>("txtDownload_InvPattern").Text = "2/001";
        // A serial made only of whitespace counts as empty.
        frm.Get<TextBox>("txtDownload_InvSerial").Text = " ";
        Assert.Equal("Lỗi: Không được để trống ký hiệu hóa đơn", Check());
        frm.Get<TextBox>("txtDownload_InvSerial").Text = "C26TBB";

        // The range keeps its order: a start above the end moves the end.
        frm.Get<NumericUpDown>("nudDownload_FromNo").Value = 9;
        Assert.Equal(9, frm.Get<NumericUpDown>("nudDownload_ToNo").Value);

        // Having no format at all is refused before any question is asked.
        Formats(frm, pdf: false, html: false, xml: false);
        Assert.Equal("Lỗi: Chưa chọn định dạng hóa đơn tải về", Check());
        Formats(frm, pdf: true, html: true, xml: false);
        frm.Get<CheckBox>("chkDownload_SingleFile").Checked = false;
        // Separate PDFs bring a question about merging them; cancelling that question stops the
        // download.
        Assert.StartsWith("Xác nhận: Bạn có muốn gộp tất cả hóa đơn tải về thành 1 file pdf không?", Check());
        frm.Get<CheckBox>("chkDownload_SingleFile").Checked = true;
        frm.Get<CheckBox>("chkDownload_SubFolder").Checked = true;
        // Sub-folders turned on with neither layout chosen are refused.
        frm.Get<RadioButton>("radDownload_SubFolderByFormat").Checked = false;
        frm.Get<RadioButton>("radDownload_SubFolderByInvNo").Checked = false;
        Assert.Equal("Lỗi: Bạn chưa chọn cách tạo thư mục con", Check());
        frm.Get<CheckBox>("chkDownload_SubFolder").Checked = false;
        // Sub-folders are turned off first so the folder question is the only one left.
        frm.Get<TextBox>("txtDownload_Destination").Text = "";
        // The folder dialog opens; cancelling it stops the download.
        Assert.EndsWith("Folder: ", Check());
    }
}
