namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces
{
    /// <summary>
    /// Starts renaming an item.
    /// </summary>
    public interface IRename<in T>
    {
        void Rename(T argItem);
    }
}
