namespace GARTARO.C1.ViewModels.CursorTools
{
    /// <summary>
    /// The cursor tools of the viewer.
    /// </summary>
    public enum CursorTool
    {
    }
}
