namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A collection that is a folder on disk.
    /// </summary>
    public interface IFolderCollection : ICollection
    {
        bool IsOnline { get; }
    }
}
