namespace Invo26;

/// <summary>
/// One account profile of the invoice service, as the Account tab edits it and profiles.config
/// stores it.
/// </summary>
internal class AccConfig
{
    public string Name { get; set; } = string.Empty;
    public bool IsDefaultProfile { get; set; }
    public string TaxCode { get; set; } = string.Empty;
    public string Url { get; set; } = string.Empty;
    public string AccUsername { get; set; } = string.Empty;
    public string AccPassword { get; set; } = string.Empty;
    public string WsUsername { get; set; } = string.Empty;
    public string WsPassword { get; set; } = string.Empty;
    public string InvSerial { get; set; } = string.Empty;
    public string InvPattern { get; set; } = string.Empty;

    public AccConfig Clone() => (AccConfig)MemberwiseClone();

    /// <summary>
    /// True when every field that the Account tab requires is filled.
    /// </summary>
    public bool Validate() => new[] { Name, TaxCode, Url, AccUsername, AccPassword, WsUsername, WsPassword, InvSerial, InvPattern }
        .All(v => !string.IsNullOrWhiteSpace(v));

    public override string ToString() => Name;

    /// <summary>
    /// The passwords are masked when censorSensitive is set, for the log.
    /// </summary>
    public string ToString(bool censorSensitive) =>
        $"Name={Name}; IsDefaultProfile={IsDefaultProfile}; TaxCode={TaxCode}; Url={Url}; " +
        $"AccUsername={AccUsername}; AccPassword={(censorSensitive ? "***" : AccPassword)}; " +
        $"WsUsername={WsUsername}; WsPassword={(censorSensitive ? "***" : WsPassword)}; " +
        $"InvSerial={InvSerial}; InvPattern={InvPattern}";
}
