namespace Invo26
{
    partial class FrmMain
    {
        /// <summary>
        /// Percent is capped at 100, so 150 shows as "[100%] msg". Zero or below shows the message
        /// with no prefix. An empty msgResult adds nothing to the results box.
        /// </summary>
        void UpdateDownloadStatus(int percent, string message, string msgResult)
        {
            processedCount = percent < 100 ? percent : 100;
            if (processedCount > 0) Status = $"[{processedCount}%] {message}";
            else Status = message;
            if (!string.IsNullOrEmpty(msgResult)) AppendResult(msgResult, rtbDownload_Results);
        }

        #region tải hóa đơn
        void btnDownload_Start_Click(object sender, EventArgs? e)
        {
            // The form stays disabled from here, so every later exit, whether it returns early or
            // fails, must set EnableForm back to true.
            EnableForm = false;
            if (!ValidateDownloaderInput())
            {
                EnableForm = true;
                return;
            }

            // Created on the UI thread, so Progress<T> sends each report back to that thread's
            // context.
            var dlInvProgress = new Progress<(int, string, string)>(p => UpdateDownloadStatus(p.Item1, p.Item2, p.Item3));
            var config = Config_Working.SelectedProfile;
            if (config == null)
            {
                Notif.MsgErr = "Chưa chọn cấu hình";
                cbbProfile.Focus();
                EnableForm = true;
                return;
            }

            UpdateDownloadStatus(0, "Đang chuẩn bị công cụ", "");
            var dlConfig = new DownloadInvoicesConfigModel()
            {
                Domain = Utils.GetDomain(config.Url),
                WsUsername = config.WsUsername,
                WsPassword = config.WsPassword,
                InvSerial = txtDownload_InvSerial.Text,
                InvPattern = txtDownload_InvPattern.Text,
                FromNo = (int)nudDownload_FromNo.Value,
                ToNo = (int)nudDownload_ToNo.Value,
                SavePdf = chkDownload_pdf.Checked,
                SaveXML = chkDownload_xml.Checked,
                SaveHtml = chkDownload_html.Checked,
                SaveMultiPdf = chkDownload_MultiFiles.Checked,
                SaveSinglePdf = chkDownload_SingleFile.Checked,
                SubFolderMode = chkDownload_SubFolder.Checked
                              ? (radDownload_SubFolderByFormat.Checked ? CreateSubFolderMode.ByFormat : CreateSubFolderMode.ByInvNo)
                              : CreateSubFolderMode.None,
                OutputPath = txtDownload_Destination.Text,
            };
            try
            {
                if (dlConfig.SavePdf)
                {
                    // wkhtmltopdf is located and checked before any download. The download starts
                    // only after that check succeeds, and each failing branch re-enables the form
                    // itself.
                    Zalnenor.Wkhtmltopdf.WkWorking.Config(System.IO.Path.Combine(Program.AppDataDir, "wk"), dlInvProgress).ContinueWith(t =>
                    {
                        if (t.IsCompletedSuccessfully)
                        {
                            var setup = t.Result;
                            if (!setup.Success)
                            {
                                Notif.MsgErr = $"Có lỗi khi tải hóa đơn. Hãy thử lại.";
                                Notif.LogError(setup.Message);
                                EnableForm = true;
                            }
                            else
                            {
                                // On success the form stays disabled, and DownloadInvoices
                                // re-enables it when the download ends.
                                DownloadInvoices(dlConfig, dlInvProgress);
                            }
                        }
                        else
                        {
                            Notif.LogError("wkConfigError", t.Exception);
                            Notif.MsgErr = $"Có lỗi khi tải hóa đơn. Hãy thử lại.";
                            EnableForm = true;
                        }
                    });
                }
                else
                {
                    DownloadInvoices(dlConfig, dlInvProgress);
                }
            }
            catch (Exception ex)
            {
                Notif.LogError("uploadError", ex); Notif.MsgErr = ex.Message;
                EnableForm = true;
            }
        }
        /// <summary>
        /// Runs the download and reports its outcome. The form is re-enabled whatever the outcome.
        /// </summary>
        void DownloadInvoices(DownloadInvoicesConfigModel dlConfig, IProgress<(int, string, string)> dlInvProgress)
        {
            OutputInvoiceDownloader_v2.DownloadOutputInvoices(dlConfig, dlInvProgress).ContinueWith(t =>
            {
                if (t.IsCompletedSuccessfully)
                {
                    var r = t.Result;
                    // Percent 0 shows the final message without a percent prefix.
                    if (r.IsSuccess)
                        UpdateDownloadStatus(0, "Hoàn thành tải hóa đơn", r.Message);
                    else
                        UpdateDownloadStatus(0, "Lỗi tải tải hóa đơn", r.Message);
                }
                else
                {
                    // A faulted or cancelled task has its details logged, and the user sees only a
                    // generic message.
                    Notif.LogError("downloadError", t.Exception);
                    UpdateDownloadStatus(0, "Lỗi tải tải hóa đơn", "Có lỗi khi tải hóa đơn. Hãy thử lại.");
                }
                if (t.IsCompleted) EnableForm = true;
            });
        }
        #endregion

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
