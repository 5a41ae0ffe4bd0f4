using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu.Nodes;
using GARTARO.ResharperAnnotations;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu.Items
{
    /// <summary>
    /// Interface for converting data model entries to a menu items
    /// </summary>
    /// <typeparam name="TNode">A style node know how to convert</typeparam>
    public interface IPresetNodeToMenuItemConverter<TNode> where TNode : IStyleNode
    {
        /// <summary>
        /// Convert Node to MenuItem
        /// </summary>
        /// <param name="argPresetNode">data model entry</param>
        /// <returns>created item</returns>
        IMenuItemViewModel Convert([NotNull] TNode argPresetNode);
    }
}
