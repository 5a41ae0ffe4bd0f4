using GARTARO.C1.Core;
using GARTARO.C1.Core.Thumbnails;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser.ThumbnailUpdates
{
    /// <summary>
    /// Asks for the thumbnails of a browser to be rendered again.
    /// </summary>
    public interface IThumbnailUpdater
    {
        /// <param name="argVariant">The variant whose thumbnail is wanted.</param>
        /// <param name="argVariantChanged">True when the variant or its image changed; false when
        /// a better source (a proxy) became available.</param>
        void RequestNewThumbnail(IVariant argVariant, bool argVariantChanged);

        /// <summary>Renders the overlays that depend on the given settings again.</summary>
        void RequestNewOverlays(ApplicationSettingsTypes argSettingsType);
    }
}
