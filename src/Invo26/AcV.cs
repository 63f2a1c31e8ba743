/*
 * Decides whether this device may run the program, by asking a remote endpoint about it and
 * keeping a local marker file. The marker at FPath holds a 4-byte header (a flag, then
 * year-within-century, month, day) followed by the 16-byte MD5 of the string GetMainboardSerial
 * returns. VM checks that stored hash against the current one, and chda reads the date bytes. ChLs
 * sends the serial to the endpoint and maps the JSON reply to an ls value; when the reply is
 * missing, a valid marker decides instead. Start turns that value into run or stop, and shows Main
 * with the bill held in BI when payment is pending. Reg registers a user name and code with the
 * serial.
 */
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Zalnenor;

namespace Invo26
{

    /// <summary>
    /// Shape of every endpoint reply. The lower-case property names match the JSON keys because
    /// JsonSerializer is case-sensitive by default; data is itself a JSON string that is parsed a
    /// second time into BilIn.
    /// </summary>
    class ResDat
    {
        public string? result { get; set; }
        public string? msg { get; set; }
        public string? data { get; set; }
    }
    /// <summary>
    /// Bill details parsed from ResDat.data by ChLs (pending case) and by Reg (success case).
    /// </summary>
    class BilIn
    {
        public string? idBill { get; set; }
        public int price { get; set; }
    }
    partial class VL
    {
        /// <summary>
        /// GetRes appends "?" plus the query, so this must be a base address with no query string
        /// of its own.
        /// </summary>
        private const string url = @"https://script.google.com/macros/s/YOUR_SCRIPT_ID/exec";
        /// <summary>
        /// Returns 16 bytes: the MD5 of the serial encoded as ASCII, where any non-ASCII character
        /// becomes '?'; the array allocated first is replaced by ComputeHash's result.
        /// </summary>
        private static byte[] HS()
        {
            byte[] md5 = new byte[16];
            using (MD5 h = MD5.Create())
                md5 = h.ComputeHash(Encoding.ASCII.GetBytes(GetMainboardSerial()));

            return md5;
        }
        /// <summary>
        /// Writes the 20-byte marker [1, YY, MM, DD, hash]; without today the date bytes are 1/1/1,
        /// and with today the year keeps only its last two digits.
        /// </summary>
        private static void Writef(bool today = false)
        {
            byte[] md5 = HS();
            byte YY = 1, MM = 1, DD = 1;
            if (today)
            {
                DateTime n = DateTime.Today;
                YY = (byte)(n.Year % 100);
                MM = (byte)n.Month;
                DD = (byte)n.Day;
            }
            // A create-mode write to a file marked Hidden or System is refused, so an existing
            // marker has its attributes reset to Normal first.
            if (File.Exists(FPath))
                File.SetAttributes(FPath, FileAttributes.Normal);
            File.WriteAllBytesAsync(FPath, new byte[] { 1, YY, MM, DD }.Concat(md5).ToArray());
            // Hides the marker from normal folder listings and keeps it out of content indexing.
            File.SetAttributes(FPath, FileAttributes.Hidden | FileAttributes.System | FileAttributes.NotContentIndexed);
        }
        /// <summary>
        /// Valid only if the marker exists, is exactly 20 bytes (4 + 16), and bytes 4–19 equal the
        /// current hash; the header bytes, including the date, are not checked here.
        /// </summary>
        private static bool VM()
        {
            // true = valid, fale = invalid

            if (!File.Exists(FPath)) return false;
            byte[] md5 = HS();
            byte[] fg = File.ReadAllBytes(FPath);
            if (fg.Length - 4 != md5.Length) return false;
            for (int i = md5.Length - 1; i >= 0; i--)
            {
                if (md5[i] != fg[i + 4])
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Set by ChLs when the reply is "pending" and handed to Main by Start.
        /// </summary>
        public static BilIn? BI { get; set; } = null;
        /// <summary>
        /// A marker that exists but fails VM yields ls.n without any request. Otherwise mba records
        /// a valid marker whose first byte is 1, which is what Writef writes. If the endpoint gives
        /// no reply or an unparsable one, mba alone decides: ls.a, or ls.n with a contact message.
        /// </summary>
        private static async Task<ls> ChLs(bool isSlient = false)
        {
            bool mba = false;
            if (File.Exists(FPath))
            {
                if (!VM()) return ls.n;
                byte[] fg = File.ReadAllBytes(FPath);
                mba = fg[0] == 1;
            }
            string md = GetMainboardSerial();
            string rs = await GetRes(@"nd=" + Uri.EscapeDataString(md));
            if (rs == string.Empty)
            {
                if (!mba) Notif.MsgInf = @"Không xác minh được giấy phép, vui lòng liên hệ support@contact.example";
                return mba ? ls.a : ls.n;
            }
            ResDat? js = JsonSerializer.Deserialize<ResDat>(rs);
            if (js is null)
            {
                if (!mba) Notif.MsgInf = @"Không xác minh được giấy phép, vui lòng liên hệ support@contact.example";
                return mba ? ls.a : ls.n;
            }
            // Maps the reply: pending gives p and fills BI, banned gives b, error gives n, success
            // continues below, and any other value (null included) gives u.
            switch (js.result)
            {
                case "pending":
                    Notif.MsgInf = js.msg;
                    BI = JsonSerializer.Deserialize<BilIn>(js.data);
                    return ls.p;
                case "banned":
                    Notif.MsgInf = "Thiết bị không được cho phép. Liên hệ support@contact.example";
                    return ls.b;
                case "error":
                    Notif.MsgErr = js.msg;
                    return ls.n;
                case "success":
                    break;
                default:
                    Notif.MsgErr = js.msg;
                    return ls.u;
            }
            // On success the marker is created only if missing, and then with the 1/1/1 date; an
            // existing marker keeps its date bytes.
            if (!isSlient) Notif.MsgInf = "Thiết bị đã được kích hoạt";
            if (!File.Exists(FPath))
                Writef();
            return ls.a;
        }
        /// <summary>
        /// ls.a returns true. ls.p returns true when chda accepts the marker's date; otherwise it
        /// runs Main, which blocks until that form closes, and then returns false. ls.b calls
        /// Application.Exit, and every other value returns false.
        /// </summary>
        public static async Task<bool> Start(bool isSilent)
        {
            // Check license
            ls s = await ChLs(isSilent);
            if (s == ls.a)
            {
                return true;
            }
            else if (s == ls.p)
            {
                if (chda())
                    return true;
                System.Windows.Forms.Application.Run(new Main(BI!));
                return false;
            }
            else if (s == ls.b)
            {
                System.Windows.Forms.Application.Exit();
                return false;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Sends nu, nc and nd, each URL-escaped. It returns null on an empty reply, an unparsable
        /// reply, "error" (showing the server's msg) or any other non-success result. On success it
        /// parses the bill, and an empty msg makes it write the marker with today's date so chda
        /// accepts the current day.
        /// </summary>
        public static async Task<BilIn?> Reg(string un, string uc)
        {
            string md = GetMainboardSerial();
            string rs = await GetRes($"nu={Uri.EscapeDataString(un)}&nc={Uri.EscapeDataString(uc)}&nd={Uri.EscapeDataString(md)}");
            if (rs == "")
            {
                Notif.MsgErr = "Lỗi kết nối, vui lòng thử lại";
                return null;
            }
            ResDat? rd = JsonSerializer.Deserialize<ResDat>(rs);
            if (rd is null)
            {
                Notif.MsgErr = "Lỗi kết nối, vui lòng thử lại";
                return null;
            }
            if (rd.result == "error")
            {
                Notif.MsgErr = rd.msg;
                return null;
            }
            if (rd.result != "success")
            {
                Notif.MsgErr = "Đã xảy ra lỗi, vui lòng thử lại";
                return null;
            }
            BilIn? bl = JsonSerializer.Deserialize<BilIn>(rd.data);
            if (rd.msg == "")
                Writef(true);
            else
                Notif.MsgInf = rd.msg;
            return bl;
        }
        /// <summary>
        /// Each call creates and disposes its own HttpClient. Any failure, including a non-2xx
        /// status through EnsureSuccessStatusCode, becomes an empty string, which callers treat as
        /// no connection.
        /// </summary>
        private static async Task<string> GetRes(string q)
        {
            string q2 = url + @"?" + q;
            try
            {
                using HttpClient client = new();
                HttpResponseMessage response = await client.GetAsync(q2);
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsStringAsync();
            }
            catch (Exception) { return string.Empty; }
        }
        /// <summary>
        /// Needs a 20-byte marker. It subtracts the stored date from today's NDate: 0 gives true, 1
        /// gives true only before 09:00 local time, and anything else gives false.
        /// </summary>
        private static bool chda()
        {
            if (!File.Exists(FPath)) return false;
            byte[] fg = File.ReadAllBytes(FPath);
            if (fg.Length != 20) return false;
            NDate d = new() { YY = fg[1], MM = fg[2], DD = fg[3] };
            var l = new NDate(DateTime.Today) - d;
            return l switch
            {
                0 => true,
                1 => DateTime.Now.Hour < 9,
                _ => false
            };
        }
        /// <summary>
        /// The marker path: a file named $WinREAgent directly under the roaming AppData folder.
        /// </summary>
        public static string FPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"$WinREAgent").ToString();
        public static bool o = false;
        /// <summary>
        /// Assigning any value runs Start silently, waits on it synchronously, and then runs
        /// FrmMain's message loop if Start returned true or if Main.canUse is set.
        /// </summary>
        public static object z { set { if (Start(true).GetAwaiter().GetResult()) System.Windows.Forms.Application.Run(new FrmMain()); else if (Main.canUse) System.Windows.Forms.Application.Run(new FrmMain()); } }
        /// <summary>
        /// One shared generator for D; System.Random instances are not thread-safe.
        /// </summary>
        private static readonly Random rng = new();
        /// <summary>
        /// The argument o is never read. x becomes 1 when x &lt; y, otherwise a random byte, and y
        /// is replaced by a random 0–255. The decimal text of y &lt;&lt; x (an int shift uses only
        /// x's low 5 bits) is XORed with random key bytes and returned as
        /// "base64(key):base64(xored)"; for example, x = 1 and y = 3 gives "6", so the two parts
        /// are 4 characters each.
        /// </summary>
        public static object D(object o, byte x = 0, int y = 0)
        {
            x = x < y ? (byte)1 : (byte)rng.Next();
            y = rng.Next() & 0xFF;
            byte[] ob = Encoding.UTF8.GetBytes((y << x).ToString());
            byte[] k = new byte[ob.Length];
            rng.NextBytes(k);
            byte[] e = new byte[ob.Length];
            for (int i = 0; i < ob.Length; i++)
                e[i] = (byte)(ob[i] ^ k[i]);
            return Convert.ToBase64String(k) + ":" + Convert.ToBase64String(e);
        }
    }
}
