using System.Collections.ObjectModel;

namespace GARTARO.C1.Framework.Collections
{
    /// <summary>
    /// An observable collection of index-aware items.
    /// </summary>
    public class ObserverableIndexAwareCollection<T> : ObservableCollection<IIndexAwareItem<T>>
    {
    }
}
