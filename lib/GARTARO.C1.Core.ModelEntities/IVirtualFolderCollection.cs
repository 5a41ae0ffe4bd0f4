namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A folder of a catalog that exists only in the catalog.
    /// </summary>
    public interface IVirtualFolderCollection : ICollection
    {
    }
}
