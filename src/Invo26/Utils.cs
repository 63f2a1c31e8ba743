/*
 * Stand-alone helpers with no shared state. They write a money amount as Vietnamese words, build
 * spreadsheet cell addresses, format currencies, and open links, files and folders through the
 * shell. They also handle URL and file-name strings, flatten exception chains, decode base64 text,
 * read a machine serial and probe the network.
 */
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;

namespace Invo26
{
    static class Utils
    {
        /// <summary>
        /// Splits the amount into groups of three digits from the low end, words each non-zero
        /// group with its scale word, and joins them from high to low. For example, 1,005,000 gives
        /// the groups 0 (skipped), 5 (năm nghìn) and 1 (một triệu), so the result is "Một triệu năm
        /// nghìn đồng."
        /// </summary>
        public static string AmountToWords(decimal amount)
        {
            if (amount == 0) return "Không đồng.";
            string[] units =
            [
                string.Empty,
                "một",
                "hai",
                "ba",
                "bốn",
                "năm",
                "sáu",
                "bảy",
                "tám",
                "chín"
            ];

            // Words a value from 1 to 999: "lẻ" goes between the hundreds and a lone unit, "mười"
            // covers 10–19, "mốt" replaces 1 after tens from 20 up, and "lăm" replaces 5 after any
            // ten. Examples: 201 gives hai trăm lẻ một, 215 gives hai trăm mười lăm, 21 gives hai
            // mươi mốt.
            string ThreeDigitsToWords(int number)
            {
                int hund = number / 100;
                int tens = number % 100;
                int unit = tens / 10;
                int digit = tens % 10;
                StringBuilder sb = new();
                if (hund > 0)
                {
                    sb.Append($@"{units[hund]} trăm");
                    if (unit == 0 && digit > 0) sb.Append(@" lẻ"); // Add "lẻ" if there's no ten part but there's a unit part
                }
                if (unit > 1)
                {
                    sb.Append((sb.Length > 0 ? @" " : string.Empty) + units[unit] + @" mươi");
                    if (digit == 1) sb.Append(@" mốt");
                    else if (digit == 5) sb.Append(@" lăm");
                    else if (digit > 0) sb.Append(@" " + units[digit]);
                }
                else if (unit == 1)
                {
                    sb.Append((sb.Length > 0 ? @" " : string.Empty) + @"mười");
                    if (digit == 1) sb.Append(@" một");
                    else if (digit == 4) sb.Append(@" bốn");
                    else if (digit == 5) sb.Append(@" lăm");
                    else if (digit > 0) sb.Append(@" " + units[digit]);
                }
                else if (digit > 0) sb.Append((sb.Length > 0 ? " " : string.Empty) + units[digit]);
                return sb.ToString().Trim();
            }

            // Indexed by the group's position: 0 is units, 1 thousands, 2 millions, 3 billions,
            // and so on.
            string[] scales = ["", "nghìn", "triệu", "tỷ", "nghìn tỷ", "triệu tỷ", "tỷ tỷ"];
            List<string> parts = [];

            decimal remain = amount;
            int scale = 0;
            while (remain > 0)
            {
                // remain is divided as a decimal, not as an integer, so it carries a fraction; the
                // cast to int drops that fraction. For example, 1005 / 1000 = 1.005, which gives
                // the group 1.
                int threeDigits = (int)(remain % 1000);
                if (threeDigits > 0)
                {
                    string part = ThreeDigitsToWords(threeDigits);
                    if (scale > 0) part += " " + scales[scale]; // Append the appropriate scale
                    parts.Insert(0, part);
                }
                remain /= 1000;
                scale++;
            }

            string words = string.Join(" ", parts).Trim();

            // Capitalize first letter and add suffix
            words = char.ToUpper(words[0]) + words[1..] + " đồng.";

            return words;
        }
        /// <summary>
        /// Converts a 1-based column number to letters in bijective base 26, subtracting 1 before
        /// each step. For example, 28 becomes 27, giving 'B' and leaving 1, which becomes 0 and
        /// gives 'A', so the result is "AB" followed by the row. A column of 0 or less yields only
        /// the row; 8 characters cover any positive int.
        /// </summary>
        public static string RC2A(int row, int col)
        {
            Span<char> res = stackalloc char[8];
            int pos = res.Length;
            while (col > 0)
            {
                col--;
                res[--pos] = (char)('A' + col % 26);
                col /= 26;
            }
            return res[pos..].ToString() + row;
        }
        public static string ChkMark(this bool condition) => condition ? @"✓" : @"✗";
        /// <summary>
        /// Currency codes match in any case. VND uses vi-VN grouping with no decimals and a
        /// trailing ₫, and USD, EUR and JPY use en-US formatting with a leading symbol. Any other
        /// code uses the current culture's N2 format followed by the code as given.
        /// </summary>
        public static string FormatCurrency(decimal amount, string currency = @"VND")
        {
            return currency.ToUpper() switch
            {
                @"VND" => amount.ToString("N0", new CultureInfo("vi-VN")) + @" ₫",
                @"USD" => @"$ " + amount.ToString("N2", new CultureInfo("en-US")),
                @"EUR" => @"€ " + amount.ToString(@"N2", new CultureInfo("en-US")),
                @"JPY" => @"¥ " + amount.ToString(@"N0", new CultureInfo("en-US")),
                _ => amount.ToString("N2") + @" " + currency,
            };
        }
        /// <summary>
        /// Opens only absolute http, https, mailto or tel URIs. It shell-executes the normalized
        /// AbsoluteUri rather than the raw text, and a failed launch returns false.
        /// </summary>
        public static bool OpenLink(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) return false;
            if (!Uri.TryCreate(url, UriKind.Absolute, out Uri? uri)) return false;
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps &&
                !url.StartsWith(@"mailto:", StringComparison.OrdinalIgnoreCase) &&
                !url.StartsWith(@"tel:", StringComparison.OrdinalIgnoreCase)) return false;

            try
            {
                ProcessStartInfo psi = new()
                {
                    FileName = uri.AbsoluteUri,
                    UseShellExecute = true,
                };
                Process.Start(psi);
                return true;
            }
            catch { }
            return false;
        }
        public static bool OpenFileLocation(string? filepath, bool logErr = false)
        {
            if (filepath == null) return false;
            if (!File.Exists(filepath)) return false;
            try
            {
                // /select makes Explorer open the containing folder with the file highlighted.
                Process.Start(@"explorer.exe", $"/select,\"{filepath}\"");
                return true;
            }
            catch (Exception ex) { if (logErr) Notif.LogError(@"Không mở được vị trí lưu " + filepath, ex); }
            return false;
        }
        public static bool OpenFolder(string? dirPath, bool logErr = false)
        {
            if (dirPath == null) return false;
            if (!Directory.Exists(dirPath)) return false;
            try
            {
                Process.Start(@"explorer.exe", dirPath);
                return true;
            }
            catch (Exception ex) { if (logErr) Notif.LogError(@"Không mở được vị trí lưu " + dirPath, ex); }
            return false;
        }
        public static string GetDomain(string url)
        {
            string domain = url.Trim();
            domain = domain.StartsWith(@"https://", StringComparison.OrdinalIgnoreCase) ? domain[8..]
                : domain.StartsWith(@"http://", StringComparison.OrdinalIgnoreCase) ? domain[7..] : domain;
            return domain.Split('/')[0];
        }
        public static string CreateURL(string domain, string q, bool isFromDomain = false)
        {
            if (!isFromDomain)
                return CreateURL(domain, q);
            else return @"https://" + domain + q;
        }
        public static string CreateURL(string url, string q)
        {
            if (!url.EndsWith(q))
                return @"https://" + GetDomain(url) + q;
            return url;
        }
        public static string KeepLettersDigits(string input)
        {
            if (string.IsNullOrEmpty(input)) return string.Empty;
            StringBuilder sb = new(input.Length);
            foreach (char ch in input)
            {
                // char.IsLetter accepts any Unicode letter, so accented Vietnamese letters are
                // kept.
                if (char.IsLetter(ch) || char.IsDigit(ch))
                    sb.Append(ch);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Inserts " (n)" before the last '.' in the whole path, starting at n = 2, and counts up
        /// until the name is free. For example, b.xlsx becomes "b (2).xlsx", and then "b (3).xlsx"
        /// if that one exists.
        /// </summary>
        public static string GenNewFileName(string filePath)
        {
            int counter = 1;
            int lastDot = filePath.LastIndexOf('.');
            if (lastDot == -1) lastDot = filePath.Length; // Handle extension-less case
            string newPath;
            do
            {
                newPath = filePath.Insert(lastDot, $" ({++counter})");
            } while (File.Exists(newPath));
            return newPath;
        }
        /// <summary>
        /// Walks the InnerException chain from outermost to innermost, giving for example
        /// "IOException: a --&gt; UnauthorizedAccessException: b". The trailing separator is
        /// trimmed as a set of characters.
        /// </summary>
        public static string GetInnerExMsg(Exception ex)
        {
            StringBuilder sb = new();
            Exception? current = ex;
            while (current != null)
            {
                sb.Append($"{current.GetType().Name}: {current.Message} --> ");
                current = current.InnerException;
            }
            return sb.ToString().TrimEnd(' ', '-', '>');
        }
        public static bool HasNonASCII(string str) => str.Any(c => c > 127);
        public static bool IsInternalDrive(string drive)
        {
            DriveInfo driveInfo = new(drive);
            // Requires a ready, fixed drive; the DriveInfo constructor throws for a name that is
            // not a valid drive.
            return driveInfo.IsReady && driveInfo.DriveType == DriveType.Fixed;
        }
        /// <summary>
        /// Empty input and invalid base64 both give an empty string; bytes that are not valid UTF-8
        /// decode to replacement characters and do not throw.
        /// </summary>
        public static string b2t(string b64str)
        {
            if (string.IsNullOrEmpty(b64str)) return string.Empty;
            try
            {
                byte[] raw = Convert.FromBase64String(b64str);
                return Encoding.UTF8.GetString(raw);
            }
            catch { return string.Empty; }
        }
        /// <summary>
        /// The board serial that the system reports: WMI on Windows; elsewhere the board serial
        /// the OS exposes, else its machine id. Empty when there is none.
        /// </summary>
        public static string GetMainboardSerial()
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    using var searcher = new System.Management.ManagementObjectSearcher(@"SELECT SerialNumber FROM Win32_BaseBoard");
                    // Returns the serial of the first board WMI reports, trimmed; no boards gives
                    // an empty string.
                    foreach (var board in searcher.Get())
                        return board[@"SerialNumber"]?.ToString()?.Trim() ?? string.Empty;
                    return string.Empty;
                }
                // Off Windows it tries the DMI board serial and then the machine id, and returns
                // the first one that is non-empty. Any exception in either path gives an empty
                // string.
                foreach (string path in new[] { @"/sys/class/dmi/id/board_serial", @"/etc/machine-id" })
                {
                    string serial = File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty;
                    if (serial != string.Empty) return serial;
                }
            }
            catch { }
            return string.Empty;
        }
        /// <summary>
        /// Blocks the calling thread on .Result for up to the 3-second timeout. Any exception,
        /// including a timeout, returns false, and only a 2xx status counts as connected.
        /// </summary>
        public static bool HasConnection()
        {
            try
            {
                using HttpClient client = new HttpClient();
                client.Timeout = TimeSpan.FromSeconds(3);
                HttpResponseMessage response = client.GetAsync(@"https://home.example").Result;
                return response.IsSuccessStatusCode;
            }
            catch { return false; }
        }
    }
}
