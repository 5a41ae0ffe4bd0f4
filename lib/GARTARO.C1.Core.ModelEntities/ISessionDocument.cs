namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A session document: a folder tree with its capture, selects and output folders.
    /// </summary>
    public interface ISessionDocument : ICaptureOneDocument
    {
        IFolderCollection? CaptureFolderCollection { get; }

        IFolderCollection? SelectsFolderCollection { get; }

        IFolderCollection? OutputFolderCollection { get; }

        /// <summary>
        /// True when the folder is one of the session's favourite folders.
        /// </summary>
        bool IsFavoriteFolder(IFolderCollection argFolder);
    }
}
