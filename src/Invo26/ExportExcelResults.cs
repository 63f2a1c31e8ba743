/*
 * Holds the outcome of writing invoices to the standard sheet: a success flag that defaults to
 * true with a success message, per-product totals, the overall amount, the invoice count, and
 * errors paired with an input row number.
 */
using ClosedXML.Excel;
using System;

namespace Invo26;

internal class ExportExcelResults
{
    public bool IsSuccess { get; set; } = true;
    public string Message { get; set; } = "Xuất sang bảng chuẩn thành công.";
    public TotalAmountsByProduct TotalAmountsByProduct { get; set; } = new();
    public List<(int inputRow, string msg)> Errors { get; set; } = [];

    public ExportExcelResults() { }

    public ExportExcelResults(bool isSuccess, string message)
    {
        IsSuccess = isSuccess;
        Message = message;
    }

    public decimal Amount { get; set; }
    public int InvoiceCount { get; set; }
    public int ErrorCount => Errors?.Count ?? 0;
    /// <summary>
    /// Each error becomes its own line, built from the tuple's row number and message; a null or
    /// empty list gives an empty string.
    /// </summary>
    public string ListErrors => (Errors is not null && Errors.Count > 0) ? string.Join(Environment.NewLine, Errors.Select(e => $"Hóa đơn thứ {e.Item1}: {e.Item2}")) : "";
}
