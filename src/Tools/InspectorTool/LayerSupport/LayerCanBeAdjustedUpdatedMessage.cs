namespace GARTARO.C1.ViewModels.Tools.InspectorTool.LayerSupport
{
    /// <summary>
    /// Posted when whether the selected layer can be adjusted may have changed.
    /// </summary>
    public class LayerCanBeAdjustedUpdatedMessage
    {
    }
}
