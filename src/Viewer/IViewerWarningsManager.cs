namespace GARTARO.C1.ViewModels.Viewer
{
    using System.ComponentModel;

    /// <summary>
    /// Collects the warnings the viewer shows as one text; raises PropertyChanged when it changes.
    /// </summary>
    public interface IViewerWarningsManager : INotifyPropertyChanged
    {
        string ActiveWarningsText { get; }
    }
}
