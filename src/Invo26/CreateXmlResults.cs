using System.Xml.Linq;

namespace Invo26;

/// <summary>
/// The XML batch built from the invoices read. Errors hold the 1-based position of each invoice
/// whose XML failed.
/// </summary>
internal class CreateXmlResults
{
    public CreateXmlResults()
    {

    }

    public XElement InvoicesElement { get; set; } = new("Invoices");
    /// <summary>
    /// The batch text that is uploaded.
    /// </summary>
    public string XmlString => InvoicesElement.ToString(SaveOptions.DisableFormatting);
    public decimal Amount { get; set; }
    public int InvoiceCount { get; set; }
    public TotalAmountsByProduct TotalAmountsByProduct { get; set; } = new();
    public List<(int index, string message)> Errors { get; set; } = [];
    public int ErrorCount => Errors.Count;
    public string ListErrors => string.Join(Environment.NewLine, Errors.Select(e => $"Hóa đơn thứ {e.index}: {e.message}"));
}
