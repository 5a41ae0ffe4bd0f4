namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Context
{
    /// <summary>
    /// Keeps the state around a thumbnail browser in step with its selection.
    /// </summary>
    public interface IThumbnailBrowserStateUpdater
    {
    }
}
