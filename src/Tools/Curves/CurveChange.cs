namespace GARTARO.C1.ViewModels.Tools.Curves
{
    /// <summary>
    /// How a curve was changed.
    /// </summary>
    public enum CurveChange
    {
    }
}
