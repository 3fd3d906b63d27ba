// Stand-in for office.dll (Microsoft.Office.Core), the Office core library that is not served here:
// only the ribbon interfaces the add-in implements or receives.
namespace Microsoft.Office.Core
{
    /// <summary>Implemented by an add-in that gives the host its ribbon XML.</summary>
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    /// <summary>The loaded ribbon, handed to the onLoad callback.</summary>
    public interface IRibbonUI
    {
    }

    /// <summary>The ribbon control whose callback is running.</summary>
    public interface IRibbonControl
    {
        string Id { get; }
    }
}
