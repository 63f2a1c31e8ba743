using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace Zalnenor.BeldeLix
{
    /// <summary>
    /// The licence server's JSON reply: result, msg and its data.
    /// </summary>
    internal class ApiResponse
    {
        public string? result { get; set; }
        public string? msg { get; set; }
        public JsonElement data { get; set; }

        /// <summary>
        /// The data's elements, such as the plans.
        /// </summary>
        public List<JsonElement> GetArray() => data.ValueKind == JsonValueKind.Array ? data.EnumerateArray().ToList() : [];

        /// <summary>
        /// The data's named values, such as ["CreatedAt"].
        /// </summary>
        public Dictionary<string, JsonElement> GetObject() => data.ValueKind == JsonValueKind.Object ? data.EnumerateObject().ToDictionary(p => p.Name, p => p.Value) : [];
    }

    internal static class ApiRequest
    {
        /// <summary>
        /// GET of url, whose path carries the request (callers pass no data). Null on any failure.
        /// </summary>
        public static ApiResponse? SendGetRequest(string url, object? data) => Send(client => client.GetAsync(url));

        /// <summary>
        /// POST of data as JSON. Null on any failure.
        /// </summary>
        public static ApiResponse? SendPostRequest(string url, object? data) =>
            Send(client => client.PostAsync(url, new StringContent(JsonSerializer.Serialize(data), Encoding.UTF8, "application/json")));

        private static ApiResponse? Send(Func<HttpClient, Task<HttpResponseMessage>> request)
        {
            try
            {
                using var client = new HttpClient();
                var response = request(client).Result;
                response.EnsureSuccessStatusCode();
                return JsonSerializer.Deserialize<ApiResponse>(response.Content.ReadAsStringAsync().Result);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
