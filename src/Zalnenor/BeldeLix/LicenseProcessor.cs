/*
 * Decides at startup whether the application may keep running. It asks a licensing server about
 * every product plan for this machine, or, when the server host does not answer a ping, it reads a
 * local license file instead. Start is the entry point: it fills the shared static state through
 * Config, shows a splash form, and then either returns normally or hands a reason to the caller's
 * callback and exits the process through End. Online, an activated plan ends the check at once, a
 * banned one stops the program, and pending plans lead to payment notices; with none of these the
 * registration form opens. Register, GetOTP and Activate use the same static fields (the license
 * file path, DeviceCode, DeviceName and the endpoint base), so Config must have run before they
 * are called. Every server call is a blocking HTTP GET whose parameters travel as URL-encoded path
 * segments.
 */
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;

namespace Zalnenor.BeldeLix
{
    internal static partial class LicenseProcessor
    {
        /// <summary>
        /// Path of the local license file, set by Config to a fixed name inside the application
        /// data directory. It stays empty until Config runs, and every license read and write in
        /// this class goes through it.
        /// </summary>
        private static string f = "";
        private static string ProdCode = "NV26";
        private static bool IsPreviewMode = false;
        /// <summary>
        /// Base for every endpoint built by GenEndpoint; Config replaces it with the preview or
        /// production base depending on IsPreviewMode.
        /// </summary>
        private static string API_URL = "https://licensing.example/licmgr/api/v1";
        /// <summary>
        /// Host pinged by HasConnection; the ping result alone picks the online or offline branch
        /// of Start.
        /// </summary>
        private static string licmgrIP = "203.0.113.10";
        /// <summary>
        /// Callback passed to Start. End invokes it with a reason only when use is refused, right
        /// before the process exits; it is null until Config runs.
        /// </summary>
        private static Action<string> ProgramEnd;
        /// <summary>
        /// Filled by Config from GetSerialMainboard. It is sent to the server on every call, and
        /// its MD5 hash must match the one stored in the local file when running offline.
        /// </summary>
        public static string DeviceCode = "";
        private static string DeviceName = "";

        /// <summary>
        /// Trial length in days, passed to CanUse whenever a pending license is judged.
        /// </summary>
        private static int MaxTrialDays = 30;

        /// <summary>
        /// Created once when the type is initialized. The ShowSplashScreen setter shows it, or
        /// hides and closes it.
        /// </summary>
        private static FrmSplash splashScreen = new FrmSplash();
        /// <summary>
        /// Must run before any server request or file access, because it sets the license path,
        /// callback, product code, trial length, endpoint base and device identity that the other
        /// methods read.
        /// </summary>
        private static void Config(string prodCode, bool isPreviewMode, string appDatDir, Action<string> programEnd, int maxTrialDays)
        {
            f = Path.Combine(appDatDir, "$WinREAgent");

            ProgramEnd = programEnd;


            ProdCode = prodCode;
            IsPreviewMode = isPreviewMode;

            MaxTrialDays = maxTrialDays;

            // Preview mode only changes the API base; the ping address is set to the same value in
            // both modes.
            API_URL = IsPreviewMode ? "https://preview.licensing.example/licmgr/api/v1" : "https://licensing.example/licmgr/api/v1";
            licmgrIP = "203.0.113.10";
            
            // Device code and name are read last, after the endpoint base is known, and are reused
            // by every later request.
            DeviceCode = GetSerialMainboard();
            DeviceName = GetDeviceName();
        }
        /// <summary>
        /// Write-only switch: true shows the splash form, while false hides it and also closes it.
        /// Start and End set it to false on nearly every exit path before a dialog appears.
        /// </summary>
        private static bool ShowSplashScreen { set
            {
                splashScreen.Visible = value;
                if (!value)
                    splashScreen.Close();
            } }
        /// <summary>
        /// With canuse true, only the splash closes and control returns through Start to the
        /// application. With false, the callback gets msg, or a default text when msg is empty, and
        /// the process exits with code 0, so no code after a failing End call ever runs.
        /// </summary>
        private static void End(bool canuse, string msg = "")
        {
            ShowSplashScreen = false;

            if (!canuse)
            {
                ProgramEnd!.Invoke(string.IsNullOrEmpty(msg) ? "License verification failed." : msg);
                Environment.Exit(0);
                return;
            }
        }
        public static void Start(
            string prodCode,
            bool isPreviewMode,
            string appDatDir,
            Action<string> programEnd,
            int maxTrialDays
        )
        {
            // config startup params
            ShowSplashScreen = true;
            // Config runs after the splash is shown, so reading the mainboard serial happens while
            // the splash is visible.
            Config(prodCode, isPreviewMode, appDatDir, programEnd, maxTrialDays);


            // Outcome passed to End in the online branch: true when some plan is still inside its
            // trial, false otherwise.
            bool isRegistered = false;

            // Plans are fetched before the ping; the offline branch never uses the result.
            List<ProdPlan>? plans = GetPlans(ProdCode);

            LocalLicenseInfo? localLicInfo = null;

            // Only the ping decides the branch. A reachable host whose plan request failed still
            // takes this branch and ends at the check below.
            if (HasConnection())
            {
                // A null list (failed request or non-success result) and an empty list both end
                // the program with the product code in the error text.
                if(plans == null || plans?.Count < 1)
                {
                    ShowErrMsg($"Không tìm thấy gói sản phẩm. " +
                        $"Vui lòng liên hệ nhà phát triển để được hỗ trợ.\n" +
                        $"[ERR-DAT: {ProdCode}]", "Lỗi");
                    End(false, $"getPlans error: prodCode={ProdCode} not found");
                    return;
                }

                // Two buckets of pending plans: those still inside the trial and those past it.
                // For each bucket only the first payment data seen is kept for the QR dialog, and
                // latestRegInfo keeps the in-trial record with the newest creation date.
                List<ProdPlan> lstPendingPayment = new List<ProdPlan>();
                List<ProdPlan> lstTrialExpired = new List<ProdPlan>();
                PaymentInfo? pendingPaymentInfo = null;
                PaymentInfo? trialExpiredPaymentInfo = null;
                LocalLicenseInfo? latestRegInfo = null;

                // Plans are checked from the last to the first, so "first seen" means the plan
                // latest in the server's order. Each pass is one blocking request.
                for (int i = plans!.Count - 1; i >= 0; i--)
                {
                    var res = OnlineVerify(DeviceCode, DeviceName, plans[i].PlanID);

                    // An activated plan wins outright: its record is saved for offline starts and
                    // Start returns without checking the remaining plans.
                    if(res.licenseInfo.LicStt == LicenseStatus.activated)
                    {
                        res.licenseInfo.WriteLicenseFile(f);

                        End(true, "activated");
                        return;
                    }
                    else if(res.licenseInfo.LicStt == LicenseStatus.banned)
                    {
                        ShowSplashScreen = false;
                        ShowErrMsg($"{res.msg}. \n" +
                            $"[ERR-DAT: {DeviceCode}, {plans[i].PlanID}]", "Lỗi");

                        // The banned record is saved so a later offline start loads it. There,
                        // CanUse(maxTrialDays) decides: if it allows use the app runs, otherwise
                        // End reports the stored status and exits.
                        res.licenseInfo.WriteLicenseFile(f);

                        End(false, $"Device {DeviceCode} maybe banned for plan {plans[i].PlanID}");
                        return;
                    }
                    else if (res.licenseInfo.LicStt == LicenseStatus.pending)
                    {
                        // CanUse with the trial length decides which bucket a pending plan goes
                        // into.
                        if(res.licenseInfo.CanUse(MaxTrialDays))
                        {
                            // Compares creation dates so that, with several in-trial plans, the
                            // newest registration is the one written to the file.
                            if (latestRegInfo == null || latestRegInfo.CreatedAt < res.licenseInfo.CreatedAt)
                                latestRegInfo = res.licenseInfo;
                            if (pendingPaymentInfo == null)
                                pendingPaymentInfo = new PaymentInfo()
                                {
                                    CreatedAt = res.licenseInfo.CreatedAt,
                                    PlanName = plans[i].PlanName,
                                    QR = res.licenseInfo.QR,
                                    Amount = res.licenseInfo.Amount,
                                    AccName = res.licenseInfo.AccName,
                                    AccNo = res.licenseInfo.AccNo,
                                    BankName = res.licenseInfo.BankName,
                                    Description = res.licenseInfo.PaymentID,
                                };

                            // Copies of the plans go into the buckets; the notification reads only
                            // PlanName and PlanAmount from them.
                            lstPendingPayment.Add(plans[i].Clone());
                        }
                        else
                        {
                            if (trialExpiredPaymentInfo == null)
                                trialExpiredPaymentInfo = new PaymentInfo()
                                {
                                    CreatedAt = res.licenseInfo.CreatedAt,
                                    PlanName = plans[i].PlanName,
                                    QR = res.licenseInfo.QR,
                                    Amount = res.licenseInfo.Amount,
                                    AccName = res.licenseInfo.AccName,
                                    AccNo = res.licenseInfo.AccNo,
                                    BankName = res.licenseInfo.BankName,
                                    Description = res.licenseInfo.PaymentID,
                                };

                            lstTrialExpired.Add(plans[i].Clone()); 
                        }
                    }
                }
                // Pending in-trial plans take precedence over expired ones. One plan gives a
                // Yes/No prompt that can open the QR dialog; several plans give a list with names
                // and amounts and only an OK button.
                string notification = string.Empty;
                bool showUrgency = false;
                if (lstPendingPayment.Count > 0)
                {
                    if (lstPendingPayment.Count == 1)
                    {
                        notification = $"Thiết bị của bạn đã đăng ký gói {lstPendingPayment[0].PlanName}" +
                            " nhưng chưa thanh toán.\n";
                        showUrgency = true;
                    }
                    else
                    {
                        notification = $"Thiết bị của bạn đã đăng ký các gói sau nhưng" +
                            " chưa thanh toán: \n";

                        foreach (var item in lstPendingPayment)
                            notification += $"- {item.PlanName} ({item.PlanAmount} đ)\n";
                    }
                    // At least one trial is still running, so the application is allowed to start
                    // after the notice.
                    isRegistered = true;
                }
                else
                {
                    if (lstTrialExpired.Count > 0)
                    {
                        if (lstTrialExpired.Count == 1)
                        {
                            notification = $"Thiết bị của bạn đã đăng ký gói {lstTrialExpired[0].PlanName}" +
                                " nhưng chưa được kích hoạt và đã hết thời gian dùng thử.\n";
                            showUrgency = true;
                            // With exactly one expired plan, its payment data is moved into
                            // pendingPaymentInfo so the QR dialog below has something to show. It
                            // is non-null because it was set when that single plan was added.
                            pendingPaymentInfo = trialExpiredPaymentInfo!.Clone();
                        }
                        else
                        {
                            notification = $"Thiết bị của bạn đã đăng ký các gói sau nhưng" +
                                " chưa được kích hoạt và đã hết thời gian dùng thử: \n";

                            foreach (var item in lstTrialExpired)
                                notification += $"- {item.PlanName} ({item.PlanAmount} đ)\n";
                        }
                    }

                    // This covers both the expired-only case and the case with no pending plan at
                    // all. In the latter the notification stays empty and flow continues to
                    // registration.
                    isRegistered = false;
                }

                if(notification != string.Empty)
                {
                    notification += (showUrgency ? "Bạn muốn thanh toán ngay không?\n" +
                        "Chọn \"Yes\" để mở trang thanh toán, \"No\" để thanh toán sau.\n" : "") +
                        "Nếu bạn đã thanh toán, vui lòng liên hệ nhà phát triển để được hỗ trợ.";

                    // show warning
                    ShowSplashScreen = false;
                    // The QR dialog opens only for a Yes answer on a single-plan notice; with the
                    // OK button the result is never Yes.
                    if(ShowCfmMsg(notification, "Thông báo", 
                        showUrgency ? MessageBoxButtons.YesNo : MessageBoxButtons.OK) == DialogResult.Yes
                        && showUrgency)
                        ShowQR(pendingPaymentInfo!, false);

                    // Only an in-trial record is written; in the expired-only case the local file
                    // is left as it was.
                    if (latestRegInfo != null)
                        latestRegInfo!.WriteLicenseFile(f);
                    // Expired-only ends with "trial expired" and exits; otherwise the program
                    // continues.
                    End(isRegistered, isRegistered ? "" : "trial expired");
                    return;
                }

                // remove local file
                if (File.Exists(f))
                {
                    try
                    {
                        File.Copy(f, $"{f}.removed", true);
                        File.Delete(f);
                    }
                    catch
                    {
                        // if failed don't care
                    }
                }

                ShowSplashScreen = false;
                // The form's result decides whether the app runs. Register and Activate write the
                // license file themselves when they succeed.
                isRegistered = ShowRegisterForm(plans);

                End(isRegistered, isRegistered ? "" : "not registered");
            }
            else
            {
                // Offline without a local file there is nothing to check, so the program ends with
                // contact details.
                if (!File.Exists(f))
                {
                    ShowSplashScreen = false;
                    ShowErrMsg("Không tìm thấy thông tin đăng ký. Vui lòng kiểm tra kết nối mạng và thử lại hoặc" +
                        " liên hệ với nhà phát triển để được hỗ trợ:" +
                        "\n\tEmail: contact@licensing.example" +
                        "\n\tHotline: 0900 000 000", "Lỗi");
                    End(false, "localLicenseFile not found and not connected to server");
                    return;
                }

                // Loads the stored license record from the license path.
                localLicInfo = new LocalLicenseInfo(f);


                // The file keeps only an MD5 hash of the device code. The current mainboard code
                // is hashed and compared, and a mismatch ends the program because End exits.
                if (!VerifyDeviceCode(DeviceCode, localLicInfo.DeviceCode))
                {
                    ShowSplashScreen = false;
                    ShowErrMsg("Thông tin giấy phép không hợp lệ. Vui lòng kiểm tra kết nối mạng và thử lại.", "Lỗi");
                    End(false, "local license file maybe tampered");
                }

                // Uses the parameter rather than the field; both hold the same value after Config.
                if (localLicInfo.CanUse(maxTrialDays))
                {
                    End(true, "");
                }
                else
                {
                    // An unusable license is written back first. A pending one is then rewritten
                    // as trialExpired and shown with its stored payment QR before exiting, so the
                    // next start finds a status other than pending and reaches the last End with
                    // that status name. Any other status goes straight to the last End.
                    localLicInfo.WriteLicenseFile(f);

                    if(localLicInfo.LicStt == LicenseStatus.pending)
                    {
                        localLicInfo.LicStt = LicenseStatus.trialExpired;
                        localLicInfo.WriteLicenseFile(f);

                        ShowSplashScreen = false;
                        ShowInfMsg("Đã hết thời gian dùng thử. Nếu hài lòng với sản phẩm, vui lòng thanh toán để tiếp tục sử dụng.\n" +
                            "Nếu sản phẩm chưa đáp ứng được nhu cầu, chúng tôi rất mong nhận được góp ý" +
                            " của bạn để sản phẩm có thể hoàn thiện hơn.\n" +
                            "Chân thành cảm ơn quý khách hàng đã sử dụng sản phẩm. Mọi phản hồi vui lòng gửi về đội ngũ phát triển qua các kênh sau:" +
                            "\n\tEmail: contact@licensing.example" +
                            "\n\tHotline: 0900 000 000" +
                            "\n\nNếu bạn đã thanh toán, vui lòng liên hệ qua các kênh trên để được hỗ trợ.", "Thông báo");

                        ShowQR(new PaymentInfo()
                        {
                            CreatedAt = localLicInfo.CreatedAt,
                            PlanName = "",
                            QR = localLicInfo.QR,
                            Amount = localLicInfo.Amount,
                            AccName = localLicInfo.AccName,
                            AccNo = localLicInfo.AccNo,
                            BankName = localLicInfo.BankName,
                            Description = localLicInfo.PaymentID,
                        }, false);
                        End(false, "trial expired");
                    }

                    End(false, localLicInfo.LicStt.ToString());
                }   
            }
        }

        private static void ShowQR(PaymentInfo paymentInfo, bool canuse = false)
        {
            using(var f = new LicFrmPayment(paymentInfo))
                f.ShowDialog();
        }
        /// <summary>
        /// Shows the registration form modally and returns the boolean that its ShowRegisterDialog
        /// reports.
        /// </summary>
        private static bool ShowRegisterForm(List<ProdPlan> lstPlans)
        {
            using (var f = new LicFrmRegister(lstPlans))
                return f.ShowRegisterDialog();
        }
        private static DialogResult ShowInfMsg(string msg, string title = "Thông tin")
            => MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        private static DialogResult ShowErrMsg(string msg, string title = "Lỗi")
            => MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        /// <summary>
        /// Only this helper's result is inspected, in Start, to decide whether to open the payment
        /// QR.
        /// </summary>
        private static DialogResult ShowCfmMsg(string msg, string title = "Xác nhận",
            MessageBoxButtons buttons = MessageBoxButtons.YesNo)
            => MessageBox.Show(msg, title, buttons, MessageBoxIcon.Question);
        /// <summary>
        /// Each argument is turned into text, URL-encoded and appended as its own path segment. For
        /// example, GenEndpoint("verify", "AB 12", 3) gives the API base plus "/verify/AB+12/3". An
        /// empty string still adds a "/", and a null argument would throw at ToString, which is why
        /// the callers replace nulls with "".
        /// </summary>
        private static string GenEndpoint(params object[] paras)
        {
            var sb = new StringBuilder();

            foreach(object para in paras)
            {
                sb.Append($"/{WebUtility.UrlEncode(para.ToString())}");
            }

            return API_URL + sb.ToString();
        }
        /// <summary>
        /// A null product code becomes an empty segment.
        /// </summary>
        private static string GenListPlanEndpoint(string prodCode)
            => GenEndpoint(LicmgrMethods.listPlan, prodCode ?? "");
        /// <summary>
        /// Segment order is fixed: fullname, email, phone, birth date as yyyy-MM-dd, device code,
        /// device name, plan id. Each null turns into an empty segment.
        /// </summary>
        private static string GenRegisterEndpoint(
            string? fullname,
            string? email,
            string? phone,
            DateTime? DoB,
            string? deviceCode,
            string? deviceName,
            int? prodPlan)
            => GenEndpoint(LicmgrMethods.register, fullname ?? "", 
                email ?? "", phone ?? "", DoB?.ToString("yyyy-MM-dd") ?? "", 
                deviceCode ?? "", deviceName ?? "", prodPlan?.ToString() ?? "");
        private static string GenVerifyEndpoint(
            string? deviceCode,
            string? deviceName,
            int? prodPlan)
            => GenEndpoint(LicmgrMethods.verify,
                deviceCode ?? "", deviceName ?? "", prodPlan?.ToString() ?? "");
        /// <summary>
        /// The same endpoint serves two steps. GetOTP sends an empty otp and shows a message that a
        /// code was emailed; Activate sends the code the user typed.
        /// </summary>
        private static string GenActivateEndpoint(
            string cusCode,
            string? deviceCode,
            string? deviceName,
            int? prodPlan,
            string otp = "")
            => GenEndpoint(LicmgrMethods.activate, cusCode ?? "",
                deviceCode ?? "", deviceName ?? "", prodPlan?.ToString() ?? "", otp ?? "");
        private static string GetDeviceName()
            => Environment.MachineName;
        /// <summary>
        /// An ICMP ping with a 2000 ms timeout. Any status other than Success, or any exception,
        /// counts as offline.
        /// </summary>
        private static bool HasConnection()
        {
            try
            {
                using var ping = new System.Net.NetworkInformation.Ping();
                var reply = ping.Send(licmgrIP, 2000);
                return reply.Status == System.Net.NetworkInformation.IPStatus.Success;
            }
            catch { return false; }
        }
        /// <summary>
        /// Blocks on the async calls through .Result. A non-success HTTP status, a network error or
        /// bad JSON all return null, so callers can't tell these apart from one another. A new
        /// HttpClient is made for each call.
        /// </summary>
        private static ApiResponse? SendRequest(string endpoint)
        {
            if (string.IsNullOrEmpty(endpoint))
                return null;

            try
            {
                using HttpClient client = new HttpClient();

                var response = client.GetAsync(endpoint).Result;
                response.EnsureSuccessStatusCode();

                var res = JsonSerializer.Deserialize<ApiResponse>(response.Content.ReadAsStringAsync().Result);

                return res;
            }
            catch (Exception)
            {
                return null;
            }

        }
        /// <summary>
        /// ASCII is the default encoding, which turns any non-ASCII character into '?' before
        /// hashing. Two codes that differ only in such characters therefore hash the same, and a
        /// stored hash must have been made with the same encoding choice.
        /// </summary>
        private static byte[] HashMd5(string plaintext, bool isUTF8 = false)
        {
            byte[] hash = new byte[16];
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(
                    isUTF8 ? Encoding.UTF8.GetBytes(plaintext) : Encoding.ASCII.GetBytes(plaintext)
                    );
            }
            return hash;
        }
        /// <summary>
        /// FixedTimeEquals returns false when the lengths differ; otherwise it looks at every byte,
        /// however early the first mismatch is.
        /// </summary>
        private static bool CompareHash(byte[] hash1, byte[] hash2)
        {
            return CryptographicOperations.FixedTimeEquals(hash1, hash2);
        }
        private static bool CompareHash(byte[] hash, string plaintext, bool isUTF8 = false)
        {
            byte[] hash2 = HashMd5(plaintext, isUTF8);
            return CompareHash(hash, hash2);
        }

        /// <summary>
        /// Hashes the current device code with the ASCII default and compares it with the stored
        /// 16-byte hash.
        /// </summary>
        private static bool VerifyDeviceCode(string deviceCode, byte[] hash)
        {
            return CompareHash(hash, deviceCode);
        }

        /// <summary>
        /// Maps a bank identifier string from payment data to a display name, with "Unknown Bank"
        /// for anything not in the table. The dictionary is rebuilt on each call.
        /// </summary>
        public static string GetBankName(string bin)
        {
            var binToBank = new Dictionary<string, string>
            {
                ["970436"] = "[Vietcombank] Ngân hàng TMCP Ngoại thương Việt Nam",
                ["526418"] = "[Vietcombank] Ngân hàng TMCP Ngoại thương Việt Nam",
                ["428310"] = "[Vietcombank] Ngân hàng TMCP Ngoại thương Việt Nam",
                ["621295"] = "[Vietcombank] Ngân hàng TMCP Ngoại thương Việt Nam",
                ["377160"] = "[Vietcombank] Ngân hàng TMCP Ngoại thương Việt Nam",
                ["469173"] = "[Vietcombank] Ngân hàng TMCP Ngoại thương Việt Nam",
                ["477390"] = "[Vietcombank] Ngân hàng TMCP Ngoại thương Việt Nam",
                ["403277"] = "[Vietcombank] Ngân hàng TMCP Ngoại thương Việt Nam",
                ["222806"] = "[Vietcombank] Ngân hàng TMCP Ngoại thương Việt Nam",
                ["452404"] = "[Vietcombank] Ngân hàng TMCP Ngoại thương Việt Nam",
                ["970416"] = "[ACB] Ngân hàng TMCP Á Châu",
                ["422151"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["436438"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["436445"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["467964"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["469654"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["472074"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["472075"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["486265"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["512341"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["526830"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["620009"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["621055"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["625002"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["970403"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["401520"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["461337"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["461138"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["461140"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["466243"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["356480"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["356481"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["552332"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["517416"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["534437"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["356062"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["357115"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["412725"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["423325"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["455376"] = "[Sacombank] Ngân hàng TMCP Sài Gòn Thương Tín ",
                ["970423"] = "[TPBank] Ngân hàng TMCP Tiên Phong",
                ["970422"] = "[MB Bank] Ngân hàng TMCP Quân đội",
                ["548566"] = "[MB Bank] Ngân hàng TMCP Quân đội",
                ["484803"] = "[MB Bank] Ngân hàng TMCP Quân đội",
                ["484804"] = "[MB Bank] Ngân hàng TMCP Quân đội",
                ["472674"] = "[MB Bank] Ngân hàng TMCP Quân đội",
                ["356418"] = "[MB Bank] Ngân hàng TMCP Quân đội",
                ["356419"] = "[MB Bank] Ngân hàng TMCP Quân đội",
                ["356433"] = "[MB Bank] Ngân hàng TMCP Quân đội",
                ["97042292"] = "[MB Bank] Ngân hàng TMCP Quân đội",
                ["97042293"] = "[MB Bank] Ngân hàng TMCP Quân đội",
                ["970408"] = "[GPBank] Ngân hàng TM TNHH MTV Dầu khí Toàn cầu",
                ["559463"] = "[GPBank] Ngân hàng TM TNHH MTV Dầu khí Toàn cầu",
                ["970432"] = "[VPBank] Ngân hàng TMCP Việt Nam Thịnh vượng",
                ["520395"] = "[VPBank] Ngân hàng TMCP Việt Nam Thịnh vượng",
                ["520399"] = "[VPBank] Ngân hàng TMCP Việt Nam Thịnh vượng",
                ["521377"] = "[VPBank] Ngân hàng TMCP Việt Nam Thịnh vượng",
                ["524394"] = "[VPBank] Ngân hàng TMCP Việt Nam Thịnh vượng",
                ["528626"] = "[VPBank] Ngân hàng TMCP Việt Nam Thịnh vượng",
                ["454119"] = "[VPBank] Ngân hàng TMCP Việt Nam Thịnh vượng",
                ["523975"] = "[VPBank] Ngân hàng TMCP Việt Nam Thịnh vượng",
                ["518966"] = "[VPBank] Ngân hàng TMCP Việt Nam Thịnh vượng",
                ["406453"] = "[VPBank] Ngân hàng TMCP Việt Nam Thịnh vượng",
                ["454107"] = "[VPBank] Ngân hàng TMCP Việt Nam Thịnh vượng",
                ["405280"] = "[VPBank] Ngân hàng TMCP Việt Nam Thịnh vượng",
                ["478668"] = "[VPBank] Ngân hàng TMCP Việt Nam Thịnh vượng",
                ["419834"] = "[VPBank] Ngân hàng TMCP Việt Nam Thịnh vượng",
                ["97044168"] = "[VIB] Ngân hàng TMCP Quốc tế Việt Nam",
                ["970414"] = "[MBV] Ngân hàng TNHH MTV Việt Nam Hiện dại",
                ["457560"] = "[MBV] Ngân hàng TNHH MTV Việt Nam Hiện dại",
                ["457561"] = "[MBV] Ngân hàng TNHH MTV Việt Nam Hiện dại",
                ["436467"] = "[MBV] Ngân hàng TNHH MTV Việt Nam Hiện dại",
                ["436468"] = "[MBV] Ngân hàng TNHH MTV Việt Nam Hiện dại",
                ["970427"] = "[VietABank] Ngân hàng TMCP Việt Á",
                ["402534"] = "[VietABank] Ngân hàng TMCP Việt Á",
                ["970407"] = "[Techcombank] Ngân hàng TMCP Kỹ thương Việt Nam",
                ["970449"] = "[LPBank] Ngân hàng TMCP Bưu điện Liên Việt",
                ["970415"] = "[VietinBank] Ngân hàng TMCP Công thương Việt Nam",
                ["970452"] = "[Kienlongbank] Ngân hàng TMCP Kiên Long"
            };

            // Matching is on the whole key only, with no prefix search, so an identifier longer or
            // shorter than a key never matches it; an empty string also yields the fallback.
            return !binToBank.TryGetValue(bin, out string? bankName) ? "Unknown Bank" : bankName;
        }


        /// <summary>
        /// Returns null for an empty code, a failed request or a non-success result. Each array
        /// element must carry planID, planName and amount, with integer id and amount, because
        /// GetProperty and GetInt32 throw otherwise and nothing here catches it.
        /// </summary>
        private static List<ProdPlan>? GetPlans(string prodCode)
        {
            if(string.IsNullOrEmpty(prodCode)) 
                return null;
            var apiRes = SendRequest(GenListPlanEndpoint(prodCode));

            if (apiRes == null || apiRes?.result != "success")
                return null;

            List<ProdPlan> lstPlans = new List<ProdPlan>();
            foreach (JsonElement element in apiRes!.GetArray())
            {
                lstPlans.Add(new ProdPlan(
                    element.GetProperty("planID").GetInt32(),
                    element.GetProperty("planName").GetString() ?? "",
                    element.GetProperty("amount").GetInt32()
                    ));
            }

            return lstPlans;
        }
        private static ApiResponse? RequestVerify(
            string? deviceCode,
            string? deviceName,
            int? prodPlan)
            => SendRequest(GenVerifyEndpoint(deviceCode, 
                deviceName,
                prodPlan));
        /// <summary>
        /// Turns the server's verify reply into a license record plus a message. No reply becomes
        /// banned dated today. "activated" or "success" becomes activated with the server's
        /// creation date. "pending" also carries the payment fields, with the bank name resolved
        /// through GetBankName. Any other result becomes unknown, which Start ignores when sorting
        /// plans.
        /// </summary>
        public static (LocalLicenseInfo licenseInfo, string msg) OnlineVerify(string? deviceCode,
            string? deviceName,
            int? prodPlan)
        {
            var apiRes = RequestVerify(deviceCode,
                deviceName,
                prodPlan);

            // This is where a failed request becomes banned, which is how Start ends up stopping
            // on such failures.
            if (apiRes == null)
                return (
                    new LocalLicenseInfo("")
                    {
                        LicStt = LicenseStatus.banned,
                        CreatedAt = NDate.Today,
                        DeviceCodeStr = deviceCode,
                        ProdPlan = prodPlan ?? 0
                    },
                    $"Thiết bị chưa đăng ký hoặc không được kích hoạt." +
                    "\nNếu bạn đã đăng ký, vui lòng liên hệ với nhà phát triển để được hỗ trợ.");
            if (apiRes.result == LicenseStatus.activated.ToString() || apiRes.result == "success")
            {
                var resData = apiRes!.GetObject();

                return (new LocalLicenseInfo("")
                {
                    LicStt = LicenseStatus.activated,
                    CreatedAt = new NDate(resData!["CreatedAt"].GetString()!),
                    DeviceCodeStr = deviceCode,
                    ProdPlan = prodPlan ?? 0
                }, apiRes.msg ?? "");
            }
            else if (apiRes.result == LicenseStatus.pending.ToString())
            {
                // A pending reply must contain all the payment keys read below; a missing key
                // throws out of this method.
                var resData = apiRes!.GetObject();

                return (new LocalLicenseInfo("")
                {
                    LicStt = LicenseStatus.pending,
                    CreatedAt = new NDate(resData!["CreatedAt"].GetString()!),
                    DeviceCodeStr = deviceCode,
                    ProdPlan = prodPlan ?? 0,
                    QR = resData["PaymentQR"].GetString()!,
                    PaymentID = resData["PaymentID"].GetString()!,
                    AccNo = resData["PaymentAccNo"].GetString()!,
                    AccName = resData["PaymentAccName"].GetString()!,
                    BankName = GetBankName(resData["PaymentBin"].GetString() ?? ""),
                    Amount = resData["PaymentAmount"].GetInt32()
                }, apiRes.msg ?? "");
            }
            else
                return (
                    new LocalLicenseInfo("")
                    {
                        LicStt = LicenseStatus.unknown,
                        CreatedAt = NDate.Today,
                        DeviceCodeStr = deviceCode,
                        ProdPlan = prodPlan ?? 0
                    },
                    apiRes.msg ?? "");
        }
        
        /// <summary>
        /// Registers this device for one plan and returns true only when the server answers
        /// success. On success it shows the customer code, saves a pending license so the trial can
        /// be judged on later starts, and opens the payment QR. A null reply and a server refusal
        /// each show an error instead.
        /// </summary>
        public static bool Register(
            string fullname,
            string email,
            string phone,
            DateTime? DoB,
            int prodPlan)
        {
            var res = SendRequest(GenRegisterEndpoint(fullname, email, phone, DoB, DeviceCode,
                DeviceName, prodPlan));

            if (res == null)
            {
                ShowErrMsg("Có lỗi trong quá trình đăng ký. Vui lòng kiểm tra lại kết nối mạng và thử lại hoặc liên hệ với nhà phát triển để được hỗ trợ", "Lỗi");
                return false;
            }

            if (res.result == "success")
            {
                var data = res.GetObject();
                // The creation date from the server is the start of the trial that CanUse later
                // measures.
                NDate createdAt = new NDate(data!["CreatedAt"].GetString()!);
                string cusCode = data["CusCode"].GetString() ?? "";
                string QR = data["PaymentQR"].GetString() ?? "";
                string paymentID = data["PaymentID"].GetString() ?? "";
                string accNo = data["PaymentAccNo"].GetString() ?? "";
                string accName = data["PaymentAccName"].GetString() ?? "";
                int amount = data["PaymentAmount"].GetInt32();
                string bankBin = data["PaymentBin"].GetString() ?? "";

                ShowInfMsg($"Đăng ký thành công.\nMã khách hàng của bạn là {cusCode}. Hãy lưu lại mã này để thuận tiện trong việc hỗ trợ." +
                    $"\nCảm ơn bạn đã sử dụng sản phẩm." +
                    $"\nBạn có {MaxTrialDays} ngày dùng thử toàn bộ tính năng của sản phẩm, vui lòng thanh toán trong thời gian này để không gián đoạn việc sử dụng.", "Thông tin");

                LocalLicenseInfo localLicenseInfo = new LocalLicenseInfo("")
                {
                    LicStt = LicenseStatus.pending,
                    CreatedAt = createdAt,
                    DeviceCodeStr = DeviceCode,
                    ProdPlan = prodPlan,
                    QR = QR,
                    PaymentID = paymentID,
                    AccNo = accNo,
                    AccName = accName,
                    BankName = GetBankName(bankBin),
                    Amount = amount
                };

                // Writing the file here is what lets an offline start find the registration
                // afterwards.
                localLicenseInfo.WriteLicenseFile(f);

                // CreatedAt is parsed a second time from the same reply rather than reusing
                // createdAt.
                ShowQR(new PaymentInfo()
                {
                    CreatedAt = new NDate(data!["CreatedAt"].GetString()!),
                    PlanName = "",
                    QR = QR,
                    Amount = amount,
                    Description = paymentID,
                    BankName = GetBankName(bankBin),
                    AccName = accName,
                    AccNo = accNo
                });

                return true;

            }
            else
            {
                ShowErrMsg(res.msg ?? "Có lỗi xảy ra trong quá trình đăng ký. Vui lòng thử lại hoặc liên hệ với nhà phát triển để được hỗ trợ.", "Lỗi");
                return false;
            }
        }

        /// <summary>
        /// Asks the server to issue an activation code, using an empty otp. It returns true on
        /// success and shows the server's message, or a default one.
        /// </summary>
        public static bool GetOTP(string cusCode, int prodPlan)
        {
            var res = SendRequest(GenActivateEndpoint(cusCode, DeviceCode, DeviceName,
                prodPlan, ""));

            if (res == null)
            {
                ShowErrMsg("Có lỗi trong quá trình kích hoạt. Vui lòng kiểm tra lại kết nối mạng và thử lại hoặc liên hệ với nhà phát triển để được hỗ trợ", "Lỗi");
                return false;
            }

            if (res.result != "success")
            {
                ShowErrMsg(res.msg ?? "Có lỗi khi tạo mã kích hoạt, hãy thử lại", "Lỗi");
                return false;
            }

            ShowInfMsg(res.msg ?? "Mã kích hoạt đã được gửi đến email đăng ký", "Thông tin");
            return true;
        }
        /// <summary>
        /// Completes activation with the user's code. On success it saves an activated license
        /// dated today rather than with a server date, so offline starts after this accept the
        /// device without contacting the server.
        /// </summary>
        public static bool Activate(string cusCode, int prodPlan, string otp)
        {
            var res = SendRequest(GenActivateEndpoint(cusCode, DeviceCode, DeviceName,
                prodPlan, otp));

            if (res == null)
            {
                ShowErrMsg("Có lỗi trong quá trình kích hoạt. Vui lòng kiểm tra lại kết nối mạng và thử lại hoặc liên hệ với nhà phát triển để được hỗ trợ", "Lỗi");
                return false;
            }

            if (res.result != "success")
            {
                ShowErrMsg(res.msg ?? "Có lỗi khi kích hoạt, hãy thử lại", "Lỗi");
                return false;
            }

            ShowInfMsg(res.msg ?? "Kích hoạt thành công", "Thông tin");

            LocalLicenseInfo localLicenseInfo = new LocalLicenseInfo("")
            {
                LicStt = LicenseStatus.activated,
                CreatedAt = NDate.Today,
                DeviceCodeStr = DeviceCode,
                ProdPlan = prodPlan,
            };

            localLicenseInfo.WriteLicenseFile(f);

            return true;
        }
    }
}
