/*
 * Holds the browser's thumbnail items in display order and finds them by variant, so navigators
 * and the renamer can reach thumbnails through IReadOnlyVariantCollection. SetItems refills the
 * same ObservableCollection instance that the view is bound to, rather than replacing it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GARTARO.C1.Core;
using GARTARO.C1.ViewModels.ThumbnailBrowser.Interfaces;

namespace GARTARO.C1.ViewModels.ThumbnailBrowser;

/// <summary>
/// The thumbnails a browser shows, in the order of its collection, and the status message shown
/// in their place.
/// </summary>
public class ThumbnailBrowserCollectionViewModel : ViewModelBase, IReadOnlyVariantCollection
{
    private string? m_customStatusMessage;

    public ObservableCollection<ThumbnailBrowserItem> Items { get; } = new();

    public string? CustomStatusMessage
    {
        get => m_customStatusMessage;
        set => NotifyIfValueChanged(value, ref m_customStatusMessage);
    }

    public IVariant this[int argIndex] => Items[argIndex].Variant;

    public int Count() => Items.Count;

    /// <summary>
    /// Matches by reference identity, not by equality, and scans the items one by one. Returns -1
    /// when the variant is not shown.
    /// </summary>
    public int IndexOf(IVariant argVariant)
    {
        for (int i = 0; i < Items.Count; i++)
        {
            if (ReferenceEquals(Items[i].Variant, argVariant))
            {
                return i;
            }
        }
        return -1;
    }

    public ThumbnailBrowserItem? GetItem(IVariant argVariant)
    {
        int index = IndexOf(argVariant);
        return index < 0 ? null : Items[index];
    }

    /// <summary>
    /// For a variant that is not shown, GetItem returns null; the null-forgiving operator does not
    /// change that.
    /// </summary>
    IThumbnailBrowserItem IReadOnlyVariantCollection.GetRenamer(IVariant argVariant) => GetItem(argVariant)!;

    public void SetItems(IEnumerable<ThumbnailBrowserItem> argItems)
    {
        // The input is materialized before Clear. RefreshItems passes a lazy query that looks up
        // existing items through GetItem, and those lookups must run while the old items are still
        // present, or no item would be reused.
        var items = argItems.ToList();
        Items.Clear();
        foreach (var item in items)
        {
            Items.Add(item);
        }
    }
}
