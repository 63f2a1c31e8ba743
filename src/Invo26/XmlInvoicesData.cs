namespace Invo26;

internal class XmlInvoicesData
{
    public XmlInvoicesData()
    {

    }
}
