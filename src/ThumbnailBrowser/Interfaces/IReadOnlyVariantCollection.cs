using GARTARO.C1.Core;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces
{
    /// <summary>
    /// The variants of a browser in the order shown.
    /// </summary>
    public interface IReadOnlyVariantCollection
    {
        IVariant this[int argIndex] { get; }

        int Count();

        /// <returns>The position of the variant, or -1.</returns>
        int IndexOf(IVariant argVariant);

        /// <summary>The thumbnail that edits the variant's name.</summary>
        IThumbnailBrowserItem GetRenamer(IVariant argVariant);
    }
}
