namespace GARTARO.C1.Core.ModelEntities.Internals.Collections
{
    /// <summary>
    /// A collection that holds other collections, such as a document's tree of albums; new albums are created in it.
    /// </summary>
    public interface ICollectionsCollection
    {
    }
}
