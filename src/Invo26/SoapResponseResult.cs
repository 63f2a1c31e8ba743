/*
 * Outcome record with a success flag that defaults to false, plus a message and an error code that
 * both start empty.
 */
namespace Invo26;

internal class SoapResponseResult
{
    public SoapResponseResult() { }
    public bool IsSuccess { get; set; } = false;
    public string Message { get; set; } = string.Empty;
    public string ErrorCode { get; set; } = string.Empty;
}
