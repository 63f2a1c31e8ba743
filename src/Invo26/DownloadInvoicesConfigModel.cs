namespace Invo26;

/// <summary>
/// What the Download tab asks for: the portal, its web-service account, the invoices and the
/// files to write.
/// </summary>
internal class DownloadInvoicesConfigModel
{
    /// <summary>
    /// FromNoToNo is the one mode the downloader serves.
    /// </summary>
    public DownloadInvMode DownloadMode { get; set; } = DownloadInvMode.FromNoToNo;
    public string Domain { get; set; } = string.Empty;
    public string WsUsername { get; set; } = string.Empty;
    public string WsPassword { get; set; } = string.Empty;
    public string InvSerial { get; set; } = string.Empty;
    public string InvPattern { get; set; } = string.Empty;
    public int FromNo { get; set; }
    public int ToNo { get; set; }
    public bool SavePdf { get; set; }
    public bool SaveXML { get; set; }
    public bool SaveHtml { get; set; }
    public bool SaveMultiPdf { get; set; }
    public bool SaveSinglePdf { get; set; }
    public CreateSubFolderMode SubFolderMode { get; set; } = CreateSubFolderMode.None;
    public string OutputPath { get; set; } = string.Empty;
}
