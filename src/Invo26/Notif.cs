/*
 * Shows error, information and confirmation dialogs and appends error text to a log file under the
 * app data folder. Assigning a string to MsgErr shows an error box and then logs it, while MsgInf
 * only shows it; neither property can be read. The nested Logger owns the log path and also
 * clears, opens or reveals that file, reporting its own failures in message boxes except when
 * writing.
 */
using System.Diagnostics;
using System.IO;

namespace Invo26;

internal class Notif
{
    public static string MsgErr { set => _MsgErr(value); }
    public static string MsgInf { set => _MsgInf(value); }
    public static bool oc => VL.o;

    // Static version of MsgErr and MsgInf
    static void _MsgErr(string value)
    {
        MessageBox.Show(value, "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Error);
        LogError(value);
    }
    static void _MsgInf(string value)
    {
        MessageBox.Show(value, "Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }
    static DialogResult _MsgCfrm(string msg, bool hasCancelButton = false) => MessageBox.Show(msg, "Xác nhận", hasCancelButton ? MessageBoxButtons.YesNoCancel : MessageBoxButtons.YesNo, MessageBoxIcon.Question);

    /// <summary>
    /// Returns the clicked button: Yes or No, plus Cancel when hasCancelButton is true.
    /// </summary>
    public static DialogResult MsgCfrm(string msg, bool hasCancelButton = false) => _MsgCfrm(msg, hasCancelButton);

    /// <summary>
    /// When an exception is given, the result of Utils.GetInnerExMsg(ex) is appended after a
    /// separator, and the combined line goes to Logger.LogError.
    /// </summary>
    public static void LogError(string msg, Exception? ex = null) => Logger.LogError(msg + (ex == null ? "" : " Lỗi: " + Utils.GetInnerExMsg(ex)));

    internal static class Logger
    {
        /// <summary>
        /// Uses Program.AppDataDir when it is non-null; otherwise it uses a folder in the roaming
        /// application data directory named after the product, falling back to "Invo26".
        /// </summary>
        public static string ErrLogFileLocation => Program.AppDataDir ?? Path.Combine(
              Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
              Application.ProductName ?? "Invo26"
          );
        public static string ErrLogFilePath => Path.Combine(ErrLogFileLocation, Application.ProductName + "_error.log");

        public static void LogError(string msg)
        {
            try
            {
                // Each entry is one line prefixed by the file version and a local timestamp;
                // AppendAllText creates the file but not its folder, and any exception here is
                // swallowed.
                File.AppendAllText(ErrLogFilePath, $"[v{Program.FileVersion} - {DateTime.Now:dd/MM/yyyy HH:mm:ss}] {msg}\n");
            }
            catch
            {
                // Nếu ghi lỗi lỗi thì im lặng (không để gây crash)
            }
        }

        public static void ClearErrLog()
        {
            try
            {
                if (File.Exists(ErrLogFilePath))
                {
                    // Truncates the file rather than deleting it, so later appends keep using the
                    // same path.
                    File.WriteAllText(ErrLogFilePath, string.Empty);
                }
            }
            catch
            {
                MessageBox.Show("Không thể xóa nhật ký lỗi", "Lỗi xóa log", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static void ViewErrLog()
        {
            try
            {
                if (File.Exists(ErrLogFilePath))
                {
                    // UseShellExecute hands the log to whatever program is associated with its
                    // extension.
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = ErrLogFilePath,
                        UseShellExecute = true
                    });
                }
                else
                {
                    MessageBox.Show("Không tìm thấy file nhật ký lỗi", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch
            {
                MessageBox.Show("Không thể mở nhật ký lỗi", "Lỗi mở log", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static void OpenErrLogLocation()
        {
            try
            {
                if (File.Exists(ErrLogFilePath))
                {
                    // Mở File Explorer và highlight file đó
                    Process.Start("explorer.exe", $"/select,\"{ErrLogFilePath}\"");
                }
                else
                {
                    MessageBox.Show("Không tìm thấy file nhật ký lỗi", "Lỗi", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch
            {
                MessageBox.Show("Không thể mở thư mục chứa nhật ký lỗi", "Lỗi mở thư mục log", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
