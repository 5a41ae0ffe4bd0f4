namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces
{
    /// <summary>
    /// Brings an item into view and gives it focus.
    /// </summary>
    public interface IHighlight<in T>
    {
        void Highlight(T argItem);
    }
}
