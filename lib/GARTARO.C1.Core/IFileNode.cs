namespace GARTARO.C1.Core
{
    /// <summary>
    /// A file or folder on disk as the document knows it.
    /// </summary>
    public interface IFileNode
    {
        /// <summary>Whether the volume that holds the file is reachable.</summary>
        bool IsOnline { get; }
    }
}
