/*
 * Applies WinForms startup settings before any window exists: visual styles, GDI text rendering
 * and system-aware DPI.
 */
namespace Invo26
{
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.SetHighDpiMode(HighDpiMode.SystemAware);
        }
    }
}
