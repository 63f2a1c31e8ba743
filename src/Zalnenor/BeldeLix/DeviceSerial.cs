namespace Zalnenor.BeldeLix
{
    // Every board-serial caller of the licence check reads the one the program reports.
    internal static partial class LicenseProcessor
    {
        private static string GetSerialMainboard() => Invo26.Utils.GetMainboardSerial();
    }

    internal static partial class LicenseProcessor_v2
    {
        private static string GetSerialMainboard_v1() => Invo26.Utils.GetMainboardSerial();
        private static string GetSerialMainboard_v2() => Invo26.Utils.GetMainboardSerial();
    }
}
