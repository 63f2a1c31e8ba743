/*
 * Checks for a newer release by downloading a web page and pulling the version name, release date
 * and bullet list out of specific span and ul elements. GetLastVersion fetches the page through
 * GetHtmlAsync, which turns every failure into a message instead of throwing, and then fills a
 * VersionInfo with ParseFromHtml. Versions are compared by their dotted numeric parts, taken from
 * the name by dropping every character other than digits and dots.
 */
using System.Net.Http;
using System.Text;

namespace Invo26;

#region Updater
public class VersionInfo
{
    public VersionInfo() { }
    public VersionInfo(string versionName, string releaseDate, string releaseDetails)
    {
        VersionName = versionName;
        VersionCode = VersionCodeFromName(versionName);
        ReleaseDate = releaseDate;
        ReleaseDetails = releaseDetails;
    }
    public string? VersionName { get; set; } // "v1.6.0117 Beta" or v1.6.0117
    public string? VersionCode { get; set; } // "1.6.0117"
    public string? ReleaseDate { get; set; }
    public string? ReleaseDetails { get; set; }
    public VersionInfo Clone()
    {
        // VersionCode is rebuilt from VersionName rather than copied.
        return new VersionInfo
        {
            VersionName = VersionName,
            VersionCode = VersionCodeFromName(VersionName!),
            ReleaseDate = ReleaseDate,
            ReleaseDetails = ReleaseDetails
        };
    }
    public string VersionCodeFromName(string versionName)
    {
        if (string.IsNullOrWhiteSpace(versionName))
            return string.Empty;

        StringBuilder vc = new StringBuilder();
        // Keeps digits and dots only, so "v1.6.0117 Beta" becomes "1.6.0117".
        foreach (char c in versionName)
        {
            if (char.IsDigit(c) || c == '.')
                vc.Append(c);
        }
        return vc.ToString();
    }
    public bool IsNewerThan(VersionInfo other) => IsNewerThan(other.VersionCode!);
    public bool IsNewerThan(string otherVersionCode)
    {
        // A null code on the other side counts as older.
        if (otherVersionCode == null) return true;

        var currentParts = VersionCodeFromName(VersionCode!).Split('.');
        var otherParts = VersionCodeFromName(otherVersionCode).Split('.');
        int length = Math.Min(currentParts.Length, otherParts.Length);

        if (length == 0) return false;

        // Parts are compared as integers from left to right, and the first difference decides:
        // 1.6.0117 against 1.6.0110 compares 117 with 110 and returns true.
        for (int i = 0; i < length; i++)
        {
            int thisPart = int.Parse(currentParts[i]);
            int otherPart = int.Parse(otherParts[i]);

            if (thisPart < otherPart)
                return false;
            if (thisPart > otherPart)
                return true;
        }

        // Nếu phần đầu giống nhau, nhưng this có nhiều thành phần hơn → mới hơn
        return currentParts.Length > length;
    }
    public bool ParseFromHtml(string html)
    {
        if (string.IsNullOrWhiteSpace(html))
            return false;

        // Each search starts where the previous element ended, so the page must list the version,
        // the release date and the details in that order.
        var (versionName, endPos) = GetInnerHtml(html, "<span id=\"last-version\">", "</span>", 0); // Extract version
        if (endPos == -1) return false;
        var (releaseDate, endPos1) = GetInnerHtml(html, "<span id=\"last-release\">", "</span>", endPos); // Extract release date
        if (endPos1 == -1) return false;
        // A missing details list is not an error: details stays empty and parsing still succeeds.
        var (details, _) = GetInnerHtml(html, "<ul id=\"last-release-detail\">", "</ul>", endPos1); // Extract release details
        // "<li>a</li><li>b</li>" becomes "a</li>b</li>", which splits into a, b and an empty
        // piece, and yields "- a;" and "- b;" on separate lines.
        var lines = details.Replace("<li>", "").Split("</li>");
        StringBuilder detailsBuilder = new StringBuilder();
        foreach (var line in lines)
        {
            if (!string.IsNullOrWhiteSpace(line))
            {
                detailsBuilder.AppendLine("- " + line.Trim() + ";");
            }
        }

        VersionName = versionName;
        VersionCode = VersionCodeFromName(versionName);
        ReleaseDate = releaseDate;
        ReleaseDetails = detailsBuilder.ToString().Trim();
        return true;
    }
    private (string str, int pos) GetInnerHtml(string html, string tagS, string tagE, int position = 0)
    {
        int startPos = html.IndexOf(tagS, position);
        // IndexOf returns -1 when the tag is absent, which is below any non-negative position.
        if (startPos < position)    // not found a tag-start
            return (string.Empty, -1);

        startPos += tagS.Length;
        int endPos = html.IndexOf(tagE, startPos);
        if (endPos < startPos)      // not found a tag-end
            return (string.Empty, -1);

        // Returns the trimmed text between the tags and the index just past the closing tag, where
        // the next search starts.
        return (html[startPos..endPos].Trim(), endPos + tagE.Length);
    }
    public override string ToString() => $"Phiên bản: {VersionName};\n" +
        $"Ngày phát hành: {ReleaseDate}\n" +
        $"Nội dung phát hành:\n{ReleaseDetails}";
}

internal static class Updater
{
    public static async Task<(bool success, string? html, string? error)> GetHtmlAsync(string url)
    {
        try
        {
            // A new client is created per call and disposed on return; the 15-second timeout makes
            // a slow server surface as TaskCanceledException.
            using var client = new HttpClient();
            client.DefaultRequestHeaders.Add("User-Agent", "Mozilla/5.0");
            client.Timeout = TimeSpan.FromSeconds(15);

            var response = await client.GetAsync(url);
            if (!response.IsSuccessStatusCode)
            {
                return (false, null, $"HTTP {(int)response.StatusCode}: {response.ReasonPhrase}");
            }

            var html = await response.Content.ReadAsStringAsync();
            return (true, html, null);
        }
        catch (TaskCanceledException)
        {
            return (false, null, "Timeout: Server phản hồi quá chậm");
        }
        catch (HttpRequestException httpEx)
        {
            return (false, null, "Lỗi HTTP: " + httpEx.Message);
        }
        catch (Exception ex)
        {
            return (false, null, "Lỗi không xác định: " + ex.Message);
        }
    }

    public static async Task<(bool success, string msg, VersionInfo? versionInfo)> GetLastVersion(string url)
    {
        // INVO26_UPDATE_URL points the check at another download page, such as a stand-in.
        var (success, html, error) = await GetHtmlAsync(Environment.GetEnvironmentVariable("INVO26_UPDATE_URL") ?? url);
        if (!success)
        {
            return (false, error!, null);
        }

        VersionInfo vInf = new VersionInfo();
        // ParseFromHtml fills vInf in place; a false result means the page was blank or lacked the
        // version or release-date element.
        if (vInf.ParseFromHtml(html!))
            return (true, "success", vInf);
        else
            return (false, "cannot parse data", null);
    }
}
#endregion
