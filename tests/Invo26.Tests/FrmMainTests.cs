/*
 * Checks that a new main window has its five tabs in order and a title made of the product name
 * followed by its version.
 */
using Invo26;

namespace Invo26.Tests;

public class FrmMainTests
{
    [Fact]
    public void MainWindowHasItsTabs()
    {
        using var frm = new FrmMain();
        var tabs = (TabControl)frm.Controls.Find("tabMain", true).Single();
        Assert.Equal(["tabInvoices", "tabDownloadInvoice", "tabAccount", "tabAbout", "tabSupport"],
            tabs.TabPages.Cast<TabPage>().Select(t => t.Name));
        Assert.StartsWith(Application.ProductName + " - v", frm.Text);
    }
}
