namespace GARTARO.C1.ViewModels.Tools.InspectorTool
{
    /// <summary>
    /// The content shown below an inspector tool's header.
    /// </summary>
    public interface IInspectorToolContentViewModel
    {
    }
}
