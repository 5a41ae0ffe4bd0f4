using System.Collections.ObjectModel;

namespace GARTARO.C1.Framework.Collections
{
    /// <summary>
    /// A list that raises CollectionChanged and PropertyChanged when items are added, removed,
    /// replaced, moved or cleared.
    /// </summary>
    public class ObservableCollectionList<T> : ObservableCollection<T>
    {
    }
}
