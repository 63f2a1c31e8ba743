/*
 * Runs the application from start to finish. Main applies the WinForms settings, creates the
 * per-user data folder if needed, logs a start marker, starts the license processor and then runs
 * the main form on the STA thread. Any exception that escapes this sequence goes to CrashLog,
 * which writes a report to the desktop and tells the user where it is. If that write fails,
 * CrashLog shows the report text in message boxes instead. End logs the closing marker; it runs in
 * the finally block and is also handed to the license processor as a callback.
 */
using Invo26.Properties;
using System.Runtime.CompilerServices;

namespace Invo26
{
    static class Program
    { 
        public const string ProdCode = "NV26";
        public static bool IsPreviewMode = false;
        
        // Application data directory
        public static readonly string AppDataDir = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            Application.ProductName ?? "Invo26");
        public static readonly string FileVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? "1.0.0.0";
        public static readonly string ShortFileVersion = $"v{System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString(3)}";
        public static readonly string DeviceName = Environment.MachineName;
        public static readonly string DeviceOS = System.Runtime.InteropServices.RuntimeInformation.OSDescription;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Must run before any form is constructed, because the text rendering default can no
            // longer be changed once a window exists.
            ApplicationConfiguration.Initialize();
            try
            {
                // Create data directory if it doesn't exist
                Directory.CreateDirectory(AppDataDir);
                Notif.LogError("Start");
                // Receives the product code, preview flag, data folder and End as a callback, and
                // runs before the main form is created.
                Zalnenor.BeldeLix.LicenseProcessor_v2.Start(ProdCode, IsPreviewMode, AppDataDir, End, 30);

                // Blocks until the main form closes, so the finally block logs End only after the
                // message loop ends or an exception escapes.
                Application.Run(new FrmMain());
            }
            catch (Exception ex)
            {
                CrashLog(ex);
            }
            finally
            {
                End();
            }
        }

        public static void End(string msg = "")
        {
            Notif.LogError($"End. ({msg})\n");
        }

        /// <summary>
        /// Builds a plain-text report with UTC time, machine name, OS, mainboard serial, version,
        /// an optional message and the full exception text. It saves the report on the desktop and
        /// opens its folder.
        /// </summary>
        private static void CrashLog(Exception ex, string msg = "")
        {
            string appVersion;
            // The version lookup has its own guard, so a reflection failure gives "N/A" in the
            // report instead of a second exception.
            try
            {
                appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version?.ToString() ?? "N/A";
            }
            catch
            {
                appVersion = "N/A";
            }

            string errorReport =
                "Crashed!\n" +
                "---------------------------------------\n" +
                $"Time (UTC): {DateTime.UtcNow.ToString()}\n" +
                $"DeviceName: {Environment.MachineName ?? "N/A"}\n" +
                $"DeviceOS: {System.Runtime.InteropServices.RuntimeInformation.OSDescription ?? "N/A"}\n" +
                $"Serial: {Utils.GetMainboardSerial()}\n" +
                $"AppVersion: {appVersion}\n" +
                "---------------------------------------\n" +
                (msg == "" ? "" : $"Message: {msg}\n") +
                $"<Exception>\n{ex}\n</Exception>\n" +
                "---------------------------------------\n" +
                "Hãy gửi file này đến địa chỉ contact@support.example để được hỗ trợ.\n" +
                "Cảm ơn bạn đã sử dụng sản phẩm! Mong bạn thông cảm cho sự bất tiện này.\n" +
                "\nTrân trọng,\nZalnenor.";

            try
            {
                string desktopPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // Two crashes in the same second map to the same name. Because the earlier file
                // has been made read-only, the second write would fail and fall through to the
                // message-box path.
                var filepath = Path.Combine(desktopPath, "Invo26_crashed_" + DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ".log");

                File.WriteAllText(filepath, errorReport);
                var fileInfo = new FileInfo(filepath);
                // Adds the read-only and system flags to whatever attributes the new file already
                // has.
                fileInfo.Attributes |= FileAttributes.ReadOnly | FileAttributes.System;

                MessageBox.Show(
                    "Đã xảy ra lỗi. Vui lòng gửi file \"" + filepath + "\" đến địa chỉ contact@support.example để được hỗ trợ.",
                    "Lỗi",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                Utils.OpenFileLocation(filepath, false);
            }
            catch
            {
                // Also reached when the file was written but showing the first message box or
                // opening its folder throws. The second box carries the whole report so it can
                // still be captured.
                MessageBox.Show(
                    "Có lỗi xảy ra nhưng không ghi được file log.\n" +
                    "Nội dung lỗi sẽ được hiển thị ngay sau thông báo này, vui lòng chụp lại nội dung lỗi và gửi đến địa chỉ contact@support.example để được hỗ trợ!\n",
                    "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);

                MessageBox.Show(
                    errorReport,
                    "Nội dung lỗi:",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }
    }
}
