namespace GARTARO.C1.Core.Interfaces
{
    /// <summary>
    /// Where the thumbnail browser of a workspace is placed.
    /// </summary>
    public enum ThumbnailBrowserPosition
    {
    }
}
