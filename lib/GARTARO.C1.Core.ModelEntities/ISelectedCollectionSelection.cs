namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// The selection of a document's selected collection.
    /// </summary>
    public interface ISelectedCollectionSelection : ICollectionSelection
    {
    }
}
