/*
 * Uploads a batch of invoice XML to a SOAP publishing service and turns the reply into a success
 * flag. SendSoapRequest checks the account settings, builds a basic HTTP binding that matches the
 * URL scheme, and calls ImportInvByPattern through a channel made from the IImportInvByPattern
 * contract. It reports progress at each stage. The raw reply goes to ParseResponse, which treats
 * text starting with "OK" as success and maps "ERR:" codes to messages through
 * ValidationHelper.GetErrorMessages. Failures inside SendSoapRequest are caught and surfaced
 * through the progress callback, Notif and a false result.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Invo26
{
    /// <summary>
    /// Declares the single operation as a SOAP call with a fixed action; the "*" reply action lets
    /// WCF accept the response whatever action it carries.
    /// </summary>
    [ServiceContract]
    public interface IImportInvByPattern
    {
        [OperationContract(Action = "http://tempuri.org/ImportInvByPattern", ReplyAction = "*")]
        string ImportInvByPattern(
            string Account, string ACpass, string xmlInvData, string username, string password, string pattern, string serial, int convert);
    }

    internal static class WebService_Working
    {
        /// <summary>
        /// Gửi yêu cầu SOAP chuẩn tới WebService VNPT
        /// </summary>
        /// <returns>Success nếu true, ngược lại là lỗi</returns>
        public static async Task<bool> SendSoapRequest(
            AccConfig _config,
            string xmlData,
            IProgress<(int progress, string progressMessage, string msgErr)> progress)
        {
            // The blocking WCF call runs on a thread-pool thread, so the awaiting caller is not
            // held up while the service answers.
            return await Task.Run(() =>
            {
                // These are declared outside the try so the catch can log whatever reply had already
                // arrived and abort the factory.
                var responseRaw = "";
                ChannelFactory<IImportInvByPattern>? factory = null;
                try
                {
                    if (_config == null)
                    {
                        Notif.MsgErr = $"Cấu hình không được cung cấp.";
                        progress.Report((0, $"Cấu hình không được cung cấp.", $"Lỗi đọc cấu hình tài khoản: Cấu hình không được cung cấp."));
                        return false;
                    }
                    // A config that fails Validate stops here with progress 0, before any
                    // connection is attempted.
                    if (!_config.Validate())
                    {
                        progress.Report((0, $"Cấu hình không hợp lệ.", $"Lỗi đọc cấu hình tài khoản: Cấu hình không hợp lệ."));
                        return false; // Config không hợp lệ
                    }

                    // Factory WebService
                    progress.Report((10, $"Đang kết nối máy chủ", $"Đang kết nối máy chủ."));
                    // An https URL turns on transport security with no client credential; any
                    // other scheme uses no message security at all.
                    bool isSSL = _config.Url.StartsWith("https:", StringComparison.OrdinalIgnoreCase);
                    // Size and string quotas are raised to int.MaxValue so that a large reply is
                    // not rejected by the default WCF limits.
                    var binding = new BasicHttpBinding(isSSL ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None)
                    {
                        MaxReceivedMessageSize = int.MaxValue,
                        ReaderQuotas = new System.Xml.XmlDictionaryReaderQuotas()
                        {
                            MaxStringContentLength = int.MaxValue,
                        },
                        MessageEncoding = WSMessageEncoding.Text, // Ép WCF dùng Text thay vì MTOM (Binary)
                        TextEncoding = System.Text.Encoding.UTF8
                    };
                    if (isSSL)
                    {
                        binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                    }
                    var endpoint = new EndpointAddress(Utils.CreateURL(_config.Url, "/publishservice.asmx"));

                    // Khởi tạo kênh gọi dịch vụ
                    factory = new ChannelFactory<IImportInvByPattern>(binding, endpoint);
                    var client = factory.CreateChannel();

                    // Ép kiểu để lấy quyền điều khiển đóng kết nối (WCF optimization)
                    var channel = client as IClientChannel;

                    // Gọi API và lấy kết quả trả về
                    progress.Report((30, $"Đang gửi dữ liệu", $"Đang gửi dữ liệu"));
                    // A synchronous call that blocks this worker until the service replies or WCF
                    // raises an error, which the catch handles. The last argument is always 0.
                    responseRaw = client.ImportInvByPattern(
                        _config.AccUsername,
                        _config.AccPassword,
                        xmlData,
                        _config.WsUsername,
                        _config.WsPassword,
                        _config.InvPattern,
                        _config.InvSerial,
                        0); // Convert flag = 0
                    progress.Report((80, $"Đã gửi dữ liệu", $"Đã gửi dữ liệu"));

                    // Đảm bảo đóng kênh an toàn và nhả bộ nhớ
                    if (channel != null) channel.Close();
                    // Closed before parsing, so the connection is released even when the reply is
                    // an error text rather than an exception.
                    factory.Close();

                    progress.Report((82, $"Đang xử lý phản hồi", $""));
                    // Only a reply beginning with "OK" counts as success. An error code or any
                    // other text is reported with its mapped or raw message.
                    var parseResult = ParseResponse(responseRaw!);
                    if (parseResult.IsSuccess)
                    {
                        progress.Report((100, $"Tải lên thành công", $""));
                        return true; // Thành công tuyệt đối
                    }
                    else
                    {
                        Notif.MsgErr = $"Tải lên không thành công";
                        progress.Report((0, $"Lỗi: " + parseResult.Message, $"Tải lên không thành công. Lỗi: {parseResult.Message}"));
                        return false;
                    } 
                }
                catch (Exception ex)
                {
                    // Aborting the factory also aborts the channel it made.
                    factory?.Abort();
                    Notif.MsgErr = $"Có lỗi xảy ra trong quá trình tạo hóa đơn";
                    // Logs the config rendered with censorSensitive set, the message from
                    // Utils.GetInnerExMsg, and any reply already received, which is empty if the
                    // call itself failed.
                    Notif.LogError($"config = {_config?.ToString(censorSensitive: true)};\n{Utils.GetInnerExMsg(ex)};\nresponse = {responseRaw ?? string.Empty}");
                    progress.Report((0, $"Đã xảy ra lỗi", $"Lỗi trong quá trình tạo hóa đơn."));
                    return false;
                }
            });
        }


        /// <summary>
        /// Parse kết quả từ webservice VNPT
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        public static SoapResponseResult ParseResponse(string response)
        {
            // A null reply is treated as empty text, which falls through to the unmatched case
            // below.
            string responseText = response?.Trim() ?? string.Empty;

            if (responseText.StartsWith("OK", StringComparison.OrdinalIgnoreCase))
            {
                string successMsg = responseText;
                // Keeps only the text after the first colon, so "OK: 12" gives "12"; a reply of
                // just "OK" keeps "OK".
                if (responseText.Contains(':'))
                {
                    successMsg = responseText.Split(':', 2)[1].Trim();
                }
                return new SoapResponseResult { IsSuccess = true, Message = successMsg };
            }

            Notif.LogError($"Phản hồi từ dịch vụ: {responseText}");

            var errorMapping = ValidationHelper.GetErrorMessages();
            // A key matches only when the next character is not a digit. A reply starting "ERR:13"
            // is therefore not taken as ERR:1 but matches ERR:13, while "ERR:1 text" still matches
            // ERR:1.
            var matchedError = errorMapping.FirstOrDefault(x =>
                responseText.StartsWith(x.Key, StringComparison.OrdinalIgnoreCase)
                && (responseText.Length == x.Key.Length || !char.IsDigit(responseText[x.Key.Length])));

            // When nothing matches, FirstOrDefault returns a default pair with a null key, which
            // this check detects.
            if (!string.IsNullOrEmpty(matchedError.Key))
            {
                return new SoapResponseResult
                {
                    IsSuccess = false,
                    Message = matchedError.Value,
                    ErrorCode = matchedError.Key
                };
            }

            // Unknown replies keep their raw text as the message and leave ErrorCode unset.
            return new SoapResponseResult { IsSuccess = false, Message = responseText };
        }
    }
}
