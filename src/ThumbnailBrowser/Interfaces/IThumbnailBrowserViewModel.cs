using System.ComponentModel;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces
{
    /// <summary>
    /// A thumbnail browser, as its view binds to it.
    /// </summary>
    public interface IThumbnailBrowserViewModel : INotifyPropertyChanged
    {
    }
}
