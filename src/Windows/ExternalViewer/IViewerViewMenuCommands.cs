namespace GARTARO.C1.ViewModels.Windows.ExternalViewer
{
    /// <summary>
    /// The commands of the viewer window's View menu.
    /// </summary>
    public interface IViewerViewMenuCommands
    {
    }
}
