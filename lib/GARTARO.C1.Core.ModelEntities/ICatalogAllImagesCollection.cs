namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// The collection of all images of a catalog.
    /// </summary>
    public interface ICatalogAllImagesCollection : ICollection
    {
    }
}
