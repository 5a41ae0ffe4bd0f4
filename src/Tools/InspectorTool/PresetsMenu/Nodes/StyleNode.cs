using GARTARO.C1.Core;

namespace GARTARO.C1.ViewModels.Tools.InspectorTool.PresetsMenu.Nodes
{
    /// <summary>
    /// A style at its place in the styles hierarchy.
    /// </summary>
    public class StyleNode<TStyle> : IStyleNode where TStyle : IStyle
    {
        public StyleNode(TStyle argStyle, string argStylePath)
        {
            Style = argStyle;
            StylePath = argStylePath;
        }

        public TStyle Style { get; }

        public string DisplayName => Style.DisplayName;

        public string StylePath { get; }
    }
}
