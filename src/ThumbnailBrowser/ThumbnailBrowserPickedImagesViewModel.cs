namespace GARTARO.C1.ViewModels.ThumbnailBrowser;

/// <summary>
/// The images picked in a thumbnail browser, shown beside it.
/// </summary>
public class ThumbnailBrowserPickedImagesViewModel : ViewModelBase
{
}
