namespace GARTARO.C1.Core.Interfaces
{
    /// <summary>
    /// Changes and saves the layout of the active workspace.
    /// </summary>
    public interface IWorkspaceUpdater
    {
        /// <summary>
        /// Moves the tool panels and the thumbnail browser of the active workspace; returns whether anything changed.
        /// </summary>
        bool UpdateActiveWorkspace(ToolPanelPosition argToolPanelPosition, ThumbnailBrowserPosition argThumbnailBrowserPosition);

        /// <summary>
        /// Saves the active workspace.
        /// </summary>
        void SaveActiveWorkspace();
    }
}
