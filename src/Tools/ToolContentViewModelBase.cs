namespace GARTARO.C1.ViewModels.Tools
{
    /// <summary>
    /// Base of the view models shown as the content of an inspector tool.
    /// </summary>
    public abstract class ToolContentViewModelBase : ViewModelBase
    {
    }
}
