/*
 * Runs the main window of an invoice tool that reads rows from an Excel workbook, turns them into
 * XML, saves the XML or a standard Excel export, and uploads the XML through a SOAP request for
 * the selected account profile. Long-running work runs in tasks or continuations and reports back
 * through one shared Progress instance, whose callback feeds UpdateStatus to drive the progress
 * bar, the status label and the results log. Two fields carry state between actions:
 * readInputResults, the parsed input, and xmlResults, the generated XML. Building XML needs the
 * parsed invoices, and upload needs the XML, so these steps must run in that order. The
 * file-opening, XML, export and upload actions each disable the three tabs through EnableForm
 * while they run and re-enable them afterwards.
 */
using Invo26.Properties;
using System.Text;
using System.Windows.Forms;

namespace Invo26
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Shared progress sink handed to the XML, export and upload routines; each report carries
        /// a percentage, a status-label text and an optional log message.
        /// </summary>
        Progress<(int ProcessPercent, string Status, string MessageResult)> progress;
        /// <summary>
        /// Result of XML creation, assigned in lnkSaveXml_LinkClicked. btnUpload_Click refuses to
        /// run until it holds at least one invoice, and SummaryReport compares it against
        /// readInputResults.
        /// </summary>
        CreateXmlResults? xmlResults;
        ReadInputResults? readInputResults;
        private bool ocl => Notif.oc;
        const int m = 5;
        public FrmMain()
        {
            InitializeComponent();
            // Progress<T> posts its callback through the synchronization context that is current
            // when it is constructed. Building it after InitializeComponent lets reports from
            // background tasks reach the controls through the form's context.
            progress = new(p => UpdateStatus(p.ProcessPercent, p.Status, p.MessageResult));
            // The window title is the product name and the short file version joined by " - ".
            Text = System.Windows.Forms.Application.ProductName + " - " + Program.ShortFileVersion;
        }
        private void FrmMain_Shown(object sender, EventArgs e)
        {
            // Startup order: load configuration, show the documentation page as if its navigation
            // button had been clicked, set the subfolder checkbox state, check connectivity, then
            // check for updates.
            LoadConfigs(true);
            LoadDocumentationContent(btnNavInfo, null!);
            EnableSubfolderSelection();

            // A failed connectivity check only shows an error message; startup goes on to the
            // update check regardless.
            if (!Utils.HasConnection())
            {
                Notif.MsgErr = "Không kết nối được đến máy chủ. Hãy kiểm tra kết nối mạng để sử dụng đầy đủ chức năng.";
            }
            CheckUpdate(true);
        }

        /// <summary>
        /// Wraps the progress bar value. Values above 100 are clamped to 100, and the bar is hidden
        /// whenever the value is 0 or less.
        /// </summary>
        private int processedCount
        {
            get => progressBar.Value;
            set
            {
                // Any exception thrown while setting the bar, such as a value outside its range,
                // is discarded, so a progress update never passes an error back to its caller.
                try
                {
                    // When called from a background continuation, the update is marshalled to the
                    // UI thread and this call returns.
                    if (InvokeRequired)
                    {
                        Invoke(new MethodInvoker(() =>
                        {
                            progressBar.Value = value < 100 ? value : 100;
                            progressBar.Visible = value > 0;
                        }));
                        return;
                    }
                    progressBar.Value = value < 100 ? value : 100;
                    progressBar.Visible = value > 0;
                }
                catch { }

            }
        }
        /// <summary>
        /// Appends one timestamped line to the given log box, for example "[2024-01-31 14:05:09]
        /// message", then moves the caret to the end and scrolls so the newest line stays visible.
        /// </summary>
        private void AppendResult(string message, RichTextBox rtbResults)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    rtbResults.AppendText($"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {message}\n");
                    rtbResults.SelectionStart = rtbResults.TextLength;
                    rtbResults.ScrollToCaret();
                }));
                return;
            }
            rtbResults.AppendText($"[{DateTime.Now:yyyy-MM-dd HH:mm:ss}] {message}\n");
            rtbResults.SelectionStart = rtbResults.TextLength;
            rtbResults.ScrollToCaret();
        }

        /// <summary>
        /// Setting from a non-UI thread re-invokes this same setter on the UI thread, which then
        /// takes the direct branch.
        /// </summary>
        private string Status
        {
            get => lblStatus.Text;
            set
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(() => Status = value));
                    return;
                }
                lblStatus.Text = value;
            }
        }
        /// <summary>
        /// Update status: use for UI
        /// </summary>
        private void UpdateStatus(int percent, string status, string messageResult = "")
        {
            // Worked example: UpdateStatus(150, "Saving") clamps to 100 and shows "[100%] Saving".
            // UpdateStatus(0, "", text) hides the bar, clears the label and only logs the text,
            // which is how the final summaries are written.
            processedCount = percent < 100 ? percent : 100;
            if (processedCount > 0)
            {
                Status = $"[{processedCount}%] {status}";
            }
            else { Status = status; }
            if (!string.IsNullOrEmpty(messageResult))
            {
                AppendResult(messageResult, rtbResults);
            }
        }
        /// <summary>
        /// Returns the requested state so callers can use it inline; EnableTab marshals on its own
        /// when needed.
        /// </summary>
        private bool EnableTab(Control tabPage, bool isEnable)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => tabPage.Enabled = isEnable));
            }
            else { tabPage.Enabled = isEnable; }
            return isEnable;
        }
        /// <summary>
        /// Write-only switch for the invoices, download and account tabs together.
        /// </summary>
        private bool EnableForm
        {
            set
            {
                if (InvokeRequired)
                {
                    Invoke(new MethodInvoker(() =>
                    {
                        EnableTab(tabInvoices, value);
                        EnableTab(tabDownloadInvoice, value);
                        EnableTab(tabAccount, value);
                    }));
                    return;
                }

                EnableTab(tabInvoices, value);
                EnableTab(tabDownloadInvoice, value);
                EnableTab(tabAccount, value);
            }
        }
        /// <summary>
        /// The subfolder option is usable only when both the HTML and the PDF download boxes are
        /// checked; the assignment's result is also returned.
        /// </summary>
        private bool EnableSubfolderSelection() => chkDownload_SubFolder.Enabled = (chkDownload_html.Checked && chkDownload_pdf.Checked);
        private void AddSheetItems(string[] sheetNames)
        {
            if (InvokeRequired)
            {
                // Sheet names arrive from a background continuation, so the combo box is filled on
                // the UI thread.
                Invoke(new MethodInvoker(() => cbbDataSheet.Items.AddRange(sheetNames)));
                return;
            }
            cbbDataSheet.Items.AddRange(sheetNames);
        }
        /// <summary>
        /// Builds the verification text shown after XML is saved. It returns an empty string and
        /// logs an error if either result set is missing.
        /// </summary>
        private string SummaryReport
        {
            get
            {
                if (readInputResults == null || xmlResults == null)
                {
                    Notif.LogError("SummaryReport error: readInputResults or xmlResults is null");
                    return string.Empty;
                }
                StringBuilder sb = new();
                bool isOK;
                // isAllOK starts true, and any single failed check (read errors, XML invoice count
                // or errors, total amount, or any per-product amount) turns it false.
                bool isAllOK = true;
                sb.AppendLine("");
                sb.AppendLine("==============================");
                sb.AppendLine("            THỐNG KÊ          ");
                sb.AppendLine("==============================");
                sb.AppendLine("1. Tổng số hóa đơn");

                sb.AppendLine($"  - Tổng số hàng dữ liệu: {readInputResults?.TotalRows}");
                // isOK is assigned inside the interpolation, so the mark printed on a line and the
                // flag checked on the next line come from the same comparison.
                sb.AppendLine($"  {(isOK = (readInputResults?.ErrorCount == 0)).ChkMark()} Số hàng đã đọc được từ file excel: {readInputResults?.InvoiceCount}; Số hàng có lỗi: {readInputResults?.ErrorCount}");
                if (!isOK) isAllOK = false;
                // Passes only when every read invoice produced XML and none failed. For example,
                // 10 rows read but 9 XML invoices gives a failing mark even when ErrorCount is 0.
                sb.AppendLine($"  {(isOK = (readInputResults?.InvoiceCount == xmlResults?.InvoiceCount && xmlResults?.ErrorCount == 0)).ChkMark()} Số hóa đơn đã tạo XML: {xmlResults?.InvoiceCount}; Số hóa đơn tạo xml lỗi: {xmlResults?.ErrorCount}");
                if (!isOK) isAllOK = false;

                sb.AppendLine("2. Tổng số tiền");
                sb.AppendLine($"  {(isOK = (readInputResults!.Amount == xmlResults!.Amount)).ChkMark()} Tổng số tiền đọc từ file excel: {Utils.FormatCurrency(readInputResults.Amount, "VND")}");
                if (!isOK) isAllOK = false;
                // Reuses the amount comparison from the previous line, so both amount lines always
                // show the same mark.
                sb.AppendLine($"  {isOK.ChkMark()} Tổng số tiền tạo xml thành công: {Utils.FormatCurrency(xmlResults.Amount, "VND")}");

                sb.AppendLine("3. Tổng tiền theo từng khoản thu");
                TotalAmountsByProduct totalXMLProductAmount = xmlResults.TotalAmountsByProduct;
                decimal XMLproductAmount = 0;
                // Iterates the products found in the input and looks each one up in the XML
                // totals, so the listing follows the input's product list.
                foreach ((string productName, decimal sumProductByInput) in readInputResults!.TotalAmountsByProduct.List)
                {
                    sb.AppendLine($"- {productName}");

                    XMLproductAmount = totalXMLProductAmount.GetAmountBy(productName);
                    sb.AppendLine($"  {(isOK = (sumProductByInput == XMLproductAmount)).ChkMark()} KQ đọc từ excel: {Utils.FormatCurrency(sumProductByInput, "VND")}");
                    sb.AppendLine($"  {isOK.ChkMark()} KQ tạo XML:  {Utils.FormatCurrency(XMLproductAmount, "VND")}");
                    if (!isOK) isAllOK = false;
                }

                sb.AppendLine("\n==============================");
                sb.AppendLine("       Kết quả kiểm tra:      ");
                sb.AppendLine(isAllOK ? "Thông tin kiểm tra trùng khớp." : "Thông tin kiểm tra không trùng khớp, phát hiện lỗi trong quá trình đọc và tạo dữ liệu xml hóa đơn. Hãy kiểm tra lại.");
                sb.AppendLine("\n\nThông tin trên mang tính tham khảo, hãy kiểm tra lại trước khi phát hành hóa đơn");
                return sb.ToString();
            }
        }

        private void btnViewErrorLog_Click(object sender, EventArgs e)
        {
            Notif.Logger.ViewErrLog();
        }

        private void btnOpenErrorLogLocation_Click(object sender, EventArgs e)
        {
            Notif.Logger.OpenErrLogLocation();
        }

        private void btnDeleteErrorLog_Click(object sender, EventArgs e)
        {
            Notif.Logger.ClearErrLog();
        }

        private void UpdateBtnUploadEnableState(object sender, EventArgs e)
        {
            btnUpload.Enabled = chkConfig.Checked && chkData.Checked;
        }
        private async void btnUpload_Click(object sender, EventArgs e)
        {
            // Upload needs a selected profile and XML holding at least one invoice. The null test
            // short-circuits before the count check.
            AccConfig? accConfig = Config_Working.SelectedProfile;
            if (accConfig is null)
            {
                Notif.MsgErr = "Chưa chọn cấu hình";
                return;
            }
            if (xmlResults == null || xmlResults?.InvoiceCount < 1)
            {
                Notif.MsgErr = "Không có dữ liệu XML hóa đơn";
                return;
            }
            string xmlContent = xmlResults.XmlString;
            // Resets the bar so it is hidden before the request starts reporting progress.
            processedCount = 0;
            EnableForm = false;
            try
            {
                // The success line is logged only when the request returns true; a false result
                // adds no message here. Any exception is logged and shown, and the tabs are
                // re-enabled in both cases.
                if (await WebService_Working.SendSoapRequest(accConfig, xmlContent, progress))
                {
                    UpdateStatus(0, "", $"Đã tạo thành công {xmlResults.InvoiceCount} hóa đơn!");
                }
            }
            catch (Exception ex)
            {
                Notif.LogError("uploadError", ex);
                Notif.MsgErr = ex.Message;
            }
            EnableForm = true;
        }

        /// <summary>
        /// Simulates an upload on a worker thread: it reports 10, 30, 80, 82 and 100 percent with
        /// short blocking delays, then returns true.
        /// </summary>
        private async Task<bool> testSendSoap(IProgress<(int, string, string)> progress)
        {
            return await Task.Run(() =>
            {
                progress.Report((10, "Đang kết nối máy chủ", "Đang kết nối máy chủ."));
                Task.Delay(200).Wait();
                progress.Report((30, "Đang gửi dữ liệu", "Đang gửi dữ liệu"));
                Task.Delay(300).Wait();
                progress.Report((80, "Đã gửi dữ liệu", "Đã gửi dữ liệu"));
                progress.Report((82, "Đang xử lý phản hồi", ""));
                progress.Report((100, "Tải lên thành công", ""));
                return true;
            });
        }

        /// <summary>
        /// Generates XML from the parsed invoices and saves it to the chosen file. A cancelled
        /// dialog restores the form without building anything.
        /// </summary>
        private void lnkSaveXml_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            List<InvoiceModel>? invoices = readInputResults?.Invoices;
            if (invoices == null || invoices.Count < 1)
            {
                Notif.MsgErr = "Không có danh sách hóa đơn";
                return;
            }

            UpdateStatus(0, "Đang tạo dữ liệu XML", $"Đang tạo dữ liệu XML cho {invoices.Count} hóa đơn...");
            EnableForm = false;
            saveFileDialog.FileName = "";
            saveFileDialog.Filter = "XML files (*.xml)|*.xml|All files (*.*)|*.*";
            saveFileDialog.Title = "Lưu file xml hóa đơn";

            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                UpdateStatus(0, "Đã hủy lưu xml hóa đơn", "Đã hủy lưu xml hóa đơn");
                EnableForm = true;
                return;
            }

            // The continuation has no scheduler argument, so from this handler it runs on the
            // thread pool. All UI work inside it goes through the Invoke-aware helpers.
            XmlProcessor.CreateXmlInvoicesData(invoices, progress, 0, 100).ContinueWith(xt =>
            {
                if (xt.IsCompletedSuccessfully)
                {
                    // xmlResults is kept even if saving fails, so a later upload can still use the
                    // generated XML.
                    xmlResults = xt.Result;
                    if (xmlResults == null)
                    {
                        Notif.MsgErr = "Không tạo được dữ liệu XML.";
                        EnableForm = true;
                        return;
                    }
                    UpdateStatus(99, "Đã tạo dữ liệu XML", $"Đã tạo thành công dữ liệu XML cho {xmlResults?.InvoiceCount}/{xmlResults?.InvoiceCount + xmlResults?.ErrorCount} hóa đơn!" +
                                                           $"{(xmlResults?.ErrorCount < 1 ? "" : $"\nLỗi {xmlResults?.ErrorCount} hóa đơn gồm:\n{xmlResults?.ListErrors}")}"
                                            );
                    var xmlFileSave = saveFileDialog.FileName;
                    if (xmlResults != null)
                    {
                        if (XmlProcessor.SaveXmlToFile(xmlResults.InvoicesElement, xmlFileSave))
                        {
                            UpdateStatus(100, "Đã lưu XML thành công", $"Đã lưu XML thành công tại: {xmlFileSave}");
                            // After reaching 100%, the summary is logged with percent 0, which
                            // hides the bar and clears the status label.
                            UpdateStatus(0, "", SummaryReport);
                            EnableForm = true;

                            Utils.OpenFileLocation(saveFileDialog.FileName, false);
                        }
                        else
                        {
                            UpdateStatus(0, "Lỗi khi lưu XML", $"Lỗi khi lưu XML tại: {xmlFileSave}");
                            EnableForm = true;
                        }
                    }
                    else { UpdateStatus(0, "", "Không có dữ liệu xml để lưu"); }

                    EnableForm = true; // Enable controls
                }
                else if (xt.IsCompleted)
                {
                    Notif.LogError("Không tạo được XML");
                    UpdateStatus(0, "Không tạo được XML", "Không tạo được XML");
                    EnableForm = true;
                }
                EnableForm = true; // Enable controls
            });
        }

        /// <summary>
        /// Exports the parsed invoices to a standard-layout Excel file and logs counts, totals and
        /// per-product totals. A faulted export task only re-enables the form.
        /// </summary>
        private void lnkSaveBang2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            List<InvoiceModel>? invoices = readInputResults?.Invoices;
            if (invoices == null || invoices?.Count < 1)
            {
                Notif.MsgErr = "Không có dữ liệu hóa đơn";
                return;
            }
            saveFileDialog.FileName = "";
            saveFileDialog.Filter = "Excel files (*.xlsx)|*.xlsx|All files (*.*)|*.*";
            saveFileDialog.Title = "Tạo file excel dữ liệu chuẩn";
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                EnableForm = false;
                ExcelProcessor.ExcelExporter.ExportToExcelAsync(invoices, saveFileDialog.FileName, progress).ContinueWith(t =>
                {
                    if (t.IsCompletedSuccessfully)
                    {
                        ExportExcelResults result = t.Result;
                        EnableForm = true;
                        if (result.IsSuccess)
                        {
                            UpdateStatus(100, "Đã xuất Excel thành công", "Đã xuất Excel thành công tại: " + saveFileDialog.FileName + "\n");
                            // Errors are joined as "row : message" pairs and are included in the
                            // report only when ErrorCount is above 0.
                            var errorList = string.Join(",gồm:\n\t+ ", result.Errors.Select(v => $"{v.inputRow} : {v.msg}"));
                            UpdateStatus(0, "", $"Kết quả xuất excel:\n" +
                                $"- Tổng số hóa đơn đã xuất {result.InvoiceCount}/{readInputResults!.TotalRows}\n" +
                                $"- Số hóa đơn lỗi: {result.ErrorCount} {(result.ErrorCount > 0 ? errorList : "")}\n" +
                                $"- Tổng số tiền: {Utils.FormatCurrency(result.Amount, "VND")}\n" +
                                $"- Tổng tiền từng khoản:\n{result.TotalAmountsByProduct.ToString($"  +")}\n" +
                                $"- Trạng thái: {(result.ErrorCount > 0 ? "Cần xem xét lại" : "Xuất đủ hóa đơn")}");

                            Utils.OpenFileLocation(saveFileDialog.FileName, false);
                        }
                        else
                        {
                            UpdateStatus(0, "Lỗi khi xuất Excel", "Lỗi khi xuất Excel tại: " + saveFileDialog.FileName + "\nChi tiết lỗi: " + result.Message);
                        }
                    }
                    EnableForm = true;
                });
            }
        }

        private void lnkSaveBang1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the input-file creation window modally; this form waits until it closes.
            new FrmCreateInputFile().ShowDialog();
        }

        /// <summary>
        /// Opens a workbook and lists its sheets so the user can pick the data sheet. Any earlier
        /// workbook is disposed and the selected sheet cleared first, so reads cannot hit the
        /// previous file.
        /// </summary>
        private void btnSelectDataFile_Click(object sender, EventArgs e)
        {
            openFileDialog.Filter = "Excel files (*.xlsx)|*.xlsx;*.xls|All files (*.*)|*.*";
            openFileDialog.Title = "Chọn file excel dữ liệu";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                EnableForm = false;
                txtDataFile.Text = openFileDialog.FileName;
                UpdateStatus(5, "Đang mở file dữ liệu", $"Mở file: {openFileDialog.FileName}");

                // The selection and items are cleared before the new file is read, so a failure
                // leaves the sheet list empty rather than stale.
                cbbDataSheet.SelectedIndex = -1;
                cbbDataSheet.Items.Clear();
                cbbDataSheet.Focus();

                // close current opened workbook
                if (ExcelProcessor.ExcelReader.InpWb != null)
                {
                    ExcelProcessor.ExcelReader.InpWb.Dispose();
                }
                ExcelProcessor.ExcelReader.InpSheet = null;

                // load sheet names
                UpdateStatus(50, "Đang lấy danh sách sheet", "");

                ExcelProcessor.ExcelReader.OpenInputFile(openFileDialog.FileName).ContinueWith(t =>
                {

                    if (t.IsCompletedSuccessfully)
                    {
                        (bool success, string? errMsg, string[]? sheetNames) result = t.Result;
                        if (result.success)
                        {
                            // A successful open with a null or empty name list is reported as
                            // finding no sheets; otherwise the names are logged and loaded into
                            // the combo box.
                            int sheetCount = result.sheetNames?.Length ?? 0;
                            if (sheetCount > 0)
                            {
                                UpdateStatus(100, $"Tìm thấy {sheetCount} sheet(s). Hãy chọn sheet chứa dữ liệu", $"Tìm thấy {sheetCount} sheet(s) gồm:\n-" + string.Join(";\n-", result.sheetNames!));
                                AddSheetItems(result.sheetNames!);
                            }
                            else
                            {
                                UpdateStatus(0, "Không tìm thấy sheet nào", "Không tìm thấy sheet nào");
                            }
                        }
                        else
                        {
                            // If the reader returns no message, a generic file-open error text is
                            // used for both the label and the log.
                            UpdateStatus(0, result.errMsg ?? "Có lỗi khi mở file", result.errMsg ?? "Có lỗi khi mở file");
                        }
                    }
                    // Runs whether the open succeeded, failed or faulted, so the tabs are always
                    // re-enabled.
                    EnableForm = true;
                });
            }

        }
    }
}
