namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation.Renaming
{
    /// <summary>
    /// How the user ended editing a thumbnail's name.
    /// </summary>
    public enum EndEditOption
    {
        /// <summary>Enter: the name is taken.</summary>
        Accept,
        /// <summary>Tab: the name is taken and the next thumbnail is edited.</summary>
        AcceptAndNext,
        /// <summary>Shift+Tab: the name is taken and the previous thumbnail is edited.</summary>
        AcceptAndPrev,
        /// <summary>Esc: the edit is dropped.</summary>
        EscKeyPressed
    }
}
