/*
 * Converts loosely typed cell values into decimals and VAT rate strings, computes VAT amounts,
 * checks e-mail format, spells amounts in Vietnamese words and supplies text for the service's ERR
 * codes. Every method is static and keeps no state. The parsing methods return a fallback value (0
 * or "-1") when they cannot read the input. CalculateVatAmount recognises only the whole-number
 * rate strings that ParseVatRate produces.
 */
using System.Text.RegularExpressions;

namespace Invo26
{
    public static class ValidationHelper
    {
        /// <summary>
        /// Decimal and double values pass through. Anything else is read from its string form with
        /// commas and spaces removed, so "1,234 567" gives 1234567, while null or unreadable input
        /// gives 0.
        /// </summary>
        public static decimal ParseDecimal(object? value)
        {
            if (value == null)
                return 0;

            if (value is decimal d)
                return d;
            if (value is double db)
                return Convert.ToDecimal(db);
            // Parsing uses the current culture, and because commas are removed first they can act
            // only as group separators, so "12,5" reads as 125.
            if (decimal.TryParse(value.ToString()?.Trim().Replace(",", string.Empty).Replace(" ", string.Empty), out decimal result))
                return result;
            return 0;
        }

        /// <summary>
        /// Normalises a rate to the text CalculateVatAmount matches: 10 or "10.00" becomes "10",
        /// "5.5" stays "5.5", and null or non-numeric input becomes "-1".
        /// </summary>
        public static string ParseVatRate(object? value)
        {
            if (value == null)
                return "-1";
            if (decimal.TryParse(value.ToString()?.Trim() ?? string.Empty, out decimal decValue))
            {
                return (decValue % 1 == 0) ? ((int)decValue).ToString() : decValue.ToString();
            }
            return "-1";
        }

        /// <summary>
        /// Only the exact strings "5", "8" and "10" yield tax; any other rate, including "0" and
        /// "-1", gives 0. Math.Round on decimal rounds halves to even, so 25 at 10% is 2.5 and
        /// rounds to 2, while 35 is 3.5 and rounds to 4.
        /// </summary>
        public static decimal CalculateVatAmount(decimal amount, string vatRate) => vatRate switch
        {
            "5" => Math.Round(amount * 0.05m),
            "8" => Math.Round(amount * 0.08m),
            "10" => Math.Round(amount * 0.1m),
            _ => 0
        };

        public static bool IsValidEmail(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return false;
            string pattern = @"^[a-zA-Z0-9._%+-]+@[a-zA-Z0-9.-]+\.[a-zA-Z]{2,}$";
            return Regex.IsMatch(email.Trim(), pattern);
        }

        /// <summary>
        /// Splits the amount into three-digit groups starting from the lowest, spells each non-zero
        /// group, adds its scale word and prepends it. For example, 1,005,000 gives the groups 0, 5
        /// and 1 and becomes "Một triệu năm nghìn đồng.". Zero groups add no words.
        /// </summary>
        public static string ConvertAmountToVietnameseWords(long amount)
        {
            if (amount == 0)
                return "Không đồng.";

            string[] units = ["", "một", "hai", "ba", "bốn", "năm", "sáu", "bảy", "tám", "chín"];

            // Spells 1 to 999 in spoken form. "lẻ" joins a hundred to a lone unit (105 gives "một
            // trăm lẻ năm"). A final 1 after twenty or more is "mốt" (21 gives "hai mươi mốt"). A
            // final 5 after any ten is "lăm" (15 gives "mười lăm").
            string ThreeDigitsToWords(int number)
            {
                int hundreds = number / 100;
                int tensUnits = number % 100;
                int tens = tensUnits / 10;
                int unitsDigit = tensUnits % 10;
                var sb = new System.Text.StringBuilder();

                if (hundreds > 0)
                {
                    sb.Append(units[hundreds] + " trăm");
                    if (tens == 0 && unitsDigit > 0)
                        sb.Append(" lẻ");
                }

                if (tens > 1)
                {
                    sb.Append((sb.Length > 0 ? " " : "") + units[tens] + " mươi");
                    if (unitsDigit == 1)
                        sb.Append(" mốt");
                    else if (unitsDigit == 5)
                        sb.Append(" lăm");
                    else if (unitsDigit > 0)
                        sb.Append(" " + units[unitsDigit]);
                }
                else if (tens == 1)
                {
                    sb.Append((sb.Length > 0 ? " " : "") + "mười");
                    if (unitsDigit == 1)
                        sb.Append(" một");
                    else if (unitsDigit == 4)
                        sb.Append(" bốn");
                    else if (unitsDigit == 5)
                        sb.Append(" lăm");
                    else if (unitsDigit > 0)
                        sb.Append(" " + units[unitsDigit]);
                }
                else if (unitsDigit > 0)
                {
                    sb.Append((sb.Length > 0 ? " " : "") + units[unitsDigit]);
                }

                return sb.ToString().Trim();
            }

            // Indexes 0 to 6 cover the seven three-digit groups a positive long can have, so even
            // the largest values find a scale word.
            string[] chunkNames = ["", "nghìn", "triệu", "tỷ", "nghìn tỷ", "triệu tỷ", "tỷ tỷ"];
            var parts = new List<string>();
            long remainingAmount = amount;
            int chunkIndex = 0;

            while (remainingAmount > 0)
            {
                // The remainder is below 1000, so it always fits in an int.
                int chunk = (int)(remainingAmount % 1000);
                if (chunk > 0)
                {
                    string words = ThreeDigitsToWords(chunk);
                    if (chunkIndex > 0)
                        words += " " + chunkNames[chunkIndex];
                    parts.Insert(0, words);
                }
                remainingAmount /= 1000;
                chunkIndex++;
            }

            string result = string.Join(" ", parts).Trim();
            // Upper-cases only the first letter of the joined phrase; the rest keeps its lowercase
            // spelling.
            result = char.ToUpper(result[0]) + result.Substring(1);
            return result + " đồng.";
        }

        /// <summary>
        /// Builds a new dictionary on every call. ParseResponse matches service replies against
        /// these keys by prefix.
        /// </summary>
        public static Dictionary<string, string> GetErrorMessages() => new()
        {
            { "ERR:1", "Tài khoản đăng nhập sai hoặc không có quyền thêm mới hóa đơn." },
            { "ERR:3", "Dữ liệu xml đầu vào không đúng quy định." },
            { "ERR:5", "Không phát hành được hóa đơn. Lỗi không xác định." },
            { "ERR:6", "Không đủ số lượng hóa đơn cho lô thêm mới." },
            { "ERR:7", "Username không phù hợp, không tìm thấy công ty tương ứng cho user. Hoặc Mẫu số và ký hiệu không phù hợp." },
            { "ERR:10", "Lô có số hóa đơn vượt quá max cho phép (Mặc định là 5000)." },
            { "ERR:13", "Danh sách hóa đơn tồn tại hóa đơn trùng Fkey." },
            { "ERR:20", "Mẫu số và ký hiệu không phù hợp, hoặc không tồn tại hóa đơn đã đăng kí có sử dụng Mẫu số và ký hiệu truyền vào." },
            { "ERR:22", "Trùng số hóa đơn." },
            { "ERR:29", "Chứng thư quá hạn" },
            { "ERR:30", "Lỗi xác thực chứng thư số" },
            { "ERR:35", "Công ty đăng ký DK01 cả có mã, không mã. Yêu cầu bắt buộc truyền Mẫu số và ký hiệu." },
            { "ERR:51", "Chứng thư số bị thu hồi." },
            { "ERR:52", "Sản lượng hoá đơn còn lại không đủ để tiếp tục phát hành" },
            { "ERR:54", "Lỗi, không phát hành được với ngày hóa đơn lớn hơn ngày hiện tại" },
            { "ERR:58", "Lỗi, không phát hành được với ngày dịch vụ năm nay cho dải số năm trước" },
            { "ERR:1501", "Ngày lập hóa đơn không được lớn hơn ngày hiện tại" },
            { "ERR:1502", "TCHDon = 5 bắt buộc nhập SBKe và NBKe" },
            { "ERR:1503", "Tỷ giá bắt buộc phải là VND" },
            { "ERR:1504", "MDVQHNSach không đúng quy định" },
            { "ERR:1505", "MDVQHNSach có dữ liệu, bắt buộc nhập Tên và Địa chỉ" },
            { "ERR:1506", "Mã số thuế có dữ liệu, bắt buộc nhập Tên đơn vị và Địa chỉ" },
            { "ERR:1507", "Email không đúng định dạng" },
            { "ERR:1508", "HDCTTChinh = 1 chỉ cho phép cùng 1 loại TSuat = -5 hoặc CTTC" },
            { "ERR:1509", "Vatrate không đúng định dạng." }
        };
    }
}
