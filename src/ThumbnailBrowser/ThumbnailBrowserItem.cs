using System;
using System.ComponentModel;
using GARTARO.C1.Core;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser;

/// <summary>
/// The thumbnail of one variant. Its name provider is made when the view first asks for it, or
/// when the item is opened for renaming.
/// </summary>
public class ThumbnailBrowserItem : ViewModelBase, IThumbnailBrowserItem
{
    private readonly Func<IVariant, IThumbnailNameProvider> m_nameProviderFactory;
    private IThumbnailNameProvider? m_nameProvider;
    private int m_thumbnailVersion;

    public ThumbnailBrowserItem(IVariant argVariant, Func<IVariant, IThumbnailNameProvider> argNameProviderFactory)
    {
        Variant = argVariant;
        m_nameProviderFactory = argNameProviderFactory;
    }

    public IVariant Variant { get; }

    public IThumbnailNameProvider NameProvider
    {
        get
        {
            if (m_nameProvider == null)
            {
                m_nameProvider = m_nameProviderFactory(Variant);
                if (m_nameProvider is INotifyPropertyChanged notifier)
                {
                    notifier.PropertyChanged += OnNameProviderPropertyChanged;
                }
            }
            return m_nameProvider;
        }
    }

    /// <summary>The name provider's <see cref="IThumbnailNameProvider.IsEditing"/>, which ends with the rename.</summary>
    public bool IsRenaming
    {
        get => NameProvider.IsEditing;
        set => NameProvider.IsEditing = value;
    }

    private void OnNameProviderPropertyChanged(object argSender, PropertyChangedEventArgs argE)
    {
        if (argE.PropertyName == nameof(IThumbnailNameProvider.IsEditing))
        {
            OnPropertyChanged(nameof(IsRenaming));
        }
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
