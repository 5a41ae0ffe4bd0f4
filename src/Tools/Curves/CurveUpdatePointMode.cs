namespace GARTARO.C1.ViewModels.Tools.Curves
{
    /// <summary>
    /// How a curve point is moved from the keyboard.
    /// </summary>
    public enum CurveUpdatePointMode
    {
    }
}
