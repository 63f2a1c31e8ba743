/*
 * Keeps a running amount per product name in a list of name and amount pairs, merging repeated
 * names and formatting the list for display.
 */
namespace Invo26;

internal class TotalAmountsByProduct
{
    public TotalAmountsByProduct() { }
    public List<(string, decimal)> List { get; set; } = [];
    public List<(string, decimal)> Add((string, decimal) value)
    {
        var item = List.Find(p => p.Item1 == value.Item1);
        // Find returns (null, 0) when nothing matches, so either field marks a hit. The match is
        // removed and re-added with the summed amount, which moves it to the end: (A,100) plus
        // (A,50) gives (A,150).
        if (item.Item1 != null || item.Item2 != decimal.Zero)
        {
            List.Remove(item);
            List.Add((value.Item1, item.Item2 + value.Item2));
        }
        else
        {
            List.Add(value);
        }
        return List;
    }

    public List<(string, decimal)> Add(TotalAmountsByProduct values)
    {
        foreach (var item in values.List)
        {
            Add(item);
        }
        return List;
    }

    public int Count => List.Count;

    /// <summary>
    /// An unknown name yields 0 from the default tuple.
    /// </summary>
    public decimal GetAmountBy(string productName) => List.Where(p => p.Item1 == productName).FirstOrDefault().Item2;

    public override string ToString() => string.Join(Environment.NewLine, List.Select(v => v.Item1 + ": " + Utils.FormatCurrency(v.Item2, "VND")));
    public string ToString(string listStyle) => string.Join(Environment.NewLine, List.Select(v => $"{listStyle} {v.Item1}: {Utils.FormatCurrency(v.Item2, "VND")}"));
}
