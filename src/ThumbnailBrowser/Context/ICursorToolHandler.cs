namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Context
{
    /// <summary>
    /// Applies the active cursor tool to the thumbnails it is used on.
    /// </summary>
    public interface ICursorToolHandler
    {
    }
}
