using System.Collections.ObjectModel;

namespace GARTARO.C1.Framework.Collections
{
    /// <summary>
    /// A list that raises collection change notifications.
    /// </summary>
    public class ObservableCollectionList<T> : ObservableCollection<T>
    {
    }
}
