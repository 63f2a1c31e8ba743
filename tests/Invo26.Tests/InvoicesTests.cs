/*
 * Reads input workbooks into invoices, both through the Invoices tab and through ExcelReader
 * directly. It then checks the read totals, the saved XML, the standard export workbook, the
 * input-file designer window, and number and currency formatting. Input files are made with the
 * same template code the designer uses and filled from row arrays by Fill, or laid out by hand for
 * the older v2 format. OpenInMainWindow opens a file the way a user does and waits for the check
 * report, so tests start from a loaded form. Async work is waited off the UI thread through Await,
 * and dialogs are answered by Modal.
 */
using System.Xml.Linq;
using ClosedXML.Excel;
using Invo26;
using static Invo26.ExcelProcessor;

namespace Invo26.Tests;

public class InvoicesTests
{
    /// <summary>
    /// Progress sink for calls that need one; nothing reads its reports.
    /// </summary>
    static readonly IProgress<(int, string, string)> NoProgress = new Progress<(int, string, string)>();

    /// <summary>
    /// Waits for the program's async work off this thread, whose window would otherwise wait for it.
    /// </summary>
    static T Await<T>(Func<Task<T>> work) => Task.Run(work).Result;

    /// <summary>
    /// Makes a random name under the temp folder; the file is not created here.
    /// </summary>
    static string TempFile(string ext) => Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);

    /// <summary>
    /// An input file as FrmCreateInputFile makes it, with two receivables, filled with rows of
    /// (buyer, address, [CCCD,] quantity, price, quantity, price).
    /// </summary>
    internal static string InputFile(ExcelInputTemplates version, params object[][] rows)
    {
        string path = TempFile(".xlsx");
        // Single throws unless exactly one template entry matches the version.
        var info = ExcelInputTemplateList.Single(t => t.Value == version);
        // The template is written through the same call the designer window uses, here with two
        // receivables.
        var (ok, _) = Await(() => createInputTemplate(path, [new ReceivableModel("Học phí", 0, "Tháng", 0, 8, 0), new ReceivableModel("Tiền ăn", 0, "Ngày", 0, -1, 0)], info));
        Assert.True(ok);
        using var wb = new XLWorkbook(path);
        // Rows start at the template's first data row, which is row 4 for v3, as the error cells
        // below show.
        Fill(wb.Worksheet(1), info.StartRowOfData, rows);
        wb.Save();
        return path;
    }

    static void Fill(IXLWorksheet ws, int startRow, object[][] rows)
    {
        // Column index c lands in column c + 2, so each row starts at column B, and nulls leave
        // the cell blank, as for a buyer without a second receivable. Example: in a v3 file the
        // second row's first value, c = 0, goes to cell B5.
        for (int r = 0; r < rows.Length; r++)
            for (int c = 0; c < rows[r].Length; c++)
                if (rows[r][c] is not null) ws.Cell(startRow + r, c + 2).Value = XLCellValue.FromObject(rows[r][c]);
    }

    /// <summary>
    /// The older v2 layout: names in row 1, units in row 2, rows from 3.
    /// </summary>
    static string InputFileV2(params object[][] rows)
    {
        string path = TempFile(".xlsx");
        using var wb = new XLWorkbook();
        var ws = wb.AddWorksheet("Bảng 1");
        // Names sit in row 1 and units in row 2 over each block's quantity column, so data starts
        // at row 3.
        ws.Cell("D1").Value = "Học phí"; ws.Cell("D2").Value = "Tháng";
        ws.Cell("F1").Value = "Tiền ăn"; ws.Cell("F2").Value = "Ngày";
        Fill(ws, 3, rows);
        wb.SaveAs(path);
        return path;
    }

    /// <summary>
    /// Buyer one takes 1 × 2,000,000 of the first receivable and 20 × 30,000 of the second; buyer
    /// two takes 2 × 1,500,000 and leaves the second blank. With cccd, an ID column follows the
    /// address and moves the rest one column right.
    /// </summary>
    internal static object[][] TwoBuyers(bool cccd) => cccd
        ? [["Nguyễn Văn An", "Hà Nội", "001090000001", 1, 2000000, 20, 30000], ["Trần Thị Bình", "Huế", "001090000002", 2, 1500000, null!, null!]]
        : [["Nguyễn Văn An", "Hà Nội", 1, 2000000, 20, 30000], ["Trần Thị Bình", "Huế", 2, 1500000, null!, null!]];

    /// <summary>
    /// Opens the file in the Invoices tab as a user does: choose the file, then its sheet. The
    /// tab stays blocked from the choice of the sheet until its report is out.
    /// </summary>
    internal static FrmMain OpenInMainWindow(string path)
    {
        var frm = new FrmMain();
        // Reading Handle creates the window's handle without showing the window, so the form can
        // take the work that background tasks hand back to it.
        _ = frm.Handle;
        var sheets = frm.Get<ComboBox>("cbbDataSheet");
        var tab = frm.Get<TabPage>("tabInvoices");
        Modal.Answer(() =>
        {
            // The open-file dialog raised here is answered with path by the answer function passed
            // below.
            frm.Fire("btnSelectDataFile_Click");
            Modal.Until(() => sheets.Items.Count > 0 && tab.Enabled);
            // Hooked before the sheet is chosen, so every line written after the choice is seen.
            var linesWhileEnabled = LinesWhileEnabled(frm);
            // Choosing the sheet starts the read; the report must come out while the tab stays
            // disabled, so no line should be recorded.
            sheets.SelectedIndex = 0;
            Modal.Until(() => frm.Get<RichTextBox>("rtbResults").Text.Contains("Kết quả kiểm tra"));
            Assert.Empty(linesWhileEnabled);
            // Waits for the tab to be usable again before handing the form back.
            Modal.Until(() => tab.Enabled);
        }, _ => path);
        return frm;
    }

    /// <summary>
    /// The lines written to the Invoices tab's results while the tab can be used.
    /// </summary>
    static List<string> LinesWhileEnabled(FrmMain frm)
    {
        var lines = new List<string>();
        var rtb = frm.Get<RichTextBox>("rtbResults");
        // Records only the last non-empty line at each change, and only while the tab is enabled;
        // the handler stays attached for the form's whole life.
        rtb.TextChanged += (_, _) => { if (frm.Get<TabPage>("tabInvoices").Enabled) lines.Add(rtb.Text.TrimEnd().Split('\n').Last()); };
        return lines;
    }

    [Theory]
    [InlineData("Input_v3")]
    [InlineData("Input_v4")]
    [InlineData("Input_v2")]
    public void ChosenSheetIsReadIntoInvoicesAndXmlWithMatchingTotals(string versionName)
    {
        var version = (ExcelInputTemplates)Enum.Parse(typeof(ExcelInputTemplates), versionName);
        // v2 has no ID column and no rate; v4 is the version filled with ID numbers.
        string path = version == ExcelInputTemplates.Input_v2 ? InputFileV2(TwoBuyers(false)) : InputFile(version, TwoBuyers(version == ExcelInputTemplates.Input_v4));
        using var frm = OpenInMainWindow(path);
        string results = frm.Get<RichTextBox>("rtbResults").Text;
        Assert.Contains("Định dạng đầu vào: " + version, results);
        Assert.Contains("THỐNG KÊ", results);
        Assert.Contains("✓ Số hàng đã đọc được từ file excel: 2; Số hàng có lỗi: 0", results);
        Assert.Contains("Thông tin kiểm tra trùng khớp.", results);
        var read = frm.Get<ReadInputResults>("readInputResults");
        // For the expected amount, v3 and v4 apply 8 to the first receivable and nothing to the
        // second, so 2,160,000 + 600,000 + 3,240,000 = 6,000,000; v2 applies no rate and gives
        // 5,600,000.
        decimal vat = version == ExcelInputTemplates.Input_v2 ? 0 : 0.08m;
        Assert.Equal(2000000 * (1 + vat) + 600000 + 3000000 * (1 + vat), read.Amount);
        // The XML built from the read must carry the same total.
        Assert.Equal(read.Amount, frm.Get<CreateXmlResults>("xmlResults").Amount);
        if (version == ExcelInputTemplates.Input_v4) Assert.Equal("001090000001", read.Invoices[0].CCCDan);
    }

    [Fact]
    public void ReadingReportsEachBadRowAndRefusesBadSheets()
    {
        // Row 1 is good, row 2 has no name, row 3 has no address, and row 4 has text in its first
        // quantity and its second price.
        string path = InputFile(ExcelInputTemplates.Input_v3,
            ["An", "Hà Nội", 1, 1000, null!, null!],
            [null!, "Huế", 1, 1000, null!, null!],
            ["Bình", null!, 1, 1000, null!, null!],
            ["Chi", "Vinh", "một", 1000, 2, "nghìn"]);
        Assert.True(Await(() => ExcelReader.OpenInputFile(path)).isSuccess);
        Assert.True(ExcelReader.SelectSheet("Bảng 1").isSuccess);
        var rs = Await(() => ExcelReader.ReadInputData(NoProgress));
        Assert.False(rs.IsSuccess);
        // ErrorCount counts bad rows, three here, while ListErrors has one line per bad cell, four
        // here. With rows at 4 to 7, the nameless second row gives B5.
        Assert.Equal((2, 3, 4), (rs.InvoiceCount, rs.ErrorCount, rs.TotalRows));
        Assert.Equal("ô B5: Tên trống\nô C6: Địa chỉ trống\nô D7: sai định dạng\nô G7: sai định dạng", rs.ListErrors.Replace(Environment.NewLine, "\n"));

        using (var wb = new XLWorkbook(path))
        {
            // Column H is past the last price column, so a value there breaks the count of
            // receivable columns.
            wb.Worksheet(1).Cell("H4").Value = "lẻ";
            wb.AddWorksheet("Khác").Cell("A1").Value = "?";
            wb.Save();
        }
        // The file changed on disk, so it is opened again before reading.
        Assert.True(Await(() => ExcelReader.OpenInputFile(path)).isSuccess);
        ExcelReader.SelectSheet("Bảng 1");
        Assert.Equal("Số cột khoản thu không đúng", Await(() => ExcelReader.ReadInputData(NoProgress)).Message);
        ExcelReader.SelectSheet("Khác");
        // A sheet that matches no known layout is refused as an unsupported format.
        Assert.Equal("Định dạng dữ liệu không được hỗ trợ", Await(() => ExcelReader.ReadInputData(NoProgress)).Message);
    }

    [Fact]
    public void SavedXmlHoldsEachInvoiceAndTheReportFollows()
    {
        using var frm = OpenInMainWindow(InputFile(ExcelInputTemplates.Input_v3, TwoBuyers(false)));
        string xml = TempFile(".xml");
        var rtb = frm.Get<RichTextBox>("rtbResults");
        rtb.Clear();
        Modal.Answer(() =>
        {
            // The private link handler is called by reflection with null event args, and its save
            // dialog gets the xml path.
            frm.Call("lnkSaveXml_LinkClicked", frm, null);
            Modal.Until(() => rtb.Text.Contains("Kết quả kiểm tra"));
        }, _ => xml);
        var invs = XElement.Load(xml).Elements("Inv").ToList();
        Assert.Equal(2, invs.Count);
        var first = invs[0].Element("Invoice")!;
        // First buyer: 2,000,000 at 8 gives 2,160,000, plus 20 × 30,000, for 2,760,000.
        Assert.Equal(("Nguyễn Văn An", "Hà Nội", "2760000"), (first.Element("Buyer")!.Value, first.Element("CusAddress")!.Value, first.Element("Amount")!.Value));
        Assert.Equal(["Học phí", "Tiền ăn"], first.Element("Products")!.Elements("Product").Select(p => p.Element("ProdName")!.Value));
        Assert.Equal("Hai triệu bảy trăm sáu mươi nghìn đồng.", first.Element("AmountInWords")!.Value);
        Assert.Contains("Đã lưu XML thành công tại: " + xml, rtb.Text);
        // Saving also writes the check report again.
        Assert.Contains("Thông tin kiểm tra trùng khớp.", rtb.Text);
    }

    [Fact]
    public void StandardExcelHasARowPerProductAndTheResultLines()
    {
        using var frm = OpenInMainWindow(InputFile(ExcelInputTemplates.Input_v3, TwoBuyers(false)));
        string xlsx = TempFile(".xlsx");
        var rtb = frm.Get<RichTextBox>("rtbResults");
        Modal.Answer(() =>
        {
            // The export is waited on until its status line, the last part of the report, appears.
            frm.Call("lnkSaveBang2_LinkClicked", frm, null);
            Modal.Until(() => rtb.Text.Contains("- Trạng thái:"));
        }, _ => xlsx);
        Assert.Contains("- Tổng số hóa đơn đã xuất 2/2", rtb.Text);
        // The total is 6,000,000 as traced above; the first receivable across both buyers is
        // 2,160,000 + 3,240,000 = 5,400,000.
        Assert.Contains("- Tổng số tiền: " + Utils.FormatCurrency(6000000), rtb.Text);
        Assert.Contains("  + Học phí: " + Utils.FormatCurrency(5400000), rtb.Text);

        using var wb = new XLWorkbook(xlsx);
        var ws = wb.Worksheet(1);
        // Mixed rates in an invoice take the MultiVAT layout: product name in R, buyer in D.
        Assert.Equal("Tên hàng hóa, dịch vụ", ws.Cell("R1").GetString());
        Assert.Equal(["Học phí", "Tiền ăn", "Học phí"], new[] { 2, 3, 4 }.Select(r => ws.Cell(r, "R").GetString()));
        // The buyer is written only on the first row of each invoice.
        Assert.Equal(["Nguyễn Văn An", "", "Trần Thị Bình"], new[] { 2, 3, 4 }.Select(r => ws.Cell(r, "D").GetString()));
        // The last used row is 4: a header row plus three product rows.
        Assert.Equal(5, ws.LastRowUsed()!.RowNumber() + 1);
    }

    [Fact]
    public void SingleRateInvoicesTakeTheSingleVatLayout()
    {
        // One product at the single rate 8 gives 2 × 1000 × 1.08 = 2160 in AF2, and this layout
        // puts the product name in column S instead of R.
        var inv = new InvoiceModel { Buyer = "An", Products = [new ProductModel("Học phí", 1000, "Tháng", 2, 8)] };
        inv.CalculateTotals();
        string xlsx = TempFile(".xlsx");
        var rs = Await(() => ExcelExporter.ExportToExcelAsync([inv], xlsx, NoProgress));
        Assert.True(rs.IsSuccess);
        using var wb = new XLWorkbook(xlsx);
        Assert.Equal(("Tên hàng hóa, dịch vụ", "Học phí", 2160d), (wb.Worksheet(1).Cell("S1").GetString(), wb.Worksheet(1).Cell("S2").GetString(), wb.Worksheet(1).Cell("AF2").GetDouble()));
    }

    [Fact]
    public void RefreshReadsAgainAndNoticesAMovedSheet()
    {
        string path = InputFile(ExcelInputTemplates.Input_v3, TwoBuyers(false));
        using var frm = OpenInMainWindow(path);
        var rtb = frm.Get<RichTextBox>("rtbResults");
        // The second buyer's name sits in B5 of a v3 file; changing it shows that refresh reads
        // the file again.
        using (var wb = new XLWorkbook(path)) { wb.Worksheet(1).Cell("B5").Value = "Lê Văn Cường"; wb.Save(); }
        rtb.Clear();
        // Refresh must also keep the tab disabled until its report is out.
        var linesWhileEnabled = LinesWhileEnabled(frm);
        Modal.Answer(() =>
        {
            frm.Call("lnkRefreshData_LinkClicked", frm, null);
            Modal.Until(() => rtb.Text.Contains("Kết quả kiểm tra"));
        });
        Assert.Empty(linesWhileEnabled);
        Assert.Equal("Lê Văn Cường", frm.Get<ReadInputResults>("readInputResults").Invoices[1].Buyer);

        // A new sheet placed first moves the chosen sheet, and refresh reports this instead of
        // reading another sheet.
        using (var wb = new XLWorkbook(path)) { wb.AddWorksheet("Mới").Position = 1; wb.Save(); }
        Modal.Answer(() =>
        {
            frm.Call("lnkRefreshData_LinkClicked", frm, null);
            Modal.Until(() => rtb.Text.Contains("Vị trí hoặc tên sheet đã thay đổi"));
        });
    }

    [Fact]
    public void CreateInputFileWindowBuildsTheChosenBlocks()
    {
        using var frm = new FrmCreateInputFile();
        frm.Show();
        var list = frm.Get<ListBox>("lstReceivables");
        var name = frm.Get<TextBox>("txtName");
        var unit = frm.Get<TextBox>("txtUnit");
        // The three new receivables take the default names Khoản thu 1 to 3.
        for (int i = 0; i < 3; i++) frm.Fire("btnAddReceivable_Click");
        list.SelectedIndex = 0;
        name.Text = "Học phí"; frm.Fire("txtName_Leave");
        unit.Text = "Tháng"; frm.Fire("txtUnit_Leave");
        frm.Get<ComboBox>("cbbVAT").SelectedIndex = 5; frm.Fire("cbbVAT_Leave");
        frm.Get<ComboBox>("cbbProp").SelectedIndex = 3; frm.Fire("cbbProp_Leave");
        // Tracing the moves: after renaming, [Học phí, Khoản thu 2, Khoản thu 3] becomes [Khoản
        // thu 2, Học phí, Khoản thu 3] after down, down, up. Removing index 0 then leaves the two
        // items asserted.
        frm.Fire("btnMoveDown_Click");
        frm.Fire("btnMoveDown_Click");
        frm.Fire("btnMoveUp_Click");
        list.SelectedIndex = 0;
        frm.Fire("btnRemoveReceivable_Click");
        Assert.Equal(["Học phí", "Khoản thu 3"], list.Items.Cast<object>().Select(o => o.ToString()));

        list.SelectedIndex = 1;
        name.Text = " "; Assert.Equal(["Lỗi: Tên khoản thu không được để trống"], Modal.Answer(() => frm.Fire("txtName_Leave")));
        // The duplicate check ignores case, and a refused name is put back to the previous one.
        name.Text = "học PHÍ"; Assert.Equal(["Lỗi: Tên khoản thu đã tồn tại"], Modal.Answer(() => frm.Fire("txtName_Leave")));
        Assert.Equal("Khoản thu 3", name.Text);
        unit.Text = ""; Assert.Equal(["Lỗi: Đơn vị tính không được để trống"], Modal.Answer(() => frm.Fire("txtUnit_Leave")));

        // Index 0 picks the version used for the created file.
        frm.Get<ComboBox>("cbbVersion").SelectedIndex = 0;
        string path = TempFile(".xlsx");
        Modal.Answer(() =>
        {
            frm.Fire("btnCreate_Click");
            Modal.Until(() => frm.Get<Button>("btnCreate").Enabled);
        }, _ => path);
        using (var wb = new XLWorkbook(path))
        {
            var ws = wb.Worksheet(1);
            // Each receivable takes two columns under a merged name cell: row 2 holds the values
            // picked in the two combo boxes, and row 3 holds the unit and the price heading.
            Assert.Equal(("Học phí", 8d, 4d, "Tháng", "Đơn giá"), (ws.Cell("D1").GetString(), ws.Cell("D2").GetDouble(), ws.Cell("E2").GetDouble(), ws.Cell("D3").GetString(), ws.Cell("E3").GetString()));
            Assert.Equal(("Khoản thu 3", "Đơn vị"), (ws.Cell("F1").GetString(), ws.Cell("F3").GetString()));
            Assert.True(ws.Range("D1:E1").IsMerged());
        }

        string blank = TempFile(".xlsx");
        // Notices get OK and the save dialog gets the path, so the last dialog seen is the saved
        // notice.
        Assert.Equal("Thông báo: Đã lưu file mẫu tại " + blank, Modal.Answer(() => frm.Fire("btnSaveEmpty_Click"), s => s.StartsWith("Thông báo") ? DialogResult.OK : blank).Last());
        using var template = typeof(FrmMain).Assembly.GetManifestResourceStream("Invo26.Templates.Input_v3.xlsx")!;
        using var copy = new MemoryStream();
        template.CopyTo(copy);
        // The blank file is the embedded Input_v3 template, byte for byte.
        Assert.Equal(copy.ToArray(), File.ReadAllBytes(blank));

        // The blank template, filled in by hand, reads as its version.
        using (var wb = new XLWorkbook(blank)) { Fill(wb.Worksheet(1), 4, [["An", "Huế", 1, 5000]]); wb.Save(); }
        Await(() => ExcelReader.OpenInputFile(blank));
        ExcelReader.SelectSheet("Bảng 1");
        // One row of quantity 1 at 5000 reads as a total of 5000.
        var rs = Await(() => ExcelReader.ReadInputData(NoProgress));
        Assert.Equal((true, 5000m), (rs.IsSuccess, rs.Amount));
    }

    /// <summary>
    /// The cases cover zero, lẻ for a missing tens digit, lăm after ten, mốt after twenty, and
    /// billions with empty middle groups.
    /// </summary>
    [Theory]
    [InlineData(0, "Không đồng.")]
    [InlineData(105, "Một trăm lẻ năm đồng.")]
    [InlineData(15, "Mười lăm đồng.")]
    [InlineData(21, "Hai mươi mốt đồng.")]
    [InlineData(1250000, "Một triệu hai trăm năm mươi nghìn đồng.")]
    [InlineData(2000000014, "Hai tỷ mười bốn đồng.")]
    public void AmountsInWords(long amount, string words) => Assert.Equal(words, Utils.AmountToWords(amount));

    [Fact]
    public void CurrencyTextAsTheReportShowsIt()
    {
        // Dong uses dot grouping and a trailing symbol; usd uses a leading symbol, comma grouping
        // and two decimals.
        Assert.Equal("1.234.567 ₫", Utils.FormatCurrency(1234567));
        Assert.Equal("$ 1,234.50", Utils.FormatCurrency(1234.5m, "usd"));
    }
}
