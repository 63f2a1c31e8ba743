/*
 * Maps VAT codes to fractional rates and applies them: TotalWithVat(1000, 8) gives 1080, codes -2
 * and -1 add nothing, and an unlisted code such as 7 gives 0.
 */
namespace Invo26;

internal static class VATValues
{
    public static decimal TotalWithVat(decimal amount, decimal vatRate) => VATRateValues.TryGetValue(vatRate, out decimal value) ? amount * (decimal.One + value) : decimal.Zero;
    public static Dictionary<decimal, decimal> VATRateValues = new Dictionary<decimal, decimal>
    {
        { -2m, decimal.Zero },
        { decimal.MinusOne, decimal.Zero },
        { decimal.Zero, decimal.Zero },
        { 5m, 0.05m },
        { 8m, 0.08m },
        { 10m, 0.1m }
    };
}
