using System;
using System.Windows.Input;
using GARTARO.C1.Core.ModelEntities;
using GARTARO.C1.ViewModels.MVVM.Commands;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser;

/// <summary>
/// The thumbnail browser: the collection it shows, its items, and the double-click on a thumbnail.
/// </summary>
public class ThumbnailBrowserViewModel : ViewModelBase
{
    public ThumbnailBrowserViewModel()
    {
        ThumbnailDoubleClickCommand = new SimpleCommand(_ => ThumbnailDoubleClicked?.Invoke(this, EventArgs.Empty));
    }

    public event EventHandler? ThumbnailDoubleClicked;

    /// <summary>
    /// Run by the view when a thumbnail is double-clicked.
    /// </summary>
    public ICommand ThumbnailDoubleClickCommand { get; }

    public ISimpleCollection? ActiveCollection { get; set; }

    public ThumbnailBrowserCollectionViewModel BrowserItemsViewModel { get; } = new();
}
