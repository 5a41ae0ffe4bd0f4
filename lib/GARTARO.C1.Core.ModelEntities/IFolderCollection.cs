namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A folder of the file system shown as a collection.
    /// </summary>
    public interface IFolderCollection : ICollection
    {
        /// <summary>
        /// True while the folder can be reached on disk.
        /// </summary>
        bool IsOnline { get; }
    }
}
