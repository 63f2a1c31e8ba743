/*
 * Collects the outcome of reading the input sheet: a success flag that defaults to false, the
 * parsed invoices, overall and per-product totals, and errors as pairs of strings.
 */
namespace Invo26;

internal class ReadInputResults
{
    public ReadInputResults() { }
    public ReadInputResults(bool isSuccess, string message, List<InvoiceModel>? invoices = null)
    {
        IsSuccess = isSuccess;
        Message = message;
        Invoices = invoices ?? [];
    }

    public bool IsSuccess { get; set; } = false;
    public string Message { get; set; } = "";
    public int TotalRows { get; set; } = 0;
    public List<InvoiceModel> Invoices { get; set; } = [];
    public decimal Amount { get; set; } = 0;
    public int InvoiceCount { get; set; } = 0;
    /// <summary>
    /// Set independently; it is not derived from Errors.
    /// </summary>
    public int ErrorCount { get; set; } = 0;
    public TotalAmountsByProduct TotalAmountsByProduct { get; set; } = new();
    public List<(string, string)> Errors { get; set; } = [];
    public string ListErrors => (Errors is not null && Errors.Count > 0) ? string.Join(Environment.NewLine, Errors.Select(e => "ô " + e.Item1 + ": " + e.Item2)) : "";
}
