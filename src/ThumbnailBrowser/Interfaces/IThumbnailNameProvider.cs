using GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation.Renaming;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces
{
    /// <summary>
    /// The name shown under a thumbnail, and its editing.
    /// </summary>
    public interface IThumbnailNameProvider
    {
        string Name { get; }

        bool IsEditing { get; set; }

        /// <returns>Whether editing ended with the name taken.</returns>
        bool TryUpdateName(string argNewValue, EndEditOption argEndEditOption);
    }
}
