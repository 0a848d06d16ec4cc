// Stand-in for the ribbon interfaces of Office (Microsoft.Office.Core) that Word calls to load a ribbon.
namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    public interface IRibbonControl
    {
        string Id { get; }
        string Tag { get; }
    }
}
