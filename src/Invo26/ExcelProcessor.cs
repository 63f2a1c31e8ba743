/*
 * Moves invoice data between Excel workbooks and the program's models using ClosedXML. On the
 * input side it hands out blank templates embedded as assembly resources, optionally filling the
 * receivable header blocks. ExcelReader then opens a user workbook, selects a sheet, recognises
 * its layout from a few marker cells and routes to a per-layout reader that builds InvoiceModel
 * objects plus error lists. ExcelReader keeps the open workbook and chosen sheet in static
 * properties, so OpenInputFile, SelectSheet and ReadInputData have to run in that order. On the
 * output side it picks a single- or multi-rate template, maps model properties to columns by name
 * through reflection, and writes one block of rows per invoice.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using ClosedXML.Excel;

namespace Invo26
{
    /// <summary>
    /// Failures in the file and workbook steps are caught, logged through Notif and turned into a
    /// false flag with a short message for the caller.
    /// </summary>
    internal static class ExcelProcessor
    {
        /// <summary>
        /// Copies the embedded template resource byte for byte to filePath, without ClosedXML
        /// parsing it. The resource name comes from the enum member name, so Input_v4 resolves to
        /// Invo26.Templates.Input_v4.xlsx, and a member with no matching embedded file ends in the
        /// not-found branch. FileMode.Create replaces any file already at filePath. Returns (true,
        /// empty) on success and (false, short message) otherwise.
        /// </summary>
        public static (bool result, string message) saveInputTemplate(string filePath, ExcelInputTemplates? template = ExcelInputTemplates.Input_v3)
        {
            // The parameter default does not cover a caller that passes null explicitly; this
            // reassignment does, so the resource name below is built from a concrete member.
            template ??= ExcelInputTemplates.Input_v3;
            var resourcePath = $"Invo26.Templates.{template}.xlsx";
            try
            {

                // GetManifestResourceStream returns null rather than throwing when no resource has
                // that name, which is why the null check follows instead of relying on the catch.
                using var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourcePath);
                if (stream == null)
                {
                    Notif.LogError($"Không tìm thấy Invo26.Templates.{template}.xlsx khi lưu bảng 1");
                    return (false, "Không tìm thấy template");
                }

                // copy file mẫu vào vị trí được chọn
                using (var fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                    stream.CopyTo(fileStream);

                return (true, "");
            }
            catch (Exception ex)
            {
                // Any I/O failure lands here, for example a target path that cannot be opened for
                // writing; the caller gets only the generic message, and the exception detail goes
                // to the log.
                Notif.LogError("Có lỗi khi lưu file mẫu: ", ex);
                return (false, "Có lỗi khi lưu file mẫu");
            }
        }

        /// <summary>
        /// Builds a ready-to-fill input sheet. It loads the template named by templateInfo and
        /// writes one two-column header block per receivable, starting at
        /// templateInfo.StartColOfRecv. It then styles the header rows and saves the result to
        /// filePath. The work runs on a thread-pool thread through Task.Run, so the awaiting caller
        /// is not blocked. With no templateInfo, the last entry of ExcelInputTemplateList is used,
        /// which is the v4 layout whose receivables start at column 5.
        /// </summary>
        public static async Task<(bool result, string message)> createInputTemplate(string filePath, List<ReceivableModel> receivables, ExcelInputTemplateInfo templateInfo = null)
        {
            templateInfo ??= ExcelInputTemplateList.Last();
            var resourcePath = $"Invo26.Templates.{templateInfo.Value}.xlsx";
            return await Task.Run(() =>
            {
                try
                {
                    using var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourcePath);
                    if (stream == null)
                    {
                        Notif.LogError($"Không tìm thấy Invo26.Templates.{templateInfo.Value}.xlsx khi tạo bảng 1");
                        return (false, "Không tìm thấy template");
                    }

                    // The workbook is opened from the resource stream and lives only inside this
                    // lambda; both are disposed when the lambda returns, after SaveAs has written
                    // the file.
                    using var wb = new XLWorkbook(stream);
                    var ws = wb.Worksheet(1);
                    // Advances by 2 per receivable. Example with the v4 entry (start 5) and two
                    // receivables: the first block fills E1:F3, the second fills G1:H3, and
                    // startCol ends at 9.
                    int startCol = templateInfo.StartColOfRecv;

                    // ghi dữ liệu
                    foreach (var prod in receivables)
                    {
                        // One block: row 1 holds the name merged across both columns; row 2 holds
                        // VAT on the left and TCHH on the right; row 3 holds the unit on the left
                        // and a fixed price label on the right. GetReceivables_v3 and
                        // GetReceivables_v4 read back these exact positions, so moving a cell here
                        // means changing those readers as well.
                        ws.Cell(1, startCol).SetValue(prod.Ten);
                        ws.Cell(2, startCol).SetValue(prod.VAT);
                        ws.Cell(2, startCol + 1).SetValue(prod.TCHH);
                        ws.Cell(3, startCol).SetValue(prod.DonViTinh).Style.Fill.BackgroundColor = XLColor.FromHtml("#FFC000");
                        ws.Cell(3, startCol + 1).SetValue("Đơn giá");
                        // After the merge the name stays in the left cell and the right cell of
                        // row 1 is empty; DetectInputTemplate checks E1 for emptiness when it
                        // recognises the v3 layout.
                        ws.Range(1, startCol, 1, startCol + 1).Merge();
                        ws.Range(1, startCol, 2, startCol + 1).Style.Fill.BackgroundColor = XLColor.FromHtml("#FFC000");
                        startCol += 2;
                    }

                    // kẻ khung 3 hàng đầu tiên
                    var range = ws.Range(1, 1, 3, startCol - 1);
                    // The border range runs from column A to the last written column, startCol -
                    // 1. With the v4 entry and two receivables that is A1:H3. With no receivables
                    // it still covers A1 up to the column just before the start column, so the
                    // fixed columns get styled either way.
                    range?.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                    range?.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                    range?.Style.Font.Bold = true;
                    range?.Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                    range?.Style.Alignment.Vertical = XLAlignmentVerticalValues.Center;

                    wb.SaveAs(filePath);
                    return (true, "");
                }
                catch (Exception ex)
                {
                    Notif.LogError("Có lỗi khi tạo file mẫu: ", ex);
                    return (false, "Có lỗi khi tạo file mẫu");
                }
            });
        }

        /// <summary>
        /// Writes a list of invoices into a copy of an embedded output template.
        /// DetectOutputTemplate chooses the template, and that template's column map ties model
        /// property names to column letters. WriteProducts fills one row per valid product, and
        /// WriteInvoice fills the invoice's own fields on the first of those rows.
        /// </summary>
        public static class ExcelExporter
        {
            public enum ExcelOutputTemplates
            {
                SingleVAT,
                MultiVAT
            }
            /// <summary>
            /// Resource names are derived from the enum names, e.g. MultiVAT maps to
            /// Invo26.Templates.MultiVAT.xlsx, so this table follows the enum automatically.
            /// TemplateColumnMappings does not; a member missing there makes the lookup in
            /// ExportToExcelAsync throw, and its catch turns that into a failed result.
            /// </summary>
            private static readonly Dictionary<ExcelOutputTemplates, string> ExcelOutputTemplateResources = Enum.GetValues<ExcelOutputTemplates>()
                .ToDictionary(t => t, t => $"Invo26.Templates.{t}.xlsx");
            /// <summary>
            /// A single invoice with several VAT rates is enough to switch the whole export to the
            /// MultiVAT layout. A null list, or one where no invoice reports multiple rates, gives
            /// SingleVAT.
            /// </summary>
            public static ExcelOutputTemplates DetectOutputTemplate(List<InvoiceModel> invoices)
            {
                if (invoices != null)
                    if (invoices.Any(i => i.IsMultiVATRates))
                        return ExcelOutputTemplates.MultiVAT;
                return ExcelOutputTemplates.SingleVAT;
            }

            /// <summary>
            /// Keys are property names of InvoiceModel or ProductModel; values are column letters
            /// in the SingleVAT template. One map serves both models: a key writes output only for
            /// a model that has a public property with that exact name, and keys matching neither
            /// model are ignored. TinhChatHangHoa and TCHH share column AL, so whichever of the two
            /// names exists as a property fills it.
            /// </summary>
            private static readonly Dictionary<string, string> ColHeader_singleVAT = new()
            {
                // header info
                { "STT", "A" }, { "CusCode", "C" }, { "Buyer", "D" }, { "CusName", "E" },
                { "CusAddress", "H" }, { "CusTaxCode", "F" }, { "CCCDan", "J" }, { "MDVQHNSach", "G" },
                { "PaymentMethod", "O" }, { "CurrencyUnit", "AM" }, { "ArisingDate", "B" },
                // hàng hóa dịch vụ
                { "Ten", "S" }, { "DonGia", "Z" }, { "DonViTinh", "T" },
                { "SoLuong", "Y" }, { "VAT", "AG" }, { "TinhChatHangHoa", "AL" }, {"TCHH", "AL"},
                { "ThanhTien", "AE" }, { "TienThue", "AH" }, { "TongTien", "AF" },
                // total
                { "Total", "AK" },
            };


            /// <summary>
            /// Same keys as the single-rate map, moved to the MultiVAT template's columns. It also
            /// adds invoice-level amount columns from AH to AV whose keys name gross values and VAT
            /// amounts by rate; these appear in the output only when InvoiceModel has properties
            /// with those names.
            /// </summary>
            private static readonly Dictionary<string, string> ColHeader_multiVAT = new()
            {
                // header info
                { "STT", "A" }, { "CusCode", "C" }, { "Buyer", "D" }, { "CusName", "E" },
                { "CusAddress", "H" }, { "CusTaxCode", "F" }, { "CCCDan", "J" }, { "MDVQHNSach", "G" },
                { "PaymentMethod", "N" }, { "CurrencyUnit", "AX" }, { "ArisingDate", "B" },
                // hàng hóa dịch vụ
                { "Ten", "R" }, { "DonGia", "Y" }, { "DonViTinh", "S" },
                { "SoLuong", "X" }, { "VAT", "AE" }, { "TinhChatHangHoa", "AW" }, {"TCHH", "AW"},
                { "ThanhTien", "AD" }, { "TienThue", "AF" }, { "TongTien", "AG" },
                // total
                { "Total", "AT" },

                // invoice
                { "VATAmount", "AU"},
                { "Amount", "AV" },
                { "GrossValue_NonTax", "AH"},
                { "GrossValue", "AI"},
                { "GrossValue0", "AJ"},
                { "GrossValue5", "AK"},
                { "VatAmount5", "AL"},
                { "GrossValue8", "AM"},
                { "VatAmount8", "AN"},
                { "GrossValue10", "AO"},
                { "VatAmount10", "AP"},
            };

            /// <summary>
            /// Indexed by the value DetectOutputTemplate returns, so every ExcelOutputTemplates
            /// member needs an entry here as well as a matching embedded workbook.
            /// </summary>
            public static readonly Dictionary<ExcelOutputTemplates, Dictionary<string, string>> TemplateColumnMappings = new()
            {
                { ExcelOutputTemplates.SingleVAT, ColHeader_singleVAT },
                { ExcelOutputTemplates.MultiVAT, ColHeader_multiVAT },
            };



            /// <summary>
            /// Runs the export on a thread-pool thread and reports progress: 5 after loading the
            /// template, 5 to 95 spread across the invoices, 95 while formatting and saving, and
            /// 100 when done. Invoices that are null, have no products or have no valid product are
            /// skipped and listed in Errors by their 1-based position in the input list; the rest
            /// are written in order. Amount and InvoiceCount cover written invoices only.
            /// </summary>
            public static async Task<ExportExcelResults> ExportToExcelAsync(
                List<InvoiceModel> invoices,
                string outputFilePath,
                IProgress<(int percent, string message, string detail)> progress
            )
            {
                // A null or empty list returns at once, before any template is loaded or any file
                // is created.
                int totalInvoices = invoices?.Count ?? 0;
                if (invoices == null || totalInvoices == 0)
                {
                    progress?.Report((0, "Không có dữ liệu", "Không có dữ liệu để xuất."));
                    return new ExportExcelResults(false, "Không có dữ liệu để xuất.");
                }

                return await Task.Run(() =>
                {
                    try
                    {
                        progress.Report((0, "Kiểm tra dữ liệu", "Đang kiểm tra dữ liệu"));
                        // Template detection runs inside the try, so an exception here is reported
                        // as a general export failure and not passed on to the caller.
                        var template = DetectOutputTemplate(invoices);
                        var resourcePath = ExcelOutputTemplateResources[template];
                        var columnMap = TemplateColumnMappings[template];
                        progress.Report((5, "Đang tải template...", $"Đang tải template: {template}"));
                        using (var stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourcePath))
                        {
                            if (stream == null)
                            {
                                progress.Report((5, "Không tìm thấy template", "Không tìm thấy template"));
                                Notif.LogError($"Không tìm thấy template: {resourcePath}");
                                return new ExportExcelResults(false, $"Không tìm thấy template: {template}");
                            }
                            ExportExcelResults rs = new();
                            progress.Report((5, "Bắt đầu tạo file excel", $"Bắt đầu tạo file excel cho {totalInvoices} hóa đơn"));
                            using var wb = new XLWorkbook(stream);
                            // Only the first worksheet of the template is filled. The lookups
                            // built next run once per export: every public property of both models
                            // keyed by name, and every map entry converted from column letters to
                            // a 1-based column number. That leaves the per-row loops with plain
                            // dictionary hits.
                            var ws = wb.Worksheet(1);

                            // create property dictionaries for fast lookup
                            // invoice properties
                            var propinv = typeof(InvoiceModel).GetProperties().ToDictionary(p => p.Name, p => p);
                            // product properties
                            var propprod = typeof(ProductModel).GetProperties().ToDictionary(p => p.Name, p => p);
                            // mapped colCode only
                            var colIndexMap = columnMap.ToDictionary(kv => kv.Key, kv => XLHelper.GetColumnNumberFromLetter(kv.Value));

                            // Output starts at row 2 and moves down one row per written product;
                            // row 1 of the template is never written. stt numbers only the
                            // invoices actually written, while inv_done counts every input item,
                            // skipped or not, and is the position used in error entries.
                            int row = 2;            // record row
                            int stt = 1;            // invoice number/ STT
                            int inv_done = 0;       // number of completed
                            int pct = 5;
                            // Holds the joined product errors of the latest invoice that had no
                            // valid product. It is assigned inside the log call below and reused
                            // in the progress detail.
                            string errMsg = "";
                            // Stays false until the first invoice is written, so an export where
                            // every invoice is skipped still saves the file but returns IsSuccess
                            // false.
                            rs.IsSuccess = false;


                            // loop invoices
                            foreach (var inv in invoices)
                            {
                                // Integer arithmetic: 5 + inv_done * 90 / total. With 4 invoices
                                // the reports are 27, 50, 72 and 95. The counter is incremented
                                // before the null check, so a null in the first slot is reported
                                // as invoice 1.
                                pct = 5 + (++inv_done) * 90 / totalInvoices;
                                progress.Report((pct, $"Đang xử lý hóa đơn {inv_done}/{totalInvoices}", ""));
                                if (inv == null)
                                {
                                    rs.Errors.Add((inv_done, "Hóa đơn null"));
                                    Notif.LogError($"Hóa đơn thứ {inv_done} null");
                                    continue;
                                }
                                // An invoice without products writes nothing and leaves row
                                // unchanged, so the next invoice takes the same rows.
                                if (inv.Products == null || inv.Products?.Count == 0)
                                {
                                    rs.Errors.Add((inv_done, "Hóa đơn không có khoản thu"));
                                    Notif.LogError($"Hóa đơn thứ {inv_done} không có khoản thu ${inv.Products}");
                                    continue;
                                }

                                // ghi dãy khoản thu, trả về pos[0],success[1],TotalAmountsByProduct[2],errors[3]
                                var (rowEnd, IsSaveFail, productTotals, productErrors) = WriteProducts(ws, row, inv_done, inv.Products, colIndexMap, propprod);

                                // By this point WriteProducts has already written a row for every
                                // valid product starting at row, and it signals failure only when
                                // there were none. In that case nothing was written, row stays
                                // where it was, and the next invoice reuses those rows.
                                if (IsSaveFail)
                                {
                                    // add to errors
                                    rs.Errors.Add((inv_done, "Hóa đơn không có khoản thu hợp lệ"));
                                    Notif.LogError($"Hóa đơn thứ {inv_done} không có khoản thu hợp lệ.\nDanh sách lỗi:" + (errMsg = string.Join(",\n\t", productErrors)));
                                    progress.Report((pct, $"Hóa đơn {inv_done} không có khoản thu hợp lệ", $"Hóa đơn {inv_done} không có khoản thu hợp lệ:\n{errMsg}"));
                                    continue;
                                }
                                // Per-product totals are collected only from invoices that
                                // produced at least one product row.
                                rs.TotalAmountsByProduct.Add(productTotals);



                                // ghi thông tin hóa đơn
                                WriteInvoice(ws, row, stt++, inv, colIndexMap, propinv);
                                // WriteInvoice has placed the invoice fields on the first product
                                // row; row now jumps past the last product row. Example: three
                                // valid products starting at row 2 fill rows 2 to 4, rowEnd is 4,
                                // and the next invoice starts at row 5.
                                row = rowEnd + 1;

                                // update export results
                                if (!rs.IsSuccess) rs.IsSuccess = true;
                                rs.Amount += inv.Amount;
                                rs.InvoiceCount++;
                                // An invoice that was written but also had invalid products gets
                                // an error entry listing them, so Errors can contain entries for
                                // invoices that are counted in InvoiceCount.
                                if (productErrors.Count > 0)
                                    rs.Errors.Add((inv_done, "Hóa đơn có khoản thu không hợp lệ:\n" + string.Join(",\n\t", productErrors)));
                            }

                            progress.Report((95, "Đang định dạng và lưu file...", $"Đã tạo file excel với {rs.InvoiceCount} hóa đơn. Đang lưu file"));

                            // Draws thin inner and outer borders over the used area of the sheet,
                            // template content included; RangeUsed gives null for a sheet with
                            // nothing in it, which is why the check is there.
                            var rng = ws.RangeUsed();
                            if (rng != null)                                
                            {
                                rng.Style.Border.OutsideBorder = XLBorderStyleValues.Thin;
                                rng.Style.Border.InsideBorder = XLBorderStyleValues.Thin;
                            }
                            // The file is saved only after every invoice has been processed; if
                            // SaveAs throws, the catch returns a failed result and the counts
                            // gathered in rs are dropped.
                            wb.SaveAs(outputFilePath);
                            progress.Report((100, "Hoàn thành xuất Excel", "Hoàn thành xuất Excel"));
                            return rs;
                        }
                    }
                    catch (Exception ex)
                    {
                        progress.Report((0, "Lỗi khi xuất Excel", "Lỗi khi xuất Excel"));
                        Notif.LogError($"Lỗi khi xuất Excel: {ex}");
                        return new ExportExcelResults(false, "Lỗi khi xuất Excel.");
                    }
                });
            }

            // ghi xuất excel
            private static void WriteInvoice(IXLWorksheet ws, int rowIndex, int stt, InvoiceModel inv, Dictionary<string, int> colIndexMap, Dictionary<string, System.Reflection.PropertyInfo> invProps)
            {
                // Writes one invoice's own fields on the given row. Column 1 first gets the
                // running sequence number. Then every map key naming a public InvoiceModel
                // property writes that property's value into its column. A null value leaves the
                // cell as it is, so product data already on this row survives unless an invoice
                // property maps to the same column.
                var row = ws.Row(rowIndex);
                row.Cell(1).Value = stt; // cột A luôn là STT
                foreach (var kv in colIndexMap)
                {
                    string key = kv.Key;
                    int col = kv.Value;
                    if (invProps.TryGetValue(key, out var prop))
                    {
                        var val = prop.GetValue(inv);
                        if (val != null)
                        {
                            var cell = row.Cell(col);
                            // Values are stored by runtime type: strings, ints, doubles, booleans
                            // and DateTimes keep their kind, decimals are converted to double, and
                            // anything else is written as its ToString text.
                            cell.Value = val switch
                            {
                                string s => s,
                                int i => i,
                                decimal d => (double)d,
                                double dbl => dbl,
                                bool b => b,
                                DateTime dt => dt,
                                _ => val.ToString()
                            };
                        }
                    }
                }
            }

            /// <summary>
            /// Writes each valid product on its own row starting at startRow. It returns the last
            /// row written, whether no product was written, the (name, total) pairs and the
            /// messages for rejected products. Invalid products are skipped without using up a row.
            /// Because the result is row - 1, a call with no valid product returns startRow - 1
            /// together with isSaveFail true.
            /// </summary>
            private static (int rowEnd, bool isSaveFail, TotalAmountsByProduct total, List<string> errors) WriteProducts(
                IXLWorksheet ws, int startRow, int invNo, List<ProductModel> products, Dictionary<string, int> colIndexMap,
                Dictionary<string, System.Reflection.PropertyInfo> prodProps)
            {
                // trả về row cuối cùng đã ghi
                int row = startRow;
                // Starts true and flips on the first written product, so true at the end means no
                // row was written.
                bool isSaveFail = true;

                // Holds the latest validation result; its message feeds both the returned error
                // list and the log.
                var checkProd = (false, "");
                string key;
                int col;
                object val;

                List<string> errors = [];

                TotalAmountsByProduct totals = new();
                foreach (var p in products)
                {
                    if (!(checkProd = IsValidProduct(p)).Item1)
                    {
                        // The position in the message is IndexOf + 1, giving a 1-based product
                        // number within the invoice, paired with the 1-based invoice number invNo.
                        errors.Add($"Sản phẩm thứ {products.IndexOf(p) + 1} của hóa đơn thứ {invNo} không hợp lệ: {checkProd.Item2}");
                        Notif.LogError($"Sản phẩm thứ {products.IndexOf(p) + 1} của hóa đơn thứ {invNo} không hợp lệ: {checkProd.Item2}");
                        continue;
                    }


                    // Every map key is tried against ProductModel; keys that name invoice-only
                    // properties find no match and are passed over.
                    foreach (var kv in colIndexMap)
                    {
                        key = kv.Key;
                        col = kv.Value;

                        if (prodProps.TryGetValue(key, out var prop))
                        {
                            val = prop.GetValue(p);
                            if (val != null)
                            {
                                var cell = ws.Cell(row, col);
                                // Same type-based conversion as in WriteInvoice, with decimals
                                // written as double.
                                cell.Value = val switch
                                {
                                    string s => s,
                                    int i => i,
                                    decimal d => (double)d,
                                    double dbl => dbl,
                                    bool b => b,
                                    DateTime dt => dt,
                                    _ => val.ToString()
                                };
                            }
                        }
                    }
                    isSaveFail = false;
                    // The product's name and TongTien are recorded for the per-product summary,
                    // counted only for rows that were actually written.
                    totals.Add((p.Ten, p.TongTien));
                    row++;
                }
                return (row - 1, isSaveFail, totals, errors);
            }

            /// <summary>
            /// A product passes when it is non-null, has a non-blank name and unit, and has a
            /// non-zero quantity and unit price. Negative quantities or prices are not rejected
            /// here. The first failing check decides the message.
            /// </summary>
            private static (bool success, string message) IsValidProduct(ProductModel p)
            {
                if (p == null) return (false, "Không có sản phẩm");
                if (string.IsNullOrWhiteSpace(p.Ten)) return (false, "Sản phẩm không có tên");
                if (string.IsNullOrWhiteSpace(p.DonViTinh)) return (false, "Sản phẩm không có đơn vị tính");
                if (p.SoLuong == 0) return (false, "Sản phẩm không có số lượng");
                if (p.DonGia == 0) return (false, "Sản phẩm không có đơn giá");
                return (true, "");
            }
        }






        /// <summary>
        /// Input_v3, the same layout saveInputTemplate falls back to when given none.
        /// </summary>
        public const ExcelInputTemplates NewestInputTemplate = ExcelInputTemplates.Input_v3;

        /// <summary>
        /// Each entry pairs a display text with a layout, a first data row and a first receivable
        /// column. v3 starts receivables at column 4 (D) and v4 at column 5 (E); in v4,
        /// GetInvoices_v4 reads column D into CCCDan. createInputTemplate uses the last entry when
        /// given none, so the order of this list matters.
        /// </summary>
        public static readonly List<ExcelInputTemplateInfo> ExcelInputTemplateList = new()
        {
            new ExcelInputTemplateInfo("v3: (Không có CCCD)", ExcelInputTemplates.Input_v3, 4, 4),
            new ExcelInputTemplateInfo("v4: (Có CCCD)", ExcelInputTemplates.Input_v4, 4, 5),
        };

        /// <summary>
        /// Member names serve as parts of resource names (Invo26.Templates.&lt;name&gt;.xlsx) and
        /// as keys in ReadDataRouter. undefined (-1) is what DetectInputTemplate returns for a
        /// sheet it cannot place, and it has no reader.
        /// </summary>
        public enum ExcelInputTemplates
        {
            undefined = -1,
            Input_v0,
            Input_v1,
            Input_v2,
            Input_v3,
            Input_v4
        }

        /// <summary>
        /// Describes one input layout for selection lists: ToString returns the description, so the
        /// object can be shown in a list directly. The getters fall back to undefined, 1 and 1 when
        /// the matching field is null.
        /// </summary>
        public class ExcelInputTemplateInfo
        {
            private string description;
            private ExcelInputTemplates? value;
            int? startRow;                          // r0. dành cho dòng dữ liệu bắt đầu
            int? startCol;                         //1 . dành cho dòng khoản thu bắt đầu

            // constructor
            public ExcelInputTemplateInfo(string description, ExcelInputTemplates value, int startRow, int startCol)
            {
                this.description = description;
                this.value = value;
                this.startRow = startRow;
                this.startCol = startCol;
            }
            public string Description => description ?? string.Empty;
            public ExcelInputTemplates Value => value ?? ExcelInputTemplates.undefined;
            public int StartRowOfData => startRow ?? 1;
            public int StartColOfRecv => startCol ?? 1;
            public override string ToString()
            {
                return Description;
            }
        }

        /// <summary>
        /// Reads a user workbook into invoices. State lives in the static InpWb and InpSheet,
        /// shared by every caller in the process. OpenInputFile loads the workbook, SelectSheet
        /// picks the sheet, and ReadInputData detects the layout and dispatches to the matching
        /// reader. The readers take the sheet from InpSheet rather than from a parameter, so a
        /// sheet has to be selected before reading.
        /// </summary>
        public static class ExcelReader
        {
            /// <summary>
            /// Replaced by each call to OpenInputFile and set to null when that call fails.
            /// </summary>
            public static XLWorkbook InpWb { get; set; } = null;
            /// <summary>
            /// Set only by SelectSheet; every reader and header helper reads cells from this sheet.
            /// </summary>
            public static IXLWorksheet InpSheet { get; set; } = null;


            /// <summary>
            /// Loads the whole workbook on a thread-pool thread and returns its sheet names for the
            /// caller to choose from. On a missing file or a load failure InpWb becomes null;
            /// InpSheet is not touched here.
            /// </summary>
            public static async Task<(bool isSuccess, string message, string[] sheetNames)> OpenInputFile(string filePath)
            {

                if (!File.Exists(filePath))
                {
                    InpWb = null;
                    return (isSuccess: false, message: "Không tìm thấy file", []);
                }

                return await Task.Run(() =>
                {
                    try
                    {
                        InpWb = new XLWorkbook(filePath);
                        var existingSheets = InpWb.Worksheets.Select(v => v.Name).ToArray();
                        return (true, $"{existingSheets.Length} sheet(s)", existingSheets);
                    }
                    catch (Exception ex)
                    {
                        Notif.LogError($"Lỗi mở file {filePath}: " + Utils.GetInnerExMsg(ex));
                        InpWb = null;
                        return (false, "Lỗi mở file", new string[0]);
                    }
                });
            }
            /// <summary>
            /// InpSheet is cleared first, so any failed selection leaves no sheet selected and
            /// ReadInputData will refuse to read.
            /// </summary>
            public static (bool isSuccess, string message) SelectSheet(string sheetName)
            {
                InpSheet = null;
                if (InpWb == null)
                {
                    Notif.LogError("Chọn sheet lỗi: workbook null");
                    return (false, "Không có workbook nào được mở");
                }
                if (string.IsNullOrEmpty(sheetName))
                {
                    Notif.LogError("Chọn sheet lỗi: Tên sheet trống");
                    return (false, "Tên sheet trống");
                }
                if (InpWb.TryGetWorksheet(sheetName, out var workSheet))
                {
                    InpSheet = workSheet;
                    return (true, $"Đã chọn sheet \"{sheetName}\"");
                }

                Notif.LogError($"Chọn sheet lỗi: Không tìm thấy sheet có tên \"{sheetName}\"");
                return (false, $"Không tìm thấy sheet có tên \"{sheetName}\"");
            }

            /// <summary>
            /// Identifies the layout from marker cells, in this order. A filled B3 means v2, whose
            /// data rows start at row 3. Otherwise C2 must be empty and C4 filled. Then an empty D3
            /// means v4, where column D carries per-buyer values and has no unit in row 3.
            /// Otherwise an empty E1 means v3, matching the merged name block written by
            /// createInputTemplate. Any other sheet is undefined.
            /// </summary>
            private static ExcelInputTemplates DetectInputTemplate(IXLWorksheet ws)
            {
                if (ws == null) return ExcelInputTemplates.undefined;
                if (!ws.Cell("B3").IsEmpty())
                    return ExcelInputTemplates.Input_v2;
                if (!ws.Cell("C2").IsEmpty())
                    return ExcelInputTemplates.undefined;
                if (ws.Cell("C4").IsEmpty())
                    return ExcelInputTemplates.undefined;
                if (ws.Cell("D3").IsEmpty())
                    return ExcelInputTemplates.Input_v4;
                if (ws.Cell("E1").IsEmpty())
                    return ExcelInputTemplates.Input_v3;
                return ExcelInputTemplates.undefined;
            }

            /// <summary>
            /// Maps each layout to its reader; undefined has no entry, so ReadInputData reports it
            /// as unsupported. The two ints are a start and an end percent for progress.
            /// </summary>
            private static Dictionary<ExcelInputTemplates, Func<IProgress<(int percent, string message, string detail)>, int, int, ReadInputResults>> ReadDataRouter = new()
            {
                [ExcelInputTemplates.Input_v0] = ReadInput_v0,
                [ExcelInputTemplates.Input_v1] = ReadInput_v1,
                [ExcelInputTemplates.Input_v2] = ReadInput_v2,
                [ExcelInputTemplates.Input_v3] = ReadInput_v3,
                [ExcelInputTemplates.Input_v4] = ReadInput_v4,
            };


            /// <summary>
            /// Checks that a workbook and a sheet are loaded, then runs detection and the chosen
            /// reader on a thread-pool thread. The v2 to v4 readers report within fixed bands: 10
            /// to 30 for the receivable headers and 30 to 60 for the invoice rows. Any exception
            /// from detection or reading becomes a failed result and is logged with the detected
            /// layout.
            /// </summary>
            public static async Task<ReadInputResults> ReadInputData(IProgress<(int percent, string message, string detail)> progress, int percentStart = 5, int percentMax = 60)
            {
                if (InpWb == null)
                {
                    progress.Report((0, "Không đọc được dữ liệu", "Không có file dữ liệu"));
                    return new ReadInputResults(false, "Không có file dữ liệu");
                }

                if (InpSheet == null)
                {
                    progress.Report((0, "Không có sheet dữ liệu", "Không có sheet dữ liệu"));
                    return new ReadInputResults(false, "Không có đọc được dữ liệu");
                }

                progress.Report((5, "Đang đọc dữ liệu", "Kiểm tra dữ liệu"));
                return await Task.Run(() =>
                {

                    // Declared outside the try so the catch can name the layout in the log entry.
                    var tempver = ExcelInputTemplates.undefined;
                    try
                    {
                        tempver = DetectInputTemplate(InpSheet);
                        progress.Report((10, tempver.ToString(), $"Định dạng đầu vào: {tempver}"));
                        if (ReadDataRouter.TryGetValue(tempver, out var func))
                            return func.Invoke(progress, 10, percentMax);
                        progress.Report((0, "Định dạng dữ liệu không được hỗ trợ", "Định dạng dữ liệu không được hỗ trợ"));
                        Notif.LogError($"Định dạng dữ liệu không được hỗ trợ. template:{tempver}");
                        return new ReadInputResults(false, "Định dạng dữ liệu không được hỗ trợ");
                    }
                    catch (Exception ex)
                    {
                        Notif.LogError($"[{tempver}] Lỗi khi đọc dữ liệu: {Utils.GetInnerExMsg(ex)}");
                        progress.Report((0, "Lỗi khi đọc dữ liệu", "Có lỗi khi đọc dữ liệu. Xem chi tiết trong nhật ký"));
                        return new ReadInputResults(false, "Có lỗi khi đọc dữ liệu. Xem chi tiết trong nhật ký");
                    }
                });
            }

            /// <summary>
            /// Reader for the v0 layout: returns a default ReadInputResults without reading the
            /// sheet.
            /// </summary>
            private static ReadInputResults ReadInput_v0(IProgress<(int percent, string message, string detail)> progress, int percentStart = 10, int percentMax = 90)
            {
                return new ReadInputResults();
            }

            /// <summary>
            /// Reader for the v1 layout: returns a default ReadInputResults without reading the
            /// sheet.
            /// </summary>
            private static ReadInputResults ReadInput_v1(IProgress<(int percent, string message, string detail)> progress, int percentStart = 10, int percentMax = 90)
            {
                return new ReadInputResults();
            }

            /// <summary>
            /// v2 layout: buyer name in B and address in C, then one two-column block (quantity,
            /// unit price) per receivable from column D. Names sit in row 1, units in row 2, and
            /// data starts at row 3. There are no VAT or TCHH cells, so receivables get VAT -1 and
            /// TCHH 0. The invoice rows are read by GetInvoices_v3 with start row 3.
            /// </summary>
            private static ReadInputResults ReadInput_v2(IProgress<(int percent, string message, string detail)> progress, int percentStart = 10, int percentMax = 60)
            {

                var lastCell = InpSheet?.LastCellUsed();                                // lastCell chính là ô cuối cùng có giá trị trong vùng được sử dụng của worksheet

                // xác định số dòng, cột có dữ liệu
                int lastCol = lastCell?.Address.ColumnNumber ?? 0;
                int lastRow = lastCell?.Address.RowNumber ?? 0;
                // Needs at least one receivable block (last column E or beyond) and at least one
                // data row below the two header rows.
                if (lastCol < 5 || lastRow < 3)
                {
                    Notif.LogError($"Không có dữ liệu. lastCol = {lastCol}; lastRow = {lastRow}");
                    progress.Report((0, "Không có dữ liệu", $"Không có dữ liệu. lastCol = {lastCol}; lastRow = {lastRow}"));
                    return new ReadInputResults(false, "Không có dữ liệu");
                }
                // Three fixed columns plus two per receivable make the last column odd; two
                // receivables end at G (7). An even last column means the blocks do not line up.
                if (lastCol % 2 == 0)    // số cột phải là số lẻ
                {
                    Notif.LogError($"Số cột khoản thu không hợp lệ. lastCol = {lastCol};");
                    progress.Report((0, "Định dạng dữ liệu không hợp lệ", $"Số cột khoản thu không hợp lệ. Số cột khoản thu : {lastCol - 3}"));
                    return new ReadInputResults(false, "Số cột khoản thu không đúng");
                }

                //* lấy thông tin khoản thu *//
                var receivables = GetReceivables_v2(lastCol, progress, 10, 30);
                // null means a header cell failed and has already been logged and reported; an
                // empty list means the loop found no block.
                if (receivables == null)
                {
                    return new ReadInputResults(false, "Thông tin khoản thu không đúng.");
                }
                if (receivables.Count == 0)
                {
                    Notif.LogError($"[{ExcelInputTemplates.Input_v3}] Không tìm thấy khoản thu nào");
                    return new ReadInputResults(false, "Không tìm thấy khoản thu nào");
                }

                //* lấy dữ liệu hóa đơn *//
                return GetInvoices_v3(lastRow, lastCol, receivables, progress, 30, 60, ExcelInputTemplates.Input_v2, 3);
            }

            /// <summary>
            /// Walks the header blocks two columns at a time from D, reading the name from row 1
            /// and the unit from row 2 of each block's left column. Both must be present and
            /// readable as text, or the method reports the cell and returns null. Progress per
            /// block is 20 / n percent for n blocks; with lastCol 7 (two blocks) the reports are 20
            /// at D and 30 at F.
            /// </summary>
            private static List<ReceivableModel>? GetReceivables_v2(int lastCol, IProgress<(int percent, string message, string detail)> progress, int percentStart = 10, int percentMax = 30)
            {
                string nameProd = "", donVi = "";
                double percentPerProd = (percentMax - percentStart) / (((double)(lastCol - 3)) / 2);
                int p = percentStart;
                List<ReceivableModel> receivables = new();

                // col < lastCol stops at the left column of the last block, because that block's
                // right column is lastCol itself.
                for (int col = 4; col < lastCol; col += 2)
                {
                    p = (int)Math.Ceiling(percentStart + ((double)(col - 2) / 2) * percentPerProd);
                    progress.Report((p, "Đang đọc khoản thu", ""));
                    // xử lý tên sản phẩm
                    if (InpSheet.Cell(1, col).IsEmpty())
                    {
                        Notif.LogError($"[{ExcelInputTemplates.Input_v2}] Không có tên khoản thu tại ô {XLHelper.GetColumnLetterFromNumber(col)}1");
                        progress.Report((0, "Tên khoản thu không hợp lệ", $"Tên khoản thu không được để trống tại ô {XLHelper.GetColumnLetterFromNumber(col)}1"));
                        return null;
                    }
                    if (!InpSheet.Cell(1, col).TryGetValue(out nameProd))
                    {
                        progress.Report((0, "Tên khoản thu không hợp lệ", $"Tên khoản thu không phải chuỗi văn bản tại ô {XLHelper.GetColumnLetterFromNumber(col)}1"));
                        Notif.LogError($"[{ExcelInputTemplates.Input_v2}] Tên khoản thu không phải chuỗi văn bản tại ô {XLHelper.GetColumnLetterFromNumber(col)}1");
                        return null;
                    }

                    // xử lý đơn vị
                    if (InpSheet.Cell(2, col).IsEmpty())
                    {
                        Notif.LogError($"[{ExcelInputTemplates.Input_v2}] Không có đơn vị tính tại ô {XLHelper.GetColumnLetterFromNumber(col)}2");
                        progress.Report((0, "Tên khoản thu không hợp lệ", $"Đơn vị tính không được để trống tại ô {XLHelper.GetColumnLetterFromNumber(col)}2"));
                        return null;
                    }

                    if (!InpSheet.Cell(2, col).TryGetValue(out donVi))
                    {
                        progress.Report((0, "Đơn vị tính không hợp lệ", $"Đơn vị tính không phải chuỗi văn bản tại ô {XLHelper.GetColumnLetterFromNumber(col)}2"));
                        Notif.LogError($"[{ExcelInputTemplates.Input_v2}] Đơn vị tính không phải chuỗi văn bản tại ô {XLHelper.GetColumnLetterFromNumber(col)}2");
                        return null;
                    }

                    receivables.Add(new ReceivableModel { Ten = nameProd, VAT = -1, TCHH = 0, DonViTinh = donVi, SoLuong = 0, DonGia = 0 });
                }
                progress.Report((percentMax, $"Đã đọc {receivables.Count} khoản thu", $"Đã đọc {receivables.Count} khoản thu"));
                return receivables;
            }

            /// <summary>
            /// v3 layout: buyer name in B and address in C; from column D, one two-column block per
            /// receivable whose header holds the name (row 1), VAT (row 2, left), TCHH (row 2,
            /// right) and unit (row 3). Data starts at row 4. The size and parity checks match v2,
            /// with one more header row required.
            /// </summary>
            private static ReadInputResults ReadInput_v3(IProgress<(int percent, string message, string detail)> progress, int percentStart = 10, int percentMax = 60)
            {
                var lastCell = InpSheet?.LastCellUsed();                                 // lastCell chính là ô cuối cùng có giá trị trong vùng được sử dụng của worksheet

                // xác định số dòng, cột có dữ liệu
                int lastCol = lastCell?.Address.ColumnNumber ?? 0;
                int lastRow = lastCell?.Address.RowNumber ?? 0;
                // lastRow below 4 means there is no row beneath the three header rows.
                if (lastCol < 5 || lastRow < 4)
                {
                    Notif.LogError($"Không có dữ liệu. lastCol = {lastCol}; lastRow = {lastRow}");
                    progress.Report((0, "Không có dữ liệu", $"Không có dữ liệu. lastCol = {lastCol}; lastRow = {lastRow}"));
                    return new ReadInputResults(false, "Không có dữ liệu");
                }
                if (lastCol % 2 == 0)    // số cột phải là số lẻ
                {
                    Notif.LogError($"Số cột khoản thu không hợp lệ. lastCol = {lastCol};");
                    progress.Report((0, "Định dạng dữ liệu không hợp lệ", $"Số cột khoản thu không hợp lệ. Số cột khoản thu : {lastCol - 3}"));
                    return new ReadInputResults(false, "Số cột khoản thu không đúng");
                }

                //* lấy thông tin khoản thu *//
                var receivables = GetReceivables_v3(lastCol, progress, 10, 30);
                if (receivables == null)
                {
                    return new ReadInputResults(false, "Thông tin khoản thu không đúng.");
                }
                if (receivables.Count == 0)
                {
                    Notif.LogError($"[{ExcelInputTemplates.Input_v3}] Không tìm thấy khoản thu nào");
                    return new ReadInputResults(false, "Không tìm thấy khoản thu nào");
                }

                //* lấy dữ liệu hóa đơn *//
                return GetInvoices_v3(lastRow, lastCol, receivables, progress, 30, 60, ExcelInputTemplates.Input_v3, 4);
            }
            /// <summary>
            /// Reads one receivable per two-column block starting at column D. The for statement
            /// adds 1 and the body adds another when it steps right to read TCHH, so each pass
            /// lands on the next block's left column. A blank VAT cell gives -1 and a blank TCHH
            /// cell gives 0. A filled cell that does not convert to decimal or int, or a blank or
            /// non-text name or unit, stops the whole read with null.
            /// </summary>
            private static List<ReceivableModel>? GetReceivables_v3(int lastCol, IProgress<(int percent, string message, string detail)> progress, int percentStart = 10, int percentMax = 30)
            {
                string nameProd = "", donVi = "";
                decimal vat = -1;
                // 20 percent is spread over (lastCol - 3) / 2 blocks; with lastCol 7 (two blocks)
                // each block adds 10, so the reports are 20 at D and 30 at F.
                double percentPerProd = (percentMax - percentStart) / (((double)(lastCol - 3)) / 2);
                int p = percentStart;
                int tchh = 0;
                List<ReceivableModel> receivables = new();

                for (int col = 4; col < lastCol; col++)
                {
                    p = (int)Math.Ceiling(percentStart + ((double)(col - 2) / 2) * percentPerProd);
                    progress.Report((p, "Đang đọc khoản thu", ""));
                    // xử lý tên sản phẩm
                    if (InpSheet.Cell(1, col).IsEmpty())
                    {
                        Notif.LogError($"[{ExcelInputTemplates.Input_v3}] Không có tên khoản thu tại ô {XLHelper.GetColumnLetterFromNumber(col)}1");
                        progress.Report((0, "Tên khoản thu không hợp lệ", $"Tên khoản thu không được để trống tại ô {XLHelper.GetColumnLetterFromNumber(col)}1"));
                        return null;
                    }
                    if (!InpSheet.Cell(1, col).TryGetValue(out nameProd))
                    {
                        progress.Report((0, "Tên khoản thu không hợp lệ", $"Tên khoản thu không phải chuỗi văn bản tại ô {XLHelper.GetColumnLetterFromNumber(col)}1"));
                        Notif.LogError($"[{ExcelInputTemplates.Input_v3}] Tên khoản thu không phải chuỗi văn bản tại ô {XLHelper.GetColumnLetterFromNumber(col)}1");
                        return null;
                    }

                    // xử lý thuế suất
                    if (InpSheet.Cell(2, col).IsEmpty())
                    {
                        vat = -1;
                    }
                    else if (!InpSheet.Cell(2, col).TryGetValue(out vat))
                    {
                        Notif.LogError($"[{ExcelInputTemplates.Input_v3}] Thuế suất không đúng định dạng tại ô {XLHelper.GetColumnLetterFromNumber(col)}2 : {InpSheet.Cell(2, col).Value.ToString() ?? "null"}");
                        progress.Report((0, "Thuế suất không hợp lệ", $"Thuế suất không đúng định dạng tại ô {XLHelper.GetColumnLetterFromNumber(col)}2"));
                        return null;
                    }

                    // xử lý đơn vị
                    if (InpSheet.Cell(3, col).IsEmpty())
                    {
                        Notif.LogError($"[{ExcelInputTemplates.Input_v3}] Không có đơn vị tính tại ô {XLHelper.GetColumnLetterFromNumber(col)}3");
                        progress.Report((0, "Tên khoản thu không hợp lệ", $"Đơn vị tính không được để trống tại ô {XLHelper.GetColumnLetterFromNumber(col)}3"));
                        return null;
                    }

                    if (!InpSheet.Cell(3, col).TryGetValue(out donVi))
                    {
                        progress.Report((0, "Đơn vị tính không hợp lệ", $"Đơn vị tính không phải chuỗi văn bản tại ô {XLHelper.GetColumnLetterFromNumber(col)}3"));
                        Notif.LogError($"[{ExcelInputTemplates.Input_v3}] Đơn vị tính không phải chuỗi văn bản tại ô {XLHelper.GetColumnLetterFromNumber(col)}3");
                        return null;
                    }

                    // xử lý tính chất hàng hóa
                    if (InpSheet.Cell(2, ++col).IsEmpty())
                    {
                        tchh = 0;
                    }
                    else if (!InpSheet.Cell(2, col).TryGetValue(out tchh))
                    {
                        Notif.LogError($"[{ExcelInputTemplates.Input_v3}] Tính chất hàng hóa không đúng định dạng tại ô {XLHelper.GetColumnLetterFromNumber(col)}2 : {InpSheet.Cell(2, col).Value.ToString() ?? "null"}");
                        progress.Report((0, "Tính chất hàng hóa không hợp lệ", $"Tính chất hàng hóa không đúng định dạng tại ô {XLHelper.GetColumnLetterFromNumber(col)}1"));
                        return null;
                    }

                    // Name, VAT, TCHH and unit form the pattern for this block; quantity and price
                    // stay zero here and are read per row by GetInvoices_v3 or GetInvoices_v4.
                    receivables.Add(new ReceivableModel { Ten = nameProd, VAT = vat, TCHH = tchh, DonViTinh = donVi, SoLuong = 0, DonGia = 0 });
                }
                progress.Report((percentMax, $"Đã đọc {receivables.Count} khoản thu", $"Đã đọc {receivables.Count} khoản thu"));
                return receivables;
            }

            /// <summary>
            /// Turns each row from startRow to lastRow into at most one InvoiceModel. A row whose
            /// name (B) or address (C) is blank or not text is skipped and counted once in
            /// ErrorCount. Receivable i is read from columns 4 + 2i (quantity, decimal) and 5 + 2i
            /// (unit price, int). A blank cell only drops that receivable from the row. An
            /// unreadable cell is recorded by its address and flags the row, but the row's other
            /// receivables are still kept. Used by v2 (start row 3) and v3 (start row 4).
            /// </summary>
            private static ReadInputResults GetInvoices_v3(
                int lastRow, int lastCol, List<ReceivableModel> lstProds, IProgress<(int percent, string message, string detail)> progress,
                int percentStart = 30, int percentMax = 60, ExcelInputTemplates tempver = ExcelInputTemplates.Input_v3, int startRow = 4)
            {
                ReadInputResults rs = new ReadInputResults();
                string nameBuyer = string.Empty, address = string.Empty;
                int donGia;
                decimal soLuong;
                InvoiceModel inv = null;
                int nProdTypes = lstProds.Count;

                // With lastRow 13 and startRow 4 there are 10 rows, each adding 3 percent: 33 for
                // the first row up to 60 for the last.
                int totalRow = lastRow - startRow + 1;
                double percentPerRow = (double)(percentMax - percentStart) / totalRow;
                int p = percentStart;
                int rowNum = 0;
                // Keeps ErrorCount at one per row, however many cells in that row fail.
                bool rowError = false;
                rs.TotalRows = totalRow;
                progress.Report((p, $"Đang đọc dữ liệu hóa đơn", $"Đọc {totalRow} hàng dữ liệu"));
                int priceCol = 0;

                for (int row = startRow; row <= lastRow; row++)
                {
                    p = (int)Math.Ceiling(percentStart + (++rowNum) * percentPerRow);
                    progress.Report((p, $"Đang đọc hàng {rowNum}/{totalRow}", ""));
                    rowError = false;

                    // phần kiểm tra, đọc tên và địa chỉ
                    if (InpSheet.Cell(row, 2).IsEmpty())
                    {
                        Notif.LogError($"[{tempver}] Tên người mua tại hàng {row} trống");
                        progress.Report((p, "", $"Hàng {row} trống tên người mua"));
                        rs.Errors.Add(($"B{row}", "Tên trống"));
                        rs.ErrorCount++;
                        continue;
                    }
                    if (!InpSheet.Cell(row, 2).TryGetValue(out nameBuyer))
                    {
                        Notif.LogError($"[{tempver}] Tên người mua tại hàng {row} không đúng định dạng: {InpSheet.Cell(row, 2).Value}");
                        progress.Report((p, "", $"Ô B{row} sai định dạng"));
                        rs.Errors.Add(($"B{row}", "sai định dạng"));
                        rs.ErrorCount++;
                        continue;
                    }

                    if (InpSheet.Cell(row, 3).IsEmpty())
                    {
                        Notif.LogError($"[{tempver}] Địa chỉ người mua tại hàng {row} trống");
                        progress.Report((p, "", $"Hàng {row} trống"));
                        rs.Errors.Add(($"C{row}", "Địa chỉ trống"));
                        rs.ErrorCount++;
                        continue;
                    }
                    if (!InpSheet.Cell(row, 3).TryGetValue(out address))
                    {
                        Notif.LogError($"[{tempver}] Địa chỉ người mua tại hàng {row} không đúng định dạng: {InpSheet.Cell(row, 3).Value}");
                        progress.Report((p, "", $"Ô C{row} sai định dạng"));
                        rs.Errors.Add(($"C{row}", "sai định dạng"));
                        rs.ErrorCount++;
                        continue;
                    }

                    // đọc và mua bán
                    inv = new InvoiceModel() { Buyer = nameBuyer, CusAddress = address };

                    // phần kiểm tra và đọc số lượng, đơn giá khoản thu được ghi trong row
                    for (int prodNum = 0, col = 4; prodNum < nProdTypes; col += 2, prodNum++)
                    {
                        // kiểm tra số lượng
                        if (InpSheet.Cell(row, col).IsEmpty())
                        {
                            // A blank quantity is not an error; the receivable is just left out of
                            // this row's invoice.
                            Notif.LogError($"[{tempver}] Số lượng của {lstProds[prodNum].Ten} tại hàng {row} không có giá trị");
                            progress.Report((p, "", $"Số lượng của {lstProds[prodNum].Ten} tại hàng {row} không có giá trị"));
                            continue;
                        }
                        else if (!InpSheet.Cell(row, col).TryGetValue(out soLuong))
                        {
                            Notif.LogError($"[{tempver}] Số lượng của {lstProds[prodNum].Ten} tại hàng {row} sai định dạng: {InpSheet.Cell(row, col).Value}");
                            progress.Report((p, "", $"Số lượng của {lstProds[prodNum].Ten} tại hàng {row} sai định dạng"));
                            rs.Errors.Add((Utils.RC2A(row, col), "sai định dạng"));
                            if (!rowError)
                            {
                                rowError = true;
                                rs.ErrorCount++;
                            }
                            continue;
                        }

                        // kiểm tra đơn giá
                        priceCol = col + 1;
                        // The price is read only after the quantity has proved valid, so a bad
                        // quantity never produces a second error for the same block.
                        if (InpSheet.Cell(row, priceCol).IsEmpty())
                        {
                            Notif.LogError($"[{tempver}] Đơn giá của {lstProds[prodNum].Ten} tại hàng {row} không có giá trị");
                            progress.Report((p, "", $"Đơn giá của {lstProds[prodNum].Ten} tại hàng {row} không có giá trị"));
                            continue;
                        }
                        else if (!InpSheet.Cell(row, priceCol).TryGetValue(out donGia))
                        {
                            Notif.LogError($"[{tempver}] Đơn giá của {lstProds[prodNum].Ten} tại hàng {row} sai định dạng: {InpSheet.Cell(row, priceCol).Value}");
                            progress.Report((p, "", $"Đơn giá của {lstProds[prodNum].Ten} tại hàng {row} sai định dạng"));
                            rs.Errors.Add((Utils.RC2A(row, priceCol), "sai định dạng"));
                            if (!rowError)
                            {
                                rowError = true;
                                rs.ErrorCount++;
                            }
                            continue;
                        }

                        // type: Tên hàng;VAT;Tính Chất Hàng Hóa;DonViTinh;SoLuong;DonGia

                        inv.Products.Add(new ProductModel()
                        {
                            Ten = lstProds[prodNum].Ten,
                            VAT = lstProds[prodNum].VAT,
                            TCHH = lstProds[prodNum].TCHH,
                            DonViTinh = lstProds[prodNum].DonViTinh,
                            SoLuong = soLuong,
                            DonGia = donGia
                        });
                        // total amount for each product
                        rs.TotalAmountsByProduct.Add((lstProds[prodNum].Ten, VATValues.TotalWithVat(donGia * soLuong, lstProds[prodNum].VAT)));
                    }


                    // Reached even when every receivable on the row was skipped, so an invoice
                    // with an empty product list can be added; ExportToExcelAsync later reports
                    // such invoices as having no products. Totals are calculated before Amount is
                    // added to the running sum.
                    inv.CalculateTotals("", autoFillVATrate: true);
                    rs.Invoices.Add(inv);
                    rs.InvoiceCount++;
                    rs.Amount += inv.Amount;
                }

                progress.Report((percentMax, "Đã đọc xong", $"Đã đọc {totalRow} hàng, trong đó tạo được {rs.InvoiceCount} hóa đơn; {rs.ErrorCount} hàng có lỗi."));
                // The read counts as a success only with at least one invoice and no error rows; a
                // partly bad sheet still returns its invoices, but with IsSuccess false. Message
                // is set for the zero-invoice and success cases; otherwise it keeps whatever
                // ReadInputResults starts with.
                rs.IsSuccess = rs.InvoiceCount > 0 && rs.ErrorCount == 0;
                if (rs.InvoiceCount == 0) rs.Message = "Không đọc được dữ liệu nào";
                if (rs.IsSuccess) rs.Message = $"Đã đọc {totalRow} hàng, trong đó tạo được {rs.InvoiceCount} hóa đơn; {rs.ErrorCount} hàng có lỗi.";
                return rs;
            }

            // input v4
            private static ReadInputResults ReadInput_v4(IProgress<(int percent, string message, string detail)> progress, int percentStart = 10, int percentMax = 60)
            {

                // v4 puts an extra column D in front of the receivable blocks and reads it into
                // CCCDan, so receivables start at E and the minimum size shifts by one column: at
                // least column F and row 4.
                var lastCell = InpSheet?.LastCellUsed();                                // lastCell chính là ô cuối cùng có giá trị trong vùng được sử dụng của worksheet

                // xác định số dòng, cột có dữ liệu
                int lastCol = lastCell?.Address.ColumnNumber ?? 0;
                int lastRow = lastCell?.Address.RowNumber ?? 0;
                if (lastCol < 6 || lastRow < 4)
                {
                    Notif.LogError($"Không có dữ liệu. lastCol = {lastCol}; lastRow = {lastRow}");
                    progress.Report((0, "Không có dữ liệu", $"Không có dữ liệu. lastCol = {lastCol}; lastRow = {lastRow}"));
                    return new ReadInputResults(false, "Không có dữ liệu");
                }
                // Four fixed columns plus two per receivable; two receivables end at H (8).
                if (lastCol % 2 == 1)    // số cột phải là số chẵn, vì cột D sẽ dùng để đọc CCCD
                {
                    Notif.LogError($"Số cột khoản thu không hợp lệ. lastCol = {lastCol};");
                    progress.Report((0, "Định dạng dữ liệu không hợp lệ", $"Số cột khoản thu không hợp lệ. Số cột khoản thu : {lastCol - 3}"));
                    return new ReadInputResults(false, "Số cột khoản thu không đúng");
                }

                //* lấy thông tin khoản thu *//
                var receivables = GetReceivables_v4(lastCol, progress, 10, 30);
                if (receivables == null)
                {
                    return new ReadInputResults(false, "Thông tin khoản thu không đúng.");
                }
                if (receivables.Count == 0)
                {
                    Notif.LogError($"[{ExcelInputTemplates.Input_v4}] Không tìm thấy khoản thu nào");
                    return new ReadInputResults(false, "Không tìm thấy khoản thu nào");
                }

                //* lấy dữ liệu hóa đơn *//
                return GetInvoices_v4(lastRow, lastCol, receivables, progress, 30, 60);
            }

            /// <summary>
            /// Same header reading as GetReceivables_v3, but starting at column E. The progress
            /// divisor is still (lastCol - 3) / 2. With lastCol 8 (two blocks) that gives 2.5, so
            /// each step is 8 percent and the reports are 22 at E and 30 at G.
            /// </summary>
            private static List<ReceivableModel>? GetReceivables_v4(int lastCol, IProgress<(int percent, string message, string detail)> progress, int percentStart = 10, int percentMax = 30)
            {
                string nameProd = "", donVi = "";
                decimal vat = -1;
                double percentPerProd = (double)(percentMax - percentStart) / (((double)(lastCol - 3)) / 2);
                int p = percentStart;
                int tchh = 0;
                List<ReceivableModel> receivables = new();

                for (int col = 5; col < lastCol; col++)
                {
                    p = (int)Math.Ceiling(percentStart + ((double)(col - 2) / 2) * percentPerProd);
                    progress.Report((p, "Đang đọc khoản thu", ""));
                    // xử lý tên sản phẩm
                    if (InpSheet.Cell(1, col).IsEmpty())
                    {
                        Notif.LogError($"[{ExcelInputTemplates.Input_v4}] Không có tên khoản thu tại ô {XLHelper.GetColumnLetterFromNumber(col)}1");
                        progress.Report((0, "Tên khoản thu không hợp lệ", $"Tên khoản thu không được để trống tại ô {XLHelper.GetColumnLetterFromNumber(col)}1"));
                        return null;
                    }
                    if (!InpSheet.Cell(1, col).TryGetValue(out nameProd))
                    {
                        progress.Report((0, "Tên khoản thu không hợp lệ", $"Tên khoản thu không phải chuỗi văn bản tại ô {XLHelper.GetColumnLetterFromNumber(col)}1"));
                        Notif.LogError($"[{ExcelInputTemplates.Input_v4}] Tên khoản thu không phải chuỗi văn bản tại ô {XLHelper.GetColumnLetterFromNumber(col)}1");
                        return null;
                    }

                    // xử lý thuế suất
                    if (InpSheet.Cell(2, col).IsEmpty())
                    {
                        vat = -1;
                    }
                    else if (!InpSheet.Cell(2, col).TryGetValue(out vat))
                    {
                        Notif.LogError($"[{ExcelInputTemplates.Input_v3}] Thuế suất không đúng định dạng tại ô {XLHelper.GetColumnLetterFromNumber(col)}2 : {InpSheet.Cell(2, col).Value.ToString() ?? "null"}");
                        progress.Report((0, "Thuế suất không hợp lệ", $"Thuế suất không đúng định dạng tại ô {XLHelper.GetColumnLetterFromNumber(col)}2"));
                        return null;
                    }

                    // xử lý đơn vị
                    if (InpSheet.Cell(3, col).IsEmpty())
                    {
                        Notif.LogError($"[{ExcelInputTemplates.Input_v3}] Không có đơn vị tính tại ô {XLHelper.GetColumnLetterFromNumber(col)}3");
                        progress.Report((0, "Tên khoản thu không hợp lệ", $"Đơn vị tính không được để trống tại ô {XLHelper.GetColumnLetterFromNumber(col)}3"));
                        return null;
                    }

                    if (!InpSheet.Cell(3, col).TryGetValue(out donVi))
                    {
                        progress.Report((0, "Đơn vị tính không hợp lệ", $"Đơn vị tính không phải chuỗi văn bản tại ô {XLHelper.GetColumnLetterFromNumber(col)}3"));
                        Notif.LogError($"[{ExcelInputTemplates.Input_v3}] Đơn vị tính không phải chuỗi văn bản tại ô {XLHelper.GetColumnLetterFromNumber(col)}3");
                        return null;
                    }

                    // xử lý tính chất hàng hóa
                    if (InpSheet.Cell(2, ++col).IsEmpty())
                    {
                        tchh = 0;
                    }
                    else if (!InpSheet.Cell(2, col).TryGetValue(out tchh))
                    {
                        Notif.LogError($"[{ExcelInputTemplates.Input_v3}] Tính chất hàng hóa không đúng định dạng tại ô {XLHelper.GetColumnLetterFromNumber(col)}2 : {InpSheet.Cell(2, col).Value.ToString() ?? "null"}");
                        progress.Report((0, "Tính chất hàng hóa không hợp lệ", $"Tính chất hàng hóa không đúng định dạng tại ô {XLHelper.GetColumnLetterFromNumber(col)}1"));
                        return null;
                    }

                    receivables.Add(new ReceivableModel { Ten = nameProd, VAT = vat, TCHH = tchh, DonViTinh = donVi, SoLuong = 0, DonGia = 0 });
                }
                progress.Report((percentMax, $"Đã đọc {receivables.Count} khoản thu", $"Đã đọc {receivables.Count} khoản thu"));
                return receivables;
            }

            /// <summary>
            /// Same row handling as GetInvoices_v3, with the start row fixed at 4 and one more
            /// buyer column. D is optional: blank gives an empty CCCDan, and a filled cell that is
            /// not text skips the row as an error. Receivable i is read from columns 5 + 2i
            /// (quantity) and 6 + 2i (unit price).
            /// </summary>
            private static ReadInputResults GetInvoices_v4(
                int lastRow, int lastCol, List<ReceivableModel> lstProds, IProgress<(int percent, string message, string detail)> progress, int percentStart = 30, int percentMax = 60)
            {
                var tempver = ExcelInputTemplates.Input_v4;
                int startRow = 4;
                ReadInputResults rs = new ReadInputResults();
                string nameBuyer = string.Empty, address = string.Empty, CCCD = string.Empty;
                int donGia;
                decimal soLuong;
                InvoiceModel inv = null;
                int nProdTypes = lstProds.Count;

                int totalRow = lastRow - startRow + 1;
                double percentPerRow = (double)(percentMax - percentStart) / totalRow;
                int p = percentStart;
                int rowNum = 0;
                bool rowError = false;
                rs.TotalRows = totalRow;
                progress.Report((p, $"Đang đọc dữ liệu hóa đơn", $"Đọc {totalRow} hàng dữ liệu"));
                int priceCol = 0;

                // dòng bắt đầu có dữ liệu là 4
                for (int row = startRow; row <= lastRow; row++)
                {
                    p = (int)Math.Ceiling(percentStart + (++rowNum) * percentPerRow);
                    progress.Report((p, $"Đang đọc hàng {rowNum}/{totalRow}", ""));
                    rowError = false;

                    // phần kiểm tra, đọc tên và địa chỉ
                    if (InpSheet.Cell(row, 2).IsEmpty())
                    {
                        Notif.LogError($"[{tempver}] Tên người mua tại hàng {row} trống");
                        progress.Report((p, "", $"Hàng {row} trống tên người mua"));
                        rs.Errors.Add(($"B{row}", "Tên trống"));
                        rs.ErrorCount++;
                        continue;
                    }
                    if (!InpSheet.Cell(row, 2).TryGetValue(out nameBuyer))
                    {
                        Notif.LogError($"[{tempver}] Tên người mua tại hàng {row} không đúng định dạng: {InpSheet.Cell(row, 2).Value}");
                        progress.Report((p, "", $"Ô B{row} sai định dạng"));
                        rs.Errors.Add(($"B{row}", "sai định dạng"));
                        rs.ErrorCount++;
                        continue;
                    }

                    if (InpSheet.Cell(row, 3).IsEmpty())
                    {
                        Notif.LogError($"[{tempver}] Địa chỉ người mua tại hàng {row} trống");
                        progress.Report((p, "", $"Hàng {row} trống"));
                        rs.Errors.Add(($"C{row}", "Địa chỉ trống"));
                        rs.ErrorCount++;
                        continue;
                    }
                    if (!InpSheet.Cell(row, 3).TryGetValue(out address))
                    {
                        Notif.LogError($"[{tempver}] Địa chỉ người mua tại hàng {row} không đúng định dạng: {InpSheet.Cell(row, 3).Value}");
                        progress.Report((p, "", $"Ô C{row} sai định dạng"));
                        rs.Errors.Add(($"C{row}", "sai định dạng"));
                        rs.ErrorCount++;
                        continue;
                    }
                    //Trường hợp mua không có ô CCCD thì không ghi  v4
                    if (InpSheet.Cell(row, 4).IsEmpty())
                    {
                        // Reset on each row whose D cell is blank, so a value from an earlier row
                        // never carries over into this invoice.
                        CCCD = string.Empty;
                    }
                    else if (!InpSheet.Cell(row, 4).TryGetValue(out CCCD))
                    {
                        Notif.LogError($"[{tempver}] CCCD người mua tại hàng {row} không đúng định dạng: {InpSheet.Cell(row, 4).Value}");
                        progress.Report((p, "", $"Ô D{row} sai định dạng"));
                        rs.Errors.Add(($"D{row}", "sai định dạng"));
                        rs.ErrorCount++;
                        continue;
                    }

                    // đọc và mua bán
                    inv = new InvoiceModel() { Buyer = nameBuyer, CusAddress = address, CCCDan = CCCD };

                    //phần kiểm tra và đọc số lượng, đơn giá khoản thu được ghi trong row
                    for (int prodNum = 0, col = 5; prodNum < nProdTypes; col += 2, prodNum++)
                    {
                        // kiểm tra số lượng
                        if (InpSheet.Cell(row, col).IsEmpty())
                        {
                            Notif.LogError($"[{tempver}] Số lượng của {lstProds[prodNum].Ten} tại hàng {row} không có giá trị");
                            progress.Report((p, "", $"Số lượng của {lstProds[prodNum].Ten} tại hàng {row} không có giá trị"));
                            continue;
                        }
                        else if (!InpSheet.Cell(row, col).TryGetValue(out soLuong))
                        {
                            Notif.LogError($"[{tempver}] Số lượng của {lstProds[prodNum].Ten} tại hàng {row} sai định dạng: {InpSheet.Cell(row, col).Value}");
                            progress.Report((p, "", $"Số lượng của {lstProds[prodNum].Ten} tại hàng {row} sai định dạng"));
                            rs.Errors.Add((Utils.RC2A(row, col), "sai định dạng"));
                            if (!rowError)
                            {
                                rowError = true;
                                rs.ErrorCount++;
                            }
                            continue;
                        }

                        // kiểm tra đơn giá
                        priceCol = col + 1;
                        if (InpSheet.Cell(row, priceCol).IsEmpty())
                        {
                            Notif.LogError($"[{tempver}] Đơn giá của {lstProds[prodNum].Ten} tại hàng {row} không có giá trị");
                            progress.Report((p, "", $"Đơn giá của {lstProds[prodNum].Ten} tại hàng {row} không có giá trị"));
                            continue;
                        }
                        else if (!InpSheet.Cell(row, priceCol).TryGetValue(out donGia))
                        {
                            Notif.LogError($"[{tempver}] Đơn giá của {lstProds[prodNum].Ten} tại hàng {row} sai định dạng: {InpSheet.Cell(row, priceCol).Value}");
                            progress.Report((p, "", $"Đơn giá của {lstProds[prodNum].Ten} tại hàng {row} sai định dạng"));
                            rs.Errors.Add((Utils.RC2A(row, priceCol), "sai định dạng"));
                            if (!rowError)
                            {
                                rowError = true;
                                rs.ErrorCount++;
                            }
                            continue;
                        }

                        // type: Tên hàng;VAT;Tính Chất Hàng Hóa;DonViTinh;SoLuong;DonGia

                        inv.Products.Add(new ProductModel()
                        {
                            Ten = lstProds[prodNum].Ten,
                            VAT = lstProds[prodNum].VAT,
                            TCHH = lstProds[prodNum].TCHH,
                            DonViTinh = lstProds[prodNum].DonViTinh,
                            SoLuong = soLuong,
                            DonGia = donGia
                        });

                        // total amount for each product
                        rs.TotalAmountsByProduct.Add((lstProds[prodNum].Ten, VATValues.TotalWithVat(donGia * soLuong, lstProds[prodNum].VAT)));
                    }


                    // As in GetInvoices_v3, a row whose receivable cells are all blank still adds
                    // an invoice with no products.
                    inv.CalculateTotals("", autoFillVATrate: true);
                    rs.Invoices.Add(inv);
                    rs.InvoiceCount++;
                    rs.Amount += inv.Amount;
                }

                progress.Report((percentMax, "Đã đọc xong", $"Đã đọc {totalRow} hàng, trong đó tạo được {rs.InvoiceCount} hóa đơn; {rs.ErrorCount} hàng có lỗi."));
                // Same rule as GetInvoices_v3: success needs at least one invoice and no error
                // rows.
                rs.IsSuccess = rs.InvoiceCount > 0 && rs.ErrorCount == 0;
                if (rs.InvoiceCount == 0) rs.Message = "Không đọc được dữ liệu nào";
                if (rs.IsSuccess) rs.Message = $"Đã đọc {totalRow} hàng, trong đó tạo được {rs.InvoiceCount} hóa đơn; {rs.ErrorCount} hàng có lỗi.";
                return rs;
            }
        }
    }
}
