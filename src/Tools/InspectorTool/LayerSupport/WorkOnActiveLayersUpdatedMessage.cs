namespace GARTARO.C1.ViewModels.Tools.InspectorTool.LayerSupport
{
    /// <summary>
    /// Posted when whether the tools work on the active layer may have changed.
    /// </summary>
    public class WorkOnActiveLayersUpdatedMessage
    {
    }
}
