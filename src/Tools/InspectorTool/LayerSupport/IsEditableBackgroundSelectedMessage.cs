namespace GARTARO.C1.ViewModels.Tools.InspectorTool.LayerSupport
{
    /// <summary>
    /// Posted when whether an editable background layer is selected may have changed.
    /// </summary>
    public class IsEditableBackgroundSelectedMessage
    {
    }
}
