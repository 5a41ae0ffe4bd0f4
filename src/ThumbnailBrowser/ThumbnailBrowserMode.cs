namespace GARTARO.C1.ViewModels.ThumbnailBrowser;

/// <summary>
/// How a thumbnail browser lays out its thumbnails.
/// </summary>
public enum ThumbnailBrowserMode
{
    Grid
}
