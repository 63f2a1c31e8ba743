/*
 * Turns a chosen sheet of the input workbook into invoice data and invoice XML, manages account
 * profiles, shows documentation and update checks, and checks the download options. Picking an
 * entry in cbbDataSheet opens that sheet through ExcelReader.SelectSheet and then starts ReadData,
 * which chains ExcelReader.ReadInputData and XmlProcessor.CreateXmlInvoicesData and keeps their
 * results in readInputResults and xmlResults. The refresh link reopens the file and sets the same
 * combo index again, so it reruns that path. Each long step sets EnableForm false when it starts
 * and true when it ends. LoadConfigs refills cbbProfile from Config_Working, and that combo's
 * SelectedIndexChanged records the index and calls ShowProfile to fill the account fields.
 */
using ClosedXML.Excel;

using static Invo26.ExcelProcessor;

using Invo26.Properties;

using Microsoft.Win32;

using System.Data;
using System.Reflection;

namespace Invo26
{
    public partial class FrmMain : Form
    {
        #region Sheet controlling

        /// <summary>
        /// Returns at once; reading, XML creation and every status update happen in chained
        /// continuations. Progress runs 5–60 for reading and 60–100 for XML.
        /// </summary>
        private void ReadData()
        {
            EnableForm = false;
            // Both results are cleared first, so a failed run leaves them null instead of holding
            // values from an earlier sheet.
            readInputResults = null;
            xmlResults = null;
            ExcelReader.ReadInputData(progress, 5, 60)
                .ContinueWith(t =>
                {
                    // ContinueWith runs only after t has finished, so the else-if branch below
                    // handles a faulted or canceled read.
                    if (t.IsCompletedSuccessfully)
                    {
                        readInputResults = t.Result;
                        // A null result counts as failure because of the "?? false".
                        if (!(readInputResults?.IsSuccess ?? false))
                        {
                            Notif.MsgErr = $"Đọc dữ liệu không thành công.\n{readInputResults?.Message}";
                            UpdateStatus(0, $"Đọc dữ liệu không thành công", $"Đọc dữ liệu không thành công: {readInputResults?.Message}");
                            EnableForm = true;
                            return;
                        }

                        UpdateStatus(60, "Đang tạo XML", $"Đã đọc được {readInputResults.InvoiceCount} hóa đơn");
                        // The XML step is chained inside this continuation, so this continuation
                        // ends before the XML exists; the form is re-enabled only by the inner
                        // continuation.
                        XmlProcessor.CreateXmlInvoicesData(readInputResults?.Invoices, progress, 60, 100)
                            .ContinueWith(txml =>
                            {
                                if (txml.IsCompletedSuccessfully)
                                {
                                    xmlResults = txml.Result;
                                    // A run that produced zero invoices counts as failure even
                                    // when it reported no errors.
                                    if (xmlResults == null || xmlResults?.InvoiceCount == 0)
                                    {
                                        UpdateStatus(0, $"Không tạo được xml hóa đơn!", "Không tạo được xml hóa đơn!");
                                        EnableForm = true;

                                        Notif.MsgErr = "Không tạo được xml hóa đơn!";
                                        return;
                                    }

                                    // With 8 invoices built and 2 errors the text reads "8/10",
                                    // followed by the error list; when ErrorCount is 0 nothing is
                                    // appended.
                                    UpdateStatus(99, "Đã tạo dữ liệu XML", $"Đã tạo thành công dữ liệu XML cho {xmlResults?.InvoiceCount}/{xmlResults?.InvoiceCount + xmlResults?.ErrorCount} hóa đơn!" + (xmlResults?.ErrorCount < 1 ? "" : $"\nLỗi {xmlResults?.ErrorCount} hóa đơn gồm:\n{xmlResults?.ListErrors}"));

                                    // Progress reaches 100 and is then set back to 0, with
                                    // SummaryReport passed as the third argument.
                                    UpdateStatus(100, "Đang thống kê kết quả", "");
                                    UpdateStatus(0, "", SummaryReport);
                                }
                                else
                                {
                                    // xmlResults stays null here, because it was cleared before
                                    // the read.
                                    Notif.LogError("CreateXml error", txml.Exception);
                                    UpdateStatus(0, $"Không tạo được xml hóa đơn!", "Không tạo được xml hóa đơn!");
                                    Notif.MsgErr = "Không tạo được xml hóa đơn!";
                                }
                                // The form stays blocked until the XML run has ended.
                                EnableForm = true;
                            });
                    }
                    else if (t.IsCompleted)
                    {
                        // Reached for a faulted or canceled read; readInputResults stays null and,
                        // unlike the XML failure, no exception is logged.
                        Notif.MsgErr = "Đọc dữ liệu không thành công.";
                        UpdateStatus(0, $"Đọc dữ liệu không thành công", "Đọc dữ liệu không thành công");
                        EnableForm = true;
                    }

                });

        }

        /// <summary>
        /// Also runs when SelectedIndex is set in code, which is how the refresh link restarts the
        /// read.
        /// </summary>
        private void cbbDataSheet_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The refresh link stays off until a sheet opens successfully, so it is offered only
            // for a sheet that is known to open.
            lnkRefreshData.Enabled = false;
            // Index -1 means nothing is selected, for example after the item list is cleared;
            // nothing is read then.
            if (cbbDataSheet.SelectedIndex < 0)
                return;

            EnableForm = false;

            // Falls back to an empty string when nothing is selected; the "!" on the next call
            // only silences the nullable warning.
            string selectedSheet = cbbDataSheet.SelectedItem?.ToString() ?? string.Empty;
            UpdateStatus(0, "Kiểm tra sheet", $"Mở sheet {selectedSheet}");
            (bool isOpenSheetSuccess, string openSheetError) = ExcelReader.SelectSheet(selectedSheet!);
            if (isOpenSheetSuccess)
            {
                lnkRefreshData.Enabled = true;
                UpdateStatus(5, "Đã chọn sheet", "");
                // ReadData returns before its work ends, so the form is left disabled here.
                ReadData();
            }
            else
            {
                UpdateStatus(0, $"Không mở được sheet", $"Không mở được sheet: {openSheetError}");
                Notif.MsgErr = $"Có lỗi khi mở sheet:\n{openSheetError}";
                // On success ReadData re-enables the form when its run ends.
                EnableForm = true;
            }
        }

        /// <summary>
        /// Reloads the data file from disk, then rereads the same sheet, but only if it still sits
        /// at the same position with the same name.
        /// </summary>
        private async void lnkRefreshData_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            EnableForm = false;
            UpdateStatus(5, $"Tải lại file dữ liệu", "Tải lại file dữ liệu");

            // The open workbook is disposed before reopening; InpWb is null when no file has been
            // opened yet.
            ExcelReader.InpWb?.Dispose();


            (bool isOpen, string error, string[] sheets) = await ExcelReader.OpenInputFile(txtDataFile.Text);
            // On failure the sheet list is left as it was and the old results are kept.
            if (!isOpen)
            {
                UpdateStatus(0, $"Tải file dữ liệu không thành công", $"Tải file dữ liệu không thành công: {error}");
                EnableForm = true;
                return;
            }

            UpdateStatus(10, "Kiểm tra sheet", $"Kiểm tra sheet");

            // Index and name are saved before the list is cleared, because clearing drops the
            // selection.
            int fromIndex = cbbDataSheet.SelectedIndex;
            string selectedSheet = cbbDataSheet.SelectedItem as string ?? string.Empty;
            cbbDataSheet.SelectedItem = -1;
            // The list is rebuilt from the sheets of the freshly opened file.
            cbbDataSheet.Items.Clear();
            cbbDataSheet.Items.AddRange(sheets);

            // Example: sheet 3 was selected and the new file has 3 sheets, so 3 <= 3 and the sheet
            // counts as missing.
            if (cbbDataSheet.Items.Count <= fromIndex)
            {
                UpdateStatus(0, $"Không tìm thấy sheet", $"Không tìm thấy sheet {selectedSheet}");
                EnableForm = true;
                return;
            }

            // A same-named sheet at another position is not picked automatically; the user must
            // choose again.
            if (cbbDataSheet.Items[fromIndex] as string != selectedSheet)
            {
                if (!cbbDataSheet.Items.Contains(selectedSheet))
                {
                    UpdateStatus(0, $"Không tìm thấy sheet", $"Không tìm thấy sheet {selectedSheet}");
                    EnableForm = true;
                    return;
                }

                UpdateStatus(0, $"Vị trí hoặc tên sheet đã thay đổi", $"Vị trí hoặc tên sheet đã thay đổi. Hãy chọn lại sheet chứa dữ liệu");
                EnableForm = true;
                return;
            }

            readInputResults = null;
            xmlResults = null;
            // Items were cleared, so SelectedIndex is -1 here and this assignment always raises
            // SelectedIndexChanged. That handler reopens the sheet and reads the data again. Old
            // results are dropped first so nothing stale remains if that read fails. That handler
            // re-enables the form once its read has ended.
            cbbDataSheet.SelectedIndex = fromIndex;
        }

        #endregion

        #region Main functions

        /// <summary>
        /// Rebuilds cbbProfile from the stored profiles and decides which profile to show; alert
        /// controls only the load-failure message.
        /// </summary>
        private void LoadConfigs(bool alert = true)
        {
            cbbProfile.Items.Clear();

            // When profiles cannot be loaded, the fields are cleared and the account tab is
            // brought up so the user can enter a profile.
            if (!Config_Working.LoadProfiles())
            {
                if (alert)
                {
                    Notif.MsgErr = Status = $"Không đọc được thông tin cấu hình tài khoản";
                }

                cbbProfile.Text = "";
                ShowProfile(null, false);
                tabMain.SelectedTab = tabAccount;

                return;
            }

            cbbProfile.Items.AddRange(Config_Working.Profiles.ToArray());

            // Saved before any index change, because every change of SelectedIndex runs
            // cbbProfile_SelectedIndexChanged, which overwrites SelectedProfileIndex.
            int selectedProfile = Config_Working.SelectedProfileIndex;
            // Clearing the selection and the fields first keeps the old profile's values from
            // staying on screen.
            cbbProfile.SelectedIndex = -1;
            cbbProfile.Text = "";
            ShowProfile(null, false);
            // The order decides which profile wins: default profile, then the first item, then the
            // saved index if it is in range. Example: saved 2, default 0, three items gives 2;
            // saved 5 with three items stays at the default.
            cbbProfile.SelectedIndex = Config_Working.IndexOfDefaultProfile;

            if (cbbProfile.SelectedIndex == -1 && cbbProfile.Items.Count > 0)
            {
                cbbProfile.SelectedIndex = 0;
            }

            if (selectedProfile > -1 && selectedProfile < cbbProfile.Items.Count)
            {
                cbbProfile.SelectedIndex = selectedProfile;
            }
        }

        /// <summary>
        /// Fills the account fields from a profile, or clears them for null; alert controls only
        /// the null-profile message.
        /// </summary>
        private void ShowProfile(AccConfig? profile, bool alert = true)
        {
            // Calls from another thread are sent to the UI thread with a blocking Invoke and run
            // again there.
            if (InvokeRequired)
            {
                Invoke(new System.Windows.Forms.MethodInvoker(() =>
                {
                    ShowProfile(profile, alert);
                }));
                return;
            }

            if (profile == null)
            {
                if (alert)
                {
                    Notif.MsgErr = Status = $"Không đọc được thông tin cấu hình cần mở";
                }

                // The CheckedChanged handlers below tie txtTaxCode.Enabled and txtUrl.Enabled to
                // these two boxes.
                chkCfgDefault.Checked = chkTaxCode.Checked = chkUrl.Checked = false;
                txtCfgName.Text = txtTaxCode.Text = txtUrl.Text = txtAccount.Text = txtAccountPass.Text =
                    txtWsAccount.Text = txtWsAccountPass.Text = txtInvoiceSerial.Text = txtInvoicePattern.Text = string.Empty;

                txtDownload_InvPattern.Text = txtDownload_InvSerial.Text = string.Empty;
                return;
            }

            txtCfgName.Text = profile.Name;
            chkCfgDefault.Checked = profile.IsDefaultProfile;

            txtTaxCode.Text = profile.TaxCode;
            chkTaxCode.Checked = chkUrl.Checked = false;
            txtUrl.Text = profile.Url;

            txtAccount.Text = profile.AccUsername;
            txtAccountPass.Text = profile.AccPassword;
            txtWsAccount.Text = profile.WsUsername;
            txtWsAccountPass.Text = profile.WsPassword;

            txtInvoiceSerial.Text = profile.InvSerial;
            txtInvoicePattern.Text = profile.InvPattern;

            // The download tab takes its pattern and serial from the profile, so a download
            // defaults to the profile's invoices.
            txtDownload_InvPattern.Text = txtInvoicePattern.Text;
            txtDownload_InvSerial.Text = txtInvoiceSerial.Text;
        }

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first one that is empty or only
        /// whitespace. It shows the message through both Notif.MsgErr and Status and focuses that
        /// field.
        /// </summary>
        private bool ValidateConfigInput()
        {
            if (txtCfgName.Text.Trim() == "")
            {
                Notif.MsgErr = Status = $"Không được để trống tên cấu hình";
                txtCfgName.Focus();
                return false;
            }

            // URL and tax code are checked together because InputTaxCodeOrUrl derives each from
            // the other. Focus goes to the tax code box when it is enabled; otherwise chkUrl is
            // checked so the URL box can be edited.
            if (txtUrl.Text.Trim() == "" || txtTaxCode.Text.Trim() == "")
            {
                Notif.MsgErr = Status = $"Không được để trống URL hoặc Mã số thuế";
                if (chkTaxCode.Checked)
                {
                    txtTaxCode.Focus();
                }
                else
                {
                    chkUrl.Checked = true;
                    txtUrl.Focus();
                }
                return false;
            }

            if (txtAccount.Text.Trim() == "")
            {
                Notif.MsgErr = Status = $"Không được để trống tên tài khoản đăng nhập dịch vụ hóa đơn";
                txtAccount.Focus();
                return false;
            }

            if (txtAccountPass.Text.Trim() == "")
            {
                Notif.MsgErr = Status = $"Không được để trống mật khẩu tài khoản đăng nhập dịch vụ hóa đơn";
                txtAccountPass.Focus();
                return false;
            }

            if (txtWsAccount.Text.Trim() == "")
            {
                Notif.MsgErr = Status = $"Không được để trống tên đăng nhập web service";
                txtWsAccount.Focus();
                return false;
            }

            if (txtWsAccountPass.Text.Trim() == "")
            {
                Notif.MsgErr = Status = $"Không được để trống mật khẩu đăng nhập web service";
                txtWsAccountPass.Focus();
                return false;
            }

            if (txtInvoiceSerial.Text.Trim() == "")
            {
                Notif.MsgErr = Status = $"Không được để trống ký hiệu hóa đơn";
                txtInvoiceSerial.Focus();
                return false;
            }

            if (txtInvoicePattern.Text.Trim() == "")
            {
                Notif.MsgErr = Status = $"Không được để trống mẫu hóa đơn";
                txtInvoicePattern.Focus();
                return false;
            }

            return true;
        }

        #endregion

        #region Config tab

        private void cbbProfile_SelectedIndexChanged(object sender, EventArgs e)
        {
            AccConfig? profile = cbbProfile.SelectedItem as AccConfig;
            // The lookup uses the item's display text; with nothing selected it searches for an
            // empty string.
            Config_Working.SelectedProfileIndex = Config_Working.IndexOf(cbbProfile.SelectedItem?.ToString() ?? string.Empty, true);
            ShowProfile(profile);
        }

        /// <summary>
        /// Builds a profile from every field and stores it by name through AddOrUpdateProfile.
        /// </summary>
        private void btnSaveConfig_Click(object sender, EventArgs e)
        {
            if (!ValidateConfigInput())
                return;

            AccConfig accToAdd = new AccConfig
            {
                Name = txtCfgName.Text,
                IsDefaultProfile = chkCfgDefault.Checked,

                TaxCode = txtTaxCode.Text,
                Url = txtUrl.Text,

                AccUsername = txtAccount.Text,
                AccPassword = txtAccountPass.Text,

                WsUsername = txtWsAccount.Text,
                WsPassword = txtWsAccountPass.Text,

                InvSerial = txtInvoiceSerial.Text,
                InvPattern = txtInvoicePattern.Text
            };

            if (Config_Working.AddOrUpdateProfile(accToAdd))
            {
                Status = "Đã lưu thông tin cấu hình";
                // Set before LoadConfigs because LoadConfigs reads SelectedProfileIndex to choose
                // the profile to show, so the saved profile stays selected.
                Config_Working.SelectedProfileIndex = Config_Working.IndexOf(txtCfgName.Text, true);
                LoadConfigs(true);
            }
            else
            {
                Status = "Lưu cấu hình không thành công.";
            }
        }

        private void btnDeleteConfig_Click(object sender, EventArgs e)
        {
            AccConfig? profile = cbbProfile.SelectedItem as AccConfig;
            if (profile == null)
            {
                Notif.MsgErr = $"Chưa chọn cấu hình";
                cbbProfile.Focus();
                return;
            }

            if (Config_Working.RemoveProfile(profile))
            {
                Status = $"Đã xóa {profile}";
                // No alert is passed, so an empty profile list after the deletion does not show a
                // load error; a saved index that is now out of range falls back to the default
                // profile.
                LoadConfigs(false);
            }
            else
            {
                Status = $"Không xóa được {profile}";
            }
        }

        private void btnExportConfig_Click(object sender, EventArgs e)
        {
            // Only "Yes" exports all profiles; any other answer exports the selected one.
            bool exportAll = Notif.MsgCfrm($"Bạn muốn xuất tất cả cấu hình không?\nChọn \"Yes\" để xuất tất cả, \"No\" để chỉ xuất cấu hình đang mở") == DialogResult.Yes;

            saveFileDialog.Filter = $"Tệp cấu hình|*.config";
            saveFileDialog.Title = $"Chọn vị trí lưu file cấu hình";
            // The suggested name is the product name, the current date as yyyyMMdd and "_profile",
            // with an "s" added when exporting all.
            saveFileDialog.FileName = $"{Application.ProductName}_{DateTime.Now:yyyyMMdd}_profile{(exportAll ? "s" : "")}";

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                bool exportSuccess = exportAll ? Config_Working.ExportProfiles(Config_Working.Profiles, saveFileDialog.FileName) : Config_Working.ExportProfile(Config_Working.SelectedProfile, saveFileDialog.FileName);
                Status = exportSuccess ? $"Đã xuất cấu hình thành công" : $"Xuất cấu hình không thành công";
                // The file's folder is opened whether or not the export succeeded.
                Utils.OpenFileLocation(saveFileDialog.FileName, false);
            }
        }

        private void btnImportConfig_Click(object sender, EventArgs e)
        {
            openFileDialog.Filter = $"Tệp cấu hình|*.config";
            openFileDialog.Title = $"Chọn file cấu hình để nhập";

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                bool importSuccess = Config_Working.ImportProfile(openFileDialog.FileName);
                if (importSuccess)
                {
                    // The combo is rebuilt only after a successful import.
                    LoadConfigs(true);
                }
                Status = importSuccess ? $"Nhập cấu hình thành công" : $"Nhập cấu hình không thành công";
            }
        }

        private void chkTaxCode_CheckedChanged(object sender, EventArgs e)
        {
            txtTaxCode.Enabled = chkTaxCode.Checked;
        }

        private void chkUrl_CheckedChanged(object sender, EventArgs e)
        {
            txtUrl.Enabled = chkUrl.Checked;
        }

        /// <summary>
        /// When the typed name belongs to another stored profile and the user does not confirm, the
        /// text is selected so it can be changed; "Yes" leaves it as is.
        /// </summary>
        private void txtCfgName_Leave(object sender, EventArgs e)
        {
            if (Config_Working.IndexOf(txtCfgName.Text, true) > -1 && txtCfgName.Text != cbbProfile.Text && Notif.MsgCfrm($"Tên cấu hình đã tồn tại. Nhấn \"Yes\" để ghi đè thông tin cấu hình?") != DialogResult.Yes)
                txtCfgName.SelectAll();
        }

        /// <summary>
        /// Shared by the tax code and URL boxes; the one whose Tag is "url" is the URL box. Each
        /// edit writes the derived value into the other box.
        /// </summary>
        private void InputTaxCodeOrUrl(object sender, EventArgs e)
        {
            if (sender is not TextBox txt)
                return;

            // A disabled box is ignored, so text written into it by the other box does not loop
            // back.
            if (!txt.Enabled)
                return;

            string val = txt.Text.Trim();

            if (val.StartsWith("https://"))
                val = val[8..];

            if (txt.Tag.ToString() == "url")
            {
                // The tax code is the part before the first dash: "123-x" gives "123", and text
                // without a dash is used whole.
                int dashIdx = val.IndexOf("-");
                txtTaxCode.Text = dashIdx == -1 ? val : val.Substring(0, dashIdx);
            }
            else
            {
                // Wraps the tax code in a fixed scheme and service suffix; an empty tax code
                // clears the URL.
                txtUrl.Text = val == string.Empty ? string.Empty : "https://" + val + "-tt78cadmin.vnpt-invoice.com.vn/publishservice.asmx";
            }
        }

        #endregion

        #region About tab

        /// <summary>
        /// The link comes from the sender's Tag; with no Tag the fixed home page is opened.
        /// </summary>
        private void OpenLink(object sender, EventArgs e)
        {
            string uri = (sender as Control)?.Tag?.ToString()?.Trim() ?? string.Empty;
            if (string.IsNullOrEmpty(uri))
            {
                uri = "https://invo26.example";
            }

            if (!Utils.OpenLink(uri))
            {
                Notif.MsgErr = "Không mở được link: " + uri;
                return;
            }
        }

        /// <summary>
        /// Shows the clicked picture and its Tag link in a modal viewer, using the logo when the
        /// sender has no image; the viewer is disposed after it closes.
        /// </summary>
        private void ViewQR(object sender, EventArgs e)
        {
            PictureBox? pic = sender as PictureBox;

            using FrmQrViewer frmQrView = new FrmQrViewer
            {
                QR = pic?.Image ?? Resources.logo,
                Link = pic?.Tag?.ToString() ?? string.Empty,
            };

            frmQrView.ShowDialog();
        }

        /// <summary>
        /// The sender's Tag names an embedded RTF resource, "Invo26.Documentation.{Tag}.rtf", which
        /// replaces the content of txtAboutContent.
        /// </summary>
        private void LoadDocumentationContent(object sender, EventArgs e)
        {
            string uri = (sender as Control)?.Tag?.ToString()?.Trim() ?? string.Empty;
            if (string.IsNullOrEmpty(uri))
            {
                txtAboutContent.Text = $"Không thể mở nội dung này. Hãy truy cập https://invo26.example để xem chi tiết hoặc liên hệ nhà phát hành để được hỗ trợ.";
                Notif.LogError($"LoadDocumentation error: File {uri} does not exist.");
                return;
            }

            try
            {
                using Stream? stream = Assembly.GetExecutingAssembly().GetManifestResourceStream($"Invo26.Documentation.{uri}.rtf");
                // Any exception from loading ends in the catch, which shows a fallback text and
                // logs the inner message.
                txtAboutContent.LoadFile(stream, RichTextBoxStreamType.RichText);
            }
            catch (Exception ex)
            {
                txtAboutContent.Text = $"Có lỗi khi mở nội dung này. Hãy truy cập https://invo26.example để xem chi tiết hoặc liên hệ nhà phát hành để được hỗ trợ.";
                Notif.LogError($"LoadDocumentation ({uri}) error: {Utils.GetInnerExMsg(ex)}");
            }
        }

        /// <summary>
        /// isSilent hides the "already latest" and connection-failure messages, but a newer version
        /// is always announced and the download page is opened.
        /// </summary>
        private async void CheckUpdate(bool isSilent)
        {
            (bool isSucceed, string message, VersionInfo verInfo) = await Updater.GetLastVersion("https://invo26.example/download/");
            if (isSucceed)
            {
                if (verInfo.IsNewerThan(Program.FileVersion))
                {
                    Notif.MsgInf = "Đã có phiên bản mới, vui lòng truy cập https://invo26.example/download/ để tải về.";
                    Utils.OpenLink("https://invo26.example/download/");
                    return;
                }

                if (!isSilent)
                {
                    Notif.MsgInf = "Bạn đang sử dụng phiên bản mới nhất";
                }
                return;
            }

            if (!isSilent)
            {
                Notif.MsgErr = "Không kết nối được đến máy chủ. Vui lòng truy cập https://invo26.example/download/ để tải phiên bản mới nhất.";
            }
        }

        /// <summary>
        /// The documentation is loaded first because LoadFile replaces all text; the version lines
        /// are appended after it so they stay visible.
        /// </summary>
        private async void btnNavChkUpdate_Click(object sender, EventArgs e)
        {
            LoadDocumentationContent(sender, e);

            txtAboutContent.AppendText("\nPhiên bản hiện tại: " + Program.ShortFileVersion + "\n");

            (bool isSucceed, string message, VersionInfo verInfo) = await Updater.GetLastVersion("https://invo26.example/download/");
            if (isSucceed)
            {
                if (verInfo.IsNewerThan(Program.FileVersion))
                {
                    txtAboutContent.AppendText($"\nTìm thấy phiên bản mới: {verInfo.VersionName}\n" +
                        $"Ngày phát hành: {verInfo.ReleaseDate}\n" +
                        $"Nội dung cập nhật:\n{verInfo.ReleaseDetails}\n" +
                        $"Truy cập https://invo26.example/download/ để tải phiên bản mới nhất");
                }
                else
                {
                    txtAboutContent.AppendText($"\nBạn đang sử dụng phiên bản mới nhất.\nTruy cập https://invo26.example/download/ để theo dõi thêm.");
                }
            }
            else
            {
                txtAboutContent.AppendText($"\nKhông kết nối được đến máy chủ. Hãy kiểm tra kết nối mạng và truy cập https://invo26.example/download/ để tải phiên bản mới nhất.");
            }
        }

        private void txtAboutContent_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            Utils.OpenLink(e.LinkText);
        }

        #endregion

        #region Download tab

        /// <summary>
        /// Keeps From &lt;= To by raising To, then rounds with Math.Round's default half-to-even
        /// rule, so 2.5 becomes 2.
        /// </summary>
        private void nudDownload_FromNo_ValueChanged(object sender, EventArgs e)
        {
            if (nudDownload_FromNo.Value > nudDownload_ToNo.Value)
                nudDownload_ToNo.Value = nudDownload_FromNo.Value;

            nudDownload_FromNo.Value = Math.Round(nudDownload_FromNo.Value, 0);
        }

        /// <summary>
        /// The mirror of the From handler: it lowers From when To drops below it, then rounds To.
        /// </summary>
        private void nudDownload_ToNo_ValueChanged(object sender, EventArgs e)
        {
            if (nudDownload_FromNo.Value > nudDownload_ToNo.Value)
                nudDownload_FromNo.Value = nudDownload_ToNo.Value;

            nudDownload_ToNo.Value = Math.Round(nudDownload_ToNo.Value, 0);
        }

        /// <summary>
        /// Accepts digits and control keys such as Backspace, so minus signs and decimal separators
        /// cannot be typed.
        /// </summary>
        private void NumericUpDown_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        /// <summary>
        /// Rebuilds the value from the digits of its text. The result falls back to Minimum when no
        /// digits remain or the digits do not fit an int, and is then clamped to [Minimum,
        /// Maximum]. Example: -5 becomes "5" and then 5 before clamping.
        /// </summary>
        private void NumericUpDownValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (sender is not NumericUpDown nud)
                return;

            string txtVal = nud.Value.ToString();
            txtVal = new string(txtVal.Where(char.IsDigit).ToArray());

            if (string.IsNullOrEmpty(txtVal))
            {
                txtVal = nud.Minimum.ToString();
            }

            if (!int.TryParse(txtVal, out int numVal))
                numVal = (int)nud.Minimum;

            if (numVal > nud.Maximum)
                numVal = (int)nud.Maximum;

            if (numVal < nud.Minimum)
                numVal = (int)nud.Minimum;

            nud.Value = numVal;
        }

        private void chkDownload_pdf_CheckedChanged(object sender, EventArgs e)
        {
            // Turning PDF on selects a single merged file and enables the merge choice; turning it
            // off also clears the multi-file choice.
            chkDownload_SingleFile.Checked = grpDownload_isMerge.Enabled = chkDownload_pdf.Checked;
            if (!chkDownload_pdf.Checked)
            {
                chkDownload_MultiFiles.Checked = false;
            }

            EnableSubfolderSelection();
        }

        private void chkDownload_html_CheckedChanged(object sender, EventArgs e)
        {
            EnableSubfolderSelection();
        }

        /// <summary>
        /// Turning subfolders off clears both modes. Turning them on with PDF selected and no mode
        /// chosen picks a default: by format for PDF alone, or for single-file PDF plus exactly one
        /// of XML or HTML (where by invoice number is disabled); by invoice number otherwise.
        /// </summary>
        private void chkDownload_SubFolder_CheckedChanged(object sender, EventArgs e)
        {
            radDownload_SubFolderByFormat.Enabled = radDownload_SubFolderByInvNo.Enabled = chkDownload_SubFolder.Checked;
            if (!chkDownload_SubFolder.Checked)
            {
                radDownload_SubFolderByInvNo.Checked = radDownload_SubFolderByFormat.Checked = false;
            }
            else
            {
                if (!radDownload_SubFolderByFormat.Checked && !radDownload_SubFolderByInvNo.Checked && chkDownload_pdf.Checked)
                {
                    if (chkDownload_xml.Checked || chkDownload_html.Checked)
                    {
                        if (chkDownload_MultiFiles.Checked || (chkDownload_xml.Checked && chkDownload_html.Checked))
                        {
                            radDownload_SubFolderByInvNo.Checked = true;
                        }
                        else
                        {
                            radDownload_SubFolderByInvNo.Enabled = radDownload_SubFolderByInvNo.Checked = false;
                            radDownload_SubFolderByFormat.Checked = true;
                        }
                    }
                    else
                    {
                        radDownload_SubFolderByFormat.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when subfolders are on. It chooses by invoice number when XML or HTML is also
        /// selected; otherwise it disables that mode and chooses by format. It does not look at the
        /// multi-file box's own state.
        /// </summary>
        private void chkDownload_MultiFiles_CheckedChanged(object sender, EventArgs e)
        {
            if (!chkDownload_SubFolder.Checked)
                return;

            if (chkDownload_html.Checked || chkDownload_xml.Checked)
            {
                radDownload_SubFolderByInvNo.Enabled = radDownload_SubFolderByInvNo.Checked = true;
            }
            else
            {
                radDownload_SubFolderByInvNo.Enabled = false;
                radDownload_SubFolderByFormat.Checked = true;

            }
        }

        private void btnDownload_ChooseDestination_Click(object sender, EventArgs e)
        {
            ChooseDestination();
        }

        /// <summary>
        /// Returns an empty string when the dialog is canceled and leaves the destination box
        /// unchanged; on OK it writes the path into the box and returns it.
        /// </summary>
        private string ChooseDestination()
        {
            folderBrowserDialog.Description = "Chọn vị trí lưu hóa đơn tải về";
            folderBrowserDialog.SelectedPath = "";

            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return string.Empty;
            }

            return txtDownload_Destination.Text = folderBrowserDialog.SelectedPath;
        }

        /// <summary>
        /// Checks the download options in order and focuses the first failing control. It can
        /// change state: a PDF with no merge choice asks the user and checks the chosen box, and an
        /// empty destination opens the folder dialog.
        /// </summary>
        private bool ValidateDownloaderInput()
        {
            if (txtDownload_InvPattern.Text.Trim() == string.Empty)
            {
                Notif.MsgErr = "Không được để trống mẫu hóa đơn";
                txtDownload_InvPattern.Focus();

                return false;
            }

            if (txtDownload_InvSerial.Text.Trim() == string.Empty)
            {
                Notif.MsgErr = "Không được để trống ký hiệu hóa đơn";
                txtDownload_InvSerial.Focus();

                return false;
            }

            // Zero is rejected as an invoice number, so the range starts at 1.
            if (nudDownload_FromNo.Value < 1)
            {
                Notif.MsgErr = "Dải số hóa đơn không đúng";
                nudDownload_FromNo.Focus();

                return false;
            }

            if (nudDownload_ToNo.Value < 1)
            {
                Notif.MsgErr = "Dải số hóa đơn không đúng";
                nudDownload_ToNo.Focus();

                return false;
            }

            if (nudDownload_FromNo.Value > nudDownload_ToNo.Value)
            {
                Notif.MsgErr = "Dải số hóa đơn không đúng, số cuối phải không nhỏ hơn số đầu";
                nudDownload_ToNo.Focus();

                return false;
            }

            if (!chkDownload_xml.Checked && !chkDownload_pdf.Checked && !chkDownload_html.Checked)
            {
                Notif.MsgErr = "Chưa chọn định dạng hóa đơn tải về";
                chkDownload_pdf.Focus();

                return false;
            }

            if (chkDownload_pdf.Checked && !chkDownload_MultiFiles.Checked && !chkDownload_SingleFile.Checked)
            {
                // "Cancel" or closing the prompt fails validation; "Yes" and "No" set the matching
                // box and continue.
                var msg = Notif.MsgCfrm("Bạn có muốn gộp tất cả hóa đơn tải về thành 1 file pdf không?\nNhấn \"Yes\" để gộp tất cả hóa đơn thành 1 file pdf\nNhấn \"No\" để lưu thành từng file\nNhấn \"Cancel\" để chọn lại", true);
                switch (msg)
                {
                    case DialogResult.Yes:
                        chkDownload_SingleFile.Checked = true;
                        break;
                    case DialogResult.No:
                        chkDownload_MultiFiles.Checked = true;
                        break;
                    default:
                        chkDownload_SingleFile.Focus();
                        return false;
                }
            }

            if (chkDownload_SubFolder.Checked && !radDownload_SubFolderByInvNo.Checked && !radDownload_SubFolderByFormat.Checked)
            {
                Notif.MsgErr = "Bạn chưa chọn cách tạo thư mục con";
                chkDownload_SubFolder.Focus();

                return false;
            }

            // Canceling the folder dialog fails validation without a message.
            if (txtDownload_Destination.Text.Trim() == string.Empty && ChooseDestination() == string.Empty)
            {
                return false;
            }

            return true;
        }
        #endregion
    }
}
