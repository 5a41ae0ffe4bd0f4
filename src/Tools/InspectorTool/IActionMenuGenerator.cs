using GARTARO.C1.ViewModels.Menu;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
    /// <summary>
    /// Generates the items of a tool's action menu.
    /// </summary>
    public interface IActionMenuGenerator : IMenuGenerator
    {
        bool HasItems { get; }
    }
}
