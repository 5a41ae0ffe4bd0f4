namespace GARTARO.C1.ViewModels.CursorTools
{
    /// <summary>
    /// The tools the mouse cursor can work with in the viewer.
    /// </summary>
    public enum CursorTool
    {
        LocalAdjustmentsBrush
    }
}
