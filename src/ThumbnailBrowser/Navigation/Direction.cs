namespace GARTARO.C1.ViewModels.ThumbnailBrowser.Navigation
{
    /// <summary>
    /// An arrow key's direction in the browser.
    /// </summary>
    public enum Direction
    {
        Left,
        Right,
        Up,
        Down
    }
}
