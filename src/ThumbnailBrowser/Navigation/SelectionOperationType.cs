namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation
{
    /// <summary>
    /// What a navigation step does to the selection.
    /// </summary>
    public enum SelectionOperationType
    {
        /// <summary>The next variant alone becomes selected.</summary>
        Move,
        /// <summary>The selection grows up to the next variant.</summary>
        Extend
    }
}
