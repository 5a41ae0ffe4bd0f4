namespace GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu.Nodes
{
    /// <summary>
    /// A part of the source data that is available/used to build the Styles menu
    /// </summary>
    public interface IStyleNode
    {
        /// <summary>
        /// The display name of the node in the menu
        /// </summary>
        string DisplayName { get; }
        
        /// <summary>
        /// The path in the styles hierarchy
        /// </summary>
        string StylePath { get; }
    }
}
