/*
 * Drives a thumbnail browser. The filtered variants of the active collection become
 * ThumbnailBrowserItems in BrowserItemsViewModel, which the view binds to; an item is reused when
 * its variant is already shown. The view reports its visible index range, newly visible items get
 * thumbnail requests, and the visible variants are handed to a property monitor. Clicks and arrow
 * keys go to the injected navigator, which changes the collection's selection. SetDocument
 * supplies the thumbnail loader and replaces a set of disposable update subscriptions that call
 * back RequestNewThumbnail and RequestNewOverlays; Dispose releases these together with the other
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using GARTARO.C1.Core;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Core.Properties;
using GARTARO.C1.Core.Selection.Manipulators;
using GARTARO.C1.Core.Thumbnails;
using GARTARO.C1.Framework.Validation;
using GARTARO.C1.Framework.Windows;
using GARTARO.C1.ViewModels.Admin;
using GARTARO.C1.ViewModels.Culling.Grouping;
using GARTARO.C1.ViewModels.DragDrop;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.MVVM;
using GARTARO.C1.ViewModels.MVVM.Commands;
using GARTARO.C1.ViewModels.ProxyProcessing;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Context;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation.Renaming;
using GARTARO.C1.ViewModels.ThumbnailBrowser.ThumbnailNameProviders;
using GARTARO.C1.ViewModels.ThumbnailBrowser.ThumbnailUpdates;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser;

/// <summary>
/// Shows the variants of the active collection as thumbnails: selection by click and arrow keys,
/// renaming under the thumbnails, and new thumbnails from the cache whenever a variant, its
/// proxy, the proof profile or the screen profile changes.
/// </summary>
public class ThumbnailBrowserViewModel : ViewModelBase, IThumbnailBrowserViewModel, IHighlight<ICoreVariant>, IRename<IVariant>, IThumbnailUpdater, IDisposable
{
    private readonly Action<ICoreVariant> m_scrollIntoViewCallback;
    private readonly ImageDisplayNameThumbnailNameProvider.ImageRenameCallback m_imageRenameCallback;
    private readonly IMessageBoxPresenter m_messageBoxPresenter;
    private readonly string? m_variantPropertyToUseInNamingBox;
    private readonly bool m_allowVariantSelection;
    private readonly IThumbnailBrowserSettings? m_settings;
    private readonly IValidator<string> m_fileNameValidator = new FileNameValidator();
    /// <summary>
    /// Every name provider built in CreateNameProvider gets this same navigator, which is bound to
    /// BrowserItemsViewModel.
    /// </summary>
    private readonly CyclicRenameNavigator m_renameNavigator;
    /// <summary>
    /// Holds only the variants currently visible. SetDocument hands it to the variant-property
    /// updater, so only shown variants lead to new thumbnails.
    /// </summary>
    private readonly VariantAndImagePropertyChangedMonitor m_visibleItemsMonitor = new();
    /// <summary>
    /// Stays null when no monitor info is given.
    /// </summary>
    private readonly IDisposable? m_screenProfileUpdates;
    /// <summary>
    /// Filled by SetDocument. It is disposed and emptied on every SetDocument call and on Dispose.
    /// </summary>
    private readonly List<IDisposable> m_documentUpdates = new();
    /// <summary>
    /// Null until SetDocument runs. While it is null, thumbnail and overlay requests do nothing.
    /// </summary>
    private ILoadThumbnail? m_thumbnailLoader;
    private ISimpleCollection? m_activeCollection;
    /// <summary>
    /// The list last passed to OnVisibleItemsChanged. UpdateVisibleItemsIfNeeded diffs against it,
    /// and RequestNewOverlays walks it.
    /// </summary>
    private IReadOnlyList<ThumbnailBrowserItem> m_visibleItems = Array.Empty<ThumbnailBrowserItem>();
    /// <summary>
    /// (-1, -1) marks the range as unknown, so the next report from the view is always processed.
    /// </summary>
    private (int First, int Last) m_visibleRange = (-1, -1);
    private ShowMarkerPosition m_dropIndicatorPosition;
    private bool m_showGroupBadge;
    private bool m_isGroupBrowser;
    private IThumbnailBrowserStateUpdater? m_selectionUpdater;

    public event EventHandler<EventArgs>? VisibleItemsChanged;
    public event EventHandler? ThumbnailDoubleClicked;
    public event EventHandler? DeleteVariants;

    public ThumbnailBrowserViewModel(DynamicMonitorInfo argDynamicMonitorInfo, Action<ICoreVariant> argScrollIntoViewCallback,
        IDeveloperTaskQueue argDeveloperTaskQueue, IReadOnlyFileTypesProvider argReadOnlyFileTypesProvider,
        ImageDisplayNameThumbnailNameProvider.ImageRenameCallback argImageRenameCallback, IMessageBoxPresenter argMessageBoxPresenter, bool argDoNotUpdateCollectionLoadingPriorities,
        string? argVariantPropertyToUseInNamingBoxInsteadOfFileNameProperty, ThumbnailBrowserPickedImagesViewModel argPickedImages,
        IThumbnailBrowserNavigator argThumbnailBrowserNavigator, bool argAllowVariantSelection, bool argShowGroupBadge,
        IThumbnailBrowserDragDropHandler argExternalDragDropHandler, IImageGrouping? argGrouping, bool argIsGroupBrowser,
        IThumbnailBrowserSettings? argThumbnailBrowserSettings = null, IMenuGenerator? argComparePinMenuGenerator = null)
    {
        MonitorInfo = argDynamicMonitorInfo;
        m_scrollIntoViewCallback = argScrollIntoViewCallback;
        m_imageRenameCallback = argImageRenameCallback;
        m_messageBoxPresenter = argMessageBoxPresenter;
        m_variantPropertyToUseInNamingBox = argVariantPropertyToUseInNamingBoxInsteadOfFileNameProperty;
        PickedImagesViewModel = argPickedImages;
        ThumbnailBrowserNavigator = argThumbnailBrowserNavigator;
        m_allowVariantSelection = argAllowVariantSelection;
        m_showGroupBadge = argShowGroupBadge;
        ExternalDropHandler = argExternalDragDropHandler;
        Grouping = argGrouping;
        m_isGroupBrowser = argIsGroupBrowser;
        m_settings = argThumbnailBrowserSettings;
        ComparePinMenuGenerator = argComparePinMenuGenerator;

        // BrowserItemsViewModel is already set here, because property initializers run before the
        // constructor body.
        m_renameNavigator = new CyclicRenameNavigator(this) { VariantCollection = BrowserItemsViewModel };
        ThumbnailDoubleClickCommand = new SimpleCommand(_ => ThumbnailDoubleClicked?.Invoke(this, EventArgs.Empty));
        DeleteCommand = new SimpleCommand(_ => DeleteVariants?.Invoke(this, EventArgs.Empty));
        if (MonitorInfo != null)
        {
            m_screenProfileUpdates = new UpdateThumbnailsWhenScreenProfileChanges(this, MonitorInfo);
        }
    }

    public DynamicMonitorInfo MonitorInfo { get; }

    public IBriviVelDocument? Document { get; private set; }

    /// <summary>
    /// Showing another collection makes a thumbnail for each of its variants; they are made again
    /// when its filtered variants change.
    /// </summary>
    public ISimpleCollection? ActiveCollection
    {
        get => m_activeCollection;
        set
        {
            var previous = m_activeCollection;
            // The previous collection is captured before NotifyIfValueChanged overwrites the
            // field, so its handler can be removed. Otherwise an old collection would keep
            // triggering RefreshItems.
            if (NotifyIfValueChanged(value, ref m_activeCollection))
            {
                if (previous != null)
                {
                    previous.PropertyChanged -= OnActiveCollectionPropertyChanged;
                }
                if (value != null)
                {
                    value.PropertyChanged += OnActiveCollectionPropertyChanged;
                }
                RefreshItems();
            }
        }
    }

    private void OnActiveCollectionPropertyChanged(object? argSender, PropertyChangedEventArgs argE)
    {
        // Only a change of FilteredVariantCount rebuilds the items; other collection property
        // changes are ignored here.
        if (argE.PropertyName == nameof(ISimpleCollection.FilteredVariantCount))
        {
            RefreshItems();
        }
    }

    public ThumbnailBrowserPickedImagesViewModel PickedImagesViewModel { get; }

    public IThumbnailBrowserStateUpdater? SelectionUpdater
    {
        get => m_selectionUpdater;
        set => NotifyIfValueChanged(value, ref m_selectionUpdater);
    }

    public IThumbnailBrowserDragDropHandler ExternalDropHandler { get; }

    public ShowMarkerPosition DropIndicatorPosition
    {
        get => m_dropIndicatorPosition;
        set => NotifyIfValueChanged(value, ref m_dropIndicatorPosition);
    }

    public bool ShowGroupBadge
    {
        get => m_showGroupBadge;
        set => NotifyIfValueChanged(value, ref m_showGroupBadge);
    }

    public bool IsGroupBrowser
    {
        get => m_isGroupBrowser;
        set => NotifyIfValueChanged(value, ref m_isGroupBrowser);
    }

    public IImageGrouping? Grouping { get; }

    public ThumbnailBrowserCollectionViewModel BrowserItemsViewModel { get; } = new();

    public IThumbnailBrowserNavigator ThumbnailBrowserNavigator { get; }

    public double? DesiredGridItemSize => m_settings?.DesiredGridItemSize;

    public ThumbnailBrowserMode Mode => m_settings?.Mode ?? ThumbnailBrowserMode.Grid;

    /// <summary>A drop on the background goes to the collection shown.</summary>
    public IDropDestination? DropOnBackgroundDestination => ExternalDropHandler?.GetDropDestination(ActiveCollection);

    public ICommand ThumbnailDoubleClickCommand { get; }

    public ICommand DeleteCommand { get; }

    public IMenuGenerator? ComparePinMenuGenerator { get; }

    public void OnThumbnailUpdatedInCache(IThumbnailBrowserItem argItem)
    {
        argItem.OnThumbnailUpdated();
    }

    public IThumbnailBrowserItem? GetThumbnailItem(IVariant argVariant)
    {
        return BrowserItemsViewModel.GetItem(argVariant);
    }

    /// <summary>The message is shown instead of the thumbnails; null shows them again.</summary>
    public void SetCustomMessage(string? argMessage)
    {
        BrowserItemsViewModel.CustomStatusMessage = argMessage;
    }

    public void OnThumbnailItemClicked(IVariant argClickedVariant, VariantSelectionMode argSelectionMode)
    {
        // The navigator's result is discarded. Unlike arrow keys, a click does not scroll the
        // browser.
        if (m_allowVariantSelection && ActiveCollection != null)
        {
            ThumbnailBrowserNavigator.HandleVariantSelection(ActiveCollection, argClickedVariant, argSelectionMode);
        }
    }

    /// <summary>
    /// Watches the variants now visible for changes and asks for the thumbnails of those that
    /// came into view.
    /// </summary>
    public void OnVisibleItemsChanged(IReadOnlyList<ThumbnailBrowserItem> argVisibleItems,
            IReadOnlyList<ThumbnailBrowserItem> argAlmostVisibleItems,
            IReadOnlyList<ThumbnailBrowserItem> argAddedItems,
            IReadOnlyList<ThumbnailBrowserItem> argRemovedItems)
    {
        m_visibleItems = argVisibleItems;
        // The previous variants are unsubscribed by SetVariants, so the monitor follows only these
        // items.
        m_visibleItemsMonitor.SetVariants(argVisibleItems.Select(i => i.Variant));
        // Only items that newly came into view get a request. Items that were already visible are
        // not asked for again.
        foreach (var item in argAddedItems)
        {
            RequestNewThumbnail(item.Variant, false);
        }
        VisibleItemsChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// The view reports the positions of the first and last visible thumbnails; a changed range
    /// updates the visible items, with as many on either side counted as almost visible.
    /// </summary>
    public void UpdateVisibleItemsIfNeeded(int argFirstVisible, int argLastVisible)
    {
        // Example with 100 items and a report of (10, 19): visible is indices 10 to 19, margin is
        // 10, and almost visible is 0 to 9 plus 20 to 29. With a report of (95, 104), last is
        // clamped to 99, visible is 95 to 99, margin is 5, and almost visible is 90 to 94.
        if (m_visibleRange == (argFirstVisible, argLastVisible))
        {
            return;
        }
        m_visibleRange = (argFirstVisible, argLastVisible);

        var items = BrowserItemsViewModel.Items;
        int first = Math.Max(0, argFirstVisible);
        int last = Math.Min(items.Count - 1, argLastVisible);
        // With no items, last is -1, so the take count becomes zero and every list is empty.
        var visible = items.Skip(first).Take(Math.Max(0, last - first + 1)).ToList();
        int margin = visible.Count;
        // At most margin items before first, and fewer near the start. For example, first 3 and
        // margin 10 give Skip(0).Take(3), which is indices 0 to 2.
        var almostVisible = items.Skip(Math.Max(0, first - margin)).Take(first - Math.Max(0, first - margin))
            .Concat(items.Skip(last + 1).Take(margin)).ToList();
        // Except compares items with their default equality. Because RefreshItems reuses item
        // instances, a variant that stays in view after a scroll is not counted as added.
        var added = visible.Except(m_visibleItems).ToList();
        var removed = m_visibleItems.Except(visible).ToList();
        OnVisibleItemsChanged(visible, almostVisible, added, removed);
    }

    public void ClearSelection()
    {
        // Sets no primary variant and an empty selection on the active collection.
        ActiveCollection?.SetSelection(null, Array.Empty<IVariant>());
    }

    public void ScrollBrowserToPrimaryVariant()
    {
        if (ActiveCollection?.PrimaryVariant is { } primary)
        {
            m_scrollIntoViewCallback?.Invoke(primary);
        }
    }

    /// <summary>
    /// An arrow key moves the selection; with Shift it extends it. Alt does not change the step.
    /// </summary>
    public void SelectNextPrimaryVariant(Direction argDirection, bool argIsAltKeyPressed, bool argIsShiftPressed)
    {
        // Does nothing when selection is disabled or no collection is shown; the Alt flag is not
        // read anywhere in this method.
        if (!m_allowVariantSelection || ActiveCollection == null)
        {
            return;
        }
        var operationType = argIsShiftPressed ? SelectionOperationType.Extend : SelectionOperationType.Move;
        // Scrolls only when the navigator reports that it changed the selection.
        if (ThumbnailBrowserNavigator.HandleOperation(ActiveCollection, new SelectionOperation(argDirection, operationType)))
        {
            ScrollBrowserToPrimaryVariant();
        }
    }

    /// <summary>
    /// Starts following the document: new thumbnails come when a proxy is ready, the proof
    /// profile changes, a shown variant changes or an image comes online.
    /// </summary>
    public void SetDocument(IBriviVelDocument argDocument, IDestinationDocumentManager argDestinationManager, ILoadThumbnail argThumbnailLoader,
        IProxyManager argProxyManager, IFocusMaskManager argFocusMaskManager, IColorProfileManager argColorProfileManager)
    {
        // Releases the old subscriptions first, so a repeated call does not leave two sets of
        // updaters running.
        DisposeDocumentUpdates();
        Document = argDocument;
        m_thumbnailLoader = argThumbnailLoader;
        // A null document gives a null message bus. In that case the online updater is skipped and
        // the proxy updater receives null.
        var messageBus = argDocument?.MessageBus;
        if (argProxyManager != null)
        {
            m_documentUpdates.Add(new UpdateThumbnailsWhenImageProxyChanges(this, argProxyManager, messageBus));
        }
        if (argColorProfileManager != null)
        {
            m_documentUpdates.Add(new UpdateThumbnailsWhenProofingSettingsChange(this, argColorProfileManager));
        }
        // This updater is always added. It listens through the visible-items monitor, so it reacts
        // only to variants in view.
        m_documentUpdates.Add(new UpdateThumbnailsWhenVariantPropertyChanges(this, m_visibleItemsMonitor, argDestinationManager));
        if (messageBus != null)
        {
            m_documentUpdates.Add(new UpdateThumbnailsWhenVariantsComeOnline(this, messageBus));
        }
        // Document has a plain private setter, so its change is announced here, after all updaters
        // are in place.
        OnPropertyChanged(nameof(Document));
    }

    /// <summary>Brings the variant, or else the primary variant, into view.</summary>
    public void Highlight(ICoreVariant? argVariant = null)
    {
        // An explicit variant wins; otherwise the collection's primary variant is used, if there
        // is one.
        var variant = argVariant ?? ActiveCollection?.PrimaryVariant;
        if (variant != null)
        {
            m_scrollIntoViewCallback?.Invoke(variant);
        }
    }

    /// <summary>Opens the variant's name for editing and brings it into view.</summary>
    public void Rename(IVariant argVariant)
    {
        m_renameNavigator.Highlight(argVariant);
    }

    public void ChangeSortTo(SortedOrder argHeaderName)
    {
        if (ActiveCollection != null)
        {
            // Sorting may not change FilteredVariantCount, which is the only property that
            // triggers a rebuild, so the items are rebuilt here to take the new order.
            ActiveCollection.SortBy(argHeaderName);
            RefreshItems();
        }
    }

    /// <summary>Asks the cache for the thumbnail of a variant that the browser shows.</summary>
    public void RequestNewThumbnail(IVariant argVariant, bool argVariantChanged)
    {
        // Variants that the browser does not show are skipped, which filters out requests from
        // document-wide updaters. The check is a linear scan over the items.
        if (argVariant != null && BrowserItemsViewModel.IndexOf(argVariant) >= 0)
        {
            m_thumbnailLoader?.RequestThumbnail(argVariant, argVariantChanged);
        }
    }

    public void RequestNewOverlays(ApplicationSettingsTypes argSettingsType)
    {
        // Overlays are requested for visible items only; almost-visible items are not included.
        foreach (var item in m_visibleItems)
        {
            m_thumbnailLoader?.RequestOverlays(item.Variant, argSettingsType);
        }
    }

    public void Dispose()
    {
        // The handler is removed, but the field keeps the collection.
        if (m_activeCollection != null)
        {
            m_activeCollection.PropertyChanged -= OnActiveCollectionPropertyChanged;
        }
        DisposeDocumentUpdates();
        m_screenProfileUpdates?.Dispose();
        m_visibleItemsMonitor.Dispose();
        m_renameNavigator.Dispose();
    }

    private void DisposeDocumentUpdates()
    {
        foreach (var update in m_documentUpdates)
        {
            update.Dispose();
        }
        m_documentUpdates.Clear();
    }

    private void RefreshItems()
    {
        // No active collection gives an empty browser.
        var variants = ActiveCollection?.GetAllFilteredVariants() ?? Array.Empty<IVariant>();
        // Existing items are kept for variants already shown, so their name provider, renaming
        // state and ThumbnailVersion survive a rebuild. New items create their name provider
        // lazily through CreateNameProvider.
        BrowserItemsViewModel.SetItems(variants.Select(v => GetThumbnailItem(v) as ThumbnailBrowserItem ?? new ThumbnailBrowserItem(v, CreateNameProvider)));
        // The range is reset so that the next report from the view is processed, even if it has
        // the same indices as before.
        m_visibleRange = (-1, -1);
        // Reports nothing visible and all previously visible items as removed, and the monitor
        // stops watching them. The next range report then treats every visible item as added and
        // requests its thumbnail again.
        OnVisibleItemsChanged(Array.Empty<ThumbnailBrowserItem>(), Array.Empty<ThumbnailBrowserItem>(), Array.Empty<ThumbnailBrowserItem>(), m_visibleItems);
    }

    /// <summary>
    /// The name under a thumbnail is the chosen metadata property when one is given, else the
    /// image's file name.
    /// </summary>
    private IThumbnailNameProvider CreateNameProvider(IVariant argVariant)
    {
        // The null-forgiving operator below relies on this check, which also treats an empty
        // property name as none given.
        if (!string.IsNullOrEmpty(m_variantPropertyToUseInNamingBox))
        {
            return new MetadataThumbnailNameProvider(argVariant, m_variantPropertyToUseInNamingBox!, m_renameNavigator);
        }
        return new ImageDisplayNameThumbnailNameProvider(argVariant, m_imageRenameCallback, m_messageBoxPresenter, m_fileNameValidator, m_renameNavigator);
    }
}
