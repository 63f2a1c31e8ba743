/*
 * Base line item holding a name, a unit, a quantity, a whole-number unit price and a VAT code; the
 * defaults are quantity 1 and VAT -1, which ProductModel treats as untaxed.
 */
namespace Invo26;

internal class ReceivableModel
{
    public string Ten { get; set; } = "";
    public string DonViTinh { get; set; } = "Tháng";
    public decimal SoLuong { get; set; } = decimal.One;
    public decimal VAT { get; set; } = decimal.MinusOne;
    public ReceivableModel() { }
    public ReceivableModel(string ten, int donGia, string donViTinh, decimal soLuong, decimal vat = -1, int tchh = 0)
    {
        Ten = ten;
        DonGia = donGia;
        DonViTinh = donViTinh;
        SoLuong = soLuong;
        VAT = vat;
        TCHH = tchh;
    }

    public int DonGia { get; set; }
    public int TCHH { get; set; }

    public override string ToString()
    {
        // Only the name; ProductModel overrides this with the full breakdown.
        return Ten;
    }
}
