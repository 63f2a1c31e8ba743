using System.Text.Json.Serialization;

namespace Invo26
{
    /// <summary>
    /// Chế độ tải hóa đơn: theo dải số, theo danh sách số hóa đơn hoặc theo danh sách Fkey.
    /// </summary>
    public enum DownloadInvMode
    {
        /// <summary>
        /// Undefined is the zero value, so an unset mode reads as Undefined. Descriptions are
        /// display text.
        /// </summary>
        [System.ComponentModel.Description("Không xác định")]
        Undefined,
        [System.ComponentModel.Description("Theo dải số")]
        FromNoToNo,
        [System.ComponentModel.Description("Theo danh sách số hóa đơn")]
        ByListInvNo,
        [System.ComponentModel.Description("Theo danh sách Fkey")]
        ByListInvFkey,
    }

    /// <summary>
    /// Unknown is the zero value and therefore the default.
    /// </summary>
    internal enum LicenseState
    {
        Unknown,
        Activated,
        Pending,
        Banned,
        TrialExpired
    }
}
