using System.Diagnostics;

namespace Zalnenor.Wkhtmltopdf;

/// <summary>
/// Runs the wkhtmltopdf program, the one in the folder that Config was given, else the one on PATH.
/// </summary>
internal static class WkWorking
{
    /// <summary>
    /// Set only by a successful Config, and shared by every caller. HtmlFileToPdf refuses to run
    /// until it is set.
    /// </summary>
    static string? exePath;

    /// <summary>
    /// Finds the program and checks that it runs.
    /// </summary>
    public static async Task<(bool Success, string Message)> Config(string folder, IProgress<(int, string, string)> progress)
    {
        return await Task.Run(() =>
        {
            progress.Report((0, "Đang kiểm tra công cụ tạo pdf", ""));
            string[] names = ["wkhtmltopdf.exe", "wkhtmltopdf"];
            // The given folder is searched first, then the PATH entries in order. Blank entries
            // are skipped, and in each folder the ".exe" name is tried before the bare one.
            var dirs = new[] { folder }.Concat((Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator));
            string? found = dirs.Where(d => !string.IsNullOrWhiteSpace(d))
                .SelectMany(d => names.Select(n => Path.Combine(d, n)))
                .FirstOrDefault(File.Exists);
            if (found == null)
                return (false, "Không tìm thấy wkhtmltopdf trong " + folder + " hoặc PATH");

            // Running "--version" proves the file starts. A non-zero exit leaves exePath as it
            // was.
            var (code, output) = Run(found, "--version");
            if (code != 0)
                return (false, "Không chạy được " + found + ": " + output);
            exePath = found;
            progress.Report((0, "Đã sẵn sàng công cụ tạo pdf", ""));
            return (true, output.Trim());
        });
    }

    /// <summary>
    /// Page options in wkhtmltopdf's own arguments.
    /// </summary>
    public static string PaperOptions(string size, string top, string bottom, string left, string right) =>
        $"--page-size {size} --margin-top {top} --margin-bottom {bottom} --margin-left {left} --margin-right {right}";

    public static (bool, string) HtmlFileToPdf(string html, string pdf, string options)
    {
        if (exePath == null) return (false, "wkhtmltopdf chưa được cấu hình");
        var (code, output) = Run(exePath, $"--quiet {options} \"{html}\" \"{pdf}\"");
        // Success needs both a zero exit code and the output file on disk.
        return code == 0 && File.Exists(pdf) ? (true, "") : (false, output);
    }

    static (int, string) Run(string file, string args)
    {
        try
        {
            using var p = Process.Start(new ProcessStartInfo(file, args)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            })!;
            // Standard error is read asynchronously while standard output is read, so neither pipe
            // can fill up and stall the child process.
            var err = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return (p.ExitCode, output + err.Result);
        }
        catch (Exception ex)
        {
            // A process that cannot be started is reported as exit code -1 with the exception's
            // message.
            return (-1, ex.Message);
        }
    }
}
