using GARTARO.C1.Core;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser;

/// <summary>
/// The thumbnail of one variant in a browser.
/// </summary>
public interface IThumbnailBrowserItem
{
    IVariant Variant { get; }

    /// <summary>Set to open the thumbnail's name for editing.</summary>
    bool IsRenaming { get; set; }

    /// <summary>Called when the cache holds a new thumbnail for the variant.</summary>
    void OnThumbnailUpdated();
}
