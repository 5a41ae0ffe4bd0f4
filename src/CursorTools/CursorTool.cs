namespace GARTARO.C1.ViewModels.CursorTools
{
    /// <summary>
    /// The tool the pointer works with in the viewer.
    /// </summary>
    public enum CursorTool
    {
        CurvePointPicker,
        KeystoneLinesVertical,
        KeystoneLinesHorizontal,
        KeystoneRectangular,
        LocalAdjustmentsBrush
    }
}
