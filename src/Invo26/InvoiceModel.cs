/*
 * Models one invoice with buyer fields, a product list and totals that CalculateTotals fills by
 * summing each product's pre-tax and tax amounts and splitting them into buckets per VAT code. The
 * computed fields stay stale until CalculateTotals runs again after Products changes. Amount and
 * AmountInWords are derived from them on each read.
 */
namespace Invo26;

internal class InvoiceModel
{
    /// <summary>
    /// Fixed at construction: the current date as ddMMyyyy, a hyphen, then the first six characters
    /// of a random file name with its dot removed, so models built on the same day differ only in
    /// that suffix.
    /// </summary>
    public string Key { get; } = DateTime.Now.ToString("ddMMyyyy") + "-" + Path.GetRandomFileName().Replace(".", string.Empty)[..6];
    public string CusCode { get; set; } = string.Empty;
    public string Buyer { get; set; } = string.Empty;
    public string CusName { get; set; } = string.Empty;
    public string CusAddress { get; set; } = string.Empty;
    public string CusTaxCode { get; set; } = string.Empty;
    public string CCCDan { get; set; } = string.Empty;
    public string MDVQHNSach { get; set; } = string.Empty;
    public string PaymentMethod { get; set; } = "TM/CK";
    public string CurrencyUnit { get; set; } = "VND";
    public string ArisingDate { get; set; } = DateTime.Now.ToString("dd/MM/yyyy");
    public List<ProductModel> Products { get; set; } = [];
    /// <summary>
    /// String code matching the product VAT codes; CalculateTotals may overwrite it with the first
    /// product's rate or with the caller's default.
    /// </summary>
    public string VATRate { get; set; } = "-1";

    public decimal Total { get; set; }
    public decimal VATAmount { get; set; }
    public decimal Amount => Total + VATAmount;
    public string AmountInWords => Utils.AmountToWords(Amount);

    public decimal GrossValue_NonTax { get; set; }
    public decimal GrossValue { get; set; }
    public decimal GrossValue0 { get; set; }
    public decimal VatAmount0 { get; set; }
    public decimal GrossValue5 { get; set; }
    public decimal VatAmount5 { get; set; }
    public decimal GrossValue8 { get; set; }
    public decimal VatAmount8 { get; set; }
    public decimal GrossValue10 { get; set; }
    public decimal VatAmount10 { get; set; }

    public bool IsMultiVATRates => Products.Select(p => p.VAT).Distinct().Count() > 1;

    public void CalculateTotals(string defVatRate = "", bool autoFillVATrate = true)
    {
        // Every accumulator is reset first, so repeated calls give the same result instead of
        // adding to earlier totals; with no products everything stays zero and VATRate is left
        // unchanged.
        Total = decimal.Zero;
        VATAmount = decimal.Zero;

        GrossValue = decimal.Zero;
        GrossValue_NonTax = decimal.Zero;
        GrossValue0 = decimal.Zero;
        VatAmount0 = decimal.Zero;
        GrossValue5 = decimal.Zero;
        VatAmount5 = decimal.Zero;
        GrossValue8 = decimal.Zero;
        VatAmount8 = decimal.Zero;
        GrossValue10 = decimal.Zero;
        VatAmount10 = decimal.Zero;

        if (Products.Count < 1)
            return;

        bool isMultiVATRates = false;
        decimal preVatRate = Products[0].VAT;
        foreach (ProductModel item in Products)
        {
            Total += item.ThanhTien;
            VATAmount += item.TienThue;
            // Codes -2 and -1 keep only a pre-tax sum, while 0, 5, 8 and 10 also keep tax; any
            // other rate counts only in Total and VATAmount. For example, a 1000 line at 10 adds
            // 1000 to GrossValue10 and 100 to VatAmount10.
            switch (item.VAT)
            {
                case -2m:
                    GrossValue_NonTax += item.ThanhTien;
                    break;
                case -1m:
                    GrossValue += item.ThanhTien;
                    break;
                case 0m:
                    GrossValue0 += item.ThanhTien;
                    VatAmount0 += item.TienThue;
                    break;
                case 5m:
                    GrossValue5 += item.ThanhTien;
                    VatAmount5 += item.TienThue;
                    break;
                case 8m:
                    GrossValue8 += item.ThanhTien;
                    VatAmount8 += item.TienThue;
                    break;
                case 10m:
                    GrossValue10 += item.ThanhTien;
                    VatAmount10 += item.TienThue;
                    break;
            }
            // Each product is compared with the first product's rate, so a single differing
            // product marks the invoice as mixed.
            if (!isMultiVATRates && autoFillVATrate && item.VAT != preVatRate)
            {
                isMultiVATRates = true;
            }
        }
        if (autoFillVATrate)
        {
            // Mixed rates take the caller's default, which may be empty; otherwise the single rate
            // is stored as text, so all products at 8m give "8".
            VATRate = isMultiVATRates ? defVatRate : preVatRate.ToString();
        }
    }
}
