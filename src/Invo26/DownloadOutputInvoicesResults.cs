namespace Invo26;

/// <summary>
/// The outcome of one download run. Errors hold (invoice token, reason).
/// </summary>
internal class DownloadOutputInvoicesResults
{
    public bool IsSuccess { get; set; }
    public string Message { get; set; } = string.Empty;
    /// <summary>
    /// How many invoices the portal listed for the range.
    /// </summary>
    public int LstInvoicesCount { get; set; }
    /// <summary>
    /// How many invoices were downloaded and saved.
    /// </summary>
    public int InvoicesCount { get; set; }
    public List<(string invToken, string message)> Errors { get; set; } = [];
    public int ErrorsCount => Errors.Count;
    public List<string> ListInvFkeyError => Errors.Select(e => e.invToken).ToList();
    public string ListErrors => string.Join(Environment.NewLine, Errors.Select(e => $"{e.invToken}: {e.message}"));
    public List<string> TempPDFs { get; set; } = [];
    public List<string> TempHTMLs { get; set; } = [];

    public static DownloadOutputInvoicesResults ErrorResult(string message) => new() { IsSuccess = false, Message = message };
}
