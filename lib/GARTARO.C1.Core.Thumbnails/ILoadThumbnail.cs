namespace GARTARO.C1.Core.Thumbnails
{
    /// <summary>
    /// The thumbnail cache: renders thumbnails in the background and reports each finished one
    /// back to the browser.
    /// </summary>
    public interface ILoadThumbnail
    {
        /// <param name="argVariant">The variant to render.</param>
        /// <param name="argVariantChanged">True when the variant or its image changed, so a cached
        /// thumbnail is stale; false when a better source (a proxy) became available.</param>
        void RequestThumbnail(IVariant argVariant, bool argVariantChanged);

        void RequestOverlays(IVariant argVariant, ApplicationSettingsTypes argSettingsType);
    }
}
