namespace GARTARO.C1.Framework.Collections
{
    /// <summary>
    /// An item that knows its place in an index-aware collection.
    /// </summary>
    public interface IIndexAwareItem<T>
    {
    }
}
