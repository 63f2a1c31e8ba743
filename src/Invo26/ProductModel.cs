/*
 * Adds computed amounts to a receivable line, recomputed on every read: DonGia 200000, SoLuong 1.5
 * and VAT 8 give ThanhTien 300000, TienThue 24000 and TongTien 324000.
 */
namespace Invo26;

internal class ProductModel : ReceivableModel
{
    public ProductModel() { }
    public ProductModel(string ten, int donGia, string donViTinh, decimal soLuong, decimal vat = -1, int tchh = 0)
        : base(ten, donGia, donViTinh, soLuong, vat, tchh) { }

    public decimal ThanhTien => DonGia * SoLuong;
    /// <summary>
    /// Negative VAT codes such as -1 and -2 yield zero tax.
    /// </summary>
    public decimal TienThue => VAT < decimal.Zero ? decimal.Zero : ThanhTien * VAT / new decimal(100);

    public decimal TongTien => ThanhTien + TienThue;

    public override string ToString()
    {
        return $"Tên: {Ten}, Đơn giá: {DonGia}, Đơn vị tính: {DonViTinh}, Số lượng: {SoLuong}, VAT: {VAT}, TCHH: {TCHH}, Thành tiền: {ThanhTien}, Tiền thuế: {TienThue}, Tổng tiền: {TongTien}";
    }
}
