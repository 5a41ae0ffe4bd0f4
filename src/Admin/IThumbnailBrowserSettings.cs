using GARTARO.C1.ViewModels.ThumbnailBrowser;

namespace GARTARO.C1.ViewModels.Admin
{
    /// <summary>
    /// The saved layout of a thumbnail browser.
    /// </summary>
    public interface IThumbnailBrowserSettings
    {
        ThumbnailBrowserMode Mode { get; }

        double? DesiredGridItemSize { get; }
    }
}
