/*
 * Turns a list of InvoiceModel objects into one <Invoices> XML tree and can save such a tree to
 * disk. CreateXmlInvoicesData walks the list on a worker thread and calls GenXML for each invoice.
 * It appends every element it gets back and keeps running totals. Null or failed invoices are
 * recorded in Errors by their 1-based position and do not stop the batch. Progress is spread over
 * a caller-chosen percentage range, so this step can sit inside a wider progress span.
 */
using System.Xml.Linq;

namespace Invo26
{
    /// <summary>
    /// Choices for placing output files in subfolders: none, one per file format, or one per
    /// invoice number. The Description attributes hold the Vietnamese text for each choice.
    /// </summary>
    public enum CreateSubFolderMode
    {
        [System.ComponentModel.Description("Không tạo thư mục con")]
        None,
        [System.ComponentModel.Description("Tạo thư mục con theo định dạng file")]
        ByFormat,
        [System.ComponentModel.Description("Tạo thư mục con theo số hóa đơn")]
        ByInvNo,
    }

    internal static class XmlProcessor
    {
        public static async Task<CreateXmlResults?> CreateXmlInvoicesData(
            List<InvoiceModel> invoices,
            IProgress<(int percent, string progressMessage, string msgerr)> progress,
            int progressFrom = 0, int progressEnd = 100)
        {
            // Null or empty input reports 100 percent and returns null, so callers must handle a
            // null result as well as a result that contains errors.
            if (invoices == null || invoices?.Count == 0)
            {
                Notif.LogError("Danh sách hóa đơn trống hoặc null. Không thể tạo dữ liệu XML.");
                Notif.Logger.LogError(invoices == null ? $"invoices == null" : $"invoices.Count = 0");
                progress.Report((100, "Không có hóa đơn nào để xử lý.", $"Không có hóa đơn nào để xử lý"));
                return null;
            }

            int totalInvoices = invoices!.Count;
            // This is each invoice's share of the progress range. With progressFrom 20,
            // progressEnd 60 and 4 invoices, each step is 10, so the reports go 30, 40, 50, 60.
            double percentPerInvoice = (progressEnd - progressFrom) / (1.0 * totalInvoices);
            int curIndex = 0;
            int curPercent = 0;
            return await Task.Run(() =>
            {
                var results = new CreateXmlResults();
                results.InvoicesElement = new XElement("Invoices");
                foreach (var inv in invoices!)
                {
                    // The index advances before any checks, so null and failed invoices still use
                    // up their position in both the progress value and the Errors entries.
                    curPercent = (int)Math.Ceiling(progressFrom + (++curIndex * percentPerInvoice));
                    if (inv == null)
                    {
                        progress.Report((curPercent, $"Hóa đơn thứ {curIndex} bị null.", ""));
                        Notif.LogError($"Hóa đơn thứ {curIndex} bị null.");
                        results.Errors.Add((curIndex, "Hóa đơn bị null"));
                        continue;
                    }
                    progress.Report((curPercent, $"Đang tạo XML ...", ""));
                    // GenXML returns null on failure rather than throwing, so the loop moves on to
                    // the next invoice.
                    var result = GenXML(inv, curIndex);
                    if (result != null)
                    {
                        results.InvoicesElement.Add(result);
                        // Totals count only invoices whose XML was built; each of their products
                        // adds one name and total pair.
                        results.Amount += inv.Amount;
                        results.InvoiceCount++;
                        foreach (var product in inv.Products)
                        {
                            results.TotalAmountsByProduct.Add((product.Ten, product.TongTien));
                        }
                    }
                    else
                    {
                        progress.Report((curPercent, $"Hóa đơn thứ {curIndex} bị lỗi.", ""));
                        results.Errors.Add((curIndex, "Hóa đơn bị lỗi khi tạo XML"));
                        continue;
                    }
                }
                return results;
            });
        }

        /// <summary>
        /// Lays out one invoice as &lt;Inv&gt;, holding its key and an &lt;Invoice&gt; element. The
        /// &lt;Invoice&gt; element contains the buyer fields, one &lt;Product&gt; per product and
        /// the per-rate totals, in a fixed element order. Null field values give empty elements.
        /// Any exception, such as one caused by a null product list, is logged with the invoice
        /// position and turns into null.
        /// </summary>
        private static XElement? GenXML(InvoiceModel inv, int curIndex)
        {
            try
            {
                return new XElement("Inv",
                    new XElement("key", inv.Key),
                    new XElement("Invoice",
                        new XElement("CusCode", inv.CusCode),
                        new XElement("Buyer", inv.Buyer),
                        new XElement("CusName", inv.CusName),
                        new XElement("CusAddress", inv.CusAddress),
                        new XElement("CusTaxCode", inv.CusTaxCode),
                        new XElement("CCCDan", inv.CCCDan),
                        new XElement("MDVQHNSach", inv.MDVQHNSach),
                        new XElement("PaymentMethod", inv.PaymentMethod),
                        new XElement("CurrencyUnit", inv.CurrencyUnit),
                        new XElement("ArisingDate", inv.ArisingDate),
                        new XElement("Products",
                            from p in inv.Products
                            select new XElement("Product",
                                new XElement("ProdName", p.Ten),
                                new XElement("ProdUnit", p.DonViTinh),
                                new XElement("ProdQuantity", p.SoLuong),
                                new XElement("ProdPrice", p.DonGia),
                                new XElement("Total", p.ThanhTien),
                                new XElement("VATRate", p.VAT),
                                new XElement("VATAmount", p.TienThue),
                                new XElement("Amount", p.TongTien),
                                new XElement("IsSum", p.TCHH)
                            )
                        ),
                        new XElement("Total", inv.Total),
                        new XElement("VATRate", inv.VATRate),
                        new XElement("VATAmount", inv.VATAmount),
                        new XElement("Amount", inv.Amount),
                        new XElement("AmountInWords", inv.AmountInWords),
                        new XElement("GrossValue_NonTax", inv.GrossValue_NonTax),
                        new XElement("GrossValue", inv.GrossValue),
                        new XElement("GrossValue0", inv.GrossValue0),
                        new XElement("VatAmount0", inv.VatAmount0),
                        new XElement("GrossValue5", inv.GrossValue5),
                        new XElement("VatAmount5", inv.VatAmount5),
                        new XElement("GrossValue8", inv.GrossValue8),
                        new XElement("VatAmount8", inv.VatAmount8),
                        new XElement("GrossValue10", inv.GrossValue10),
                        new XElement("VatAmount10", inv.VatAmount10)
                    )
                );
            }
            catch (Exception ex)
            {
                Notif.LogError($"Lỗi khi tạo XML cho hóa đơn thứ {curIndex}.", ex);
                return null;
            }
        }

        /// <summary>
        /// Writes the tree with XElement.Save, replacing any existing file. Failures are logged and
        /// reported as false instead of thrown.
        /// </summary>
        public static bool SaveXmlToFile(XElement xmlData, string filePath)
        {
            try
            {
                xmlData.Save(filePath);
                return true;
            }
            catch (Exception ex)
            {
                Notif.LogError("Lỗi khi lưu XML vào file: " + Utils.GetInnerExMsg(ex));
                return false;
            }
        }
    }
}
