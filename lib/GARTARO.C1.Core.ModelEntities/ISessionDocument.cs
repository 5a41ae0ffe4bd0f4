namespace GARTARO.C1.Core.ModelEntities
{
    /// <summary>
    /// A session document: its fixed folders and its favourite folders.
    /// </summary>
    public interface ISessionDocument : ICaptureOneDocument
    {
        IFolderCollection? CaptureFolderCollection { get; }

        IFolderCollection? SelectsFolderCollection { get; }

        IFolderCollection? OutputFolderCollection { get; }

        bool IsFavoriteFolder(IFolderCollection argFolder);
    }
}
