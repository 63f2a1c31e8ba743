/*
 * Decides at startup whether the application may run on this machine. It asks a licence server
 * when the server host answers a ping, and otherwise reads a licence file kept under the
 * application data folder. Start drives the flow: Config fills the shared static fields, then the
 * online branch reacts to the status OnlineVerify returns, while the offline branch checks the
 * stored file's device hash and trial window. Every refusal goes through End, which reports
 * through the ProgramEnd callback and terminates the process. Register, GetOTP and Activate post
 * to the server and persist a pending or activated licence file, so Config must have run before
 * any of them.
 */
using ClosedXML.Excel;
using System.Data;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using static Zalnenor.BeldeLix.LicenseProcessor;
namespace Zalnenor.BeldeLix
{
    internal static partial class LicenseProcessor_v2
    {
        /// <summary>
        /// Path of the local licence file, set by Config; Start, Register and Activate all read and
        /// write the licence data at this path, and Start also moves it aside to a ".removed" copy.
        /// </summary>
        private static string f = "";
        /// <summary>
        /// Must run before any server call or file access, because the endpoint builders, the ping
        /// and the request bodies all read the static fields assigned here rather than taking them
        /// as arguments.
        /// </summary>
        private static void Config(
            string prodCode,
            bool isPreviewMode,
            string appDatDir,
            Action<string> programEnd,
            int maxTrialDays)
        {
            f = Path.Combine(appDatDir, "$WinREAgent");
            ProgramEnd = programEnd;
            ProdCode = prodCode;
            IsPreviewMode = isPreviewMode;
            MaxTrialDays = maxTrialDays;
            // An environment variable overrides the server base URL; when it is unset, the preview
            // flag chooses between two fixed base URLs.
            API_URL = Environment.GetEnvironmentVariable("INVO26_LICMGR_URL") ?? (IsPreviewMode ? "https://preview.licmgr.example/licmgr/api/v2" : "https://licmgr.example/licmgr/api/v2");
            // The ping target is configured separately from API_URL, so overriding only the URL
            // still pings the default host to decide online or offline mode.
            licmgrIP = Environment.GetEnvironmentVariable("INVO26_LICMGR_HOST") ?? "203.0.113.10";
            // The primary device code comes from GetSerialMainboard_v2; the verify paths fall back
            // to GetSerialMainboard_v1 only when the server answers "unknown" for this code.
            DeviceCode = GetSerialMainboard_v2();
            DeviceName = GetDeviceName();
        }
        /// <summary>
        /// Assigned by Config; End calls it before exiting, so calling End(false) before Config has
        /// run would fail on the null delegate.
        /// </summary>
        private static Action<string> ProgramEnd = null!;
        private static string ProdCode = "NV26";
        private static bool IsPreviewMode = false;
        private static string API_URL = "https://licmgr.example/licmgr/api/v2";
        private static string licmgrIP = "203.0.113.10";
        public static string DeviceCode = "";
        private static string DeviceName = "";
        private static int MaxTrialDays = 30;
        /// <summary>
        /// Created when the class is first used; the setter below closes it on hide, so the splash
        /// is meant to be shown once per start.
        /// </summary>
        private static FrmSplash splashScreen = new FrmSplash();
        /// <summary>
        /// Write-only switch: true shows the splash form, false hides and closes it.
        /// </summary>
        private static bool ShowSplashScreen
        {
            set
            {
                splashScreen.Visible = value;
                if (!value)
                    splashScreen.Close();
            }
        }
        /// <summary>
        /// Ends the licence check. With canuse true it only hides the splash and returns, letting
        /// startup continue; with false it passes msg, or a default text when msg is empty, to
        /// ProgramEnd and then calls Environment.Exit(0), so no code after a failing End ever runs.
        /// </summary>
        private static void End(bool canuse, string msg = "")
        {
            ShowSplashScreen = false;
            if (!canuse)
            {
                ProgramEnd(string.IsNullOrEmpty(msg) ? "License verification failed." : msg);
                Environment.Exit(0);
            }
        }
        /// <summary>
        /// Linear search by PlanID; returns the first match's name, or an empty string when no plan
        /// has that ID, so messages then show a blank plan name.
        /// </summary>
        public static string GetPlanName(List<ProdPlan> lstPlan, int planID)
        {
            foreach (var plan in lstPlan)
            {
                if (plan.PlanID == planID)
                    return plan.PlanName;
            }
            return string.Empty;
        }
        /// <summary>
        /// Entry point for the licence check. Whether the server host answers a ping picks the
        /// branch. Online, the server status decides: activated saves the file and continues,
        /// banned exits, pending offers payment and continues only inside the trial, and anything
        /// else clears the local file and opens the registration form. Offline, the stored file
        /// must exist and match this device's hash before its trial window is checked.
        /// </summary>
        public static void Start(string prodCode, bool isPreviewMode, string appDatDir, Action<string> programEnd, int maxTrialDays)
        {
            // The splash is shown before Config, so it stays visible during the ping and the first
            // server calls.
            ShowSplashScreen = true;
            Config(prodCode, isPreviewMode, appDatDir, programEnd, maxTrialDays);
            bool canUse = false;
            // Plans are requested before the connectivity check, so this call is made in both
            // branches, though only the online branch uses the list.
            List<ProdPlan> lstPlans = GetPlans(ProdCode);

            if (HasConnection())
            {
                // An empty or missing plan list stops the program with an error naming the product
                // code, because the register form and the messages below need plan names.
                if (lstPlans == null || lstPlans?.Count < 1)
                {
                    ShowErrMsg($"Không tìm thấy gói sản phẩm. " +
                        $"Vui lòng liên hệ nhà phát triển để được hỗ trợ.\n" +
                        $"[ERR-DAT: {ProdCode}]",
                        "Lỗi");
                    End(false, $"getPlans error: prodCode={ProdCode} not found");
                    return;
                }
                LocalLicenseInfo? lastPendingInf = null;
                // Verifies with the primary device code first, then retries once with the older
                // mainboard code when the server doesn't recognise the first one; the
                // parameterless OnlineVerify repeats this same two-step lookup.
                var (licInfor, serverMsg) = OnlineVerify(DeviceCode, DeviceName, prodCode);
                if (licInfor.LicStt == LicenseStatus.unknown)
                    (licInfor, serverMsg) = OnlineVerify(GetSerialMainboard_v1(), DeviceName, prodCode);
                // An activated licence is saved locally so a later offline start can pass the
                // device-hash and CanUse checks.
                if (licInfor.LicStt == LicenseStatus.activated)
                {
                    licInfor.WriteLicenseFile(f);
                    End(true, "activated");
                    return;
                }
                // OnlineVerify also reports banned when the request itself fails, so a request
                // that fails after a successful ping ends here too and shows the generic message
                // it returns.
                if (licInfor.LicStt == LicenseStatus.banned)
                {
                    ShowSplashScreen = false;
                    ShowErrMsg($"{serverMsg}. \n" +
                        $"[ERR-DAT: {DeviceCode}, {GetPlanName(lstPlans, licInfor.ProdPlan)}]",
                        "Lỗi");
                    // The banned state is written to the file before exiting, so an offline start
                    // later reads this status instead of an older one.
                    licInfor.WriteLicenseFile(f);
                    End(false, $"Device {DeviceCode} maybe banned");
                    return;
                }
                else if (licInfor.LicStt == LicenseStatus.pending)
                {
                    // Pending means registered but not paid. Both sub-branches set a message, so
                    // the prompt below always appears for a pending licence.
                    string strMsg = string.Empty;
                    // canUse is assigned inside the condition; it holds whether the pending
                    // licence is still within maxTrialDays, and it is the value End receives
                    // below.
                    if (canUse = licInfor.CanUse(maxTrialDays))
                    {
                        // lastPendingInf starts as null in this call, so the first pending licence
                        // inside the trial is always kept and later saved; an expired one is never
                        // kept.
                        if (lastPendingInf == null || lastPendingInf.CreatedAt < licInfor.CreatedAt)
                            lastPendingInf = licInfor;
                        strMsg = $"Thiết bị của bạn đã đăng ký gói {GetPlanName(lstPlans, licInfor.ProdPlan)} " +
                            $"nhưng chưa thanh toán.\n";
                    }
                    else
                        strMsg = $"Thiết bị của bạn đã đăng ký gói {GetPlanName(lstPlans, licInfor.ProdPlan)} " +
                            $"nhưng chưa được kích hoạt và đã hết thời gian dùng thử.\n";
                    if (strMsg != string.Empty)
                    {
                        strMsg += $"Bạn muốn thanh toán ngay không?\n" +
                            "Chọn \"Yes\" để mở trang thanh toán, \"No\" để thanh toán sau.\n" +
                            "Nếu bạn đã thanh toán, vui lòng liên hệ nhà phát triển để được hỗ trợ.";
                        // The splash is closed before the modal prompt so it doesn't sit over the
                        // dialog.
                        ShowSplashScreen = false;
                        if (ShowCfmMsg(
                            strMsg,
                            "Thông báo",
                            MessageBoxButtons.YesNo) == DialogResult.Yes)
                        {
                            // Payment details come from the server's pending response; the plan
                            // name is looked up from the plan list by the licence's plan ID.
                            var tPlan = new PaymentInfo()
                            {
                                CreatedAt = licInfor.CreatedAt,
                                PlanName = GetPlanName(lstPlans, licInfor.ProdPlan),
                                QR = licInfor.QR,
                                Amount = licInfor.Amount,
                                AccName = licInfor.AccName,
                                AccNo = licInfor.AccNo,
                                BankName = licInfor.BankName,
                                Description = licInfor.PaymentID,
                            };
                            ShowQR(tPlan);
                        }
                        // Only a pending licence still inside its trial is written to disk; an
                        // expired one leaves the existing file as it was.
                        if (lastPendingInf != null)
                            lastPendingInf.WriteLicenseFile(f);
                        // Ends the check for pending licences: inside the trial the program
                        // continues whether or not the user chose to pay, otherwise it exits with
                        // "trial expired".
                        End(canUse, canUse ? "" : "trial expired");
                        return;
                    }
                }
                // Reached for any other status, such as unknown. The stale licence file is backed
                // up to "<path>.removed", overwriting an older backup, and then deleted; any file
                // error is ignored so registration still opens.
                if (File.Exists(f))
                    try
                    {
                        File.Copy(f, f + ".removed", true);
                        File.Delete(f);
                    }
                    catch { }
                ShowSplashScreen = false;
                // The register form's result decides whether the program continues.
                canUse = ShowRegisterForm(lstPlans);
                End(canUse, canUse ? "" : "not registered");
                return;
            }
            else
            {
                // With no server and no licence file there is nothing to check, so the program
                // stops.
                if (!File.Exists(f))
                {
                    ShowSplashScreen = false;
                    ShowErrMsg("Không tìm thấy thông tin đăng ký. Vui lòng kiểm tra kết nối mạng và thử lại hoặc liên hệ với nhà phát triển để được hỗ trợ:\n\tEmail: support@licmgr.example\n\tHotline: 0900 000 000",
                        "Lỗi");
                    End(false, "localLicenseFile not found and not connected to server");
                    return;
                }
                // Loads the licence from the stored file.
                var licInfo = new LocalLicenseInfo(f);
                // The file stores a hash of the device code; it is compared with an MD5 of the
                // current DeviceCode, so a file copied from another machine fails. End(false)
                // exits the process, so the lines below never run on a mismatch.
                if (!VerifyDeviceCode(DeviceCode, licInfo.DeviceCode))
                {
                    ShowSplashScreen = false;
                    ShowErrMsg("Thông tin giấy phép không hợp lệ. Vui lòng kiểm tra kết nối mạng và thử lại.",
                        "Lỗi");
                    End(false, "local license file maybe tampered");
                }
                // Within the allowed trial window, or for any status CanUse accepts, the program
                // continues without touching the file.
                if (licInfo.CanUse(maxTrialDays))
                {
                    End(true);
                    return;
                }
                else
                    licInfo.WriteLicenseFile(f);
                // A pending licence past its trial is marked trialExpired and written back, so
                // later offline starts see the expired state directly.
                if (licInfo.LicStt == LicenseStatus.pending)
                {
                    licInfo.LicStt = LicenseStatus.trialExpired;
                    licInfo.WriteLicenseFile(f);
                    ShowSplashScreen = false;
                    ShowInfMsg($"Đã hết thời gian dùng thử. Nếu hài lòng với sản phẩm, vui lòng thanh toán để tiếp tục sử dụng.\n" +
                        $"Nếu sản phẩm chưa đáp ứng được nhu cầu, chúng tôi rất mong nhận được góp ý của bạn để sản phẩm có thể hoàn thiện hơn.\n" +
                        "Chân thành cảm ơn quý khách hàng đã sử dụng sản phẩm. Mọi phản hồi vui lòng gửi về đội ngũ phát triển qua các kênh sau:\n" +
                        "\tEmail: support@licmgr.example\n" +
                        "\tHotline: 0900 000 000\n\n" +
                        "Nếu bạn đã thanh toán, vui lòng liên hệ qua các kênh trên để được hỗ trợ.",
                        "Thông báo");
                    // Offline, there is no plan list, so the payment dialog shows an empty plan
                    // name and uses the payment details saved in the file.
                    var tPlan = new PaymentInfo()
                    {
                        CreatedAt = licInfo.CreatedAt,
                        PlanName = "",
                        QR = licInfo.QR,
                        Amount = licInfo.Amount,
                        AccName = licInfo.AccName,
                        AccNo = licInfo.AccNo,
                        BankName = licInfo.BankName,
                        Description = licInfo.PaymentID,
                    };
                    ShowQR(tPlan);
                    // Exits after the payment dialog; the End call below is reached only for
                    // statuses other than pending, and its message is the status name.
                    End(false, "trial expired");
                }
                End(false, licInfo.LicStt.ToString());
            }
        }
        /// <summary>
        /// Shows the payment dialog modally and disposes it when closed; the canuse argument has no
        /// effect on the dialog.
        /// </summary>
        private static void ShowQR(PaymentInfo paymentInfo, bool canuse = false)
        {
            using var frm = new LicFrmPayment(paymentInfo);
            frm.ShowDialog();
        }
        /// <summary>
        /// Returns whatever ShowRegisterDialog reports, which Start uses as the final decision for
        /// unregistered devices.
        /// </summary>
        private static bool ShowRegisterForm(List<ProdPlan> lstPlans)
        {
            using var frm = new LicFrmRegister(lstPlans);
            return frm.ShowRegisterDialog();
        }
        private static DialogResult ShowInfMsg(string msg, string title = "Thông tin")
        {
            return MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        private static DialogResult ShowErrMsg(string msg, string title = "Lỗi")
        {
            return MessageBox.Show(msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        private static DialogResult ShowCfmMsg(string msg, string title = "Xác nhận", MessageBoxButtons buttons = MessageBoxButtons.YesNo)
        {
            return MessageBox.Show(msg, title, buttons, MessageBoxIcon.Question);
        }
        /// <summary>
        /// Builds a URL as API_URL followed by one "/segment" per argument, each the argument's
        /// ToString text passed through WebUtility.UrlEncode. For example, the arguments "NV26" and
        /// "My PC" give API_URL + "/NV26/My+PC", since UrlEncode turns spaces into "+".
        /// </summary>
        private static string GenEndpoint(params object[] paras)
        {
            var sb = new System.Text.StringBuilder();
            foreach (var para in paras)
            {
                // A null argument would throw here on ToString, so the wrappers below replace
                // nulls with "", which yields an empty "//" segment instead.
                sb.Append($"/{WebUtility.UrlEncode(para.ToString())}");
            }
            return $"{API_URL}{sb}";
        }
        private static string GenListPlanEndpoint(string prodCode)
        {
            return GenEndpoint(LicmgrMethods.listPlan, prodCode ?? "");
        }
        /// <summary>
        /// Packs registration fields into path segments in a fixed order; the date of birth is
        /// formatted yyyy-MM-dd, so 5 March 1990 becomes "1990-03-05".
        /// </summary>
        private static string GenRegisterEndpoint(
            string fullname,
            string email,
            string phone,
            DateTime? DoB,
            string deviceCode,
            string deviceName,
            int? prodPlan)
        {
            return GenEndpoint(LicmgrMethods.register,
                fullname ?? "",
                email ?? "",
                phone ?? "",
                DoB?.ToString("yyyy-MM-dd") ?? "",
                deviceCode ?? "",
                deviceName ?? "",
                prodPlan?.ToString() ?? "");
        }
        /// <summary>
        /// Path-style verify URL; a null plan becomes an empty segment.
        /// </summary>
        private static string GenVerifyEndpoint(
            string deviceCode,
            string deviceName,
            int? prodPlan)
        {
            return GenEndpoint(LicmgrMethods.verify,
                deviceCode ?? "",
                deviceName ?? "",
                prodPlan?.ToString() ?? "");
        }
        /// <summary>
        /// Same segment order as registration's device fields, with the customer code first and the
        /// OTP last; an omitted OTP produces a trailing empty segment.
        /// </summary>
        private static string GenActivateEndpoint(
            string cusCode,
            string deviceCode,
            string deviceName,
            int? prodPlan,
            string otp = "")
        {
            return GenEndpoint(LicmgrMethods.activate,
                cusCode ?? "",
                deviceCode ?? "",
                deviceName ?? "",
                prodPlan?.ToString() ?? "",
                otp ?? "");
        }
        /// <summary>
        /// The machine name is sent with every verify, register and activate request.
        /// </summary>
        private static string GetDeviceName()
        {
            return Environment.MachineName;
        }
        /// <summary>
        /// Online mode is decided by a single ping with a 2000 ms timeout; any non-success reply or
        /// any ping exception counts as offline.
        /// </summary>
        private static bool HasConnection()
        {
            try
            {
                using var ping = new Ping();
                PingReply reply = ping.Send(licmgrIP, 2000);
                return reply.Status == IPStatus.Success;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Sends a GET request and deserialises the body as ApiResponse. An empty endpoint, a
        /// non-2xx status, a network error or malformed JSON all return null instead of throwing.
        /// </summary>
        private static ApiResponse? SendRequest(string endpoint)
        {
            if (string.IsNullOrEmpty(endpoint)) return null;
            try
            {
                using var httpClient = new HttpClient();
                // The call blocks on .Result, so it holds the calling thread until the request
                // completes.
                HttpResponseMessage response = httpClient.GetAsync(endpoint).Result;
                response.EnsureSuccessStatusCode(); // Throws an exception if not successful
                string result = response.Content.ReadAsStringAsync().Result;
                return JsonSerializer.Deserialize<ApiResponse>(result);
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// MD5 of the text, encoded as ASCII by default or UTF-8 when asked. ASCII turns every
        /// non-ASCII character into '?', so two device codes that differ only in such characters
        /// hash the same.
        /// </summary>
        private static byte[] HashMd5(string plaintext, bool isUTF8 = false)
        {
            byte[] hash = new byte[16];
            using var md5 = MD5.Create();
            hash = md5.ComputeHash(isUTF8 ? System.Text.Encoding.UTF8.GetBytes(plaintext) : System.Text.Encoding.ASCII.GetBytes(plaintext));
            return hash;
        }
        /// <summary>
        /// Constant-time comparison; arrays of different lengths compare as unequal.
        /// </summary>
        private static bool CompareHash(byte[] hash1, byte[] hash2)
        {
            return CryptographicOperations.FixedTimeEquals(hash1, hash2);
        }
        /// <summary>
        /// Hashes the plain text with the same encoding choice and compares it with the stored
        /// hash.
        /// </summary>
        private static bool CompareHash(byte[] hash, string plaintext, bool isUTF8 = false)
        {
            var hash2 = HashMd5(plaintext, isUTF8);
            return CompareHash(hash, hash2);
        }
        /// <summary>
        /// Uses the ASCII default, so the stored hash must have been made from the ASCII bytes of
        /// the device code to match.
        /// </summary>
        private static bool VerifyDeviceCode(string deviceCode, byte[] hash)
        {
            return CompareHash(hash, deviceCode);
        }
        /// <summary>
        /// Maps the payment bank code from the server to a display name for the payment dialog; any
        /// code not in the table gives "Unknown Bank". Keys match exactly, so an eight-digit key
        /// matches only an eight-digit input, never a six-digit prefix of it.
        /// </summary>
        public static string GetBankName(string bin)
        {
            // The table is rebuilt on every call, and a null code would make TryGetValue throw,
            // which is why callers pass "" in place of null.
            if (!new Dictionary<string, string>()
            {
                // VietCombank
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
                // ACB
                ["970416"] = "[ACB] Ngân hàng TMCP Á Châu",
                // SacomBank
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
                // TienPhong
                ["970423"] = "[TPBank] Ngân hàng TMCP Tiên Phong",
                // MB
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
                // GPBank
                ["970408"] = "[GPBank] Ngân hàng TM TNHH MTV Dầu khí Toàn cầu",
                ["559463"] = "[GPBank] Ngân hàng TM TNHH MTV Dầu khí Toàn cầu",
                // VPBank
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
                // VIB
                ["97044168"] = "[VIB] Ngân hàng TMCP Quốc tế Việt Nam",
                // MBV
                ["970414"] = "[MBV] Ngân hàng TNHH MTV Việt Nam Hiện dại",
                ["457560"] = "[MBV] Ngân hàng TNHH MTV Việt Nam Hiện dại",
                ["457561"] = "[MBV] Ngân hàng TNHH MTV Việt Nam Hiện dại",
                ["436467"] = "[MBV] Ngân hàng TNHH MTV Việt Nam Hiện dại",
                ["436468"] = "[MBV] Ngân hàng TNHH MTV Việt Nam Hiện dại",
                // VietABank
                ["970427"] = "[VietABank] Ngân hàng TMCP Việt Á",
                ["402534"] = "[VietABank] Ngân hàng TMCP Việt Á",
                // Techcombank
                ["970407"] = "[Techcombank] Ngân hàng TMCP Kỹ thương Việt Nam",
                // LPBBank
                ["970449"] = "[LPBank] Ngân hàng TMCP Bưu điện Liên Việt",
                // VietinBank
                ["970415"] = "[VietinBank] Ngân hàng TMCP Công thương Việt Nam",
                // KienLong Bank
                ["970452"] = "[Kienlongbank] Ngân hàng TMCP Kiên Long",
            }.TryGetValue(bin, out string? bankName))
                return "Unknown Bank";
            return bankName;
        }
        /// <summary>
        /// Fetches the product's plans. An empty product code or a response whose result isn't
        /// "success" gives null, which Start treats the same as an empty list.
        /// </summary>
        private static List<ProdPlan>? GetPlans(string prodCode)
        {
            if (string.IsNullOrEmpty(prodCode)) return null;
            var response = ApiRequest.SendGetRequest(GenListPlanEndpoint(prodCode), null);
            if (response == null || response?.result != "success") return null;
            List<ProdPlan> res = [];
            // Each item must carry planID, planName and amount; a missing property makes
            // GetProperty throw, and this method doesn't catch it.
            foreach (var item in response!.GetArray())
            {
                res.Add(new ProdPlan(
                    item.GetProperty("planID").GetInt32(),
                    item.GetProperty("planName").GetString() ?? "",
                    item.GetProperty("amount").GetInt32()));
            }
            return res;
        }
        /// <summary>
        /// Posts the device code, device name and product code as a body to the verify endpoint,
        /// which here carries no path segments.
        /// </summary>
        private static ApiResponse? RequestVerify_v2(string deviceCode, string deviceName, string prodCode)
        {
            var data = new { deviceCode, deviceName, prodCode };
            return ApiRequest.SendPostRequest(GenEndpoint(LicmgrMethods.verify), data);
        }
        /// <summary>
        /// Uses the values Config stored. Any blank value returns unknown without contacting the
        /// server, so callers cannot tell a missing configuration apart from an unregistered
        /// device.
        /// </summary>
        public static (LocalLicenseInfo, string) OnlineVerify()
        {
            if (string.IsNullOrWhiteSpace(DeviceCode) ||
                string.IsNullOrWhiteSpace(DeviceName) ||
                string.IsNullOrWhiteSpace(ProdCode))
            {
                return (new LocalLicenseInfo("")
                {
                    LicStt = LicenseStatus.unknown,
                    CreatedAt = NDate.Today,
                    DeviceCodeStr = DeviceCode,
                }, "Thiết bị chưa đăng ký hoặc không được kích hoạt.\n" +
                "Nếu bạn đã đăng ký, vui lòng liên hệ với nhà phát triển để được hỗ trợ.");
            }
            // Same primary-then-fallback device code lookup as Start.
            var (licInfor, msg) = OnlineVerify(DeviceCode, DeviceName, ProdCode);
            if (licInfor.LicStt == LicenseStatus.unknown)
                (licInfor, msg) = OnlineVerify(GetSerialMainboard_v1(), DeviceName, ProdCode);
            return (licInfor, msg);
        }
        /// <summary>
        /// Turns the server's verify answer into a LocalLicenseInfo that is not yet saved, plus a
        /// message for the user.
        /// </summary>
        public static (LocalLicenseInfo, string) OnlineVerify(string deviceCode, string deviceName, string prodCode)
        {
            var response = RequestVerify_v2(deviceCode, deviceName, prodCode);
            // A null response, from a network, HTTP or parse failure, is reported as banned with a
            // generic message rather than as unknown.
            if (response == null)
            {
                return (new LocalLicenseInfo("")
                {
                    LicStt = LicenseStatus.banned,
                    CreatedAt = NDate.Today,
                    DeviceCodeStr = deviceCode,
                }, "Thiết bị chưa đăng ký hoặc không được kích hoạt.\n" +
                "Nếu bạn đã đăng ký, vui lòng liên hệ với nhà phát triển để được hỗ trợ.");
            }
            // The server may answer either "activated" or "success" for an activated licence; both
            // map to activated.
            if (response.result == LicenseStatus.activated.ToString() || response.result == "success")
            {
                var data = response!.GetObject();
                return (new LocalLicenseInfo("")
                {
                    LicStt = LicenseStatus.activated,
                    CreatedAt = new NDate(data["CreatedAt"].GetString()!),
                    DeviceCodeStr = deviceCode
                }, response.msg ?? "");
            }
            else if (response.result == LicenseStatus.pending.ToString())
            {
                // Pending answers carry the plan and payment details needed for the payment
                // dialog; the bank code is converted to a display name here.
                var data = response!.GetObject();
                return (new LocalLicenseInfo("")
                {
                    LicStt = LicenseStatus.pending,
                    CreatedAt = new NDate(data["CreatedAt"].GetString()!),
                    DeviceCodeStr = deviceCode,
                    ProdPlan = data["ProdPlanID"].GetInt32(),
                    QR = data["PaymentQR"].GetString(),
                    PaymentID = data["PaymentID"].GetString(),
                    AccNo = data["PaymentAccNo"].GetString(),
                    AccName = data["PaymentAccName"].GetString(),
                    BankName = GetBankName(data["PaymentBin"].GetString() ?? ""),
                    Amount = data["PaymentAmount"].GetInt32(),
                }, response.msg ?? "");
            }
            else if (response.result == LicenseStatus.banned.ToString())
            {
                // Banned answers carry the plan ID, which Start uses in its error message.
                var data = response!.GetObject();
                return (new LocalLicenseInfo("")
                {
                    LicStt = LicenseStatus.banned,
                    CreatedAt = new NDate(data["CreatedAt"].GetString()!),
                    DeviceCodeStr = deviceCode,
                    ProdPlan = data["ProdPlanID"].GetInt32(),
                }, response.msg ?? "");
            }
            else
                return (new LocalLicenseInfo("")
                {
                    LicStt = LicenseStatus.unknown,
                    CreatedAt = NDate.Today,
                    DeviceCodeStr = deviceCode,
                }, response.msg ?? "");
        }
        /// <summary>
        /// Registers this device for a plan using the fields Config set. On success it saves a
        /// pending licence, so the trial counts from the server's CreatedAt, and then shows the
        /// payment dialog. Failures show an error and return false.
        /// </summary>
        public static bool Register(
            string fullname,
            string email,
            string phone,
            DateTime? DoB,
            int prodPlan)
        {
            MessageBox.Show(DeviceName);
            // Request body; deviceCode and deviceName come from the static fields, not from the
            // caller.
            var data = new
            {
                fullname,
                email,
                phone,
                DoB,
                deviceCode = DeviceCode,
                deviceName = DeviceName,
                prodPlan,
            };
            // The register endpoint is built without path segments because the data travels in the
            // POST body.
            var response = ApiRequest.SendPostRequest(GenEndpoint(LicmgrMethods.register), data);
            if (response == null)
            {
                ShowErrMsg("Có lỗi trong quá trình đăng ký. Vui lòng kiểm tra lại kết nối mạng và thử lại hoặc liên hệ với nhà phát triển để được hỗ trợ", "Lỗi");
                return false;
            }
            // Any result other than "success" shows the server's message, or a default text when
            // the server sends none.
            if (response!.result == "success")
            {
                var resObj = response.GetObject();
                var createdAt = new NDate(resObj["CreatedAt"].GetString()!);
                var cusCode = resObj["CusCode"].GetString() ?? "";
                var paymentQR = resObj["PaymentQR"].GetString() ?? "";
                var paymentID = resObj["PaymentID"].GetString() ?? "";
                var paymentAccNo = resObj["PaymentAccNo"].GetString() ?? "";
                var paymentAccName = resObj["PaymentAccName"].GetString() ?? "";
                var paymentAmount = resObj["PaymentAmount"].GetInt32();
                var paymentBin = resObj["PaymentBin"].GetString() ?? "";
                ShowInfMsg("Đăng ký thành công.\n" +
                    "Mã khách hàng của bạn là " + cusCode + ". Hãy lưu lại mã này để thuận tiện trong việc hỗ trợ.\nCảm ơn bạn đã sử dụng sản phẩm.\n" +
                    $"Bạn có {MaxTrialDays} ngày dùng thử toàn bộ tính năng của sản phẩm, vui lòng thanh toán trong thời gian này để không gián đoạn việc sử dụng.");
                // The new licence is pending with the server's creation time; CanUse on it later
                // measures the trial from this value.
                var licInfo = new LocalLicenseInfo("")
                {
                    LicStt = LicenseStatus.pending,
                    CreatedAt = createdAt,
                    DeviceCodeStr = DeviceCode,
                    ProdPlan = prodPlan,
                    QR = paymentQR,
                    PaymentID = paymentID,
                    AccNo = paymentAccNo,
                    AccName = paymentAccName,
                    BankName = GetBankName(paymentBin),
                    Amount = paymentAmount,
                };
                // The file is written before the payment dialog opens, so closing the dialog
                // doesn't lose the registration.
                licInfo.WriteLicenseFile(f);
                var tPlan = new PaymentInfo()
                {
                    CreatedAt = new NDate(resObj["CreatedAt"].GetString()!),
                    PlanName = "",
                    QR = paymentQR,
                    Amount = paymentAmount,
                    Description = paymentID,
                    BankName = GetBankName(paymentBin),
                    AccName = paymentAccName,
                    AccNo = paymentAccNo,
                };
                ShowQR(tPlan);
                return true;
            }
            else
            {
                ShowErrMsg(response.msg ?? "Có lỗi xảy ra trong quá trình đăng ký. Vui lòng thử lại hoặc liên hệ với nhà phát triển để được hỗ trợ.",
                    "Lỗi");
                return false;
            }
        }
        /// <summary>
        /// Asks the server to send an activation code. It posts to the same activate endpoint as
        /// Activate but without an otp field, and shows the server's message on success.
        /// </summary>
        public static bool GetOTP(string cusCode, int prodPlan)
        {
            var response = ApiRequest.SendPostRequest(GenEndpoint(LicmgrMethods.activate), new
            {
                cusCode,
                deviceCode = DeviceCode,
                deviceName = DeviceName,
                prodPlan,
            });
            if (response == null)
            {
                ShowErrMsg("Có lỗi trong quá trình kích hoạt. Vui lòng kiểm tra lại kết nối mạng và thử lại hoặc liên hệ với nhà phát triển để được hỗ trợ", "Lỗi");
                return false;
            }
            if (response.result != "success")
            {
                ShowErrMsg(response.msg ?? "Có lỗi khi tạo mã kích hoạt, hãy thử lại", "Lỗi");
                return false;
            }
            ShowInfMsg(response.msg ?? "Mã kích hoạt đã được gửi đến email đăng ký", "Thông tin");
            return true;
        }
        /// <summary>
        /// Completes activation with the code the user received. On success it writes an activated
        /// licence dated today, which lets later offline starts pass the file checks.
        /// </summary>
        public static bool Activate(string cusCode, int prodPlan, string otp)
        {
            // Same body as GetOTP plus the otp field, so the server can tell a code request from
            // an activation.
            var response = ApiRequest.SendPostRequest(GenEndpoint(LicmgrMethods.activate), new
            {
                cusCode,
                deviceCode = DeviceCode,
                deviceName = DeviceName,
                prodPlan,
                otp,
            });
            if (response == null)
            {
                ShowErrMsg("Có lỗi trong quá trình kích hoạt. Vui lòng kiểm tra lại kết nối mạng và thử lại hoặc liên hệ với nhà phát triển để được hỗ trợ", "Lỗi");
                return false;
            }
            if (response.result != "success")
            {
                ShowErrMsg(response.msg ?? "Có lỗi khi kích hoạt, hãy thử lại", "Lỗi");
                return false;
            }
            ShowInfMsg(response.msg ?? "Kích hoạt thành công", "Thông tin");
            var licInfo = new LocalLicenseInfo("")
            {
                LicStt = LicenseStatus.activated,
                CreatedAt = NDate.Today,
                DeviceCodeStr = DeviceCode,
                ProdPlan = prodPlan,
            };
            // Overwrites any pending licence in the file with the activated one.
            licInfo.WriteLicenseFile(f);
            return true;
        }
    }
}
