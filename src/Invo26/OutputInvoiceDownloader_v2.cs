/*
 * Downloads a numbered range of output invoices from a SOAP web service and saves them as HTML,
 * PDF and merged-PDF files. DownloadOutputInvoices resets the shared static state, checks the
 * config and creates the folders. It then lists the invoice tokens in blocks of 100 numbers and
 * starts 20 workers that fetch each invoice's view into a temporary folder. Failed tokens get up
 * to five more rounds with 20 workers and then two single-worker rounds. Finish sorts the
 * temporary PDFs, merges them if asked, copies each format to the output folders and deletes the
 * temporary folder only when every copy worked.
 */
using ClosedXML.Excel;
using Zalnenor.Wkhtmltopdf;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using System.IO;
using System.Net;
using System.Security;
using System.Threading;
using System.Xml;
using static Zalnenor.Wkhtmltopdf.WkWorking;

namespace Invo26
{
    static class OutputInvoiceDownloader_v2
    {
        /// <summary>
        /// The run's config. TempFolder and every web call read it, so it must be set before any of
        /// them runs.
        /// </summary>
        static DownloadInvoicesConfigModel? DlConfig;
        /// <summary>
        /// Shared by all workers during a run. It collects the saved temporary paths, the success
        /// count and the (token, reason) error pairs that the retry rounds read back.
        /// </summary>
        static DownloadOutputInvoicesResults Results;

        #region Temp
        static string _tempFolderPath =  string.Empty;
        /// <summary>
        /// Built once per run and cached until Reset clears it. DlConfig must be set before first use
        /// because the name is based on OutputPath.
        /// </summary>
        static string TempFolder 
        {
            get 
            {
                if(!string.IsNullOrWhiteSpace(_tempFolderPath)) return _tempFolderPath;
                // The timestamp suffix gives each run a new folder name, so files from an earlier
                // run that was not deleted are not mixed in.
                var tmp = ".ntmp"+ DateTime.Now.ToBinary().ToString();

                _tempFolderPath = Path.Combine(DlConfig.OutputPath, tmp);
                // When the output path holds non-ASCII characters, the temporary files go
                // elsewhere. They go under D:\ when Utils.IsInternalDrive accepts it, otherwise
                // under an invo26 folder beside the common documents folder, and the getter throws
                // when that parent folder does not exist.
                if (Utils.HasNonASCII(_tempFolderPath)) {
                    _tempFolderPath = @"D:\";
                    if(Utils.IsInternalDrive(_tempFolderPath)) _tempFolderPath = @"D:\" + tmp;
                    else
                    {
                        _tempFolderPath = Path.GetDirectoryName( System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) );
                        if (Directory.Exists(_tempFolderPath)) _tempFolderPath = Path.Combine(_tempFolderPath, @"invo26" + @"\" + tmp);
                        else throw new Exception("Không tìm thấy thư mục " +_tempFolderPath +" để lưu tạm hóa đơn.");
                    }
                }
                return _tempFolderPath;
            }
        }

        /// <summary>
        /// Guards Results.InvoicesCount, which several workers increment at the same time.
        /// </summary>
        private static  object _invoiceCountIncrementLock = new object ();

        /// <summary>
        /// Shared cursor into the token list being worked on. It holds the last index claimed, so
        /// -1 means nothing is taken yet, and it must be reset before each round.
        /// </summary>
        private static int idxInvToken = -1;

        //Replace the add to list operation by one below because list<T>Add is not Thread Safe
        private static void SafeAddToList(List<string> lst, string value)
        {
            // Locks on the list itself, so every writer to the same list is serialized against the
            // others.
            lock (lst) lst.Add(value );
        }

        private static void SafeAddToList(List<(string, string)> lst, (string, string) value)
        {
            lock (lst) lst.Add(value);
        }

        #endregion

        /// <summary>
        /// All state is static and shared by every call, so this reset at the start of a run is the
        /// only thing that keeps one run's temp folder, results and cursor out of the next.
        /// </summary>
        private static void Reset()
        {
            DlConfig = null;
            _tempFolderPath = string.Empty;
            Results = new DownloadOutputInvoicesResults();
            idxInvToken = -1;
        }

        #region Main task
        /// <summary>
        /// Entry point. It returns an error result, without throwing, for a null config or folders
        /// that cannot be created.
        /// </summary>
        public static async Task<DownloadOutputInvoicesResults> DownloadOutputInvoices(DownloadInvoicesConfigModel dlConfig, IProgress<(int PercentComplete, string State, string MininoteMessage)> progress)
        {
            // Reset runs before DlConfig is assigned, so a stale TempFolder from the previous run
            // is not reused.
            Reset();
            progress.Report((0, "Tạo thư mục đầu ra", "Đang kiểm tra cấu hình"));
            DlConfig = dlConfig;
            if(DlConfig == null)
            {
                progress.Report((0, "Cấu hình không đúng", "Không tìm thấy thông tin cấu hình"));
                Notif.LogError("DlConfig=null" );
                return DownloadOutputInvoicesResults.ErrorResult("Không tìm thấy thông tin cấu hình tải về");
            }
            // CreateOutputFolders reads TempFolder, which needs DlConfig.OutputPath, so it must
            // come after the assignment above.
            if(!CreateOutputFolders())
            {
                progress.Report((0, "Không tạo được thư mục đầu ra", "Không tạo được thư mục đầu ra"));
                return DownloadOutputInvoicesResults.ErrorResult("Không tạo được thư mục đầu ra");
            }

            // The range is normalised. For example FromNo 50 and ToNo 10 become 10 to 50.
            if (DlConfig.FromNo > DlConfig.ToNo) (DlConfig.FromNo, DlConfig.ToNo) = (DlConfig.ToNo, DlConfig.FromNo);
            // Numbers start at 1. For example FromNo 0 and ToNo 0 become 1 and 1, and FromNo -3
            // with ToNo -1 also become 1 and 1.
            if (DlConfig.FromNo < 1)
            {
                DlConfig.FromNo = 1;
                if (DlConfig.ToNo < DlConfig.FromNo) DlConfig.ToNo = DlConfig.FromNo;
            }
            // FromNoToNo is the only arm, so any other mode makes the switch expression throw
            // SwitchExpressionException.
            return DlConfig.DownloadMode switch
            {
                DownloadInvMode.FromNoToNo => await DownloadOutputInvoicesFromNoToNo(progress)
            };
        }

        /// <summary>
        /// The progress bar is split three ways: listing covers 5 to 20 percent, downloading 20 to
        /// 90, and Finish 90 to 100.
        /// </summary>
        static async Task<DownloadOutputInvoicesResults> DownloadOutputInvoicesFromNoToNo(IProgress<(int PercentComplete, string State, string MininoteMessage)> progress)
        {
            return await Task.Run(async () =>
            {
                int dlPercentStart = 20;
                int dlPercentEnd = 90;

                // lấy danh sách mã fkey
                var listInv = await getListInvFromNoToNo(progress, 5, dlPercentStart);
                if (!listInv.Success) return DownloadOutputInvoicesResults.ErrorResult(listInv.message);

                var lstAllInvToken = listInv.Item4;
                var countListInv = listInv.Item3;

                if (lstAllInvToken == null || countListInv < 1)
                {
                    progress.Report((0, "Không tìm thấy hóa đơn thỏa mãn", "Không tìm thấy hóa đơn thỏa mãn"));
                    Notif.LogError("Không tìm thấy hóa đơn thỏa mãn: lstAllInvToken" + (lstAllInvToken == null ? "=null" : ".Count = 0"));
                    return DownloadOutputInvoicesResults.ErrorResult("Không tìm thấy hóa đơn thỏa mãn");
                }

                // tải từng hóa đơn
                progress.Report((dlPercentStart, $"Đang tải {countListInv} hóa đơn", $"Tìm thấy {countListInv} hóa đơn. Bắt đầu tải..."));
                // For example 35 invoices give (90 - 20) / 35 = 2 percent per processed invoice.
                double percentPerInv = (dlPercentEnd - dlPercentStart) * 1.0 / countListInv;
                Results.LstInvoicesCount = countListInv;
                int countInvProcessed = 0;
                // Workers report from several threads, so the processed count is raised with
                // Interlocked. Every report with increaseCount true moves the bar one invoice
                // forward.
                var dlInvProgress = new Progress<(bool increaseCount, string state, string message)>(p =>
                {
                    if (p.increaseCount) Interlocked.Increment(ref countInvProcessed);
                    progress.Report(((int)(dlPercentStart + percentPerInv * countInvProcessed), p.state, p.message));
                });
                var dlInvLink = Utils.CreateURL(DlConfig.Domain, "/portalservice.asmx?op=getInvViewNoPay"); 
                
                var tasks = new List<Task>();
                idxInvToken = -1;
                int tskCount = 1;
                // Twenty workers share one list and the idxInvToken cursor. They start 500 ms
                // apart so their requests do not begin together.
                while (tskCount < 21) { tasks.Add(downloadListInvFromFkey(lstAllInvToken, dlInvLink, dlInvProgress)); await Task.Delay(500); tskCount++; }

                await Task.WhenAll(tasks);

                // Up to five parallel retry rounds run, and only while errors remain. Each round
                // reads the failed keys before Errors is cleared, so new failures are collected
                // afresh.
                for (int retryCount = 1; retryCount < 6 && Results.ErrorsCount > 0; retryCount++)
                {
                    var lstInvErr = Results.ListInvFkeyError;
                    // Progress restarts from the success count, so retried invoices move the bar
                    // forward again.
                    countInvProcessed = Results.InvoicesCount;
                    progress.Report((85, $"Đang thử lại {lstInvErr.Count} hóa đơn lỗi", $"Có {lstInvErr.Count} hóa đơn bị lỗi, đang thử lại lần {retryCount}"));
                    Results.Errors.Clear();
                    idxInvToken = -1;
                    tskCount = 1;
                    while (tskCount < 21) { tasks.Add(downloadListInvFromFkey(lstInvErr, dlInvLink, dlInvProgress)); await Task.Delay(500); tskCount++; }
                    await Task.WhenAll(tasks);
                }
                
                //final round single thread
                for (int retryCount = 1; retryCount < 3 && Results.ErrorsCount > 0; retryCount++)
                {
                    var lstInvErr = Results.ListInvFkeyError;
                    countInvProcessed = Results.InvoicesCount;
                    progress.Report((85, $"Đang thử lại {lstInvErr.Count} hóa đơn lỗi", $"Có {lstInvErr.Count} hóa đơn bị lỗi, đang thử lại lần {retryCount}"));
                    Results.Errors.Clear();
                    idxInvToken = -1;
                    await downloadListInvFromFkey(lstInvErr, dlInvLink, dlInvProgress);
                }

                progress.Report((dlPercentEnd, $"Đang sắp xếp {Results.InvoicesCount} hóa đơn đã tải",
                    $"Đã tải {Results.InvoicesCount}/{Results.LstInvoicesCount} hóa đơn." 
                    +(Results.ErrorsCount > 0 ? $"\n{Results.LstInvoicesCount -Results.InvoicesCount} hóa đơn có lỗi gồm:\n{Results.ListErrors}" : "") ));
                Finish(progress);

                // IsSuccess is set inside the expression, and it is true only when no errors
                // remain after all retries.
                Results.Message = $"Đã tải thành công {Results.InvoicesCount}/{Results.LstInvoicesCount} hóa đơn."
                    + ((Results.IsSuccess = Results.ErrorsCount == 0) ? "" : "Hoàn thành. Số hóa đơn có lỗi gồm:\n" + Results.ListErrors);
                return Results;
            });
        }
        #endregion

        #region Create Output Folder
        /// <summary>
        /// Reading TempFolder can itself throw. That happens inside the try, so the failure comes
        /// back as false.
        /// </summary>
        static bool CreateTempFolder()
        {
            try
            {
                Directory.CreateDirectory(TempFolder);
                return true;
            }
            catch (Exception ex)
            {
                Notif.LogError("Không tạo được thư mục TempFolder = " + TempFolder + ".", ex);
                return false;
            }
        }

        /// <summary>
        /// It is called once at start-up and again before each save. Directory.CreateDirectory does
        /// nothing for a folder that exists, so the repeat calls only recreate folders that have
        /// gone missing.
        /// </summary>
        static bool CreateOutputFolders()
        {
            if (DlConfig == null)
            {
                Notif.LogError("Không tạo được thư mục lưu hóa đơn tải về do DlConfig=null");
                return false;
            }
            try
            {
                if (!Directory.Exists(DlConfig.OutputPath))
                    Directory.CreateDirectory(DlConfig.OutputPath);
            }
            catch (Exception ex)
            {
                Notif.LogError("Không tạo được thư mục " + DlConfig.OutputPath + ".", ex);
                return false;
            }

            try
            {
                if (!CreateTempFolder())
                {
                    Notif.LogError($"Không tạo được thư mục " + TempFolder + ".");
                    return false;
                }
            }
            catch (Exception ex)
            {
                Notif.LogError($"Không tạo được thư mục " + TempFolder + ".", ex);
                return false;
            }

            return true;
        }
        #endregion

        #region Tìm hóa đơn dựa theo block các số nhỏ
        /// <summary>
        /// Splits the range into blocks of at most 100 numbers. For example 1 to 250 gives (1,100),
        /// (101,200) and (201,250), and 5 to 5 gives (5,5).
        /// </summary>
        static List<(int start, int end)> ListArr100(int start, int end)
        {
            if(start > end) (start , end) = (end, start);
            var arr = new List<(int start, int end)>();
            for (int i = start; i <= end; i += 100)
            {
                arr.Add((i, Math.Min(i + 99, end)));
            }
            return arr;
        }
        /// <summary>
        /// Returns the tokens of every invoice found in the range. Any block that cannot be fetched
        /// fails the whole listing, with a null list and a count of 0.
        /// </summary>
        static async Task<(bool Success, string message, int countListInv, List<string> listInvoiceTokens)> getListInvFromNoToNo(
            IProgress<(int PercentComplete, string State, string MininoteMessage)> progress, int percentStart = 0, int percentMax = 20)
        {
            progress.Report((percentStart, $"Đang tải danh sách hóa đơn", $"Tải danh sách hóa đơn..."));
            int countListInv = 0;
            return await Task.Run(() =>
            {
                try
                {
                    var arr = ListArr100(DlConfig.FromNo, DlConfig.ToNo);

                    int arrCount = arr.Count;
                    var listInvoiceTokens = new List<string>();

                    string link = Utils.CreateURL(DlConfig.Domain, "/portalservice.asmx?op=listInvFromNoToNo");
                    Notif.LogError(link);
                    // For example 5 to 20 percent with 3 blocks gives 5 per block, so the reports
                    // show 5, 10 and 15.
                    double percentPerStep = ((percentMax - percentStart) * 1.0) / arrCount;

                    for (int i = 0; i < arrCount; i++)
                    {
                        progress.Report(((int)(percentStart + (i * percentPerStep)),
                            $"Đang lấy danh sách từ " + DlConfig.FromNo + " đến " + DlConfig.ToNo, ""));
                        var temp = arr[i];
                        var xmlRes = CallWebservice_ListInvFromNoToNo(link, temp.start, temp.end);
                        int count = 1;
                        // The block is asked again while the service answers "ERR:1", up to 20
                        // calls in all. If the last answer is still "ERR:1", LoadXml below throws
                        // and the catch turns it into a failed listing.
                        while (string.Equals(xmlRes, "ERR:1") && count < 20)
                        {
                            xmlRes = CallWebservice_ListInvFromNoToNo(link, temp.start, temp.end);
                            count++;
                        }
                        if (string.IsNullOrEmpty(xmlRes))
                        {
                            progress.Report((0, "Không lấy được token hóa đơn", "Không lấy được token hóa đơn từ " + temp.start + " đến " + temp.end));
                            return (false, "Không lấy được token hóa đơn từ " + temp.start + " đến " + temp.end, 0, null);
                        }
                        XmlDocument xdoc = new XmlDocument();
                        xdoc.LoadXml(xmlRes);
                        // Tokens are read from invToken elements two levels below the root
                        // element. Other elements are ignored, so countListInv always equals the
                        // list's length.
                        foreach (XmlNode node in xdoc.DocumentElement.ChildNodes)
                        {
                            foreach (XmlNode childNode in node)
                            {
                                if (childNode.Name == "invToken")
                                {
                                    listInvoiceTokens.Add(childNode.InnerText);
                                    countListInv++;
                                }
                            }
                        }
                    }
                    return (true, "success", countListInv, listInvoiceTokens);
                }
                catch (Exception ex)
                {
                    Notif.LogError("Có lỗi khi lấy danh sách hóa đơn.", ex);
                    progress.Report((0, "Có lỗi khi lấy danh sách hóa đơn", "Có lỗi khi lấy danh sách hóa đơn"));
                    return (false, "Có lỗi khi lấy danh sách hóa đơn", 0, null);
                }

            });
        }
        /// <summary>
        /// Posts one listing request and returns the text content of the SOAP response. The caller
        /// parses that text again as XML. Any transport or parse error is logged and gives null.
        /// </summary>
        static string CallWebservice_ListInvFromNoToNo(string link, int fromNo, int toNo)
        {
            using WebClient client = new WebClient();
            client.Headers.Add("SOAPAction", "\"http://tempuri.org/listInvFromNoToNo\"");
            client.Headers.Add("Content-Type", "text/xml; charset=utf-8");

            // SecurityElement.Escape keeps config values with <, & or quotes from breaking the
            // hand-built XML body.
            string body = PostWS(@"<listInvFromNoToNo xmlns='http://tempuri.org/'><invFromNo>" + fromNo.ToString()
                                + @"</invFromNo><invToNo>" + toNo.ToString() + @"</invToNo><invPattern>" + SecurityElement.Escape(DlConfig.InvPattern)
                                + @"</invPattern><invSerial>" + SecurityElement.Escape(DlConfig.InvSerial) + @"</invSerial><userName>" + SecurityElement.Escape(DlConfig.WsUsername) + @"</userName><userPass>" + SecurityElement.Escape(DlConfig.WsPassword)
                                + @"</userPass></listInvFromNoToNo>");
            byte[] dataBody = System.Text.Encoding.UTF8.GetBytes(body);

            try
            {
                byte[] responsedata = client.UploadData(link, dataBody);
                var response = System.Text.Encoding.Default.GetString(responsedata);
                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(response);
                client.Dispose();
                return xdoc.InnerText;
            }
            catch (Exception ex)
            {
                Notif.LogError("Không lấy được token hóa đơn từ " + fromNo.ToString() + " đến " + toNo.ToString() + ".", ex);
                return null;
            }
        }
        /// <summary>
        /// Wraps a request element in a SOAP 1.1 envelope and body, the form both service calls
        /// send.
        /// </summary>
        static string PostWS(string body)
        {
            return (@"<?xml version=""1.0"" encoding=""utf-8""?>
                        <soap:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""
                        xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" 
                        xmlns:soap=""http://schemas.xmlsoap.org/soap/envelope/"">
                          <soap:Body>" + body + "</soap:Body></soap:Envelope>");
        }
        #endregion

        #region Download Invoices
        /// <summary>
        /// One worker. It claims tokens one by one until the list is used up and records every
        /// outcome in Results, either as a saved file or as an error pair.
        /// </summary>
        static async Task downloadListInvFromFkey(List<string> lstInvToken, string link, IProgress<(bool increaseCount, string state, string message)> dlInvProgress)
        {
            await Task.Run(async () => 
            { 
                int last = lstInvToken.Count - 1;
                // This check only avoids needless increments. The claim and the bound check below
                // are what decide.
                while (idxInvToken < last)
                {
                    // Each worker takes its own index, so no token is taken twice or past the end.
                    int idx = Interlocked.Increment(ref idxInvToken);
                    if (idx > last) break;
                    string fKey = lstInvToken[idx];
                    
                    string response = "";
                    try
                    {
                        // Calls again while the service answers "ERR:1", up to 20 calls as the listing
                        // does. A null or blank answer, or a last "ERR:1", is recorded as a failed
                        // download.
                        int calls = 1;
                        do
                        {
                            response = callWebservice_GetInvViewNoPay(link, fKey);
                        }
                        while (string.Equals(response, "ERR:1") && calls++ < 20);
                        // A blank answer, or "ERR:1" after the last try, is counted as processed
                        // for progress but stored as an error so a retry round picks it up.
                        if (string.IsNullOrWhiteSpace(response) || string.Equals(response, "ERR:1"))
                        {
                            dlInvProgress.Report((true, "Không tải được " + fKey, ""));
                            SafeAddToList(Results.Errors, (fKey, "tải không thành công"));
                        }
                        else
                        {
                            // The token is stripped to letters and digits to make the file name.
                            // GetPdfFiles later parses the number back out of that name.
                            if (!SaveTempFile(Utils.KeepLettersDigits(fKey), response))
                            {
                                dlInvProgress.Report((true, "Không lưu được " + fKey, ""));
                                SafeAddToList(Results.Errors, (fKey, "lưu không thành công"));
                            }
                            else
                            {
                                dlInvProgress.Report((true, "Đã tải " + fKey, ""));
                                lock (_invoiceCountIncrementLock) { Results.InvoicesCount++; }
                                
                            }
                        }

                        // hạn chế bị block, phải chờ ít nhất 18 giây
                        await Task.Delay(19000); 
                    }
                    catch (Exception ex)
                    {
                        Notif.LogError("Có lỗi khi tải "+ fKey +".", ex);
                        dlInvProgress.Report((true, "Có lỗi khi tải " + fKey, ""));
                        SafeAddToList(Results.Errors, (fKey, $"Có lỗi khi tải"));
                    }
                }
            });
        }
        /// <summary>
        /// Posts one view request for a token and returns the text content of the response, which
        /// is saved as the invoice's HTML. Any error is logged and gives null.
        /// </summary>
        static string callWebservice_GetInvViewNoPay(string link, string invToken)
        {
            using WebClient client = new WebClient();
            client.Headers.Add("SOAPAction", "\"http://tempuri.org/getInvViewNoPay\"");
            client.Headers.Add("Content-Type", "text/xml; charset=utf-8");

            string body = PostWS(@"<getInvViewNoPay xmlns='http://tempuri.org/'><invToken>" + SecurityElement.Escape(invToken)
                                 + @"</invToken><userName>" + SecurityElement.Escape(DlConfig.WsUsername) + @"</userName><userPass>" + SecurityElement.Escape(DlConfig.WsPassword)
                                 + @"</userPass></getInvViewNoPay>");

            byte[] dataBody = System.Text.Encoding.UTF8.GetBytes(body);

            try
            {
                byte[] responsedata = client.UploadData(link, dataBody);
                string response = System.Text.Encoding.UTF8.GetString(responsedata);
                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(response); 
                client.Dispose();
                return xdoc.InnerText;
            }
            catch (Exception ex)
            {
                Notif.LogError( $"Không lấy được hóa đơn fKey= "+ invToken +".\nLỗi " + Utils.GetInnerExMsg(ex));
                return null;
            }
        }

        #endregion

        #region Save File

        /// <summary>
        /// Empty content counts as a failure. The result is true only when every requested format
        /// was written.
        /// </summary>
        static bool SaveTempFile(string fileName, string content)
        {
            if (string.IsNullOrEmpty(content)) return false;
            CreateOutputFolders();
            bool isSuccess = true;
            // Finish copies the saved view for XML as well as for HTML.
            if ((DlConfig.SaveHtml || DlConfig.SaveXML) && !SaveToHtml(Path.Combine(TempFolder, fileName + ".html"), content))
            {
                isSuccess = false;
            }

            // The PDF is rendered from an HTML file in TempFolder, so it comes after the HTML save
            // above.
            if (DlConfig.SavePdf && !SaveToPdf(Path.Combine(TempFolder, fileName + ".pdf"), content))
            {
                isSuccess = false;
            }
            return isSuccess;
        }

        static bool SaveToHtml(string path, string content)
        {
            try
            {
                // An existing file is not overwritten. Utils.GenNewFileName supplies another name,
                // and that name is the one recorded.
                if (File.Exists(path)) path = Utils.GenNewFileName(path);
                File.WriteAllText(path, content);
                SafeAddToList(Results.TempHTMLs, path );
                return true;
            }
            catch (Exception ex)
            {
                Notif.LogError("Không lưu được html: " + path, ex);
                return false;
            }
        }

        /// <summary>
        /// Renders the PDF from an HTML file with the same base name. It reuses the file SaveToHtml
        /// wrote, or writes one when only PDF output is on. That extra HTML is not recorded in
        /// TempHTMLs and goes away with the temp folder.
        /// </summary>
        static bool SaveToPdf(string path, string content)
        {
            try
            {
                if (File.Exists(path)) path = Utils.GenNewFileName(path);
                string htmlPath = Path.Combine(TempFolder, Path.GetFileNameWithoutExtension(path) + ".html");
                if (!File.Exists(htmlPath))
                {
                    File.WriteAllText(htmlPath, content);
                }
                // The page setup comes from WkWorking.PaperOptions, and HtmlFileToPdf reports
                // failure through its result pair, not through an exception.
                var (success, message) = HtmlFileToPdf(htmlPath, path, PaperOptions("A4", "15mm", "10mm", "10mm", "10mm"));
                if (!success)
                {
                    Notif.LogError( $"HtmlFileToPdf({htmlPath}, {path}, {PaperOptions("A4", "15mm", "10mm", "10mm", "10mm")}) error: {message}");
                    return false;
                }
                SafeAddToList(Results.TempPDFs, path);
                return true;
            }
            catch (Exception ex)
            {
                Notif.LogError("Không lưu được file " + path + ".", ex);
                return false;
            }
        }

        static bool SaveToXml(string path, string content)
        {
            return false;
        }

        #endregion

        #region Finish

        /// <summary>
        /// Runs once after all download rounds. A failed merge is reported but does not stop the
        /// copies, and a failed copy keeps the temp folder and opens it so the files can be
        /// reached.
        /// </summary>
        static void Finish(IProgress<(int PercentComplete, string State, string MininoteMessage)> progress)
        {
            #region all invoices into single PDF
            // The sort runs even without a merged PDF, because it also reorders Results.TempPDFs
            // for the per-invoice copy below.
            var files = GetPdfFiles();
            if (DlConfig.SaveSinglePdf)
            {
                //all invoices into single PDF
                progress.Report((90, $"Đang gộp file", $"Đang tạo file pdf tổng"));
                var singlePdf = MergePdfs(files);
                if (singlePdf == "")
                {
                    progress.Report((90, $"Không gộp được file pdf", $"Không gộp được file pdf"));
                }
                else
                {
                    progress.Report((95, $"Đã gộp pdf", $"Pdf mới tạo được lưu tại " + singlePdf));
                    Utils.OpenFileLocation(singlePdf);
                }
            } 
            #endregion

            #region pdf files
            string des; bool saveResult = true;
            if (DlConfig.SaveMultiPdf)
            {
                des = DlConfig.SubFolderMode == CreateSubFolderMode.ByFormat ? Path.Combine(DlConfig.OutputPath, @"pdf")
                    : DlConfig.OutputPath;
                // When a merged PDF is also made, single PDFs go into a details subfolder. For
                // example ByFormat gives OutputPath\pdf\details, while ByInvNo keeps one folder
                // per invoice.
                if (DlConfig.SaveSinglePdf && DlConfig.SubFolderMode != CreateSubFolderMode.ByInvNo) des = Path.Combine(des, @"details"); //some file types at the same folder is not good
                saveResult = CopyFiles(Results.TempPDFs, des, ".pdf", progress) && saveResult;
            }

            if (DlConfig.SaveHtml)
            {
                des = DlConfig.SubFolderMode == CreateSubFolderMode.ByFormat ? Path.Combine(DlConfig.OutputPath, @"html")
                    : DlConfig.OutputPath;
                saveResult = CopyFiles(Results.TempHTMLs, des, ".html", progress) && saveResult;
            }

            if (DlConfig.SaveXML)
            {
                des = DlConfig.SubFolderMode == CreateSubFolderMode.ByFormat ? Path.Combine(DlConfig.OutputPath, @"xml")
                  : DlConfig.OutputPath;
                saveResult = CopyFiles(Results.TempHTMLs, des, ".xml", progress) && saveResult;
            } 
            #endregion
             
            // The temp folder is deleted only when every copy succeeded.
            if(saveResult) DeleteTempFolder();
            else
            {
                progress.Report((0, "", "Xem file chưa sắp xếp tại " + TempFolder));
                Utils.OpenFolder(TempFolder);
            }

            progress.Report((100, "", $"Hoàn thành"));
        }

        /// <summary>
        /// Copies each file into des, overwriting files of the same name, or into des\name\name.ext
        /// in ByInvNo mode. A failed file is logged and the loop goes on, and the result is false
        /// if any file failed.
        /// </summary>
        static bool CopyFiles(List<string> files, string des, string ext, IProgress<(int PercentComplete, string State, string MininoteMessage)> progress)
        {
            string name=""; string folder="";
            bool saveResult = true;
            progress.Report((95, $"Đang sao chép file", $"Đang sao chép " + files.Count.ToString() + " file " + ext + " đến " + des));
            Directory.CreateDirectory(des);
            foreach (var path in files)
            {
                try
                {
                    name = Path.GetFileNameWithoutExtension(path);
                    if (DlConfig.SubFolderMode == CreateSubFolderMode.ByInvNo)
                    {
                        folder = Path.Combine(des, name);
                        Directory.CreateDirectory(folder);
                        File.Copy(path, Path.Combine(folder , name + ext), true);
                    }
                    else File.Copy(path, Path.Combine(des, name + ext), true);
                    progress.Report((95, $"Đã sao chép " + name, ""));
                }
                catch(Exception ex)
                {
                    progress.Report((95, $"", "Không sao chép được file " + name));
                    Notif.LogError("Không sao chép được file " + name + ".", ex);
                    saveResult = false;
                }
            }
            if (saveResult)
            {
                progress.Report((95, $"", "Hóa đơn (" + ext + ") đã được lưu tại " + des));
                Utils.OpenFolder(des);
            }
            else
            {
                progress.Report((95, $"", "Có lỗi khi lưu hóa đơn (" + ext + ") tại " + des));
            }
            return saveResult;
        }

        /// <summary>
        /// Orders PDFs by the number left after the pattern and serial text is removed from the
        /// file name. For example, with that text reduced to "P1", a file "P1123" sorts as 123.
        /// Names that do not parse go last, at int.MaxValue.
        /// </summary>
        static List<string> GetPdfFiles()
        {
            string pattern = Utils.KeepLettersDigits(DlConfig.InvPattern + DlConfig.InvSerial);
            // The sorted list is stored back in Results.TempPDFs, so later copies use the same
            // order.
            return Results.TempPDFs = Results.TempPDFs.OrderBy(path =>
            {
                return int.TryParse(Path.GetFileNameWithoutExtension(path).Replace(pattern, ""), out int result) ? result : int.MaxValue;
            }).ToList();
        }

        /// <summary>
        /// Appends every page of each PDF in list order to a new document, without overwriting an
        /// existing merged file. Any failure is logged and gives an empty string, which Finish
        /// checks for.
        /// </summary>
        static string MergePdfs(List<string> pdfFiles)
        {
            try
            {
                string path = DlConfig.SubFolderMode == CreateSubFolderMode.ByFormat ? Path.Combine(DlConfig.OutputPath, @"pdf", "DanhSachHoaDon.pdf")
                 : Path.Combine(DlConfig.OutputPath, "DanhSachHoaDon.pdf");
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (File.Exists(path)) path = Utils.GenNewFileName(path);
                using (var outPdf = new PdfDocument())
                {
                    foreach (var pdfFile in pdfFiles)
                    {
                        using (var inPdf = PdfReader.Open(pdfFile, PdfDocumentOpenMode.Import))
                        {
                            for (int i = 0; i < inPdf.PageCount; i++)
                            {
                                outPdf.AddPage(inPdf.Pages[i]);
                            }
                        }
                    }
                    outPdf.Save(path);
                }
                return path;
            }
            catch (Exception ex)
            {
                Notif.LogError("Không gộp được pdf.", ex);
                return "";
            }
        }

        /// <summary>
        /// When deletion fails, the folder is marked Hidden and System, not left in plain view.
        /// </summary>
        static void DeleteTempFolder()
        {
            if (!Directory.Exists(TempFolder)) return;
            try
            {
                Directory.Delete(TempFolder, true);
            }
            catch (Exception ex)
            {
                Notif.LogError("Không xóa được TempFolder.", ex);
                DirectoryInfo df = new DirectoryInfo(TempFolder);
                df.Attributes |=  FileAttributes.Hidden;
                df.Attributes |= FileAttributes.System;
            }
        }

        #endregion

    }
}
