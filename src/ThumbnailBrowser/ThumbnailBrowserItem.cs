using System;
using GARTARO.C1.Core;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser;

/// <summary>
/// The thumbnail of one variant. Its name provider is made when the view first asks for it.
/// </summary>
public class ThumbnailBrowserItem : ViewModelBase, IThumbnailBrowserItem
{
    private readonly Func<IVariant, IThumbnailNameProvider> m_nameProviderFactory;
    private IThumbnailNameProvider? m_nameProvider;
    private bool m_isRenaming;
    private int m_thumbnailVersion;

    public ThumbnailBrowserItem(IVariant argVariant, Func<IVariant, IThumbnailNameProvider> argNameProviderFactory)
    {
        Variant = argVariant;
        m_nameProviderFactory = argNameProviderFactory;
    }

    public IVariant Variant { get; }

    public IThumbnailNameProvider NameProvider => m_nameProvider ??= m_nameProviderFactory(Variant);

    public bool IsRenaming
    {
        get => m_isRenaming;
        set => NotifyIfValueChanged(value, ref m_isRenaming);
    }

    /// <summary>Counts the thumbnails the cache has delivered; the view reloads on each change.</summary>
    public int ThumbnailVersion
    {
        get => m_thumbnailVersion;
        private set => NotifyIfValueChanged(value, ref m_thumbnailVersion);
    }

    public void OnThumbnailUpdated()
    {
        ThumbnailVersion++;
    }
}
