namespace GARTARO.C1.ViewModels.CursorTools
{
    /// <summary>
    /// A cursor movement that a cursor tool can map to an adjustment.
    /// </summary>
    public enum CursorMovement
    {
    }
}
