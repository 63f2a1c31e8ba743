/*
 * Downloads a range of invoices from a SOAP web service and saves them as PDF files.
 * DownloadOutputInvoices normalizes the number range and creates the output and temp folders.
 * getListInvFromNoToNo then reads invoice tokens in blocks of 100 numbers and groups them into
 * small lists, and DownloadOutputInvoicesFromNoToNo downloads every group on its own task, turns
 * each invoice's HTML into a PDF in the temp folder, and retries failed tokens. Finish merges
 * and/or copies the PDFs and removes the temp folder. DlConfig, TempFolder and Results belong to
 * the class rather than to a call, so each run replaces the previous run's values.
 */
using Zalnenor.Wkhtmltopdf;
using PdfSharpCore.Pdf;
using PdfSharpCore.Pdf.IO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using static Invo26.Utils;



namespace Invo26
{
    internal static class OutputInvoiceDownloader
    {
        /// <summary>
        /// Set by DownloadOutputInvoices and read by every helper below; the helpers rely on it
        /// being non-null once the check in DownloadOutputInvoices has passed.
        /// </summary>
        static DownloadInvoicesConfigModel? DlConfig;

        /// <summary>
        /// Each overload locks on the list itself, because group downloads add errors and PDF paths
        /// from parallel tasks and List&lt;T&gt; is not thread-safe.
        /// </summary>
        private static void SafeAddToList(List<string> lst, string value) { lock (lst) { lst.Add(value); } }
        private static void SafeAddToList(List<(string, string)> lst, (string, string) value)
        {
            lock (lst) { lst.Add(value); }
        }

        /// <summary>
        /// Clears the previous run's state so counts and lists start empty; TempFolder goes back to
        /// a relative default until CreateOutputFolders computes the real path.
        /// </summary>
        private static void Reset()
        {
            DlConfig = null;

            TempFolder = ".tmp";
            Results = new();
        }

        public static async Task<DownloadOutputInvoicesResults> DownloadOutputInvoices(DownloadInvoicesConfigModel dlConfig, IProgress<(int, string, string)> progress)
        {
            Reset();
            // Progress tuples carry (percent, short status, detail text) throughout this class.
            progress.Report((0, "Tạo thư mục đầu ra", "Đang kiểm tra cấu hình"));

            // Assigned before the null check, so a null config leaves DlConfig null, as Reset
            // already did.
            DlConfig = dlConfig;
            if (dlConfig == null)
            {
                progress.Report((0, "Cấu hình không đúng", "Không tìm thấy thông tin cấu hình"));
                Notif.LogError("DlConfig=null");
                return DownloadOutputInvoicesResults.ErrorResult("Không tìm thấy thông tin cấu hình tải về");
            }

            if (!CreateOutputFolders())
            {
                progress.Report((0, "Không tạo được thư mục đầu ra", "Không tạo được thư mục đầu ra"));
                return DownloadOutputInvoicesResults.ErrorResult("Không tạo được thư mục đầu ra");
            }

            // Puts the range in ascending order, e.g. 50..10 becomes 10..50.
            if (DlConfig.FromNo > DlConfig.ToNo)
            {
                (DlConfig.FromNo, DlConfig.ToNo) = (DlConfig.ToNo, DlConfig.FromNo);
            }

            // Numbers start at 1, so the low end is clamped; e.g. -5..3 becomes 1..3 and -5..0
            // becomes 1..1.
            if (DlConfig.FromNo < 1)
            {
                DlConfig.FromNo = 1;
                if (DlConfig.ToNo < DlConfig.FromNo)
                    DlConfig.ToNo = DlConfig.FromNo;
            }

            // Dispatches on the download mode; FromNoToNo is the only arm here.
            return DlConfig.DownloadMode switch
            {
                DownloadInvMode.FromNoToNo => await DownloadOutputInvoicesFromNoToNo(progress),
            };


        }

        /// <summary>
        /// Where the HTML and PDF files are staged; the location is chosen by CreateTempFolder and
        /// read by SaveToPdf, SaveTempFile and DeleteTempFolder.
        /// </summary>
        private static string TempFolder = ".tmp";

        private static bool CreateTempFolder()
        {
            TempFolder = Path.Combine(DlConfig.OutputPath, ".tmp");
            if (Utils.HasNonASCII(TempFolder))
            {
                // D:\ is assigned only so the drive can be tested; it is replaced in both
                // branches.
                TempFolder = @"D:\";
                if (Utils.IsInternalDrive(TempFolder))
                {
                    TempFolder = Path.Combine(@"D:\", ".ntmp");
                }
                else
                {
                    TempFolder = @"C:\users\public";
                    if (Directory.Exists(TempFolder))
                        TempFolder = Path.Combine(TempFolder, @"invo26\.tmp");
                    else return false;
                }
            }

            try
            {
                Directory.CreateDirectory(TempFolder);
            }
            catch (Exception ex)
            {
                Notif.LogError($"Không tạo được thư mục TempFolder = {TempFolder}.", ex);
                // The rethrown exception is caught by CreateOutputFolders, which turns it into a
                // false result.
                throw;
            }

            return true;

        }

        /// <summary>
        /// Makes sure the output folder exists, then the temp folder, and returns false, after
        /// logging, on any failure. Besides the start of a run, SaveTempFile calls it before every
        /// save, which recreates the folders if they have been removed; Directory.CreateDirectory
        /// does nothing for a folder that already exists.
        /// </summary>
        private static bool CreateOutputFolders()
        {
            if (DlConfig == null)
            {
                Notif.LogError("Không tạo được thư mục lưu hóa đơn tải về do DlConfig=null");
                return false;
            }

            TempFolder = Path.Combine(DlConfig.OutputPath, ".tmp");

            try
            {
                if (!Directory.Exists(DlConfig.OutputPath))
                    Directory.CreateDirectory(DlConfig.OutputPath);
            }
            catch (Exception ex)
            {
                Notif.LogError($"Không tạo được thư mục {DlConfig.OutputPath}.", ex);
                return false;
            }

            try
            {
                if (!CreateTempFolder())
                {
                    Notif.LogError($"Không tạo được thư mục {TempFolder}.");
                    return false;
                }
            }
            catch (Exception ex)
            {
                Notif.LogError($"Không tạo được thư mục {TempFolder}.", ex);
                return false;
            }

            return true;

        }

        /// <summary>
        /// Splits an inclusive range into blocks of at most 100 numbers, e.g. 1..250 gives (1,100),
        /// (101,200), (201,250); start equal to end gives one block.
        /// </summary>
        private static List<(int start, int end)> ListArr100(int start, int end)
        {
            if (start > end) (start, end) = (end, start);

            List<(int start, int end)> ret = new List<(int start, int end)>();
            for (int pointer = start; pointer <= end; pointer += 100)
            {
                ret.Add((pointer, Math.Min(pointer + 100 - 1, end)));
            }

            return ret;
        }

        /// <summary>
        /// Returns (success, message, token count, token groups). Progress moves from percentStart
        /// to percentMax as blocks are read; with the 5 and 20 passed by the caller and three
        /// blocks, the reports are 5, 10 and 15.
        /// </summary>
        private static (bool, string, int, List<List<string>>?) getListInvFromNoToNo(IProgress<(int, string, string)> progress, int percentStart = 0, int percentMax = 20)
        {
            progress.Report((percentStart, "Đang tải danh sách hóa đơn", "Tải danh sách hóa đơn..."));

            int countInvTokens = 0;
            try
            {
                List<(int start, int end)> lstArr100NoToNo = ListArr100(DlConfig.FromNo, DlConfig.ToNo);
                int countArr100 = lstArr100NoToNo.Count;
                List<List<string>> lstArr10Inv = new List<List<string>>(); //10 * 100 = 1000
                string getListLink = Utils.CreateURL(DlConfig.Domain, "/portalservice.asmx?op=listInvFromNoToNo");
                Notif.LogError(getListLink);

                // ListArr100 always returns at least one block here, so the divisor is never zero.
                double deltaPercentsPerArr100 = (double)(percentMax - percentStart) / countArr100;
                for (int i = 0; i < countArr100; i++)
                {
                    progress.Report((
                        percentStart: (int)(percentStart + i * deltaPercentsPerArr100),
                        message: "Đang lấy danh sách từ " + DlConfig.FromNo.ToString() + " đến " + DlConfig.ToNo.ToString(),
                        data: ""
                    ));

                    (int start, int end) arr100 = lstArr100NoToNo[i];
                    // A fresh list per block, so a group never mixes tokens from two blocks.
                    List<string> lstInvPerArr100 = new List<string>();
                    string invList = CallWebservice_ListInvFromNoToNo(getListLink, arr100.start, arr100.end);
                    // Calls again while the service answers "ERR:1", up to 20 calls in total. A
                    // final "ERR:1" is not empty, so it reaches LoadXml, which cannot parse it,
                    // and the catch below fails the whole listing.
                    for (int repeatTimes = 1; String.Equals(invList, "ERR:1") && repeatTimes < 20; repeatTimes++)
                        invList = CallWebservice_ListInvFromNoToNo(getListLink, arr100.start, arr100.end);


                    // Null means the request or the parse of the reply threw; one failed block
                    // fails the whole listing and discards the blocks already read.
                    if (string.IsNullOrEmpty(invList))
                    {
                        progress.Report((0, "Không lấy được token hóa đơn", "Không lấy được token hóa đơn từ " + arr100.start.ToString() + " đến " + arr100.end.ToString()));
                        return (false, "Không lấy được token hóa đơn từ " + arr100.start.ToString() + " đến " + arr100.end.ToString(), 0, null);
                    }


                    // The string is the text of the SOAP reply, itself an XML document whose
                    // tokens are invToken elements two levels below the root.
                    XmlDocument xml = new XmlDocument();
                    xml.LoadXml(invList);
                    int j10 = 1;
                    foreach (XmlNode node in xml.DocumentElement.ChildNodes)
                    {
                        foreach (XmlNode en in node)
                        {
                            if (en.Name == "invToken")
                            {
                                // The group is closed before the token whose j10 is a multiple of
                                // 10, so in a full block of 100 the groups hold 9, then nine
                                // groups of 10, then 1 token. j10 restarts at 1 in each block.
                                if (j10 % 10 == 0)
                                {
                                    lstArr10Inv.Add(lstInvPerArr100);
                                    lstInvPerArr100 = new List<string>();
                                }
                                lstInvPerArr100.Add(en.InnerText);
                                j10++;
                                countInvTokens++;
                            }
                        }
                    }

                    // Adds the last partial group; a block with no tokens adds nothing.
                    if (lstInvPerArr100?.Count > 0)
                    {
                        lstArr10Inv.Add(lstInvPerArr100);
                    }

                }

                // Blocks with no tokens still succeed; if every block is empty the list is empty
                // and the caller reports that no invoice matched.
                return (true, "success", countInvTokens, lstArr10Inv);
            }
            catch (Exception ex)
            {
                Notif.LogError("Có lỗi khi lấy danh sách hóa đơn.", ex);
                progress.Report((0, "Có lỗi khi lấy danh sách hóa đơn", "Có lỗi khi lấy danh sách hóa đơn"));
                return (false, "Có lỗi khi lấy danh sách hóa đơn", 0, null);
            }

        }

        /// <summary>
        /// Counts, errors and temp PDF paths for the current run, filled from parallel tasks under
        /// locks and returned at the end.
        /// </summary>
        private static DownloadOutputInvoicesResults Results;
        /// <summary>
        /// Runs on the thread pool. The listing uses 5 to 20 percent, the downloads 20 to 90, retry
        /// rounds report 85, and Finish reports 90 to 100.
        /// </summary>
        private static async Task<DownloadOutputInvoicesResults> DownloadOutputInvoicesFromNoToNo(IProgress<(int, string, string)> progress)
        {
            return await Task.Run(async () =>
            {
                int dlPercentStart = 20, dlPercentEnd = 90;

                var (success, message, countInv, lstArr10Inv) = getListInvFromNoToNo(progress, 5, dlPercentStart);
                if (!success) { return DownloadOutputInvoicesResults.ErrorResult(message); }

                int countArr10 = lstArr10Inv?.Count ?? 0;
                if (lstArr10Inv == null || countArr10 < 1)
                {
                    progress.Report((0, "Không tìm thấy hóa đơn thỏa mãn", "Không tìm thấy hóa đơn thỏa mãn"));
                    Notif.LogError("Không tìm thấy hóa đơn thỏa mãn: lstArr10Inv" + (lstArr10Inv == null ? "=null" : ".Count = 0"));
                    return DownloadOutputInvoicesResults.ErrorResult("Không tìm thấy hóa đơn thỏa mãn");
                }

                progress.Report((
                        dlPercentStart,
                        $"Đang tải {countInv} hóa đơn",
                        $"Tìm thấy {countInv} hóa đơn. Bắt đầu tải..."
                    ));

                // countInv is at least 1 here because every group holds a token. For
                // example, 140 invoices advance progress by 0.5% each.
                double percentPerInv = (double)(dlPercentEnd - dlPercentStart) / countInv;
                Results.LstInvoicesCount = countInv;
                int countInvProcessed = 0;
                // Progress<T> captures the current SynchronizationContext; on a pool thread there
                // is none, so callbacks run on pool threads, hence Interlocked. Every report from
                // downloadListInvFromFkey passes true, so each token handled, saved or not,
                // advances the bar.
                Progress<(bool success, string message, string data)> dlInvProgress = new((p) =>
                {
                    if (p.success) Interlocked.Increment(ref countInvProcessed);
                    progress.Report((
                        percentStart: (int)(dlPercentStart + percentPerInv * countInvProcessed),
                        message: p.message,
                        data: p.data
                ));
                });
                // The same download link is shared by all groups and by the retry rounds.
                string dlInvLink = Utils.CreateURL(DlConfig.Domain, "/portalservice.asmx?op=getInvViewNoPay");
                // Starts one task per group, and they run concurrently; tokens inside a group are
                // downloaded one after another.
                await Task.WhenAll(lstArr10Inv.Select(lst10InvToken =>
                {
                    return downloadListInvFromFkey(lst10InvToken, dlInvLink, dlInvProgress);
                }));

                // Up to five more rounds, each only while Results still reports errors.
                for (int repeatTimes = 1; repeatTimes < 6 && Results.ErrorsCount > 0; repeatTimes++)
                {
                    List<string> lstRetry = Results.ListInvFkeyError;
                    int countInvFkeyError = lstRetry.Count;
                    // The progress count restarts from the number of invoices already saved, so a
                    // retry round does not count them twice.
                    countInvProcessed = Results.InvoicesCount;
                    progress.Report((
                        percentStart: 85,
                        message: $"Đang thử lại {countInvFkeyError} hóa đơn lỗi",
                        data: $"Có {countInvFkeyError} hóa đơn bị lỗi, đang thử lại lần {repeatTimes}"
                    ));
                    // Clears the errors after lstRetry has been taken, so only this round's
                    // failures remain for the next check.
                    Results.Errors.Clear();

                    // A retry round runs as a single task over all the listed tokens.
                    await downloadListInvFromFkey(lstRetry, dlInvLink, dlInvProgress);
                }

                progress.Report((
                    percentStart: dlPercentEnd,
                    message: $"Đang sắp xếp {Results.InvoicesCount} hóa đơn đã tải",
                    data: $"Đã tải {Results.InvoicesCount}/{Results.LstInvoicesCount} hóa đơn." +
                    $"{(Results.ErrorsCount > 0 ? $"\n{Results.LstInvoicesCount - Results.InvoicesCount} hóa đơn có lỗi gồm:\n{Results.ListErrors}" : "")}"
                ));
                // Finish has to run before the final message, because it sorts, merges, copies and
                // then deletes the temp files.
                Finish(progress);

                // IsSuccess is assigned inside the interpolation: it becomes true only when no
                // error remains, and only then is the error list left out.
                Results.Message = $"Đã tải thành công {Results.InvoicesCount}/{Results.LstInvoicesCount} hóa đơn." +
                $"{((Results.IsSuccess = Results.ErrorsCount == 0) ? "" : "Hoàn thành. Số hóa đơn có lỗi gồm:\n" + Results.ListErrors)}";

                return Results;
            });
        }


        /// <summary>
        /// Posts a listInvFromNoToNo SOAP request for one block. Every value is passed through
        /// SecurityElement.Escape so that characters such as &amp; and &lt; cannot break the XML.
        /// Returns the reply's InnerText, the concatenated text of all its nodes, or null when the
        /// request or the XML parse throws.
        /// </summary>
        private static string CallWebservice_ListInvFromNoToNo(string link, int fromNo, int toNo)
        {
            using WebClient httpReq = new WebClient();
            httpReq.Headers.Add("SOAPAction", "\"http://tempuri.org/listInvFromNoToNo\"");
            httpReq.Headers.Add("Content-Type", "text/xml; charset=utf-8");

            string postWsBody = "<listInvFromNoToNo xmlns='http://tempuri.org/'>" +
                                    "<invFromNo>" + fromNo.ToString() + "</invFromNo>" +
                                    "<invToNo>" + toNo.ToString() + "</invToNo>" +
                                    "<invPattern>" + System.Security.SecurityElement.Escape(DlConfig.InvPattern) + "</invPattern>" +
                                    "<invSerial>" + System.Security.SecurityElement.Escape(DlConfig.InvSerial) + "</invSerial>" +
                                    "<userName>" + System.Security.SecurityElement.Escape(DlConfig.WsUsername) + "</userName>" +
                                    "<userPass>" + System.Security.SecurityElement.Escape(DlConfig.WsPassword) + "</userPass>" +
                                "</listInvFromNoToNo>";
            string request = PostWS(postWsBody);

            byte[] requestPost = Encoding.UTF8.GetBytes(request);
            try
            {
                byte[] responseService = httpReq.UploadData(link, requestPost);
                string responseStr = Encoding.Default.GetString(responseService);

                XmlDocument xml = new XmlDocument();
                xml.LoadXml(responseStr);

                httpReq.Dispose();
                return xml.InnerText;
            }
            catch (Exception ex)
            {
                Notif.LogError("Không lấy được token hóa đơn từ " + fromNo.ToString() + " đến " + toNo.ToString() + ".", ex);
                return null;
            }
        }

        /// <summary>
        /// Wraps a body in a SOAP 1.1 envelope. The body is inserted as it is, so callers must
        /// escape their values first.
        /// </summary>
        private static string PostWS(string body)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n" +
                        "                        <soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"\r\n" +
                        "                        xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" \r\n" +
                        "                        xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">\r\n" +
                        "                          <soap:Body>" + body +
                        "</soap:Body></soap:Envelope>";
        }

        /// <summary>
        /// Handles one group of tokens in order: download with retries, save, report, and record
        /// any failure in Results.Errors with its token and a reason. Successes increase
        /// InvoicesCount. Each token has its own try, so one failing invoice does not stop the rest
        /// of the group.
        /// </summary>
        private static async Task downloadListInvFromFkey(List<string> lst10InvToken, string link, IProgress<(bool success, string message, string data)> dlInvProgress)
        {
            await Task.Run(() =>
            {
                string invToken = string.Empty;
                string msg = "";
                for (int j = lst10InvToken.Count, i = 0; i < j; i++)
                {
                    try
                    {
                        invToken = lst10InvToken[i];
                        msg = callWebservice_GetInvViewNoPay(link, lst10InvToken[i]);
                        // Repeats while the service answers "ERR:1", up to 20 calls in total as the
                        // listing does. A last "ERR:1" counts as not downloaded.
                        for (int repeatTimes = 1; String.Equals(msg, "ERR:1") && repeatTimes < 20; repeatTimes++)
                            msg = callWebservice_GetInvViewNoPay(link, lst10InvToken[i]);
                        // Null means the request or parse failed; a remaining "ERR:1" means the
                        // retries ran out.
                        if (msg == null || String.Equals(msg, "ERR:1"))
                        {
                            dlInvProgress.Report((true, "Không tải được " + lst10InvToken[i], ""));
                            SafeAddToList(Results.Errors, (lst10InvToken[i], "tải không thành công"));
                            continue;
                        }
                        // The file name comes from the token through KeepLettersDigits;
                        // GetPdfFiles later sorts the PDFs by parsing these names.
                        if (!SaveTempFile(KeepLettersDigits(lst10InvToken[i]), msg))
                        {
                            dlInvProgress.Report((true, "Không lưu được " + lst10InvToken[i], ""));
                            SafeAddToList(Results.Errors, (lst10InvToken[i], "lưu không thành công"));
                            continue;
                        }
                        dlInvProgress.Report((true, "Đã tải " + lst10InvToken[i], ""));
                        // The lock on Results keeps parallel groups from losing increments.
                        lock (Results) { Results.InvoicesCount++; }
                    }
                    catch (Exception ex)
                    {
                        Notif.LogError("Có lỗi khi tải " + lst10InvToken[i] + ".", ex);
                        dlInvProgress.Report((true, "Có lỗi khi tải " + lst10InvToken[i], ""));
                        SafeAddToList(Results.Errors, (lst10InvToken[i], "Có lỗi khi tải"));
                    }
                }
            });
        }

        /// <summary>
        /// Same request pattern as the listing, for getInvViewNoPay with a single token. The reply
        /// is decoded as UTF-8, and its text is the invoice content that SaveToPdf writes as HTML.
        /// Returns null on any exception.
        /// </summary>
        private static string callWebservice_GetInvViewNoPay(string link, string invToken)
        {
            using WebClient httpReq = new WebClient();
            httpReq.Headers.Add("SOAPAction", "\"http://tempuri.org/getInvViewNoPay\"");
            httpReq.Headers.Add("Content-Type", "text/xml; charset=utf-8");

            string postWSBody = "<getInvViewNoPay xmlns='http://tempuri.org/'>" +
                                    "<invToken>" + System.Security.SecurityElement.Escape(invToken) + "</invToken>" +
                                    "<userName>" + System.Security.SecurityElement.Escape(DlConfig.WsUsername) + "</userName>" +
                                    "<userPass>" + System.Security.SecurityElement.Escape(DlConfig.WsPassword) + "</userPass>" +
                                "</getInvViewNoPay>";

            string request = PostWS(postWSBody);

            byte[] requestPost = Encoding.UTF8.GetBytes(request);
            try
            {
                byte[] responseService = httpReq.UploadData(link, requestPost);
                string responseStr = Encoding.UTF8.GetString(responseService);

                XmlDocument xml = new XmlDocument();
                xml.LoadXml(responseStr);

                httpReq.Dispose();
                return xml.InnerText;
            }
            catch (Exception ex)
            {
                Notif.LogError("Không lấy được hóa đơn fKey= " + invToken + ".\nLỗi " + Utils.GetInnerExMsg(ex));
                return null;
            }
        }

        /// <summary>
        /// Empty content counts as failure. The PDF and XML saves are tried independently and
        /// either failure makes the result false; with neither option set it returns true without
        /// writing anything.
        /// </summary>
        private static bool SaveTempFile(string fileName, string content)
        {
            if (String.IsNullOrEmpty(content)) return false;
            CreateOutputFolders();

            bool ret = true;

            if (DlConfig.SavePdf)
            {
                string path = Path.Combine(TempFolder, fileName + ".pdf");
                if (!SaveToPdf(path, content))
                    ret = false;
            }

            if (DlConfig.SaveXML)
            {
                string path = Path.Combine(TempFolder, fileName + ".xml");
                if (!SaveToXml(path, content))
                    ret = false;
            }

            return ret;
        }

        /// <summary>
        /// If the PDF path already exists, Utils.GenNewFileName picks another name, and the HTML is
        /// written beside it under the same base name. It is converted through the Wkhtmltopdf
        /// wrapper with A4 paper and the given margins. Only successful paths go into
        /// Results.TempPDFs, which is what later steps merge and copy. The HTML file stays until
        /// the temp folder is deleted.
        /// </summary>
        private static bool SaveToPdf(string path, string content)
        {
            try
            {
                if (File.Exists(path))
                {
                    path = Utils.GenNewFileName(path);
                }

                string htmlFilePath = Path.Combine(TempFolder, Path.GetFileNameWithoutExtension(path) + ".html");

                File.WriteAllText(htmlFilePath, content);

                var (success, message) = Zalnenor.Wkhtmltopdf.WkWorking.HtmlFileToPdf(htmlFilePath, path, Zalnenor.Wkhtmltopdf.WkWorking.PaperOptions("A4", "15mm", "10mm", "10mm", "10mm"));

                if (!success)
                {
                    Notif.LogError($"HtmlFileToPdf({htmlFilePath}, {path}, " +
                        $"{Zalnenor.Wkhtmltopdf.WkWorking.PaperOptions("A4", "15mm", "10mm", "10mm", "10mm")}) error: {message}");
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

        private static bool SaveToXml(string path, string content)
        {
            return false;
        }

        /// <summary>
        /// The order matters: sort, merge, copy, then delete the temp folder, because both the
        /// merge and the copies read the files in it.
        /// </summary>
        private static void Finish(IProgress<(int, string, string)> progress)
        {
            // GetPdfFiles also writes the sorted order back to Results.TempPDFs, so the copy loop
            // below uses the same order as the merge.
            var pdfFiles = GetPdfFiles();

            if (DlConfig.SaveSinglePdf)
            {
                progress.Report((90, "Đang gộp file", "Đang tạo file pdf tổng"));
                string mergerPDFPath = MergePdfs(pdfFiles);
                if (mergerPDFPath == "")
                {
                    progress.Report((90, "Không gộp được file pdf", "Không gộp được file pdf"));
                }
                else
                {
                    progress.Report((95, "Đã gộp pdf", "Pdf mới tạo được lưu tại " + mergerPDFPath));
                    Utils.OpenFileLocation(mergerPDFPath);
                }

            }

            if (DlConfig.SaveMultiPdf)
            {
                string outDir = DlConfig.OutputPath;
                string fileName = "";
                // When a merged file is also made, the separate copies go into a PDFs subfolder
                // next to it.
                if (DlConfig.SaveSinglePdf) outDir = Path.Combine(outDir, "PDFs");
                Directory.CreateDirectory(outDir);

                progress.Report((95, "Đang sao chép file", "Đang sao chép " + Results.TempPDFs.Count.ToString() + " file đến " + outDir));
                foreach (var pdf in Results.TempPDFs)
                {
                    fileName = Path.GetFileName(pdf);
                    try
                    {
                        // File.Copy without overwrite throws when the target exists; that file is
                        // reported and logged, and the loop moves on.
                        File.Copy(pdf, Path.Combine(outDir, fileName));
                    }
                    catch (Exception ex)
                    {
                        progress.Report((95, "", "Không sao chép được file " + fileName));
                        Notif.LogError("Không sao chép được file " + fileName + ".", ex);
                    }
                }

                progress.Report((100, "", "PDF hóa đơn đã được lưu tại " + outDir));
                Utils.OpenFileLocation(outDir);
            }

            // Runs even when merging or copying failed, so PDFs that were not copied are removed
            // with the folder.
            DeleteTempFolder();

            progress.Report((100, "", "Hoàn thành"));
        }

        /// <summary>
        /// Sorts by invoice number: pattern plus serial, reduced by KeepLettersDigits, is removed
        /// from each file name and the rest parsed as an int. For example, with "AB" left after
        /// filtering, "AB0000123" sorts as 123. Names that do not parse go last, and OrderBy is
        /// stable, so ties keep their insertion order.
        /// </summary>
        private static List<string> GetPdfFiles()
        {
            string pattern = KeepLettersDigits(DlConfig.InvPattern + DlConfig.InvSerial);
            return Results.TempPDFs = Results.TempPDFs.OrderBy(path =>
            {
                string fileName = Path.GetFileNameWithoutExtension(path).Replace(pattern, "");
                return int.TryParse(fileName, out int num) ? num : int.MaxValue;
            }).ToList();
        }

        /// <summary>
        /// Writes DanhSachHoaDon.pdf in the output folder, or a new name from Utils.GenNewFileName
        /// if it exists. The inputs are opened in Import mode, which PdfSharpCore requires before
        /// their pages can be added to another document. Any failure is logged and returns an empty
        /// string, which Finish checks for.
        /// </summary>
        private static string MergePdfs(List<string> pdfFiles)
        {
            try
            {
                string outputPdfPath = Path.Combine(DlConfig.OutputPath, "DanhSachHoaDon.pdf");
                if (File.Exists(outputPdfPath))
                {
                    outputPdfPath = Utils.GenNewFileName(outputPdfPath);
                }

                using (PdfDocument outputDoc = new PdfDocument())
                {
                    foreach (var inputPdfPath in pdfFiles)
                    {
                        using (PdfDocument inputDoc = PdfReader.Open(inputPdfPath, PdfDocumentOpenMode.Import))
                        {
                            for (int i = 0; i < inputDoc.PageCount; i++)
                            {
                                outputDoc.AddPage(inputDoc.Pages[i]);
                            }
                        }
                    }

                    // Save the combined PDF
                    outputDoc.Save(outputPdfPath);
                }

                return outputPdfPath;

            }
            catch (Exception ex)
            {
                Notif.LogError($"Không gộp được pdf.", ex);
                return "";
            }

        }

        /// <summary>
        /// Deletes the temp folder and everything in it. If that fails, the folder is marked hidden
        /// and system instead of being left visible.
        /// </summary>
        private static void DeleteTempFolder()
        {
            if (!Directory.Exists(TempFolder)) return;

            try
            {
                Directory.Delete(TempFolder, true);
            }
            catch (Exception ex)
            {
                Notif.LogError($"Không xóa được TempFolder.", ex);
                DirectoryInfo tempDirInfo = new DirectoryInfo(TempFolder);
                tempDirInfo.Attributes = tempDirInfo.Attributes | FileAttributes.Hidden | FileAttributes.System;
            }
        }

    }

}
