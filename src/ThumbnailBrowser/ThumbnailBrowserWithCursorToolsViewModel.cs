/*
 * Wraps a ThumbnailBrowserViewModel that it builds itself, exposing that object's properties,
 * commands, events and methods unchanged and adding a cursor tool handler. Every member except
 * CursorToolHandler passes straight through to the inner view model, so behaviour and validation
 * come from that object. Property change notifications from the inner view model are raised again
 * from this wrapper under the same names, so views can bind to the wrapper alone. Events are
 * forwarded by attaching subscribers directly to the inner view model's events. Disposing the
 * wrapper disposes the inner view model.
 */
using GARTARO.C1.Core;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.Core.DestinationProcessing;
using GARTARO.C1.Core.Interfaces;
using GARTARO.C1.Core.Properties;
using GARTARO.C1.Core.Selection;
using GARTARO.C1.Core.Selection.Manipulators;
using GARTARO.C1.Core.Thumbnails;
using GARTARO.C1.Framework.Windows;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using GARTARO.C1.ViewModels.DragDrop;
using GARTARO.C1.ViewModels.ProxyProcessing;
using GARTARO.C1.ViewModels.Admin;
using GARTARO.C1.ViewModels.Culling.Grouping;
using GARTARO.C1.ViewModels.Menu;
using GARTARO.C1.ViewModels.MVVM;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Context;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation;
using GARTARO.C1.ViewModels.ThumbnailBrowser.ThumbnailNameProviders;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Utility;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser;

/// <summary>
/// Implements the browser, highlight and rename interfaces purely by delegation, so callers holding
/// any of these interfaces reach the same inner instance.
/// </summary>
public class ThumbnailBrowserWithCursorToolsViewModel : ViewModelBase, IThumbnailBrowserViewModel, IHighlight<ICoreVariant>, IRename<IVariant>, IDisposable
{
    /// <summary>
    /// Created once in the constructor and never replaced, so every delegated member acts on the
    /// same object for the wrapper's lifetime.
    /// </summary>
    private readonly ThumbnailBrowserViewModel m_thumbnailBrowserViewModel;
    /// <summary>
    /// The accessors hand the handler directly to the inner event, so the wrapper never raises this
    /// event itself and handlers receive whatever sender the inner view model passes.
    /// </summary>
    public event EventHandler<EventArgs> VisibleItemsChanged
    {
        add
        {
            m_thumbnailBrowserViewModel.VisibleItemsChanged += value;
        }
        remove
        {
            m_thumbnailBrowserViewModel.VisibleItemsChanged -= value;
        }
    }
    /// <summary>
    /// Every argument except the cursor tool handler goes to the inner view model, and the two
    /// optional trailing arguments are forwarded as given, null by default.
    /// </summary>
    public ThumbnailBrowserWithCursorToolsViewModel(DynamicMonitorInfo argDynamicMonitorInfo, Action<ICoreVariant> argScrollIntoViewCallback,
        IDeveloperTaskQueue argDeveloperTaskQueue, IReadOnlyFileTypesProvider argReadOnlyFileTypesProvider,
        ImageDisplayNameThumbnailNameProvider.ImageRenameCallback argImageRenameCallback, IMessageBoxPresenter argMessageBoxPresenter, bool argDoNotUpdateCollectionLoadingPriorities,
        string argVariantPropertyToUseInNamingBoxInsteadOfFileNameProperty, ThumbnailBrowserPickedImagesViewModel argPickedImages,
        IThumbnailBrowserNavigator argThumbnailBrowserNavigator, bool argAllowVariantSelection,
        IThumbnailBrowserDragDropHandler argExternalDragDropHandler, ICursorToolHandler argCursorToolHandler, IThumbnailBrowserSettings argThumbnailBrowserSettings = null, IMenuGenerator argComparePinMenuGenerator = null)
    {
        // Three fixed values are inserted by position: true after the variant selection flag, then
        // null and false after the drag-drop handler. Any change to the inner constructor's
        // parameters must keep these positions aligned.
        m_thumbnailBrowserViewModel = new ThumbnailBrowserViewModel(argDynamicMonitorInfo, argScrollIntoViewCallback,
            argDeveloperTaskQueue, argReadOnlyFileTypesProvider, argImageRenameCallback,
            argMessageBoxPresenter, argDoNotUpdateCollectionLoadingPriorities,
            argVariantPropertyToUseInNamingBoxInsteadOfFileNameProperty, argPickedImages,
            argThumbnailBrowserNavigator, argAllowVariantSelection, true, argExternalDragDropHandler, null, false, argThumbnailBrowserSettings, argComparePinMenuGenerator);
        // Subscribed only after construction, so property changes raised while the inner view
        // model is being built are not relayed.
        m_thumbnailBrowserViewModel.PropertyChanged += thumbnailBrowserViewModel_PropertyChanged;
        CursorToolHandler = argCursorToolHandler;
    }

    /// <summary>
    /// Raises the same property name on the wrapper, so a binding to a pass-through property
    /// refreshes when the inner value changes.
    /// </summary>
    private void thumbnailBrowserViewModel_PropertyChanged(object argSender, System.ComponentModel.PropertyChangedEventArgs argE)
    {
        OnPropertyChanged(argE.PropertyName);
    }

    /// <summary>
    /// Kept only by this wrapper and never passed to the inner view model; set once in the
    /// constructor, so it cannot be swapped without building a new wrapper.
    /// </summary>
    public ICursorToolHandler CursorToolHandler { get; }

    public event EventHandler ThumbnailDoubleClicked
    {
        add { m_thumbnailBrowserViewModel.ThumbnailDoubleClicked += value; }
        remove { m_thumbnailBrowserViewModel.ThumbnailDoubleClicked -= value; }
    }

    public event EventHandler DeleteVariants
    {
        add { m_thumbnailBrowserViewModel.DeleteVariants += value; }
        remove { m_thumbnailBrowserViewModel.DeleteVariants -= value; }
    }

    public DynamicMonitorInfo MonitorInfo
    {
        get
        {
            return m_thumbnailBrowserViewModel.MonitorInfo;
        }
    }

    public IBriviVelDocument Document
    {
        get
        {
            return m_thumbnailBrowserViewModel.Document;
        }
    }
    /// <summary>
    /// The wrapper keeps no copy. Any change notification for this property comes from the inner
    /// view model and reaches the wrapper's listeners through the relay set up in the constructor.
    /// </summary>
    public ISimpleCollection ActiveCollection
    {
        get
        {
            return m_thumbnailBrowserViewModel.ActiveCollection;
        }
        set
        {
            m_thumbnailBrowserViewModel.ActiveCollection = value;
        }
    }

    public ThumbnailBrowserPickedImagesViewModel PickedImagesViewModel
    {
        get
        {
            return m_thumbnailBrowserViewModel.PickedImagesViewModel;
        }
    }

    public IThumbnailBrowserStateUpdater SelectionUpdater
    {
        get
        {
            return m_thumbnailBrowserViewModel.SelectionUpdater;
        }
        set
        {
            m_thumbnailBrowserViewModel.SelectionUpdater = value;
        }
    }

    public IThumbnailBrowserDragDropHandler ExternalDropHandler
    {
        get
        {
            return m_thumbnailBrowserViewModel.ExternalDropHandler;
        }
    }

    public ShowMarkerPosition DropIndicatorPosition
    {
        get
        {
            return m_thumbnailBrowserViewModel.DropIndicatorPosition;
        }
        set
        {
            m_thumbnailBrowserViewModel.DropIndicatorPosition = value;
        }
    }


    public bool ShowGroupBadge
    {
        get
        {
            return m_thumbnailBrowserViewModel.ShowGroupBadge;
        }
        set
        {
            m_thumbnailBrowserViewModel.ShowGroupBadge = value;
        }
    }

    public bool IsGroupBrowser
    {
        get
        {
            return m_thumbnailBrowserViewModel.IsGroupBrowser;
        }
        set
        {
            m_thumbnailBrowserViewModel.IsGroupBrowser = value;
        }
    }

    public IImageGrouping Grouping
    {
        get
        {
            return m_thumbnailBrowserViewModel.Grouping;
        }
    }

    public ThumbnailBrowserCollectionViewModel BrowserItemsViewModel
    {
        get
        {
            return m_thumbnailBrowserViewModel.BrowserItemsViewModel;
        }
    }

    public IThumbnailBrowserNavigator ThumbnailBrowserNavigator
    {
        get
        {
            return m_thumbnailBrowserViewModel.ThumbnailBrowserNavigator;
        }
    }

    public double? DesiredGridItemSize
    {
        get
        {
            return m_thumbnailBrowserViewModel.DesiredGridItemSize;
        }
    }

    public ThumbnailBrowserMode Mode
    {
        get
        {
            return m_thumbnailBrowserViewModel.Mode;
        }
    }

    public IDropDestination DropOnBackgroundDestination
    {
        get
        {
            return m_thumbnailBrowserViewModel.DropOnBackgroundDestination;
        }
    }

    public ICommand ThumbnailDoubleClickCommand
    {
        get
        {
            return m_thumbnailBrowserViewModel.ThumbnailDoubleClickCommand;
        }
    }

    public ICommand DeleteCommand
    {
        get
        {
            return m_thumbnailBrowserViewModel.DeleteCommand;
        }
    }

    public IMenuGenerator ComparePinMenuGenerator
    {
        get
        {
            return m_thumbnailBrowserViewModel.ComparePinMenuGenerator;
        }
    }

    /// <summary>
    /// From here to the end of the class, each method forwards its arguments unchanged to the
    /// method of the same name on the inner view model and returns its result, if any.
    /// </summary>
    public void OnThumbnailUpdatedInCache(IThumbnailBrowserItem argItem)
    {
        m_thumbnailBrowserViewModel.OnThumbnailUpdatedInCache(argItem);
    }

    public IThumbnailBrowserItem GetThumbnailItem(IVariant argVariant)
    {
        return m_thumbnailBrowserViewModel.GetThumbnailItem(argVariant);
    }

    public void SetCustomMessage(string argMessage)
    {
        m_thumbnailBrowserViewModel.SetCustomMessage(argMessage);
    }

    public void OnThumbnailItemClicked(IVariant argClickedVariant, VariantSelectionMode argSelectionMode)
    {
        m_thumbnailBrowserViewModel.OnThumbnailItemClicked(argClickedVariant, argSelectionMode);
    }

    public void OnVisibleItemsChanged(IReadOnlyList<ThumbnailBrowserItem> argVisibleItems,
            IReadOnlyList<ThumbnailBrowserItem> argAlmostVisibleItems,
            IReadOnlyList<ThumbnailBrowserItem> argAddedItems,
            IReadOnlyList<ThumbnailBrowserItem> argRemovedItems)
    {
        m_thumbnailBrowserViewModel.OnVisibleItemsChanged(argVisibleItems, argAlmostVisibleItems, argAddedItems, argRemovedItems);
    }

    public void ClearSelection()
    {
        m_thumbnailBrowserViewModel.ClearSelection();
    }

    public void ScrollBrowserToPrimaryVariant()
    {
        m_thumbnailBrowserViewModel.ScrollBrowserToPrimaryVariant();
    }

    public void SelectNextPrimaryVariant(Direction argDirection, bool argIsAltKeyPressed, bool argIsShiftPressed)
    {
        m_thumbnailBrowserViewModel.SelectNextPrimaryVariant(argDirection, argIsAltKeyPressed, argIsShiftPressed);
    }

    /// <summary>
    /// Disposes only the inner view model; the cursor tool handler passed to the constructor is
    /// left untouched.
    /// </summary>
    public void Dispose()
    {
        m_thumbnailBrowserViewModel.Dispose();
    }

    /// <summary>
    /// The six managers and loaders are handed over together in one call, and the wrapper stores
    /// none of them.
    /// </summary>
    public void SetDocument(IBriviVelDocument argDocument, IDestinationDocumentManager argDestinationManager, ILoadThumbnail argThumbnailLoader,
        IProxyManager argProxyManager, IFocusMaskManager argFocusMaskManager, IColorProfileManager argColorProfileManager)
    {
        m_thumbnailBrowserViewModel.SetDocument(argDocument, argDestinationManager, argThumbnailLoader, argProxyManager, argFocusMaskManager, argColorProfileManager);
    }

    public void Highlight(ICoreVariant? argVariant = null)
    {
        m_thumbnailBrowserViewModel.Highlight(argVariant);
    }

    public void Rename(IVariant argVariant)
    {
        m_thumbnailBrowserViewModel.Rename(argVariant);
    }

    public void UpdateVisibleItemsIfNeeded(int argFirstVisible, int argLastVisible)
    {
        m_thumbnailBrowserViewModel.UpdateVisibleItemsIfNeeded(argFirstVisible, argLastVisible);
    }

    public void ChangeSortTo(SortedOrder argHeaderName)
    {
        m_thumbnailBrowserViewModel.ChangeSortTo(argHeaderName);
    }
}
